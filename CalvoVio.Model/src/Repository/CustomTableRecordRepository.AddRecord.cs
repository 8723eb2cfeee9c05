/*
 * Inserts one dynamically shaped record into the SQL Server table behind a custom table
 * definition. The definition is looked up first, then its stored connection string, whose password
 * is AES-decrypted with the key and IV from app settings. Each defined field is paired with the
 * record's data entries by name, building a bracketed column list and a value list in the same
 * order. Int, datetime, bit and numeric values go into the SQL text as literals, and all other
 * types become numbered SqlParameters. A single INSERT then runs, and any exception is logged and
 * its message returned.
 */
using CalvoVio.DAL;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Dynamic;
using System.Globalization;
using System.Net.Mail;
#region Import EPPlus
using OfficeOpenXml;
using OfficeOpenXml.Table;
using System.Drawing;
using OfficeOpenXml.Style;
#endregion

namespace CalvoVio.Model.Repository
{
    public partial class CustomTableRecordRepository : BaseRepository<object, CalvoVioDBContext>, ICustomTableRecordRepository
    {
        /// <summary>
        /// Returns "True" when no conversion failed and no exception escaped; otherwise it returns
        /// the last conversion message or the exception message. A failed conversion only records
        /// its message and does not stop the INSERT from being attempted.
        /// </summary>
        public string AddCustomTableRecord(int customTableId, dynamic customTableRecord)
        {
            // An empty string marks success so far; it is turned into "True" after the work
            // finishes.
            string err = "";
            try
            {
                //get Custom Table
                DTO.CustomTableModel customTable = customTableRepository.GetOriginalCustomTableByCustomTableID(customTableId);
                // A missing definition skips all database work and falls through to the "True"
                // result.
                if (customTable != null)
                {
                    //get Connection String
                    DTO.ConnectionStringModel phpDBConnectionStringModel = connectionStringRepository.GetConnectionStringByConnectionStringID(customTable.ConnectionStringID);
                    if (phpDBConnectionStringModel != null)
                    {
                        // Decode Password
                        phpDBConnectionStringModel.HashedPassword = CalvoVio.Helper.Encryption.aesDecrypt(CalvoVio.Helper.Encryption.HexStringToBase64String(phpDBConnectionStringModel.HashedPassword), ConfigurationManager.AppSettings["AESKey"].ToString(), ConfigurationManager.AppSettings["AESIV"].ToString());
                        // The decrypted password has replaced HashedPassword on the model and goes
                        // into the connection string in clear text. SQL authentication is used,
                        // with a pool of 10 to 200 connections.
                        string connectionStr = "Server=" + phpDBConnectionStringModel.ServerName +
                            ";initial catalog= " + phpDBConnectionStringModel.DatabaseName +
                            ";user id=" + phpDBConnectionStringModel.UserName + ";password=" + phpDBConnectionStringModel.HashedPassword + ";Min Pool Size=10; Max Pool Size=200;Trusted_Connection=false;";
                        //connection
                        using (SqlConnection con = new SqlConnection(connectionStr))
                        {
                            // name and data stay null until the first field matches, and each
                            // later match appends one entry ending in a comma.
                            string name = null;
                            string data = null;
                            // Holds one SqlParameter per text-like value, named @p0, @p1 and so on
                            // in the order they are added.
                            List<SqlParameter> parameters = new List<SqlParameter>();
                            // Looping over the definition first makes the column order follow
                            // CustomTableFieldList rather than the order of the record's entries.
                            foreach (DTO.CustomTableFieldModel entity in customTable.CustomTableFieldList)
                            {
                                // Each entry of customTableRecord.data is read through its Name
                                // and Value members; a record without a data member fails here and
                                // ends in the outer catch.
                                foreach (var a in customTableRecord.data)
                                {
                                    // Record names encode a space as 0, a hyphen as 1 and an
                                    // underscore as 2, so "Unit1Price2Net0Total" decodes to
                                    // "Unit-Price_Net Total".
                                    string k = a.Name;
                                    //Added this due to the field's name contain space, it will error out due to script 
                                    k = k.Replace("0", " ");
                                    k = k.Replace("1", "-");
                                    k = k.Replace("2", "_");
                                    // Only fields present in both the table definition and the
                                    // record are written. The column order follows
                                    // CustomTableFieldList, and data is appended in the same
                                    // order, so the two lists stay aligned. A name that holds
                                    // the digit 0, 1 or 2 itself is not brought back by the
                                    // replaces above, so the definition's name is also compared
                                    // in the record's form, with 0, 1 and 2 for space, hyphen
                                    // and underscore.
                                    if (entity.Name == k || entity.Name.Replace(" ", "0").Replace("-", "1").Replace("_", "2") == a.Name)
                                    {
                                        // Brackets let column names contain spaces and hyphens.
                                        name = name + "[" + entity.Name + "],";

                                        #region int
                                        // Types are matched by exact text, so only a DataType of
                                        // exactly "int" takes this branch, and "bigint" or
                                        // "smallint" fall through to the parameter branch.
                                        if (entity.DataType == "int")
                                        {
                                            try
                                            {
                                                // A null value or the text "NULL" becomes a SQL
                                                // NULL; otherwise "42" is written as 42 followed by
                                                // a comma.
                                                if (a.Value != null && a.Value != "NULL")
                                                {
                                                    data += Convert.ToInt32(a.Value) + ",";
                                                }
                                                else
                                                {
                                                    data += "NULL,";
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // When conversion fails, the value is not appended
                                                // and only the message is kept, so a later failure
                                                // overwrites an earlier message.
                                                if (a.Value == "NULL")
                                                {
                                                    data += "NULL,";
                                                }
                                                else
                                                {
                                                    err = ex.Message;
                                                }
                                            }
                                            // continue moves on to the next record entry, so a
                                            // typed value is never also added by the parameter
                                            // branch below.
                                            continue;
                                        }
                                        #endregion

                                        #region datetime
                                        // A parsed value is written as a quoted literal with a T
                                        // separator and three millisecond digits, using the
                                        // invariant culture.
                                        if (entity.DataType == "datetime")
                                        {
                                            try
                                            {
                                                if (a.Value != null && a.Value != "NULL")
                                                {
                                                    data += "'" + Convert.ToDateTime(a.Value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'" + ",";
                                                    // The date is formatted in ISO 8601 form
                                                    // before it is embedded in the SQL text. These local
                                                    // month abbreviations are swapped for English ones
                                                    // so SQL Server can parse the literal. The swap runs
                                                    // over the whole data string, not only this value.
                                                    data = data.Replace("mrt", "Mar").Replace("mei", "May").Replace("okt", "Oct");
                                                }
                                                else
                                                {
                                                    // Both a null value and the text "NULL" produce an
                                                    // unquoted NULL here.
                                                    data += "NULL,";
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                if (a.Value == "NULL")
                                                {
                                                    data += "NULL,";
                                                }
                                                else
                                                {
                                                    err = ex.Message;
                                                }
                                            }
                                            continue;
                                        }
                                        #endregion

                                        #region bit
                                        // Unlike the other branches, a null bit is stored as 0
                                        // rather than NULL.
                                        if (entity.DataType == "bit")
                                        {
                                            try
                                            {
                                                if (a.Value != null)
                                                {
                                                    string bitText = Convert.ToString(a.Value);
                                                    // "1" gives 1 and "0" gives 0 without parsing; any
                                                    // other text goes through Convert.ToBoolean, so
                                                    // "true" gives 1 and "False" gives 0. The text
                                                    // "NULL" makes Convert.ToBoolean throw, and the
                                                    // catch below then writes NULL.
                                                    if (bitText == "1" || (bitText != "0" && Convert.ToBoolean(a.Value) == true))
                                                    {
                                                        data += 1 + ",";
                                                    }
                                                    else
                                                    {
                                                        data += 0 + ",";
                                                    }
                                                }
                                                else
                                                {
                                                    // A null bit value becomes 0 instead of NULL.
                                                    data += 0 + ",";
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // This is the path the text "NULL" takes in the bit
                                                // branch, because the check above does not filter it
                                                // out.
                                                if (a.Value == "NULL")
                                                {
                                                    data += "NULL,";
                                                }
                                                else
                                                {
                                                    err = ex.Message;
                                                }
                                            }
                                            continue;
                                        }
                                        #endregion

                                        #region decimal
                                        // Contains is used so that declared forms such as
                                        // "numeric(18,2)" still match; for example "12.50" is
                                        // written as 12.50.
                                        if (entity.DataType.Contains("numeric"))
                                        {
                                            try
                                            {
                                                if (a.Value != null && a.Value != "NULL")
                                                {
                                                    // The decimal is rendered with the invariant culture,
                                                    // so its decimal separator does not depend on the
                                                    // server's locale.
                                                    data += Convert.ToDecimal(a.Value).ToString(CultureInfo.InvariantCulture) + ",";
                                                }
                                                else
                                                {
                                                    data += "NULL,";
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                if (a.Value == "NULL")
                                                {
                                                    data += "NULL,";
                                                }
                                                else
                                                {
                                                    err = ex.Message;
                                                }
                                            }
                                            continue;
                                        }
                                        #endregion

                                        #region all others
                                        // All remaining types, such as character types, are passed
                                        // as parameters, so their text is never placed directly
                                        // into the SQL.
                                        try
                                        {
                                            if (a.Value != null && a.Value != "NULL")
                                            {
                                                string n2 = a.Value;
                                                // Numbering by parameters.Count keeps each name
                                                // unique, and two text fields give "@p0 ,@p1 ,"
                                                // before trimming.
                                                string paramName = "@p" + parameters.Count;
                                                parameters.Add(new SqlParameter(paramName, n2));
                                                data = data + paramName + " ,";
                                            }
                                            else if (a.Value == null)
                                            {
                                                // A null text value becomes an empty string literal,
                                                // while the text "NULL" becomes a SQL NULL.
                                                data += "'',";
                                            }
                                            else
                                            {
                                                data += "NULL,";
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            if (a.Value == "NULL")
                                            {
                                                data += "NULL,";
                                            }
                                            else
                                            {
                                                // Whatever conversion failed here leaves this column
                                                // without a value and only its message is kept.
                                                err = ex.Message;
                                            }
                                        }
                                        #endregion

                                    }
                                }
                            }

                            // The trailing comma is removed from each list. If no field matched,
                            // both stay null and the statement is built with empty parentheses;
                            // SQL Server then rejects it, and the catch returns that message.
                            if (name != null)
                            {
                                name = name.TrimEnd(',');
                            }
                            if (data != null)
                            {
                                data = data.TrimEnd(',');
                            }


                            // The connection is opened only after every value has been converted,
                            // so none is held during the loop.
                            con.Open();

                            // OriginalTableName goes into the statement as stored. Columns and
                            // values match only by position, so the two lists must have the same
                            // number of entries.
                            SqlCommand sqlComm = new SqlCommand("INSERT INTO " + customTable.OriginalTableName + " (" + name + ") VALUES (" + data + ")", con);
                            // The @pN placeholders in the values list resolve only through these
                            // attached parameters.
                            sqlComm.Parameters.AddRange(parameters.ToArray());
                            sqlComm.ExecuteNonQuery();
                            // The using block would also dispose the connection, and it does so
                            // even if ExecuteNonQuery throws.
                            con.Close();
                        }
                    }
                }
                // This line is reached even when the definition or its connection string was not
                // found, so those cases also report "True".
                if (err== "") { err = "True"; }

            }
            catch (Exception ex)
            {
                // Every exception from lookup, decryption, connection or execution is logged under
                // this method's name with its stack trace.
                ErrorLogHandling elHandling = new ErrorLogHandling();
                elHandling.SaveError("", "System", "CustomTableRecordRepository/AddCustomTableRecord", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddCustomTableRecord");                
                // A conversion message recorded earlier takes priority over the exception's own
                // message.
                if (err != "")
                {
                    err = err;
                }
                else
                {
                    err = ex.Message.ToString();
                }

            }
            // The result is either the success marker "True" or an error message.
            return err;
        }


    }
}
