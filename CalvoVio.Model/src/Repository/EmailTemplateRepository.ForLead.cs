/*
 * Loads lead email templates from the database and maps them into EmailTemplateModel objects
 * sorted by name. The caller's flag selects the template type: lead-confirmation templates when it
 * is true, send-email-format templates when it is false. A stored Flowmailer setting decides
 * whether templates marked for Flowmailer are kept or filtered out. Any exception is written to
 * the error log and then thrown again, so callers still see the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Transactions;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using System.Web.Security;
using OfficeOpenXml;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.Sql;
using System.Data.Entity;

namespace CalvoVio.Model.Repository
{
    public partial class EmailTemplateRepository : BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {
        /// <summary>
        /// Returns templates of one type, chosen by issendemail, with fields copied one-to-one from
        /// the entity. For example, Flowmailer off and issendemail false gives only SendEmailFormat
        /// rows whose UseFlowmailer is false or null. Enable is copied but not filtered on, so
        /// disabled templates are returned too.
        /// </summary>
        public IList<EmailTemplateModel> GetAllEmailTemplateByLead(bool issendemail)
        {
            // Left unassigned here; every branch of the try assigns it, and the catch always
            // throws, so it is definitely assigned by the return.
            IList<EmailTemplateModel> _emailTemplateList;

            try
            {

                // The setting is read on each call, so a change to it takes effect without
                // rebuilding this repository.
                var getflowmailer = new FlowmailerSettingRepository();
                var resultflowmailer = getflowmailer.GetFlowmailerSetting();



                // With Flowmailer on, the type is the only filter, so templates with UseFlowmailer
                // true, false or null are all listed.
                if(resultflowmailer.IsFlowmailer)
                {
                    // True selects lead-confirmation templates. False selects the general
                    // send-email format instead.
                    if (issendemail)
                    {


                        // ToList runs the query inside the try, so database errors surface here
                        // and reach the error log rather than a later enumeration. OrderBy sorts
                        // ascending by EmailTemplateName, applied to the projected model property.
                        _emailTemplateList = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == (int)EmailTemplateEnum.LeadConfirmEmail)
                        .Select(emailtemplate => new EmailTemplateModel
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
                            UseFlowmailer = emailtemplate.UseFlowmailer,
                        }).OrderBy(e => e.EmailTemplateName).ToList();

                    }
                    else
                    {

                        // Same projection and ordering as the lead-confirmation branch; only the
                        // template type differs.
                        _emailTemplateList = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == (int)EmailTemplateEnum.SendEmailFormat)
                        .Select(emailtemplate => new EmailTemplateModel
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

                }

                else   //no Flowmailer Type
                {

                    // Flowmailer is off, so templates flagged for Flowmailer are hidden because
                    // they could not be sent through it.
                    if (issendemail)
                    {


                        // UseFlowmailer is nullable, so null is treated the same as false; a
                        // template with no value set still appears.
                        _emailTemplateList = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == (int)EmailTemplateEnum.LeadConfirmEmail && (emailtemplate.UseFlowmailer == false || emailtemplate.UseFlowmailer == null))
                        .Select(emailtemplate => new EmailTemplateModel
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

                    else
                    {

                        // Same nullable UseFlowmailer check as the lead-confirmation branch above,
                        // applied to SendEmailFormat templates.
                        _emailTemplateList = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == (int)EmailTemplateEnum.SendEmailFormat && (emailtemplate.UseFlowmailer == false || emailtemplate.UseFlowmailer == null))
                        .Select(emailtemplate => new EmailTemplateModel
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




                }



            }
            catch (Exception ex)
            {
                // A new logger is created for each failure; logging happens before the rethrow, so
                // the error is recorded even if the caller handles it.
                ErrorLogHandling errorlog = new ErrorLogHandling();
                // Records the method path, stack trace, message and a fixed description under the
                // "System" user, with an empty first argument.
                errorlog.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateByLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Email Template By Lead");
                // Rethrowing means this method never returns a partial or empty list on failure.
                throw ex;
            }
            // May be an empty list when no template of the chosen type matches, never null on the
            // success path.
            return _emailTemplateList;

        }
    }
}
