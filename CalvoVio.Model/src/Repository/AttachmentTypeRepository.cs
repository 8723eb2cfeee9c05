/*
 * Maps attachment-type rows between the database entity and AttachmentTypeModel for listing,
 * lookup by ID, insert, update, soft delete and a name-uniqueness check. Reads query dataContext
 * directly and project into models, while writes go through the inherited AddNew and Update
 * helpers. The delete and uniqueness checks use the inherited GetBy and GetifAny. Deleting only
 * flags a row, and only the list query hides flagged rows. Failures are logged through
 * ErrorLogHandling under an "AttachmentTypeRepository/<method>" key and then rethrown, except that
 * validation failures during update are logged and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository bound to the AttachmentType entity and CalvoVioDBContext; dataContext and the
    /// AddNew, Update, GetBy and GetifAny helpers used below come from BaseRepository.
    /// </summary>
    public class AttachmentTypeRepository : BaseRepository<AttachmentType, CalvoVioDBContext>, IAttachmentTypeRepository
    {
        #region Public Methods

        /// <summary>
        /// Gets All Attachment Types
        /// </summary>
        /// <returns></returns>
        public IList<AttachmentTypeModel> GetAllAttachmentType()
        {
            try
            {
                // Drops soft-deleted rows, projects each remaining row to a model and sorts by
                // name; ToList runs the query inside the try, so database errors are caught here,
                // and an empty table gives an empty list rather than null.
                List<AttachmentTypeModel> aTypeResults = dataContext.AttachmentTypes.Where(type => type.IsDeleted == false).Select(type => new AttachmentTypeModel
                {
                    AttachmentTypeID = type.AttachmentTypeID,
                    AttachmentTypeName = type.AttachmentTypeName,
                    IsActive = type.IsActive,
                    CreatedUser = type.CreatedUser,
                    UpdatedUser = type.UpdatedUser,
                    CreatedAt = type.CreatedAt,
                    UpdatedAt = type.UpdatedAt
                }).OrderBy(fct => fct.AttachmentTypeName).ToList();
                return aTypeResults;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errHandling = new ErrorLogHandling();
                // The first argument is passed empty and the user is fixed as "System"; the stack
                // trace, message and a fixed description are stored with the method key.
                errHandling.SaveError(string.Empty, "System", "AttachmentTypeRepository/GetAllAttachmentType",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Attachment Type");

                throw ex;
            }
        }

        /// <summary>
        /// Gets specific AttachmentType using by AttachmentTypeID
        /// </summary>
        /// <param name="attachmentTypeID"></param>
        /// <returns></returns>
        public AttachmentTypeModel GetAttachmentTypeByAttachmentTypeID(int attachmentTypeID)
        {
            try
            {
                // There is no IsDeleted filter here, so a soft-deleted type is still returned by
                // its ID; an unknown ID gives null from FirstOrDefault.
                AttachmentTypeModel attachmentTypeModel = dataContext.AttachmentTypes.Where(type => type.AttachmentTypeID == attachmentTypeID).Select(type => new AttachmentTypeModel
                {
                    AttachmentTypeID = type.AttachmentTypeID,
                    AttachmentTypeName = type.AttachmentTypeName,
                    IsActive = type.IsActive,
                    CreatedUser = type.CreatedUser,
                    UpdatedUser = type.UpdatedUser,
                    CreatedAt = type.CreatedAt,
                    UpdatedAt = type.UpdatedAt
                }).FirstOrDefault();
                return attachmentTypeModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errHandling = new ErrorLogHandling();
                errHandling.SaveError(string.Empty, "System", "AttachmentTypeRepository/GetAttachmentTypeByAttachmentTypeID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get AttachmentType By AttachmentTypeID");
                throw ex;
            }
        }

        /// <summary>
        ///  add new new AttachmentType to the database
        /// </summary>
        /// <param name="attachmentTypeModel"></param>
        /// <returns></returns>
        public int AddNewAttachmentType(AttachmentTypeModel attachmentTypeModel)
        {
            try
            {
                // Builds a fresh entity from the model; IsDeleted is forced to false and CreatedAt
                // comes from the server clock, while any UpdatedAt on the model is ignored and
                // left unset.
                AttachmentType newDocumentType = new AttachmentType();
                newDocumentType.AttachmentTypeID = attachmentTypeModel.AttachmentTypeID;
                newDocumentType.AttachmentTypeName = attachmentTypeModel.AttachmentTypeName;
                newDocumentType.IsActive = attachmentTypeModel.IsActive;
                newDocumentType.CreatedUser = attachmentTypeModel.CreatedUser;
                newDocumentType.UpdatedUser = attachmentTypeModel.UpdatedUser;
                newDocumentType.IsDeleted = false;
                newDocumentType.CreatedAt = DateTime.Now;
                AddNew(newDocumentType);
                // The ID returned is read from the entity after AddNew returns, not from the
                // model.
                return newDocumentType.AttachmentTypeID;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessages = string.Empty;
                // Builds a readable log text from the validation result, for example a header
                // naming the entity type and its state followed by one "- Property: ..., Error:
                // ..." line per failed property.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errHandling = new ErrorLogHandling();
                errHandling.SaveError(string.Empty, "System", "AttachmentTypeRepository/AddNewAttachmentType",
                    dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errHandling = new ErrorLogHandling();
                errHandling.SaveError(string.Empty, "System", "AttachmentTypeRepository/AddNewAttachmentType",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Attachment Type");
                throw ex;
            }
        }

        /// <summary>
        ///  update existing AttachmentType. 
        /// </summary>
        /// <param name="attachmentTypeModel"></param>
        /// <returns></returns>
        public bool UpdateAttachmentType(AttachmentTypeModel attachmentTypeModel)
        {
            try
            {
                // Looks up the stored row by ID; if none exists the method returns false and
                // nothing is written.
                AttachmentType AttachmentTypeobj = dataContext.AttachmentTypes.FirstOrDefault(docTypeobj => docTypeobj.AttachmentTypeID == attachmentTypeModel.AttachmentTypeID);
                if (AttachmentTypeobj != null)
                {
                    AttachmentTypeobj.AttachmentTypeID = attachmentTypeModel.AttachmentTypeID;
                    AttachmentTypeobj.AttachmentTypeName = attachmentTypeModel.AttachmentTypeName;
                    AttachmentTypeobj.IsActive = attachmentTypeModel.IsActive;
                    // Every field, CreatedUser and CreatedAt included, is overwritten from the
                    // model, so the caller must send the original creation values back or they are
                    // replaced.
                    AttachmentTypeobj.CreatedUser = attachmentTypeModel.CreatedUser;
                    AttachmentTypeobj.UpdatedUser = attachmentTypeModel.UpdatedUser;
                    // Updating also clears the soft-delete flag, so saving a deleted type through
                    // this method brings it back into the list.
                    AttachmentTypeobj.IsDeleted = false;
                    AttachmentTypeobj.CreatedAt = attachmentTypeModel.CreatedAt;
                    AttachmentTypeobj.UpdatedAt = DateTime.Now;
                    Update(AttachmentTypeobj);
                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Unlike add, a validation failure here is logged and turned into a false return
                // instead of an exception, so false means either that the row was not found or
                // that its data was invalid.
                string errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errHandling = new ErrorLogHandling();
                errHandling.SaveError(string.Empty, "System", "AttachmentTypeRepository/UpdateAttachmentType",
                    dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errHandling = new ErrorLogHandling();
                errHandling.SaveError(string.Empty, "System", "AttachmentTypeRepository/UpdateAttachmentType",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Attachment Type");
                throw ex;
            }
        }

        /// <summary>
        /// Delete AttachmentType by using AttachmentTypeId
        /// </summary>
        /// <param name="attachmentTypeId"></param>
        /// <returns></returns>
        public bool DeleteAttachmentType(int attachmentTypeId)
        {
            try
            {
                // If GetBy finds nothing, no change is made, yet the method still returns true.
                var attachmentTypeObj = GetBy(wf => wf.AttachmentTypeID == attachmentTypeId);

                if (attachmentTypeObj != null)
                {
                    // Soft delete: the row stays but is flagged deleted and inactive, so
                    // GetAllAttachmentType stops listing it while lookup by ID still finds it.
                    attachmentTypeObj.IsDeleted = true;
                    attachmentTypeObj.IsActive = false;
                    Update(attachmentTypeObj);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errHandling = new ErrorLogHandling();
                errHandling.SaveError(string.Empty, "System", "AttachmentTypeRepository/DeleteAttachmentType",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Document Type");
                throw ex;
            }
        }

        /// <summary>
        ///  check weather AttachmentType Name Is Unique or not
        /// </summary>
        /// <param name="attachmentTypeId"></param>
        /// <param name="dattachmentTypeName"></param>
        /// <returns></returns>
        public bool IsAttachmentTypeExists(int attachmentTypeId, string dattachmentTypeName)
        {
            try
            {
                // Excludes the type's own ID so that keeping a type's current name on edit is not
                // a clash; the predicate does not check IsDeleted, so a deleted type's name still
                // counts as taken.
                return GetifAny(f => f.AttachmentTypeID != attachmentTypeId && f.AttachmentTypeName == dattachmentTypeName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errHandling = new ErrorLogHandling();
                errHandling.SaveError(string.Empty, "System", "AttachmentTypeRepository/IsAttachmentTypeExists",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Document Type Exists Or Not");
                throw ex;
            }
        }


        #endregion
    }
}
