/*
 * Loads email templates from the data context and projects them into EmailTemplateModel objects
 * for two lookups. One resolves a template id from a system constraint's KeyValue, falls back to
 * the template named "User Activation" when that value is missing, and then returns that template.
 * The other lists templates of type 1005 sorted by name, filtered by whether the Flowmailer
 * setting is on. Both methods log any exception through ErrorLogHandling and then rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Data;
using System.Collections;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public partial class EmailTemplateRepository : BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {       
        public EmailTemplateModel GetEmailTemplateByActivationSystemConstraintID(int SystemCOnstraintID)
        {
            try
            {
                // Yields null when no constraint has this id or when its KeyValue is null; either
                // case takes the fallback branch below.
                var KeyValue = dataContext.SystemConstraints.Where(c => c.SystemConstraintID == SystemCOnstraintID)
                    .Select(c => c.KeyValue)
                    .FirstOrDefault();

                int EmailTemplateIDbySystemConstraintsID = 0;

                if (KeyValue != null)
                {
                    // KeyValue is stored as text, so "12" becomes template id 12; a non-numeric
                    // value makes Convert.ToInt32 throw, which reaches the catch block.
                    EmailTemplateIDbySystemConstraintsID = Convert.ToInt32(KeyValue);
                }
                else
                {
                    // If no template has this name, FirstOrDefault yields 0, and the lookup below
                    // then finds nothing.
                    EmailTemplateIDbySystemConstraintsID = dataContext.EmailTemplates.Where(c => c.EmailTemplateName == "User Activation")
                    .Select(c => c.EmailTemplateID)
                    .FirstOrDefault();
                }

                // The projection is part of the query, so only these columns are read from the
                // database.
                var query = dataContext.EmailTemplates.Where(email => email.EmailTemplateID == EmailTemplateIDbySystemConstraintsID).Select(email => new EmailTemplateModel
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
                    UseFlowmailer = email.UseFlowmailer
                });

                // Returns null when no template has the resolved id.
                return query.FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                // Records the method path, stack trace and message before rethrowing, so callers
                // still receive the failure.
                _errorLogHandling.SaveError("", "System", "EmailTemplateRepository/GetEmailTemplateByActivationSystemConstraintID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Email Template By System Constraint ID");
                throw ex;
            }
        }

        public IList<EmailTemplateModel> GetAllEmailTemplateByPolicy()
        {
            try
            {
                // A new settings repository is built on every call, so the Flowmailer setting is
                // read fresh each time.
                IFlowmailerSettingRepository _iFlowmailerSetting = new FlowmailerSettingRepository();

                var flowmailerSetting = _iFlowmailerSetting.GetFlowmailerSetting();

                // With Flowmailer on, every type-1005 template is listed whatever its
                // UseFlowmailer flag.
                if (flowmailerSetting.IsFlowmailer)
                {
                    var query = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == 1005)
                    .Select(emailtemplate => new EmailTemplateModel
                    {
                        EmailTemplateTypeID = emailtemplate.EmailTemplateTypeID,
                        EmailTemplateID = emailtemplate.EmailTemplateID,
                        EmailTemplateName = emailtemplate.EmailTemplateName,
                        Enable = emailtemplate.Enable,
                        QueryData = emailtemplate.QueryData,
                        QueryDataFlowmailer = emailtemplate.QueryDataFlowmailer,
                        UseFlowmailer = emailtemplate.UseFlowmailer

                    });

                    // Sorted by template name; yields an empty list, not null, when no template
                    // matches.
                    return query.OrderBy(e => e.EmailTemplateName).ToList();

                }

                else
                {
                    // With Flowmailer off, templates flagged to use it are hidden; a null flag
                    // counts as false, so templates with an unset flag still appear.
                    var query = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == 1005
                    && (emailtemplate.UseFlowmailer == false || emailtemplate.UseFlowmailer == null))
                    .Select(emailtemplate => new EmailTemplateModel
                    {
                        EmailTemplateTypeID = emailtemplate.EmailTemplateTypeID,
                        EmailTemplateID = emailtemplate.EmailTemplateID,
                        EmailTemplateName = emailtemplate.EmailTemplateName,
                        Enable = emailtemplate.Enable,
                        QueryData = emailtemplate.QueryData,
                        QueryDataFlowmailer = emailtemplate.QueryDataFlowmailer,
                        UseFlowmailer = emailtemplate.UseFlowmailer

                    });
                    // Same name ordering as the Flowmailer branch, so both lists sort alike.
                    return query.OrderBy(e => e.EmailTemplateName).ToList();
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                // Same logging as the single-template lookup, tagged with this method's path.
                _errorLogHandling.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateByPolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Email Template By Policy");
                throw ex;
            }
        }

    }
}
