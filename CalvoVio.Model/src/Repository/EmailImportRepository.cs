/*
 * Reads email import rows that are not yet processed, projecting each into an EmailImportModel,
 * and writes a model's fields back onto its stored row while marking that row processed. The two
 * methods pair up: rows returned as pending are later passed to the update, and after that they no
 * longer appear in the pending list. Failures are recorded through ErrorLogHandling. Entity
 * validation failures during the update return false, while any other failure is logged and then
 * thrown again to the caller.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using Fop = CalvoVio.DAL.Entity;

namespace CalvoVio.Model.Repository
{
    public class EmailImportRepository : BaseRepository<Fop::EmailImport, CalvoVio.DAL.CalvoVioDBContext>, Interface.IEmailImportRepository
    {
        public List<EmailImportModel> GetAllEmailImportByIsProcessed()
        {
            try
            {
                // The projection runs inside the query, and ToList executes it right away, so any
                // database error is raised inside this try and gets logged.
                return dataContext.EmailImports.Where(mailImport => mailImport.IsProcessed == false).Select(mailImport => new EmailImportModel()
                {
                    Body = mailImport.Body,
                    BodyHTML = mailImport.BodyHTML,
                    From = mailImport.From,
                    CreatedAt = mailImport.CreatedAt,
                    IsProcessed = mailImport.IsProcessed,
                    EmailDate = mailImport.EmailDate,
                    Subject = mailImport.Subject,
                    EmailImportID = mailImport.EmailImportID,
                    To = mailImport.To,
                    XML = mailImport.XML,
                    EmailLogUniqueID = mailImport.EmailLogUniqueID,
                    EmailTime = mailImport.EmailTime,
                    EmailImportLog = mailImport.EmailImportLog
                }).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                // Records the failure under this method's path before rethrowing, so the caller
                // still sees the exception.
                obj.SaveError("", "System", "EmailImportRepository/GetAllEmailImportByIsProcessed", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All EmailImport By IsProcessed");
                throw ex;
            }
        }

        public bool UpdateEmailImport(EmailImportModel mailImport)
        {
            try
            {
                // Finds the stored row whose ID matches the model, then overwrites its fields with
                // the model's values.
                Fop::EmailImport obj = dataContext.EmailImports.FirstOrDefault(taskobj => taskobj.EmailImportID == mailImport.EmailImportID);
                obj.Body = mailImport.Body;
                obj.BodyHTML = mailImport.BodyHTML;
                obj.From = mailImport.From;
                obj.CreatedAt = mailImport.CreatedAt;
                obj.EmailDate = mailImport.EmailDate;
                obj.Subject = mailImport.Subject;
                obj.EmailImportID = mailImport.EmailImportID;
                obj.To = mailImport.To;
                obj.XML = mailImport.XML;
                obj.EmailLogUniqueID = mailImport.EmailLogUniqueID;
                obj.EmailTime = mailImport.EmailTime;
                // IsProcessed is forced to true whatever the model holds, which removes the row
                // from GetAllEmailImportByIsProcessed's results.
                obj.IsProcessed = true;
                obj.EmailImportLog = mailImport.EmailImportLog;
                // Validation errors raised by Update are caught below and become a false result
                // rather than an exception.
                Update(obj);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbValidationException)
            {
                string Message = string.Empty;
                foreach (var validationErrors in dbValidationException.EntityValidationErrors)
                {
                    // Builds a message of the form: entity type and state, followed by one line
                    // per failing property with its error text.
                    Message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        Message = Message + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "EmailImportRepository/UpdateEmailImport", dbValidationException.StackTrace.ToString(), dbValidationException.Message.ToString(), Message);
                // False tells the caller that validation failed. Other errors propagate as
                // exceptions instead.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "EmailImportRepository/UpdateEmailImport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Email Import");
                // Non-validation failures are logged with a generic description, then thrown
                // again.
                throw ex;
            }
        }
    }
}
