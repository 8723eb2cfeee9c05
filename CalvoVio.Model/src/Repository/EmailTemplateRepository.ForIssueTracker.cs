/*
 * Reads the email templates whose type ID is 1001 from the database context, copies each into an
 * EmailTemplateModel and returns them sorted by template name; any failure is logged and then
 * rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    public partial class EmailTemplateRepository : BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {
        #region GetAllEmailTemplateByIssueTracker
        /// <summary>
        /// Returns an empty list, not null, when no row has type ID 1001.
        /// </summary>
        public IList<EmailTemplateModel> GetAllEmailTemplateByIssueTracker()
        {
            List<EmailTemplateModel> responseModel;
            try
            {
                // The filter, projection and ordering are built into one query that runs only at
                // ToList, so it runs inside the try block and its errors reach the catch.
                responseModel = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == 1001).Select(emailtemplate => new EmailTemplateModel
                {
                    SecurityKeyID = emailtemplate.SecurityKeyID,
                    EmailTemplateTypeID = emailtemplate.EmailTemplateTypeID,
                    EmailBody = emailtemplate.EmailBody,
                    EmailTemplateID = emailtemplate.EmailTemplateID,
                    EmailTemplateName = emailtemplate.EmailTemplateName,
                    Subject = emailtemplate.Subject,
                    Enable = emailtemplate.Enable,
                    QueryData = emailtemplate.QueryData,
                    CreatedAt = emailtemplate.CreatedAt,
                    CreatedUser = emailtemplate.CreatedUser,
                    UpdatedAt = emailtemplate.UpdatedAt,
                    UpdatedUser = emailtemplate.UpdatedUser,
                    IsMessageRequired = emailtemplate.IsMessageRequired,
                    SystemConstraintID = emailtemplate.SystemConstraintID,
                    IsRichTextFormat = emailtemplate.IsRichTextFormat,
                    QueryDataFlowmailer = emailtemplate.QueryDataFlowmailer,
                    UseFlowmailer = emailtemplate.UseFlowmailer
                }).OrderBy(e => e.EmailTemplateName).ToList();

            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                // Logs with an empty first argument and "System" as the user name, along with the
                // method path, stack trace and message.
                objErrorLog.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateByIssueTracker",
                 ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Email Template By Issue Tracker");
                // Rethrowing means the caller gets the exception and no list.
                throw ex;
            }
            // Reached only when the query succeeded, so responseModel is always assigned here.
            return responseModel;
        }
        #endregion
    }
}
