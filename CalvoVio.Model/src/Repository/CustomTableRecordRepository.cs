/*
 * Runs a filtered, sorted and paged SELECT against the table recorded for a custom table and
 * returns the page as a DataTable. The JSON search object's keys are mapped back to this table's
 * field names, and each non-null value becomes a WHERE condition. Values are parameters except for
 * bit filters, which are inlined as 1 or 0. The query runs on that table's own stored connection.
 * Results are numbered into a temp table so that each returned row also carries the total match
 * count. Any exception is logged and an empty DataTable is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System.Web;
using System.Runtime.InteropServices;
using System.Security;
using Newtonsoft.Json;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using System.Data.Entity;
using CalvoVio.Helper;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using CalvoVio.DAL;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
using OfficeOpenXml;
using OfficeOpenXml.Table.PivotTable;

namespace CalvoVio.Model.Repository
{
    public partial class CustomTableRecordRepository : BaseRepository<object, CalvoVioDBContext>, ICustomTableRecordRepository
    {

        public System.Data.DataTable GetAllCustomTableRecordByCustomTableId(int customTableId, string SearchData, bool sortOrder, string sortName, int pageNumber, int pageSize)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                List<SqlParameter> searchParameters = new List<SqlParameter>();
                string strQuery = null;
                // The texts "null", "undefined" and "{}" count as no search, the same as null or
                // empty, and lead to the match-all clause below.
                if (SearchData != null && SearchData != "" && SearchData != "null" && SearchData != "undefined" && SearchData != "{}")
                {
                    // The parsed object is not used afterwards, but malformed JSON throws here, so
                    // the catch block returns an empty table.
                    JObject data = JObject.Parse(SearchData);
                    var js = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // A JSON object deserializes to a dictionary, so each x below is a key/value
                    // pair of field key and filter value.
                    dynamic arr = js.Deserialize<dynamic>(SearchData);
                    var tableFieldNames = dataContext.CustomTableFields.Where(ctf => ctf.CustomTableID == customTableId).Select(ctf => ctf.Name).ToList();
                    foreach (dynamic x in arr)
                    {
                        // Null filter values add no condition.
                        if (x.Value != null)
                        {
                            var ct = new ct();
                            ct.fieldKey = x.Key;
                            // Field keys arrive with 0, 1 and 2 standing for space, hyphen and
                            // underscore, so the real column name is that of this table's field
                            // whose name takes the key's form; mapping the key back would also turn
                            // a digit 0, 1 or 2 of the name itself. A key of no field is mapped back.
                            ct.fieldKey = tableFieldNames.FirstOrDefault(n => n.Replace(" ", "0").Replace("-", "1").Replace("_", "2") == ct.fieldKey) ?? ct.fieldKey.Replace("0", " ").Replace("1", "-").Replace("2", "_");
                            // Doubling "]" lets a name that contains a closing bracket stay inside
                            // the [ ] quoting used in the SQL.
                            string fieldName = ct.fieldKey.Replace("]", "]]");
                            // The type comes from this table's field with that name. An
                            // unknown name gives null and falls through to the LIKE branch.
                            var dataType = dataContext.CustomTableFields.Where(ctf => ctf.CustomTableID == customTableId && ctf.Name == ct.fieldKey).Select(ctf => ctf.DataType).FirstOrDefault();
                            if (dataType == "bit")
                            {
                                // A bit filter accepts either a JSON boolean or the string
                                // "true"/"false". Any other value adds no condition for that
                                // field; it is compared as text, as a JSON false or number
                                // cannot be compared to a string.
                                if ((x.Value.Equals(true) ? "true" : Convert.ToString(x.Value)) == "true")
                                {
                                    strQuery = strQuery + "[" + fieldName + "] = " + 1 + " and ";
                                }
                                else if ((x.Value.Equals(false) ? "false" : Convert.ToString(x.Value)) == "false")
                                {
                                    strQuery = strQuery + "[" + fieldName + "] = " + 0 + " and ";
                                }
                            }
                            else if (dataType == "datetime")
                            {
                                // Parameter names are numbered by how many have been added so far,
                                // giving @search0, @search1 and so on, so every condition's name
                                // is unique.
                                string parameterName = "@search" + searchParameters.Count;
                                // Text that cannot be converted to a date throws, and the catch
                                // block returns an empty table.
                                DateTime dateValue = Convert.ToDateTime(x.Value);
                                strQuery += "[" + fieldName + "]= " + parameterName + " and ";
                                searchParameters.Add(new SqlParameter(parameterName, dateValue));
                                strQuery = strQuery.Replace("mrt", "Mar").Replace("mei", "May").Replace("okt", "Oct");
                            }
                            else
                            {
                                string parameterName = "@search" + searchParameters.Count;
                                string searchValue = Convert.ToString(x.Value);
                                strQuery += "[" + fieldName + "] Like " + parameterName + " and ";
                                // Wrapping the value in % makes LIKE match it anywhere in the
                                // column: a search of "ab" matches "xaby".
                                searchParameters.Add(new SqlParameter(parameterName, "%" + searchValue + "%"));
                                strQuery = strQuery.Replace("mrt", "Mar").Replace("mei", "May").Replace("okt", "Oct");
                            }
                        }
                    }
                    if (strQuery != null && strQuery != "" && strQuery != "null")
                    {
                        // Each condition ends in " and ", so dropping the last four characters
                        // removes the final "and ": "[A] = 1 and " becomes "[A] = 1 ".
                        strQuery = strQuery.Remove(strQuery.Length - 4);
                    }
                    else
                    {
                        SearchData = null;
                        // When every value was null or an unmatched bit filter, "(null is null)"
                        // is a condition that is always true, so all rows are kept.
                        strQuery = "(null is null)";
                    }
                }
                else
                {
                    SearchData = null;
                    strQuery = "(null is null)";
                }

                System.Data.DataTable dtFinal = new System.Data.DataTable();
                var table = customTableRepository.GetOriginalCustomTableByCustomTableID(customTableId);
                // With no table found, the still-empty dt is returned.
                if (table != null)
                {
                    var ConnStr = connectionStringRepository.GetConnectionStringByConnectionStringID(table.ConnectionStringID);
                    SqlConnection conn;

                    // With no connection string record found, no query is run and the empty dt is
                    // returned.
                    if (ConnStr != null)
                    {
                        // The stored password is hex text of AES ciphertext. It is turned into
                        // Base64 and decrypted with the AESKey and AESIV app settings, and
                        // ToString throws if either setting is absent.
                        ConnStr.HashedPassword = Encryption.aesDecrypt(Encryption.HexStringToBase64String(ConnStr.HashedPassword), ConfigurationManager.AppSettings["AESKey"].ToString(), ConfigurationManager.AppSettings["AESIV"].ToString());
                        string connetionString = "Server=" + ConnStr.ServerName + ";initial catalog= " + ConnStr.DatabaseName + ";user id=" + ConnStr.UserName + ";password=" + ConnStr.HashedPassword + ";Min Pool Size=10; Max Pool Size=200;Trusted_Connection=false;";
                        using (conn = new SqlConnection(connetionString))
                        {
                            string sortTypes = "DESC";
                            // Doubling "]" lets the sort column sit inside the [ ] quoting below.
                            string sortNames = sortName != null ? sortName.Replace("]", "]]") : sortName;
                            // True sorts ascending; false keeps the DESC default.
                            if (sortOrder == true)
                            {
                                sortTypes = "ASC";
                            }
                            #region Pagination Data
                            int PageNumber = pageNumber;
                            int PageSize = pageSize;

                            #endregion Pagination Data
                            #region Get Fields From CustomTable Json
                            string customTableFields = "";
                            List<CustomTableFieldModel> ctFieldList1 = new List<CustomTableFieldModel>();
                            // The SELECT list holds only fields that are visible or key fields.
                            ctFieldList1 = table.CustomTableFieldList.Where(ctf => ctf.IsVisible == true || ctf.IsKey == true).ToList();


                            for (int f = 0; f < ctFieldList1.Count; f++)
                            {
                                {
                                    customTableFields = customTableFields + "[" + ctFieldList1[f].Name.Replace("]", "]]") + "],";
                                }
                            }
                            if (customTableFields != null && customTableFields != "")
                            {
                                // This removes the comma left after the last bracketed name.
                                customTableFields = customTableFields.TrimEnd(new char[] { ',' });
                            }
                            #endregion Get Fields From CustomTable Json
                            // Rows get numbered by the sort column into #Results, and @cnt holds
                            // the total of all matches. The total is returned as the count column
                            // on every row of the page. The page range is (page-1)*size+1 through
                            // (page-1)*size+size, so page 3 of size 10 gives rows 21 to 30.
                            string ss = "SELECT ROW_NUMBER() OVER(ORDER BY [" + sortNames + "] " + sortTypes + ")" +
                                            "AS RowNumber,T.* INTO #Results from (select " + customTableFields + "" +
                                            "  FROM " + table.OriginalTableName + "" +
                                            "  where " + strQuery + ")T Declare @cnt bigint SELECT @cnt = count(*) FROM #Results " +
                                            " SELECT @cnt as count,* FROM #Results WHERE RowNumber BETWEEN " + (((PageNumber - 1) * PageSize) + 1) + " AND " + ((((PageNumber - 1) * PageSize) + 1 + PageSize) - 1);

                            conn.Open();
                            SqlCommand cmdData = new SqlCommand(ss, conn);
                            cmdData.CommandType = CommandType.Text;
                            // These parameters fill the @searchN names written into strQuery, in
                            // the same order.
                            cmdData.Parameters.AddRange(searchParameters.ToArray());
                            SqlDataReader reader = cmdData.ExecuteReader();

                            // Load reads the final result set, the count column followed by
                            // RowNumber and the selected fields.
                            dt.Load(reader);

                            // DataRowComparer treats two rows as equal when all their column
                            // values are equal.
                            var result = dt.AsEnumerable().Distinct(DataRowComparer.Default);

                            // CopyToDataTable throws on an empty sequence, so it is called only
                            // when rows were loaded.
                            if (dt.Rows.Count > 0)
                            {
                                dt = result.CopyToDataTable();
                            }
                            reader.Close();
                            conn.Close();
                        }
                    }
                }
                return dtFinal = dt;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The stack trace and message are logged under this method's name before an empty
                // table is returned in place of the error.
                errorLogHandling.SaveError("", "System", "CustomTableRecordRepository/GetAllCustomTableRecordByCustomTableId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllCustomTableRecordByCustomTableId");
                return new System.Data.DataTable();
            }
        }
    }
}
