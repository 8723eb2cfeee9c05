/*
 * Reads and updates the mail import settings kept in the MailImporters table, exchanging them as
 * MailImporterModel objects through the inherited dataContext and the base class's Update. The
 * read has no filter or order and takes the first row returned. The update copies the model's
 * fields onto the stored row and stamps the change time. Validation errors are logged with
 * per-property detail and rethrown, while other errors are rethrown without logging.
 */
namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Data.Entity.Validation;
    using System.Linq;

    /// <summary>
    /// Class For  Mail Importer Repository
    /// </summary>
    public class MailImporterRepository : BaseRepository<MailImporter, CalvoVioDBContext>, IMailImporterRepository
    {
        /// <summary>
        /// Gets the mail import setting.
        /// </summary>
        /// <returns>MailImportStting</returns>
        public MailImporterModel GetMailImportSetting()
        {
            try
            {
                // Projects every settings column into the model inside the query; with no where or
                // order by clause, the row returned first is whichever the database yields.
                var result = from form in dataContext.MailImporters
                             select new MailImporterModel
                             {
                                 MailImporterID = form.MailImporterID,
                                 Application = form.Application,
                                 MailBox = form.MailBox,
                                 SubjectFilter = form.SubjectFilter,
                                 IsActive = form.IsActive,
                                 CreatedAt = form.CreatedAt,
                                 CreatedUser = form.CreatedUser,
                                 UpdatedUser = form.UpdatedUser,
                                 UpdatedAt = form.UpdatedAt
                             };
                // Null when the table has no rows.
                return result.FirstOrDefault();
            }
            catch (Exception exObj)
            {
                // The error is logged under the method path and then rethrown to the caller.
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "MailImporterRepository/GetMailImportSetting", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at Get MailImport Setting");
                throw exObj;
            }
        }

        /// <summary>
        /// update mail import
        /// </summary>
        /// <param name="mailImporterModel">MailImporterModel</param>
        /// <returns>true/false</returns>
        public bool UpdateMailImportSetting(MailImporterModel mailImporterModel)
        {
            // The lookup sits outside the try, so errors from the query itself reach the caller
            // unlogged; a missing row gives null, and the first assignment below then throws
            // inside the try and reaches the general catch.
            MailImporter mailImporterObj = dataContext.MailImporters.FirstOrDefault(mailImportobj => mailImportobj.MailImporterID == mailImporterModel.MailImporterID); //Finding the Record
            try
            {
                mailImporterObj.Application = mailImporterModel.Application;
                mailImporterObj.MailBox = mailImporterModel.MailBox;
                mailImporterObj.MailImporterID = mailImporterModel.MailImporterID;
                mailImporterObj.SubjectFilter = mailImporterModel.SubjectFilter;
                mailImporterObj.IsActive = mailImporterModel.IsActive;
                // CreatedAt is not copied, so the stored creation time is kept, while CreatedUser
                // is overwritten from the model.
                mailImporterObj.CreatedUser = mailImporterModel.CreatedUser;
                // UpdatedAt is taken from the local clock at save time, not from the model.
                mailImporterObj.UpdatedAt = DateTime.Now;
                mailImporterObj.UpdatedUser = mailImporterModel.UpdatedUser;
                Update(mailImporterObj);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds a header naming the entity type and state plus one line per failing
                // property, logs it, then rethrows so the caller still gets the validation
                // exception.
                string errorMessages = string.Empty;
                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError error in validationResult.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "MailImporterRepository/UpdateMailImportSetting", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                // Errors other than validation failures are rethrown here without being logged.
                throw ex;
            } 
        }
    }
}
