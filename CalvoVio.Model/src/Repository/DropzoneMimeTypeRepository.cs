/*
 * Saves and removes DropzoneMimeType rows through the base repository's dataContext and its
 * Update, AddNew and Delete helpers. The add method upserts: it looks up a row by the model's
 * DropzoneMimeTypeID and DropzoneSettingID, edits it in place when found, and otherwise inserts a
 * fresh entity. Failures in both methods are written to ErrorLogHandling with this class and
 * method name. Adding rethrows after logging, while deleting reports failure by returning false.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class DropzoneMimeTypeRepository : BaseRepository<DropzoneMimeType, DAL.CalvoVioDBContext>, IDropzoneMimeTypeRepository
    {
        /// <summary>
        /// Add and Update DropzoneMimeType
        /// </summary>
        public bool AddDropzoneMimeType(DropzoneMimeTypeModel dropzoneMimeTypeModel)
        {
            try
            {
                // The lookup must match both keys, so a row whose ID matches but belongs to
                // another setting is not found and leads to an insert.
                var currentMimeTypeModel = dataContext.DropzoneMimeTypes.Where( dmt => dmt.DropzoneMimeTypeID == dropzoneMimeTypeModel.DropzoneMimeTypeID &&
                                                                            dmt.DropzoneSettingID == dropzoneMimeTypeModel.DropzoneSettingID).FirstOrDefault();
                // An update needs both a match and a non-null DropzoneSettingID; for example, ID 5
                // with setting 3 matching a stored row updates it, while a null setting always
                // inserts.
                if (currentMimeTypeModel != null && dropzoneMimeTypeModel.DropzoneSettingID.HasValue)
                {
                    currentMimeTypeModel.DropzoneSettingID = dropzoneMimeTypeModel.DropzoneSettingID;
                    currentMimeTypeModel.FileSize = dropzoneMimeTypeModel.FileSize;
                    currentMimeTypeModel.MimeTypeID = dropzoneMimeTypeModel.MimeTypeID;
                    currentMimeTypeModel.StorageService = dropzoneMimeTypeModel.StorageService;
                    this.Update(currentMimeTypeModel);
                }
                else
                {
                    // The model's DropzoneMimeTypeID is not copied, so the new row is not given
                    // the caller's ID.
                    DropzoneMimeType dropzoneMimeType = new DropzoneMimeType();
                    dropzoneMimeType.DropzoneSettingID = dropzoneMimeTypeModel.DropzoneSettingID;
                    dropzoneMimeType.FileSize = dropzoneMimeTypeModel.FileSize;
                    dropzoneMimeType.MimeTypeID = dropzoneMimeTypeModel.MimeTypeID;
                    dropzoneMimeType.StorageService = dropzoneMimeTypeModel.StorageService;
                    this.AddNew(dropzoneMimeType);
                }
                // Returns true after either branch; an exception is the only way to signal failure
                // here.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessage = String.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Each entity's block starts with its type name and tracking state, followed
                    // by one line per failing property and message.
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                               validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var error = new ErrorLogHandling();
                // The composed validation text is logged before the exception is rethrown to the
                // caller.
                error.SaveError("", "System", "DropzoneMimeTypeRepository/AddDropzoneMimeType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {

                var errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "DropzoneMimeTypeRepository/AddDropzoneMimeType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Dropzone Mime Type");
                throw ex;
            }
        }

        /// <summary>
        /// Delete DropzoneMimeType by Id
        /// </summary>
        public bool DeleteDropzoneMimeType(int dropzoneMimeTypeId)
        {
            try
            {
                var currentMimeTypeModel = dataContext.DropzoneMimeTypes.Where(dmt => dmt.DropzoneMimeTypeID == dropzoneMimeTypeId).FirstOrDefault();
                // No matching row is not treated as an error: nothing is deleted and true is still
                // returned.
                if (currentMimeTypeModel != null)
                {
                    this.Delete(currentMimeTypeModel);
                }

                return true;
            }
            catch (Exception ex)
            {

                var errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "DropzoneMimeTypeRepository/DeleteDropzoneMimeType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Dropzone Mime Type");
                // Unlike AddDropzoneMimeType, the exception is swallowed after logging and
                // reported only through the false result.
                return false;
            }
        }
    }
}
