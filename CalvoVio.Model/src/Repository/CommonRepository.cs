/*
 * Converts stored UTC dates to local time, makes token text and routes web-service file uploads.
 * Each date helper treats its input as UTC whatever its Kind and maps null to null.
 * ConvertDateFromUtcToLocal and ConvertDateFromUtcToServerLocal both land in the machine's local
 * zone. The ...DateLocal helper then drops the time. AddNewFileForWebservice picks a file
 * repository by a word in KeyField and turns any exception into a System error response, which it
 * writes to the web-service log.
 */
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Shared helpers: UTC date conversion, security token text and file upload for the web service.
    /// </summary>
    public class CommonRepository : ICommonRepository
    {
        public DateTime? ConvertDateFromUtcToLocal(DateTime? dt)
        {
            if (dt == null) { return null; }
            return ConvertDateFromUtcToLocalDate(dt.Value);
        }

        public DateTime? ConvertDateFromUtcToServerLocal(DateTime? dt)
        {
            if (dt == null) { return null; }
            // ConvertTimeFromUtc throws for a value whose Kind is Local, so SpecifyKind relabels
            // it as UTC first.
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dt.Value, DateTimeKind.Utc), TimeZoneInfo.Local);
        }

        public DateTime? ConvertDateFromUtcToServerDateLocal(DateTime? dt)
        {
            if (dt == null) { return null; }
            // Date drops the time only after the zone shift, so 23:30 UTC on a UTC+2 server gives
            // the next day at 00:00.
            return ConvertDateFromUtcToServerLocal(dt).Value.Date;
        }

        public DateTime ConvertDateFromUtcToLocalDate(DateTime dt)
        {
            // SpecifyKind relabels without shifting, so even a Local value is converted; e.g.
            // 12:00 becomes 14:00 on a UTC+2 server.
            return DateTime.SpecifyKind(dt, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// A new, unguessable token string for a SecurityToken row.
        /// </summary>
        public string GetSecuirityToken()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Hands the file to the lead, quote or policy file repository, as KeyField names
        /// (e.g. LeadID, LeadExternalReference, QuoteID, PolicyID).
        /// </summary>
        public ResponseFileWebserviceModel AddNewFileForWebservice(RequestFileModel requestfileModel, int UserId)
        {
            // This one response object serves only the two failure paths; each repository call
            // returns its own.
            ResponseFileWebserviceModel obj = new ResponseFileWebserviceModel();
            try
            {
                // ToLower makes the match case-insensitive; a null KeyField throws here and ends
                // in the catch as a System error.
                string keyField = requestfileModel.KeyField.ToLower();
                // The tests run in order, so a key holding both words, such as "leadquote", goes
                // to the lead repository; LeadID and LeadExternalReference both match here.
                if (keyField.Contains("lead"))
                {
                    return new LeadFileRepository().AddNewFileForWebserviceByLead(requestfileModel, UserId);
                }
                else if (keyField.Contains("quote"))
                {
                    return new QuoteFileRepository().AddNewFileForWebserviceByQuote(requestfileModel, UserId);
                }
                else if (keyField.Contains("policy"))
                {
                    return new PolicyFileRepository().AddNewFileForWebserviceByPolicy(requestfileModel, UserId);
                }
                else
                {
                    // When no repository matches, this Custom error is returned without a
                    // web-service log entry being written here.
                    obj.EmailAddress = requestfileModel.EmailAddress;
                    obj.CustomMessage = "The keyfield does not match available list.";
                    obj.SystemMessage = "";
                    obj.ActionName = "CommonRepository/AddNewFileForWebservice";
                    obj.ErrorType = "Custom";
                    return obj;
                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = requestfileModel.EmailAddress;
                obj.CustomMessage = "Error generating at Add File Web service.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "CommonRepository/AddNewFileForWebservice";
                obj.ErrorType = "System";
                ErrorLogHandling ObjWebServiceErrorLogHandling = new ErrorLogHandling();
                // Passes CommanHelper.GetIPAddress() as the IP. SaveWebServiceLog marks the row
                // Error because the type is not empty, and it swallows its own failures, so the
                // response is still returned.
                ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestfileModel.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                return obj;
            }
        }
    }
}
