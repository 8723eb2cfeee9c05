/*
 * Deletes one row from a user-defined table that lives in an external database. It loads the
 * table's metadata, then the connection-string record it points to, and decrypts the stored
 * password. It then finds the table's key column and runs a DELETE that matches that column to the
 * record id. The result is true only when exactly one row was removed, and any exception is logged
 * and reported as false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Data;
namespace CalvoVio.Model.Repository
{
    public partial class CustomTableRecordRepository : BaseRepository<Object, CalvoVioDBContext>, ICustomTableRecordRepository
    {
        /// <summary>
        /// Each repository instance creates its own metadata lookups, which the delete uses to find
        /// the table and its connection details.
        /// </summary>
        IConnectionStringRepository connectionStringRepository = new ConnectionStringRepository();
        ICustomTableRepository customTableRepository = new CustomTableRepository();

        public bool DeleteCustomTableRecord(int customTableId, int customTableRecordId)
        {
            bool flag;
            try
            {
                // Starting at false means every early exit returns false, such as a missing table
                // or a missing connection-string record.
                flag = false;
                DataTable dataTable = new DataTable();
                CustomTableModel originalCustomTableByCustomTableID = this.customTableRepository.GetOriginalCustomTableByCustomTableID(customTableId);
                if (originalCustomTableByCustomTableID != null)
                {
                    ConnectionStringModel connectionStringByConnectionStringID = this.connectionStringRepository.GetConnectionStringByConnectionStringID(originalCustomTableByCustomTableID.ConnectionStringID);
                    if (connectionStringByConnectionStringID != null)
                    {

                        // The stored password is hex text. It is converted to Base64 and then
                        // AES-decrypted with the key and IV from app settings, overwriting the
                        // model's field in place.
                        connectionStringByConnectionStringID.HashedPassword = Encryption.aesDecrypt(Encryption.HexStringToBase64String(connectionStringByConnectionStringID.HashedPassword), ConfigurationManager.AppSettings["AESKey"].ToString(), ConfigurationManager.AppSettings["AESIV"].ToString());
                        // Builds a SQL Server connection string that uses SQL login credentials
                        // rather than Windows authentication, with a pool of 10 to 200
                        // connections.
                        string str = string.Concat(new string[] { "Server=", connectionStringByConnectionStringID.ServerName, ";initial catalog= ", connectionStringByConnectionStringID.DatabaseName, ";user id=", connectionStringByConnectionStringID.UserName, ";password=", connectionStringByConnectionStringID.HashedPassword, ";Min Pool Size=10; Max Pool Size=200;Trusted_Connection=false;" });
                        // The key column is the first field flagged IsKey for this table, or null
                        // when none is flagged.
                        string str1 = this.dataContext.CustomTableFields.Where<CustomTableField>((CustomTableField ctf) => ctf.CustomTableID == customTableId && ctf.IsKey == true).Select<CustomTableField, string>((CustomTableField ctf) => ctf.Name).FirstOrDefault<string>();
                        // A zero record id or a missing key column skips the delete, so no command
                        // is sent.
                        if (str1 != null && str1 != "" && customTableRecordId != 0)
                        {
                            using (SqlConnection sqlConnection = new SqlConnection(str))
                            {
                                sqlConnection.Open();
                                // The table and column names are written into the command text,
                                // while only the record value is passed as a parameter.
                                using (SqlCommand sqlCommand = new SqlCommand(string.Concat(new object[] { "DELETE FROM ", originalCustomTableByCustomTableID.OriginalTableName, " WHERE ", str1, " = @recordId" }), sqlConnection))
                                {
                                    sqlCommand.Parameters.AddWithValue("@recordId", customTableRecordId.ToString());
                                    int num = sqlCommand.ExecuteNonQuery();
                                    // Zero matching rows gives false. More than one also gives
                                    // false, even though those rows have already been deleted.
                                    if (num == 1)
                                    {
                                        flag = true;
                                    }
                                }
                                sqlConnection.Close();
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logs the stack trace and message under the "System" user, tagged with this
                // method's location.
                errorLogHandling.SaveError("", "System", "CustomTableRecordRepository/DeleteCustomTableRecord", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at DeleteCustomTableRecord");
                flag = false;
            }
            return flag;
        }
    }
}
