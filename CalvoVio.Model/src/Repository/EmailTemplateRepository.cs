/*
 * Reads email templates from the database context inherited from BaseRepository and maps each row
 * into an EmailTemplateModel. A template can be found by its name, or through a system constraint
 * whose key value holds a template ID, and the full list comes from a stored procedure sorted by
 * name. Each lookup logs any failure through ErrorLogHandling and then rethrows it, so callers
 * still see the exception.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace CalvoVio.Model.Repository
{
    public partial class EmailTemplateRepository : BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {
        #region GetEmailTemplateByEmailTemplateName
        /// <summary>
        /// Matches the name exactly and returns the first matching row, or null if none.
        /// UseFlowmailer is copied as stored here, while the other two lookups turn a null flag
        /// into false.
        /// </summary>
        public EmailTemplateModel GetEmailTemplateByEmailTemplateName(string emailTemplateName)
        {
            EmailTemplateModel Result = null;
            try
            {
                Result = dataContext.EmailTemplates.Where(email2 => email2.EmailTemplateName == emailTemplateName).Select(email => new EmailTemplateModel()
                {
                    EmailTemplateID = email.EmailTemplateID,
                    EmailTemplateName = email.EmailTemplateName,
                    Subject = email.Subject,
                    EmailBody = email.EmailBody,
                    SecurityKeyID = email.SecurityKeyID,
                    EmailTemplateTypeID = email.EmailTemplateTypeID,
                    QueryData= email.QueryData,
                    Enable= email.Enable,
                    IsMessageRequired = email.IsMessageRequired,
                    SystemConstraintID = email.SystemConstraintID,
                    IsRichTextFormat = email.IsRichTextFormat,
                    QueryDataFlowmailer = email.QueryDataFlowmailer,
                    UseFlowmailer = email.UseFlowmailer
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                // Logging happens before the rethrow, so a failed query is recorded even when the
                // caller does not handle the exception.
                objLogHandling.SaveError("", "System", "EmailTemplateRepository/GetEmailTemplateByEmailTemplateName", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Email Template By EmailTemplate Name");
                throw ex;
            }
            return Result;
        }
        #endregion

        #region GetEmailTemplateBySystemConstraintID
        public EmailTemplateModel GetEmailTemplateBySystemConstraintID(int SystemCOnstraintID)
        {
            EmailTemplateModel Result = null;
            try
            {
                // The constraint's KeyValue is text holding a template ID. For example, "12"
                // becomes 12 and selects template 12. Text that is not a number makes
                // Convert.ToInt32 throw, and the catch below logs and rethrows that error.
                string EmailTemplateIDbySystemConstraintsID1 = dataContext.SystemConstraints.Where(c => c.SystemConstraintID == SystemCOnstraintID).Select(c => c.KeyValue).FirstOrDefault();
                int EmailTemplateIDbySystemConstraintsID = 0;
                if (EmailTemplateIDbySystemConstraintsID1 != null)
                {
                    EmailTemplateIDbySystemConstraintsID = Convert.ToInt32(EmailTemplateIDbySystemConstraintsID1);
                }
                else
                {
                    // With no constraint row or a null KeyValue, the lookup falls back to the
                    // template named "Forgot Password". If that template is also absent,
                    // FirstOrDefault yields 0, and the query below then searches for ID 0.
                    EmailTemplateIDbySystemConstraintsID = dataContext.EmailTemplates.Where(c => c.EmailTemplateName == "Forgot Password").Select(c => c.EmailTemplateID).FirstOrDefault();
                }
                // Returns null when no template has the resolved ID. A null UseFlowmailer flag is
                // reported as false.
                Result = dataContext.EmailTemplates.Where(email => email.EmailTemplateID == EmailTemplateIDbySystemConstraintsID).Select(email => new EmailTemplateModel()
                {
                    EmailTemplateID = email.EmailTemplateID,
                    EmailTemplateName = email.EmailTemplateName,
                    Subject = email.Subject,
                    EmailBody = email.EmailBody,
                    SecurityKeyID = email.SecurityKeyID,
                    EmailTemplateTypeID = email.EmailTemplateTypeID,
                    QueryData = email.QueryData,
                    Enable = email.Enable,
                    IsMessageRequired = email.IsMessageRequired,
                    SystemConstraintID = email.SystemConstraintID,
                    IsRichTextFormat = email.IsRichTextFormat,
                    QueryDataFlowmailer = email.QueryDataFlowmailer,
                    UseFlowmailer = (email.UseFlowmailer==null)? false : email.UseFlowmailer
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                // The exception is logged under this method's name and then rethrown unchanged in
                // type.
                objLogHandling.SaveError("", "System", "EmailTemplateRepository/GetEmailTemplateBySystemConstraintID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Email Template By System Constraint ID");
                throw ex;
            }
            return Result;
        }
        #endregion

        #region GetAllEmailTemplate
        public IList<EmailTemplateModel> GetAllEmailTemplate()
        {
            // The list is never returned as null, because any failure rethrows. When the procedure
            // yields no rows, the result is an empty list.
            List<EmailTemplateModel> Result = null;
            try
            {
                // The stored procedure "GetAllEmailTemplatesDetails" also supplies SecurityKeyName
                // and the created/updated audit fields that the single-template lookups do not
                // map. The projection, the sort by name and ToList work on the rows the procedure
                // returns.
                Result = dataContext.EmailTemplatesDataWithSecurityNames.SqlQuery("GetAllEmailTemplatesDetails").Select(emailtemplate => new EmailTemplateModel()
                {
                    #region Select
                    EmailTemplateID = emailtemplate.EmailTemplateID,
                    EmailTemplateName = emailtemplate.EmailTemplateName,
                    Subject = emailtemplate.Subject,
                    EmailBody = emailtemplate.EmailBody,
                    Enable = emailtemplate.Enable,
                    SecurityKeyID = emailtemplate.SecurityKeyID,
                    SecurityKeyName = emailtemplate.SecurityKeyName,
                    EmailTemplateTypeID = emailtemplate.EmailTemplateTypeID,
                    QueryData = emailtemplate.QueryData,
                    CreatedAt = emailtemplate.CreatedAt,
                    UpdatedAt = emailtemplate.UpdatedAt,
                    CreatedUser = emailtemplate.CreatedUser,
                    UpdatedUser = emailtemplate.UpdatedUser,
                    IsMessageRequired = emailtemplate.IsMessageRequired,
                    SystemConstraintID = emailtemplate.SystemConstraintID,
                    IsRichTextFormat= emailtemplate.IsRichTextFormat,
                    QueryDataFlowmailer = emailtemplate.QueryDataFlowmailer,
                    UseFlowmailer = (emailtemplate.UseFlowmailer==null)? false : emailtemplate.UseFlowmailer

                    #endregion

                }).OrderBy(e => e.EmailTemplateName).ToList();

            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                // Failures while running the procedure or mapping its rows are logged here before
                // being rethrown.
                objLogHandling.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Email Template");
                throw ex;
            }

            return Result;
        }
        #endregion
    }

}
