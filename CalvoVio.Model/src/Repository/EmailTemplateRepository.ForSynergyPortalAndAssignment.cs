/*
 * Reads email templates either by two fixed template type IDs or by a comma-separated list of
 * template IDs, and returns them as EmailTemplateModel objects. The two type-based queries use the
 * same field mapping and the same ordering by name. They differ only in the type ID and in whether
 * templates that are not enabled are kept. Their database failures are logged through
 * ErrorLogHandling and then rethrown. The ID-list method has no handler and calls
 * GetEmailTemplateByID once for each ID.
 */
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using CalvoVio.Model.DTO;
using CalvoVio.Helper;
using System.Data.Entity;
using System.Transactions;
using CalvoVio.DAL.Entity;
using CalvoVio.Model;
using System.Linq;
using CalvoVio.DAL;

using CalvoVio.ErrorHanddling;



namespace CalvoVio.Model.Repository
{
    public partial class EmailTemplateRepository : BaseRepository<EmailTemplate, CalvoVioDBContext>, IEmailTemplateRepository
    {
      
    
        public IList<EmailTemplateModel> GetAllEmailTemplateBySynergyPortal()
        {
            
            try
            {
                // Returns every template with type ID 3001, whether enabled or not. The rows are
                // sorted by name in the query, and ToList runs it inside the try so that database
                // errors reach the catch. A null UseFlowmailer is mapped to false.
                var results = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == 3001).Select(emailtemplate => new EmailTemplateModel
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
                    UseFlowmailer = emailtemplate.UseFlowmailer == null ? false : emailtemplate.UseFlowmailer
                   
                    
                }).OrderBy(e => e.EmailTemplateName).ToList();
                return results;
               
            }
            catch (Exception ex)
            {
                var objErrorHandlingRepository = new ErrorLogHandling();
                // The method path and the exception message are recorded before the exception is
                // rethrown, so callers still see the failure.
                objErrorHandlingRepository.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateBySynergyPortal", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All EmailTemplate By SynergyPortal");
                throw ex;
            }

            
        }
        public IList<EmailTemplateModel> GetAllEmailTemplateBySynergyPortalFinalize()
        {
            try
            {
                // Uses the same mapping and name ordering as the 3001 query, but keeps only type
                // 3002 rows whose Enable is true. Disabled rows are left out.
                var results = dataContext.EmailTemplates.Where(emailtemplate => emailtemplate.EmailTemplateTypeID == 3002 && emailtemplate.Enable == true).Select(emailtemplate => new EmailTemplateModel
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
                    UseFlowmailer = emailtemplate.UseFlowmailer == null ? false : emailtemplate.UseFlowmailer


                }).OrderBy(e => e.EmailTemplateName).ToList();
                return results;

            }
            catch (Exception ex)
            {
                var objErrorHandlingRepository = new ErrorLogHandling();
                objErrorHandlingRepository.SaveError("", "System", "EmailTemplateRepository/GetAllEmailTemplateBySynergyPortalFinalize", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllEmailTemplateBySynergyPortalFinalize");
                throw ex;
            }


        }
        public IList<EmailTemplateModel> GetAllEmailTemplateByAssignmentSetting(string ids)
        {
            
            // Filled in the order the IDs appear in the input string.
            IList<EmailTemplateModel> results=new List<EmailTemplateModel>();
            // A null or empty ids returns null rather than an empty list, so callers must check
            // for null.
            if (ids!="" && ids!=null)
            {
               
                // Splits on commas only. For example, "12,40" yields 12 and 40. An empty piece, as
                // in "12,,40", or a non-numeric piece makes Convert.ToInt32 throw, and nothing
                // here catches it.
                string[] AssignmentIDsArr = ids.Split(Convert.ToChar(","));


                foreach (string emailtemplateName in AssignmentIDsArr)
                {
                    
                int emailtemplateId = Convert.ToInt32(emailtemplateName);

                   // Does one lookup per ID. A repeated ID is looked up and added again, and
                   // whatever GetEmailTemplateByID returns is added unchanged.
                   var temp = GetEmailTemplateByID(emailtemplateId);
                   results.Add(temp);
                  
                }
               
                return results;
            }
            return null;
            
        }
    }
}
