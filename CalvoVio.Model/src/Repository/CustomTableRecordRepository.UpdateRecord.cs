/*
 * Updates one row of a user-defined table in its own SQL Server database from a dynamic record
 * whose data entries carry encoded column names and values. The table's metadata supplies the
 * field list, the data types and the connection settings. The stored password is decrypted with
 * the AES key and IV from app settings before the connection string is built. Each non-key field
 * is matched to a data entry and its value is turned into a SQL literal by type; the results are
 * joined into a SET list, while an int key field supplies the WHERE clause. The finished UPDATE
 * text runs through one SqlCommand, and the outcome comes back as a string rather than as an
 * exception.
 */
using CalvoVio.Helper;
using System.Web.UI;
using CalvoVio.ErrorHanddling;
using Newtonsoft.Json.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Web;
using CalvoVio.Model.Repository;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Transactions;


namespace CalvoVio.Model.Repository
{
    public partial class CustomTableRecordRepository : BaseRepository<Object, CalvoVio.DAL.CalvoVioDBContext>, CalvoVio.Model.Repository.Interface.ICustomTableRecordRepository
    {
        /// <summary>
        /// Returns "True" when no message was recorded, otherwise the last conversion error text or
        /// an exception message. When the table or its connection string is not found, nothing runs
        /// and "True" is still returned. Fields not named in customTableRecord.data are left out of
        /// the SET list, so their columns keep their stored values.
        /// </summary>
        public string UpdateCustomTableRecord(int customTableId, dynamic customTableRecord)
        {
            // Conversion failures write their message here and processing continues, so this value
            // decides both the normal return value and what the catch block returns.
            string strResult = "";
            try
            {
                DataTable dt = new DataTable();
                // Supplies OriginalTableName, ConnectionStringID and the field list with IsKey,
                // Name and DataType; a null result skips all database work.
                CustomTableModel customTable = customTableRepository.GetOriginalCustomTableByCustomTableID(customTableId);
                // strFields collects "[Column]=literal," pairs for the SET list; strValues holds
                // the single "[Key] = n" condition for the WHERE clause.
                string strFields = "";
                string strValues = "";
                // Set only while a key field is scanned and cleared after every field; a key value
                // of 0 counts as not found.
                string primaryKeyField = null;
                int primaryKeyValue = 0;


                if (customTable != null)
                {
                    ConnectionStringModel connectionString = connectionStringRepository.GetConnectionStringByConnectionStringID(customTable.ConnectionStringID);

                    if (connectionString != null)
                    {
                        // The stored value is hex text, so it is turned into Base64 before AES
                        // decryption; the decrypted password replaces HashedPassword on this model
                        // object for the rest of the call.
                        connectionString.HashedPassword = Encryption.aesDecrypt(Encryption.HexStringToBase64String(connectionString.HashedPassword), System.Configuration.ConfigurationManager.AppSettings["AESKey"].ToString(), System.Configuration.ConfigurationManager.AppSettings["AESIV"].ToString());
                        // Uses SQL Server authentication with the decrypted user name and password
                        // rather than Windows authentication.
                        string connectionStringValue = "Server=" + connectionString.ServerName + ";initial catalog= " + connectionString.DatabaseName + ";user id=" + connectionString.UserName + ";password="
                             + connectionString.HashedPassword + ";Min Pool Size=10; Max Pool Size=200;Trusted_Connection=false;";
                        using (SqlConnection conn = new SqlConnection(connectionStringValue))
                        {
                            // dbFieldName and dbValue carry the current field's "[Column]" and
                            // literal across the scan of data entries; they are cleared after each
                            // field, so a field with no matching entry adds nothing.
                            string fieldName;
                            string dbFieldName = null;

                            string dbValue = null;


                            // Every field is visited once, and for each one the whole data
                            // collection is scanned, so the work grows with fields times entries.
                            foreach (var field in customTable.CustomTableFieldList)
                            {
                                if (!field.IsKey)
                                {
                                    // Entries are read through dynamic binding as Name and Value;
                                    // an entry of another shape fails at run time and ends in the
                                    // outer catch.
                                    foreach (var record1 in customTableRecord.data)
                                    {
                                        fieldName = record1.Name;
                                        // Record names encode a space as 0, a hyphen as 1 and an
                                        // underscore as 2; for example the entry "Order0Date"
                                        // decodes to "Order Date" and matches that field.
                                        fieldName = fieldName.Replace("0", " ").Replace("1", "-").Replace("2", "_");
                                        // A name holding the digit 0, 1 or 2 itself is not brought back by the line above,
                                        // so the field's name is also compared in the record's form.
                                        if (field.Name == fieldName || field.Name.Replace(" ", "0").Replace("-", "1").Replace("_", "2") == record1.Name)
                                        {
                                            // Brackets let names with spaces or hyphens stand as
                                            // SQL identifiers; the trailing comma is trimmed once
                                            // the entry has been processed.
                                            dbFieldName = "[" + field.Name + "],";
                                            if (field.DataType == "int")
                                            {
                                                try
                                                {
                                                    if (record1.Value != null)
                                                    {
                                                        // Int values become unquoted literals, so "3" gives
                                                        // "3,"; text that cannot convert, such as "NULL",
                                                        // throws and is handled in the catch below.
                                                        dbValue = Convert.ToInt32(record1.Value) + ",";
                                                    }
                                                    else
                                                    {
                                                        dbValue = "NULL,";
                                                    }
                                                }
                                                catch (Exception err0)
                                                {
                                                    // The text "NULL" writes SQL NULL; any other failure
                                                    // records its message, leaves dbValue as it was and
                                                    // lets the update go on.
                                                    if (record1.Value == "NULL")
                                                    {
                                                        dbValue = "NULL,";
                                                    }
                                                    else
                                                    {
                                                        strResult = err0.Message;
                                                    }

                                                }
                                            }
                                            else if (field.DataType == "datetime")
                                            {
                                                try
                                                {
                                                    if (record1.Value != null)
                                                    {
                                                        // The date is written in the invariant culture with
                                                        // milliseconds and a T separator, and each quote has
                                                        // a space inside it, giving "'
                                                        // yyyy-MM-ddTHH:mm:ss.fff '".
                                                        dbValue = "' " + Convert.ToDateTime(record1.Value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + " '" + ",";
                                                        dbValue = dbValue.Replace("mrt", "Mar").Replace("mei", "May").Replace("okt", "Oct");
                                                    }
                                                    else
                                                    {
                                                        dbValue = "NULL,";
                                                    }
                                                }
                                                catch (Exception err)
                                                {
                                                    if (record1.Value == "NULL")
                                                    {
                                                        dbValue = "NULL,";
                                                    }
                                                    else
                                                    {
                                                        strResult = err.Message;
                                                    }

                                                }
                                            }
                                            else if (field.DataType == "bit")
                                            {
                                                try
                                                {
                                                    if (record1.Value != null)
                                                    {
                                                        string bitText = Convert.ToString(record1.Value);
                                                        // Text "1" gives 1 and "0" gives 0 without calling
                                                        // Convert.ToBoolean; other text such as "true" or
                                                        // "False" is parsed as a boolean, and text that
                                                        // cannot be parsed, like "NULL", throws into the
                                                        // catch.
                                                        if (bitText == "1" || (bitText != "0" && Convert.ToBoolean(record1.Value) == true))
                                                        {
                                                            dbValue = 1 + ",";
                                                        }
                                                        else
                                                        {
                                                            dbValue = 0 + ",";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A missing bit value is stored as 0, not NULL; only
                                                        // the literal text "NULL" reaches NULL, through the
                                                        // catch.
                                                        dbValue = 0 + ",";
                                                    }
                                                }
                                                catch (Exception err1)
                                                {
                                                    if (record1.Value == "NULL")
                                                    {
                                                        dbValue = "NULL,";
                                                    }
                                                    else
                                                    {
                                                        strResult = err1.Message;
                                                    }
                                                }
                                            }
                                            else if (field.DataType.Contains("numeric"))
                                            {
                                                // Covers types such as numeric(18,2) through the
                                                // Contains test; "NULL" is checked before
                                                // conversion, and the invariant culture keeps a dot
                                                // as decimal separator, so 12.5 is written as 12.5.
                                                try
                                                {
                                                    if (record1.Value != null)
                                                    {
                                                        if (record1.Value != "NULL")
                                                        {
                                                            dbValue = Convert.ToDecimal(record1.Value).ToString(CultureInfo.InvariantCulture) + ",";
                                                        }
                                                        else
                                                        {
                                                            dbValue = "NULL,";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        dbValue = "NULL,";
                                                    }
                                                }
                                                catch (Exception err2)
                                                {
                                                    if (record1.Value == "NULL")
                                                    {
                                                        dbValue = "NULL,";
                                                    }
                                                    else
                                                    {
                                                        strResult = err2.Message;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (record1.Value != null)
                                                    {
                                                        if (record1.Value == "NULL")
                                                        {
                                                            dbValue = "NULL,";
                                                        }
                                                        else
                                                        {
                                                            // Assigning the dynamic value to a string needs a
                                                            // runtime conversion; if that fails, the catch below
                                                            // records the message.
                                                            string voc = record1.Value;

                                                            // Single quotes are doubled so the text stays one
                                                            // SQL string literal: it's becomes 'it''s' followed
                                                            // by a space, which the later TrimEnd(',') leaves in
                                                            // place.
                                                            dbValue = "'" + voc.Replace("'", "''") + "' ,";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // For text types a missing value is stored as an
                                                        // empty string, while only the text "NULL" stores
                                                        // SQL NULL.
                                                        dbValue = "'',";
                                                    }
                                                }
                                                catch (Exception err3)
                                                {
                                                    if (record1.Value == "NULL")
                                                    {
                                                        dbValue = "NULL,";
                                                    }
                                                    else
                                                    {
                                                        strResult = err3.Message;
                                                    }
                                                }
                                            }

                                        }
                                        // Runs after every entry, whether it matched or not; the
                                        // two variables keep the last match, so when two entries
                                        // decode to the same field the later one wins, and
                                        // trimming an already trimmed value changes nothing.
                                        if (dbFieldName != null)
                                        {
                                            dbFieldName = dbFieldName.TrimEnd(',');
                                        }
                                        if (dbValue != null)
                                        {
                                            dbValue = dbValue.TrimEnd(',');
                                        }
                                    }
                                    if (dbFieldName != null)
                                    {
                                        // Appends one assignment such as "[Qty]=3,"; the comma
                                        // separates pairs, and the last one is trimmed before the
                                        // command is built.
                                        strFields = strFields + dbFieldName + "=" + dbValue + ",";
                                    }
                                    dbFieldName = null;
                                    dbValue = null;
                                }
                                else
                                {

                                    // A key field never goes into the SET list; its entry only
                                    // supplies the WHERE value, and only when the field's type is
                                    // "int".
                                    foreach (var record2 in customTableRecord.data)
                                    {
                                        fieldName = record2.Name;
                                        fieldName = fieldName.Replace("0", " ").Replace("1", "-").Replace("2", "_");
                                        // A name holding the digit 0, 1 or 2 itself is not brought back by the line above,
                                        // so the field's name is also compared in the record's form.
                                        if (field.Name == fieldName || field.Name.Replace(" ", "0").Replace("-", "1").Replace("_", "2") == record2.Name)
                                        {
                                            primaryKeyField = "[" + field.Name + "]";
                                            if (field.DataType == "int")
                                            {
                                                if(record2.Value != null)
                                                {
                                                    // A key of another type leaves primaryKeyValue at 0,
                                                    // which the check below treats as no key.
                                                    primaryKeyValue = Convert.ToInt32(record2.Value);
                                                }
                                            }
                                        }

                                    }

                                }
                                // Runs for every field, but only a key field sets primaryKeyField,
                                // so each key with a non-zero value overwrites strValues and the
                                // last one in field order wins; several keys are never combined.
                                if (primaryKeyField != null && primaryKeyValue != 0)
                                {
                                    strValues = primaryKeyField + " = " + primaryKeyValue;
                                }
                                dbFieldName = null;
                                dbValue = null;
                                primaryKeyField = null;
                                primaryKeyValue = 0;
                            }

                            if (strFields != null)
                            {
                                // Drops the comma after the last assignment, so "[Name]='it''s'
                                // ,[Qty]=3," becomes "[Name]='it''s' ,[Qty]=3".
                                strFields = strFields.TrimEnd(',');
                            }
                            // The connection is opened before the key check, so it is also opened
                            // on the error path; the using block disposes it either way.
                            conn.Open();
                            if (strValues != null && strValues != "")
                            {
                                // OriginalTableName is placed as given, without brackets; with key
                                // Id the text reads, for example, "Update Orders SET
                                // [Name]='it''s' ,[Qty]=3 where [Id] = 7". The command runs even
                                // when a conversion message was recorded.
                                SqlCommand cmd = new SqlCommand("Update " + customTable.OriginalTableName + " SET " + strFields + " where " + strValues, conn);
                                int i = cmd.ExecuteNonQuery();
                                if (i == 1)
                                {

                                }
                            }
                            else
                            {
                                // A missing key entry, a null key value, a non-int key or a key of
                                // 0 all end here; the error is logged and its message becomes the
                                // result.
                                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                                objErrorLog.SaveError("", "System", "CustomTableRecordRepository/UpdateCustomTableRecord", "", "this update record primary key not avaliable", "Error generating at UpdateCustomTableRecord");
                                strResult = "this update record primary key not avaliable";
                            }
                            conn.Close();
                        }

                        
                    }
                }
                // An empty strResult means no conversion failed and a key was found; otherwise the
                // recorded message is returned even though the update may already have run.
                if (strResult == "")
                {
                    return "True";
                }
                else
                {
                    return strResult;
                }

            }
            catch (Exception err)
            {
                // Exceptions from the lookups, decryption, opening the connection or running the
                // command land here and are logged with their stack trace.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "CustomTableRecordRepository/UpdateCustomTableRecord", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at UpdateCustomTableRecord");
                // A message recorded earlier by a failed conversion is returned in preference to
                // the exception's own message.
                if (strResult != "")
                {
                    return strResult;
                }
                else
                {
                    return err.Message.ToString();
                }
            }

        }


      }


    }
