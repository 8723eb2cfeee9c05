/*
 * Reads the email templates whose type ID is 8 and returns them as EmailTemplateModel objects
 * sorted by name. A Flowmailer setting, looked up on every call through
 * FlowmailerSettingRepository, picks the filter: when it is on, every type-8 template is returned;
 * when it is off, templates flagged for Flowmailer are left out. Both branches copy the same
 * columns, so the returned model has the same shape either way. Any exception is logged with the
 * method's path and then thrown again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    public partial class EmailTemplateRepository : BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {
        public IList<EmailTemplateModel> GetAllEmailTemplateByQuote()
        {
            try
            {
                // A new settings repository is created on each call, so the setting is read fresh
                // rather than held by this repository.
                var flowmailrepository = new FlowmailerSettingRepository();
                FlowmailerSettingModel setting = flowmailrepository.GetFlowmailerSetting();
                // If GetFlowmailerSetting were to return null, reading IsFlowmailer would throw,
                // and that exception would be logged and rethrown by the catch block below.
                if (setting.IsFlowmailer)
                {
                    // The query is only composed here; it runs against dataContext when ToList is
                    // called below.
                    var emailTemp = from emailtemplate in dataContext.EmailTemplates
                                    where emailtemplate.EmailTemplateTypeID == 8

                                    select new EmailTemplateModel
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
                                        QueryDataFlowmailer=emailtemplate.QueryDataFlowmailer,
                                        UseFlowmailer=emailtemplate.UseFlowmailer
                                    };
                    // Ordering is added to the query before ToList, so sorting by name is part of
                    // the executed query and callers get a filled list rather than a deferred
                    // query.
                    var data = emailTemp.OrderBy(e => e.EmailTemplateName).ToList();

                    return data;
                }
                else
                {

                    // UseFlowmailer is nullable, and a null value does not match == false, so the
                    // explicit null test keeps templates whose flag was never set. For example,
                    // rows with null or false are returned and a row with true is dropped.
                    var emailTemp = from emailtemplate in dataContext.EmailTemplates
                                    where emailtemplate.EmailTemplateTypeID == 8 && (emailtemplate.UseFlowmailer == false || emailtemplate.UseFlowmailer == null)

                                    select new EmailTemplateModel
                                    {
                                        // These assignments match the Flowmailer branch field for
                                        // field, so a change to the model mapping needs to be made
                                        // in both places.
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
                                    };
                    var data = emailTemp.OrderBy(e => e.EmailTemplateName).ToList();

                    return data;
                }
                
            }
            catch (Exception ex)
            {
                ErrorHanddling.ErrorLogHandling error = new ErrorHanddling.ErrorLogHandling();
                // The stack trace, message and method path are stored together so a logged failure
                // can be traced to this query.
                error.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateByQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Email Template By Quote");
                // Rethrowing after logging lets callers still see the failure instead of receiving
                // an empty or partial list.
                throw ex;
            }
        }
    }
}
