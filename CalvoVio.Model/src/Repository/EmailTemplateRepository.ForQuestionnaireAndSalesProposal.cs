/*
 * Reads enabled email templates of two fixed template type IDs, 1002 and 1003, from the
 * repository's dataContext. Each method filters and projects the rows into EmailTemplateModel
 * objects in the query. It then loads them, sorts them by EmailTemplateName in memory and returns
 * the sorted list. Any exception is logged through ErrorLogHandling with a method tag and a
 * message, then thrown again to the caller. The two methods share no state beyond dataContext and
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using System.Security.Cryptography;
using CalvoVio.Helper;
using System.Data;

namespace CalvoVio.Model.Repository
{
   public partial class EmailTemplateRepository: BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {
        #region List
        /// <summary>
        /// Returns enabled templates whose type ID is 1002, ordered by name; when no row matches,
        /// the result is an empty list rather than null.
        /// </summary>
        public IList<EmailTemplateModel> GetAllEmailTemplateByQuestionnaries()
        {
            List<EmailTemplateModel> emailtemplate;
            ErrorLogHandling exceptionLog;            
            try
            {
                // The where clause and the projection run as part of the query, but the first
                // ToList fetches the rows before OrderBy. Sorting therefore happens in memory with
                // the default string comparison, and templates with equal names keep the order the
                // query returned them in.
                var list = (from emailtemplate1 in dataContext.EmailTemplates
                            where emailtemplate1.EmailTemplateTypeID==1002
                            && emailtemplate1.Enable==true
                            select new EmailTemplateModel
                            {
                                SecurityKeyID = emailtemplate1.SecurityKeyID,
                                EmailTemplateTypeID = emailtemplate1.EmailTemplateTypeID,
                                EmailBody = emailtemplate1.EmailBody,
                                EmailTemplateID = emailtemplate1.EmailTemplateID,
                                EmailTemplateName = emailtemplate1.EmailTemplateName,
                                Subject = emailtemplate1.Subject,
                                
                                Enable = emailtemplate1.Enable,
                                QueryData = emailtemplate1.QueryData,
                                CreatedAt = emailtemplate1.CreatedAt,
                                CreatedUser = emailtemplate1.CreatedUser,
                                UpdatedAt = emailtemplate1.UpdatedAt,
                                UpdatedUser = emailtemplate1.UpdatedUser,
                                IsMessageRequired = emailtemplate1.IsMessageRequired,
                                SystemConstraintID = emailtemplate1.SystemConstraintID,
                                IsRichTextFormat = emailtemplate1.IsRichTextFormat,
                                QueryDataFlowmailer = emailtemplate1.QueryDataFlowmailer,
                                UseFlowmailer = emailtemplate1.UseFlowmailer,
                            }).ToList().OrderBy(e => e.EmailTemplateName);

                // OrderBy is deferred, so this second ToList is what actually performs the sort
                // and produces the concrete List that is returned.
                emailtemplate = list.ToList();

            }
            catch (Exception ex)
            {
                exceptionLog = new ErrorLogHandling();
                // The log entry records the exception's stack trace and message before the rethrow
                // below, so the error is stored even if the caller handles it.
                exceptionLog.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateByQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Email Template By Quote");

                // Rethrowing means the method either returns the full sorted list or fails; it
                // never hands back a partial result.
                throw ex;
            }
            return emailtemplate;
        }

        /// <summary>
        /// Mirrors GetAllEmailTemplateByQuestionnaries except for template type ID 1003 and the log
        /// text. A change to the projected fields has to be made in both methods to keep their
        /// results alike.
        /// </summary>
        public IList<EmailTemplateModel> GetAllSalesProposalEmailTemplate()
        {
            List<EmailTemplateModel> emailtemplate;
            ErrorLogHandling exceptionLog;
            try
            {
                var list = (from emailtemplate1 in dataContext.EmailTemplates
                            where emailtemplate1.EmailTemplateTypeID == 1003
                            && emailtemplate1.Enable == true
                            select new EmailTemplateModel
                            {
                                SecurityKeyID = emailtemplate1.SecurityKeyID,
                                EmailTemplateTypeID = emailtemplate1.EmailTemplateTypeID,
                                EmailBody = emailtemplate1.EmailBody,
                                EmailTemplateID = emailtemplate1.EmailTemplateID,
                                EmailTemplateName = emailtemplate1.EmailTemplateName,
                                Subject = emailtemplate1.Subject,
                                
                                Enable = emailtemplate1.Enable,
                                QueryData = emailtemplate1.QueryData,
                                CreatedAt = emailtemplate1.CreatedAt,
                                CreatedUser = emailtemplate1.CreatedUser,
                                UpdatedAt = emailtemplate1.UpdatedAt,
                                UpdatedUser = emailtemplate1.UpdatedUser,
                                IsMessageRequired = emailtemplate1.IsMessageRequired,
                                SystemConstraintID = emailtemplate1.SystemConstraintID,
                                IsRichTextFormat = emailtemplate1.IsRichTextFormat,
                                QueryDataFlowmailer = emailtemplate1.QueryDataFlowmailer,
                                UseFlowmailer = emailtemplate1.UseFlowmailer,

                            }).ToList().OrderBy(e => e.EmailTemplateName);

                // As above, this ToList runs the deferred name sort and gives the returned List.
                emailtemplate = list.ToList();

            }
            catch (Exception ex)
            {
                exceptionLog = new ErrorLogHandling();
                // The logged tag and message name this method, so failures from the two queries
                // can be told apart in the error log.
                exceptionLog.SaveError("", "System", "EmailTemplateRepository/GetAllSalesProposalEmailTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Sales Proposal Email Template");

                throw ex;
            }
            return emailtemplate;
        }
        #endregion
    }
}
