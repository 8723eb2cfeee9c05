/*
 * Creates and removes link records that pair a custom page row with a custom page header, through
 * the base repository's AddNew, GetBy and Delete. Adding copies both IDs and the creating user
 * from the model and stamps the current time. If entity validation fails, the per-property errors
 * are written to the error log and the exception is rethrown. Deleting finds the record by both
 * IDs and removes it if one exists. Other failures during deletion are also logged and rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data.Entity;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    public class RowTemplateToHeaderTemplateRepository : BaseRepository<DAL.Entity.RowTemplateToHeaderTemplate, CalvoVioDBContext>, IRowTemplateToHeaderTemplateRepository
    {
        #region Methods
        /// <summary>
        /// Function to Add RowTemplateToHeaderTemplate
        /// </summary>
        public bool AddNewRowTemplateToHeaderTemplate(RowTemplateToHeaderTemplateModel rowtemplatetoheadertemplateModel)
        {
            // Returns true once AddNew completes; a failure ends in a thrown exception, never in
            // false.
            try
            {
                RowTemplateToHeaderTemplate rowtemplatetoheadertemplate = new RowTemplateToHeaderTemplate();

                rowtemplatetoheadertemplate.CustomPageHeaderID = rowtemplatetoheadertemplateModel.CustomPageHeaderID;
                rowtemplatetoheadertemplate.CustomPageRowID = rowtemplatetoheadertemplateModel.CustomPageRowID;
                // Both timestamps read the local clock separately, so on a new record they can
                // differ by a few ticks.
                rowtemplatetoheadertemplate.CreatedAt = DateTime.Now;
                rowtemplatetoheadertemplate.UpdatedAt = DateTime.Now;
                rowtemplatetoheadertemplate.CreatedUser = rowtemplatetoheadertemplateModel.CreatedUser;

                AddNew(rowtemplatetoheadertemplate);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessages = string.Empty;

                // Builds one log text from a header naming the entity type and its tracking state,
                // followed by one line per failing property with its message.
                foreach (DbEntityValidationResult validationResult in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError error in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            error.PropertyName, error.ErrorMessage);
                    }
                }
                // The collected validation text is logged with the stack trace and message before
                // the exception goes back to the caller.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "RowTemplateToHeaderTemplateRepository/AddNewRowTemplateToHeaderTemplate", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Function to Delete RowTemplateToHeaderTemplate
        /// </summary>
        public bool DeleteRowTemplateToHeaderTemplate(int customPageRowId, int customPageheaderId)
        {
            try
            {
                // Matches on both IDs at once, so the row and header pair identifies the link
                // record.
                RowTemplateToHeaderTemplate rowtemplatetoheadertemplate = GetBy(t => t.CustomPageRowID == customPageRowId && t.CustomPageHeaderID == customPageheaderId);
                if (rowtemplatetoheadertemplate != null)
                {
                    Delete(rowtemplatetoheadertemplate);
                }
                // Also true when no record matched, so a missing link counts as already deleted.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "RowTemplateToHeaderTemplateRepository/DeleteRowTemplateToHeaderTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Row Template To Header Template");
                throw ex;
            }
        }
        #endregion
    }
}
