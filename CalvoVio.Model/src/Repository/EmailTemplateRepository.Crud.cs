/*
 * Reads, creates, updates and deletes email template records, and lists a fixed set of security
 * keys a template can be tied to. The read and the key list project database rows into DTOs, while
 * add and update copy a DTO's fields onto an EmailTemplate entity and hand it to the inherited
 * AddNew or Update helper, working against the inherited dataContext. On failure most methods
 * record the error through ErrorLogHandling.SaveError and then rethrow. The exception is a
 * validation failure during update, which is logged and reported as false instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class EmailTemplateRepository:BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {
        /// <summary>
        /// Get the Email Template values based on Email Template Id
        /// </summary>
        /// <param name="emailtemplateId"></param>
        /// <returns></returns>
        public EmailTemplateModel GetEmailTemplateByID(int emailtemplateId)
        {
            try
            {
                EmailTemplateModel emailtemplateModel = null;
                // The projection runs as a single query, and FirstOrDefault yields null when no
                // row has this ID, so callers must handle a null result. A stored null
                // UseFlowmailer comes back as false.
                var emailtemplate = (from email in dataContext.EmailTemplates
                               where email.EmailTemplateID == emailtemplateId
                               select new EmailTemplateModel
                               {
                                  EmailTemplateID= email.EmailTemplateID,
                                  EmailTemplateName=email.EmailTemplateName,
                                  Subject=email.Subject,
                                  EmailBody=email.EmailBody,
                                  SecurityKeyID=email.SecurityKeyID,
                                  EmailTemplateTypeID=email.EmailTemplateTypeID,
                                  QueryData=email.QueryData,
                                  Enable = email.Enable,
                                  CreatedAt=email.CreatedAt,
                                  UpdatedAt=email.UpdatedAt,
                                  CreatedUser = email.CreatedUser,
                                  UpdatedUser = email.UpdatedUser,
                                  IsMessageRequired=email.IsMessageRequired,
                                  SystemConstraintID = email.SystemConstraintID,
                                  IsRichTextFormat = email.IsRichTextFormat,
                                  QueryDataFlowmailer=email.QueryDataFlowmailer,
                                  UseFlowmailer = email.UseFlowmailer ?? false,
                               }).FirstOrDefault();

            emailtemplateModel=emailtemplate;

            return emailtemplateModel;
            }
            catch (Exception ex)
            {
                // The location and message text passed to the log are fixed strings; the rethrow
                // below still surfaces the failure to the caller.
                var Error = new ErrorLogHandling();
                Error.SaveError("", "System", "GroupRepository/GetGroupByGroupID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group By GroupID");
                throw ex;
            }
        }

        /// <summary>
        /// Add New Email Template to the DB
        /// </summary>
        /// <param name="emailTemplateModel"></param>
        /// <returns></returns>
        public int AddNewEmailTemplate(EmailTemplateModel emailTemplateModel)
        {
            try
            {
                // Every field is copied from the model, including EmailTemplateID. CreatedAt is
                // stamped here with local time, and UpdatedAt is left unset.
                var emailTemplate = new EmailTemplate();

                emailTemplate.EmailTemplateID = emailTemplateModel.EmailTemplateID;
                emailTemplate.EmailTemplateName = emailTemplateModel.EmailTemplateName;
                emailTemplate.Subject = emailTemplateModel.Subject;
                emailTemplate.EmailBody = emailTemplateModel.EmailBody;
                emailTemplate.Enable = emailTemplateModel.Enable;
                emailTemplate.QueryData = emailTemplateModel.QueryData;
                emailTemplate.SecurityKeyID = emailTemplateModel.SecurityKeyID;
                emailTemplate.EmailTemplateTypeID = emailTemplateModel.EmailTemplateTypeID;
                emailTemplate.CreatedUser = emailTemplateModel.CreatedUser;
                emailTemplate.UpdatedUser = emailTemplateModel.UpdatedUser;
                emailTemplate.SystemConstraintID = emailTemplateModel.SystemConstraintID;
                emailTemplate.IsRichTextFormat = emailTemplateModel.IsRichTextFormat;
                emailTemplate.QueryDataFlowmailer = emailTemplateModel.QueryDataFlowmailer;
                // The && binds before ?:, so the result is true only when the model value is true.
                // For example, true gives true, while false or null both give false.
                emailTemplate.UseFlowmailer = (emailTemplateModel.UseFlowmailer ?? false) && emailTemplateModel.UseFlowmailer != null ? emailTemplateModel.UseFlowmailer : false;
                emailTemplate.CreatedAt = DateTime.Now;
                // This maps a null flag to false so the stored value is never null.
                emailTemplate.IsMessageRequired = emailTemplateModel.IsMessageRequired == null ? false : emailTemplateModel.IsMessageRequired;
                // This assignment overrides the one made earlier, leaving the earlier copy with no
                // effect. A null IsRichTextFormat is therefore stored as false.
                emailTemplate.IsRichTextFormat = emailTemplateModel.IsRichTextFormat == null ? false : emailTemplateModel.IsRichTextFormat;

                AddNew(emailTemplate);

                // The returned ID is whatever the entity holds once AddNew returns. This is the
                // model's copied value unless AddNew changes it.
                return emailTemplate.EmailTemplateID;
            }
            catch (DbEntityValidationException ex)
            {

                // Builds a readable description of entity validation failures to store alongside
                // the stack trace.
                string errorMessages = string.Empty;
                foreach (var errors in ex.EntityValidationErrors)
                {
                    // Each pass of the outer loop replaces the text rather than appending to it.
                    // As a result, only the last failing entity's header and property lines reach
                    // the log.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", errors.Entry.Entity.GetType().Name, errors.Entry.State);
                    foreach (var validatError in errors.ValidationErrors)
                    {
                        // Each failed property adds one line after the header, for example: -
                        // Property: "Subject", Error: "...".
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validatError.PropertyName, validatError.ErrorMessage);
                    }
                }
                var Error = new ErrorLogHandling();
                Error.SaveError("", "System", "EmailTemplateRepository/AddNewEmailTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // After logging, a validation failure on insert still propagates to the caller.
                throw ex;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Update Email Template to the DB
        /// </summary>
        /// <param name="emailTemplateModel"></param>
        /// <returns></returns>
        public bool UpdateEmailTemplate(EmailTemplateModel emailTemplateModel)
        {
            try
            {
                // If no row matches, FirstOrDefault returns null and the first assignment below
                // throws. That exception lands in the general catch and is rethrown.
                var emailtemplate = dataContext.EmailTemplates.FirstOrDefault(email => email.EmailTemplateID == emailTemplateModel.EmailTemplateID);

                emailtemplate.EmailTemplateID = emailTemplateModel.EmailTemplateID;
                emailtemplate.EmailTemplateName = emailTemplateModel.EmailTemplateName;
                emailtemplate.Subject = emailTemplateModel.Subject;
                emailtemplate.EmailBody = emailTemplateModel.EmailBody;
                emailtemplate.Enable = emailTemplateModel.Enable;
                emailtemplate.QueryData = emailTemplateModel.QueryData;
                emailtemplate.SecurityKeyID = emailTemplateModel.SecurityKeyID;
                emailtemplate.EmailTemplateTypeID = emailTemplateModel.EmailTemplateTypeID;
                // CreatedAt and CreatedUser are not touched, so the original creation details are
                // kept on update.
                emailtemplate.UpdatedUser = emailTemplateModel.UpdatedUser;
                emailtemplate.SystemConstraintID = emailTemplateModel.SystemConstraintID;
                emailtemplate.IsRichTextFormat = emailTemplateModel.IsRichTextFormat;
                emailtemplate.QueryDataFlowmailer = emailTemplateModel.QueryDataFlowmailer;
                // This uses the same rule as on insert: only an explicit true is stored as true.
                emailtemplate.UseFlowmailer = (emailTemplateModel.UseFlowmailer ?? false) && emailTemplateModel.UseFlowmailer != null ? emailTemplateModel.UseFlowmailer : false;
                emailtemplate.UpdatedAt = DateTime.Now;
                emailtemplate.IsMessageRequired = emailTemplateModel.IsMessageRequired == null ? false : emailTemplateModel.IsMessageRequired;
                // As on insert, this second assignment decides the stored value and turns null
                // into false.
                emailtemplate.IsRichTextFormat = emailTemplateModel.IsRichTextFormat == null ? false : emailTemplateModel.IsRichTextFormat;

                // The tracked entity that was loaded above is modified in place and then passed to
                // Update.
                Update(emailtemplate);
                // Reaching this line means Update returned without throwing.
                return true;
            }
            catch (DbEntityValidationException ex)
            {

                // This builds the same validation text as the insert path, and likewise keeps only
                // the last entity's details.
                string errorMessages = string.Empty;
                foreach (var errors in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", errors.Entry.Entity.GetType().Name, errors.Entry.State);
                    foreach (var validatError in errors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validatError.PropertyName, validatError.ErrorMessage);
                    }
                }
                var Error = new ErrorLogHandling();
                Error.SaveError("", "System", "EmailTemplateRepository/UpdateEmailTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Unlike insert, a validation failure here is swallowed after logging, and the
                // caller sees false instead of an exception.
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure, including the missing-row case, is rethrown here without
                // being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Delete Email Template from the DB
        /// </summary>
        /// <param name="emailtemplateId"></param>
        /// <returns></returns>
        public bool DeleteEmailTemplate(int emailtemplateId)
        {
            try
            {             
                 // Looks up the row with the inherited GetBy helper using the ID predicate.
                 var emailtemplate = GetBy(email => email.EmailTemplateID == emailtemplateId);

                // When no row matches, nothing is deleted, but the method still returns true. A
                // true result therefore does not prove that a row was removed.
                if (emailtemplate != null)
                {
                    Delete(emailtemplate);
                }

                return true;
            }
            catch (Exception ex)
            {
                var Error = new ErrorLogHandling();
                Error.SaveError("", "System", "EmailTemplateRepository/DeleteEmailTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Email Template");
                throw ex;
            }
        }

        /// <summary>
        /// Check the Email Template already exists for the given Email Template Name or not
        /// </summary>
        /// <param name="emailtemplateId"></param>
        /// <param name="emailtemplateName"></param>
        /// <returns></returns>
        public bool IsEmailTemplateExists(int emailtemplateId, string emailtemplateName)
        {
            try
            {
                // The template's own ID is excluded, so saving an unchanged name does not count as
                // a clash. For example, with template 5 named Welcome, calling (5, "Welcome")
                // returns false, while (6, "Welcome") returns true.
                var emailtemplateExists =
                                        GetifAny(
            email =>
                   email.EmailTemplateID != emailtemplateId
                   && email.EmailTemplateName == emailtemplateName);

                return emailtemplateExists;
            }
            catch (Exception ex)
            {
                var Error = new ErrorLogHandling();
                Error.SaveError("", "System", "EmailTemplateRepository/IsEmailTemplateExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Email Template Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Main Security Keys For Email Template to select while add or update
        /// </summary>
        /// <returns></returns>
        public IList<SecurityKeyModel> GetAllMainSecurityKeyForEmailTemplate()
        {
            // Runs the stored procedure dbo.GetAllMainSecurityKey and materializes its rows before
            // filtering. The Menu == 1 test and the fixed list of nine IDs are therefore applied
            // in memory rather than by the database. A null SecurityKeyParentID becomes 0, and the
            // results are sorted by name.
            try
            {
                //Get security key details.
                List<SecurityKeyModel> securityKeyModel = dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").
                ToList().Where(modules => modules.Menu == 1 && (modules.SecurityKeyID == 7 || modules.SecurityKeyID == 35 || modules.SecurityKeyID == 71 || modules.SecurityKeyID == 109 || modules.SecurityKeyID == 141 || modules.SecurityKeyID == 127 || modules.SecurityKeyID == 208 || modules.SecurityKeyID == 286 || modules.SecurityKeyID == 2)).Select(modules => new SecurityKeyModel
                {
                    SecurityKeyName = modules.SecurityKeyName,
                    SecurityKeyID = modules.SecurityKeyID,
                    SecurityKeyParentID = modules.SecurityKeyParentID == null ? 0 : modules.SecurityKeyParentID
                }).OrderBy(e => e.SecurityKeyName).ToList();

                // If the procedure returns no rows, or none pass the filter, the result is an
                // empty list rather than null.
                return securityKeyModel;
            }
            catch (Exception ex)
            {
                var Error = new ErrorLogHandling();
                // Failures from the stored procedure call or the mapping are logged here before
                // being rethrown.
                Error.SaveError("", "System", "EmailTemplateRepository/GetAllMainSecurityKeyForEmailTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Main Security Key For Email Template");
                throw ex;
            }
        }
    }
}
