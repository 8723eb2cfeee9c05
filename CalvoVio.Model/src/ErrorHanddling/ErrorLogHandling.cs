using System;
using System.Linq;
using System.Web;
using CalvoVio.DAL;
using CalvoVio.Model.Helper;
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
        /// Logs the outcome of a web-service call: it completes the entry the message inspector
        /// opened for the call (its id is kept in the session), or stores a new WebServiceLog row
        /// where there is none. As in the inspector, any error type other than the empty string
        /// (null included) marks the row "Error", otherwise "Processed".
        /// </summary>
        public void SaveWebServiceLog(string emailAddress, string customMessage, string systemMessage, string actionName, string ipAddress, string errorType)
        {
            try
            {
                using (CalvoVioDBContext dataContext = new CalvoVioDBContext())
                {
                    int openLogId = HttpContext.Current != null && HttpContext.Current.Session != null ? SessionHelper.SessionWebServiceLogId : 0;
                    WebServiceLog webServiceLog = openLogId != 0 ? dataContext.WebServiceLogs.FirstOrDefault(log => log.LogID == openLogId) : null;
                    if (webServiceLog != null)
                    {
                        webServiceLog.UpdatedAt = DateTime.Now;
                    }
                    else
                    {
                        webServiceLog = dataContext.WebServiceLogs.Add(new WebServiceLog());
                        webServiceLog.CreatedDate = DateTime.Now;
                    }
                    webServiceLog.EmailAddress = emailAddress;
                    webServiceLog.CustomMessage = customMessage;
                    webServiceLog.SystemMessage = systemMessage;
                    webServiceLog.ActionName = actionName;
                    webServiceLog.IPAddress = ipAddress;
                    webServiceLog.ErrorType = errorType;
                    webServiceLog.Status = errorType != "" ? "Error" : "Processed";
                    dataContext.SaveChanges();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
