using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;

namespace CalvoVio.ErrorHanddling
{
    /// <summary>
    /// Writes error and web-service log rows, each through its own CalvoVioDBContext so that a
    /// failed save pending on a repository's context is not saved again with the log row.
    /// </summary>
    public class ErrorLogHandling
    {
        /// <summary>
        /// Stores one ErrorLog row. Callers log from inside their catch blocks and rethrow, so a
        /// failure to write the log is swallowed to keep the caller's own exception.
        /// </summary>
        public void SaveError(string ipAddress, string errorType, string actionName, string stackTrace, string systemMessage, string customMessage)
        {
            try
            {
                using (CalvoVioDBContext dataContext = new CalvoVioDBContext())
                {
                    ErrorLog errorLog = new ErrorLog();
                    errorLog.IPAddress = ipAddress;
                    errorLog.ErrorType = errorType;
                    errorLog.ActionName = actionName;
                    errorLog.StackTrace = stackTrace;
                    errorLog.SystemMessage = systemMessage;
                    errorLog.CustomMessage = customMessage;
                    errorLog.CreatedDate = DateTime.Now;
                    dataContext.ErrorLogs.Add(errorLog);
                    dataContext.SaveChanges();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores one WebServiceLog row for a call that is answered without the message
        /// inspector's own entry being completed. As in the inspector, any error type other than
        /// the empty string (null included) marks the row "Error", otherwise "Processed".
        /// </summary>
        public void SaveWebServiceLog(string emailAddress, string customMessage, string systemMessage, string actionName, string ipAddress, string errorType)
        {
            try
            {
                using (CalvoVioDBContext dataContext = new CalvoVioDBContext())
                {
                    WebServiceLog webServiceLog = new WebServiceLog();
                    webServiceLog.EmailAddress = emailAddress;
                    webServiceLog.CustomMessage = customMessage;
                    webServiceLog.SystemMessage = systemMessage;
                    webServiceLog.ActionName = actionName;
                    webServiceLog.IPAddress = ipAddress;
                    webServiceLog.ErrorType = errorType;
                    webServiceLog.Status = errorType != "" ? "Error" : "Processed";
                    webServiceLog.CreatedDate = DateTime.Now;
                    dataContext.WebServiceLogs.Add(webServiceLog);
                    dataContext.SaveChanges();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
