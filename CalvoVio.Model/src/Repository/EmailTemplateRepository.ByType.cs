/*
 * Reads email template types for a security key, and email templates for a template type, from the
 * Entity Framework context. Each row is projected into a small model and sorted by name. Both
 * queries run at once through ToList, so callers get filled lists rather than deferred queries. On
 * any exception, each method logs the message and stack trace through ErrorLogHandling under a
 * location string for that method, then rethrows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Collections;
using Newtonsoft.Json.Linq;
using System.Data.Entity;

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System.Web.Caching;
using System.Data;

namespace CalvoVio.Model.Repository
{
    public partial class EmailTemplateRepository : BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {
        #region method to get EmailTemplateType
        /// <summary>
        /// method to get EmailTemplateType by securityId
        /// </summary>
        public IList<EmailTemplateTypeModel> GetAllEmailTemplateTypeBySecurityId(Int32 securityid)
        {
            try
            {
                // Where, Select and OrderBy build one query that the database runs when ToList
                // enumerates it. Sorting uses the projected name, so types come back
                // alphabetically, and a security key with no types gives an empty list rather than
                // null.
                IList<EmailTemplateTypeModel> list = (dataContext.EmailTemplateTypes.Where(emailtemplate => emailtemplate.SecurityKeyID == securityid).Select(emailtemplate =>
                                                        new EmailTemplateTypeModel
                                                        {
                                                            SecurityKeyID = emailtemplate.SecurityKeyID,
                                                            EmailTemplateTypeID = emailtemplate.EmailTemplateTypeID,
                                                            EmailTemplateTypeName = emailtemplate.EmailTemplateTypeName
                                                        }).OrderBy(et => et.EmailTemplateTypeName)).ToList();
                return list;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                // The location string joins the repository and method names, so a logged error
                // points back to this query.
                objErr.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateTypeBySecurityId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Email Template Type By Security Id");
                // Logging does not recover from the error; rethrowing leaves the caller to handle
                // it.
                throw ex;
            }
        }
        #endregion

        #region method to get EmailTemplate By EmailTemplateType
        /// <summary>
        /// method to get EmailTemplate by EmailTemplateTypeId
        /// </summary>
        public IList<EmailTemplateModel> GetAllEmailTemplateByEmailTemplateType(Int32 emailTemplateTypeID)
        {
            try
            {
                // Only the ID and name are projected, so other EmailTemplateModel properties keep
                // their defaults. For example, templates named Welcome and Alert come back with
                // Alert first.
                IList<EmailTemplateModel> list = (dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == emailTemplateTypeID).Select(emailtemplate =>
                                                        new EmailTemplateModel
                                                        {
                                                            EmailTemplateID = emailtemplate.EmailTemplateID,
                                                            EmailTemplateName = emailtemplate.EmailTemplateName
                                                        }).OrderBy(et => et.EmailTemplateName)).ToList();
                return list;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                // Same logging pattern as the type query, with this method's own location string.
                objErr.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateByEmailTemplateType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Email Template By Email Template Type");
                throw ex;
            }
        }
        #endregion
    }
}
