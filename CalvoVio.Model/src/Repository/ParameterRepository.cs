/*
 * Stores and reads Parameter rows through the dataContext it inherits from BaseRepository, turning
 * entities into ParameterModel objects for callers and copying model fields back onto entities for
 * inserts and updates. Two flags decide what callers see: DeleteParameter clears IsActive, and
 * UpdateIsDeletedParameter sets IsDeleted. The list queries and the duplicate check skip deleted
 * rows. Writes set the audit fields from SessionHelper.UserID and the local clock, then pass the
 * entity to the base class's AddNew or Update. Most failures are logged through ErrorLogHandling
 * and rethrown, but entity-validation failures on insert and update are logged and returned as 0
 * or false.
 */
#region Namespace

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using static CalvoVio.Model.DTO.Enumeration;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;

#endregion Namespace

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Parameter REPOSITORY CREATED
    /// </summary>
    public class ParameterRepository : BaseRepository<Parameter, CalvoVioDBContext>, IParameterRepository
    {
        #region parameter methods

        /// <summary>
        /// GET PARAMETER METHOD
        /// </summary>
        /// <returns></returns>
        public IList<ParameterModel> GetAllParameters()
        {
            // Lists every parameter that is not soft-deleted, including inactive ones, so
            // parameters turned off by DeleteParameter still appear here.
            try
            {
                IList<ParameterModel> parameterList = new List<ParameterModel>();
                parameterList = (from parameter in dataContext.Parameters
                                 .Where(parameter => parameter.IsDeleted == false)
                                 select new ParameterModel()
                                 {
                                     // The projection runs inside the query, so only these mapped
                                     // columns are read, and sorting by Name happens after
                                     // mapping.
                                     ParameterID = parameter.ParameterID,
                                     Name = parameter.Name,
                                     Label = parameter.Label,
                                     Type = parameter.Type,
                                     CreatedAt = parameter.CreatedAt,
                                     CreatedUser = parameter.CreatedUser,
                                     UpdatedAt = parameter.UpdatedAt,
                                     UpdatedUser = parameter.UpdatedUser,
                                     IsActive = parameter.IsActive,
                                     IsMultiSelect=parameter.IsMultiSelect,
                                     ParameterData=parameter.ParameterData
                                 })
                                 .OrderBy(b => b.Name)
                                 .ToList();
                return parameterList;
            }
            catch (Exception ex)
            {
                // Each catch block in this class logs the same way: an empty first argument,
                // "System" as the user, a location string, the stack trace, the message and a
                // short description. The exception is then rethrown to the caller.
                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/GetAllParameters", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ALL Parameters.");
                throw ex;
            }
        }

        /// <summary>
        /// GET PARAMETER METHOD
        /// </summary>
        /// <returns></returns>
        public IList<ParameterModel> GetAllActiveParameters()
        {
            // Same projection and Name ordering as GetAllParameters, narrowed to rows that are
            // also active.
            try
            {
                IList<ParameterModel> parameterList = new List<ParameterModel>();
                // This filters on IsActive and on IsDeleted, so a soft-deleted parameter is not
                // returned here even while it is still active.
                parameterList = (from parameter in dataContext.Parameters
                                 .Where(parameter => parameter.IsActive == true && parameter.IsDeleted == false)
                                 select new ParameterModel()
                                 {
                                     ParameterID = parameter.ParameterID,
                                     Name = parameter.Name,
                                     Label = parameter.Label,
                                     Type = parameter.Type,
                                     CreatedAt = parameter.CreatedAt,
                                     CreatedUser = parameter.CreatedUser,
                                     UpdatedAt = parameter.UpdatedAt,
                                     UpdatedUser = parameter.UpdatedUser,
                                     IsActive = parameter.IsActive,
                                     IsMultiSelect=parameter.IsMultiSelect,
                                     ParameterData=parameter.ParameterData
                                 })
                                 .OrderBy(b => b.Name)
                                 .ToList();
                return parameterList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/GetAllActiveParameters", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Parameters.");
                throw ex;
            }
        }

        /// <summary>
        /// GET PARAMETER BY PARAMETER ID
        /// </summary>
        /// <param name="parameterId"></param>
        /// <returns></returns>
        public ParameterModel GetParameterByParameterID(int parameterId)
        {
            // Has no IsActive or IsDeleted filter, so an inactive or soft-deleted parameter is
            // still returned by its id. Returns null when no row has that id.
            try
            {
                return (from parameter in dataContext.Parameters
                        .Where(parameter => parameter.ParameterID == parameterId)
                        select new ParameterModel()
                        {
                            // Only the descriptive fields are mapped here. CreatedAt, CreatedUser,
                            // UpdatedAt and UpdatedUser are left at their defaults on the returned
                            // model.
                            ParameterID = parameter.ParameterID,
                            Name = parameter.Name,
                            Label = parameter.Label,
                            Type = parameter.Type,
                            IsActive = parameter.IsActive,
                            IsMultiSelect = parameter.IsMultiSelect,
                            ParameterData = parameter.ParameterData
                        })
                        .FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/GetParameterByParameterID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Parameter By Parameter ID");
                throw ex;
            }
        }

        /// <summary>
        /// ADD NEW PARAMETER
        /// </summary>
        /// <param name="parameterModel"></param>
        /// <returns></returns>
        public int AddNewParameter(ParameterModel parameterModel)
        {
            // Builds a new entity from the model and inserts it. The caller gets back the
            // ParameterID the entity holds after AddNew, or 0 when entity validation fails.
            try
            {
                Parameter parameter = new Parameter();
                parameter.Name = parameterModel.Name;
                parameter.Label = parameterModel.Label;
                parameter.Type = parameterModel.Type;
                parameter.IsActive = parameterModel.IsActive;
                // The creator comes from the session, not from the model, so any CreatedUser or
                // CreatedAt on the incoming model is ignored.
                parameter.CreatedUser = SessionHelper.UserID;
                parameter.CreatedAt = DateTime.Now;
                parameter.IsDeleted = false;
                // IsMultiSelect is nullable on the model and is never stored as null here: a null
                // model value becomes false, while true or false is copied as given.
                if (!parameterModel.IsMultiSelect.HasValue)
                {
                    parameter.IsMultiSelect = false;
                }
                else
                {
                    parameter.IsMultiSelect = parameterModel.IsMultiSelect;
                }
                parameter.ParameterData = parameterModel.ParameterData;
                AddNew(parameter);
                return parameter.ParameterID;
            }
            catch (DbEntityValidationException dbexp)
            {
                // Builds one readable text from the validation errors: a header naming the entity
                // type and its state, then one line per failing property with its error message.
                var errorMessages = string.Empty;

                foreach (var validationErrorse in dbexp.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrorse.Entry.Entity.GetType().Name, validationErrorse.Entry.State);

                    foreach (var validationError in validationErrorse.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/AddNewParameter", dbexp.StackTrace.ToString(), dbexp.Message.ToString(), errorMessages);
                // A validation failure is logged and reported as 0 instead of an exception, so
                // callers must treat 0 as a failed insert.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// UPDATE PARAMETER METHOD
        /// </summary>
        /// <param name="parameterModel"></param>
        /// <returns></returns>
        public bool UpdateParameter(ParameterModel parameterModel)
        {
            // Loads the tracked entity by id, overwrites its editable fields from the model and
            // saves it. Returns true on success and false on a validation failure.
            try
            {
                // If no row matches, parameter is null and the next assignment throws a
                // NullReferenceException. That exception is handled by the general catch below,
                // which logs it and rethrows.
                Parameter parameter = dataContext.Parameters.FirstOrDefault(parameterobj => parameterobj.ParameterID == parameterModel.ParameterID);
                parameter.ParameterID = parameterModel.ParameterID;
                parameter.Label = parameterModel.Label;
                parameter.Name = parameterModel.Name;
                parameter.Type = parameterModel.Type;
                parameter.IsActive = parameterModel.IsActive;
                // Only the Updated audit fields are touched, so CreatedUser and CreatedAt keep the
                // values written at insert.
                parameter.UpdatedUser = SessionHelper.UserID;
                parameter.UpdatedAt = DateTime.Now;
                // Saving through this method always clears IsDeleted, so updating a soft-deleted
                // parameter makes it visible again in the lists.
                parameter.IsDeleted = false;
                // Same null-to-false rule for IsMultiSelect as in AddNewParameter.
                if (!parameterModel.IsMultiSelect.HasValue)
                {
                    parameter.IsMultiSelect = false;
                }else
                {
                    parameter.IsMultiSelect = parameterModel.IsMultiSelect;
                }
                parameter.ParameterData = parameterModel.ParameterData;
                Update(parameter);
                return true;
            }
            catch (DbEntityValidationException dbexp)
            {
                var errorMessages = string.Empty;

                foreach (var validationErrorse in dbexp.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrorse.Entry.Entity.GetType().Name, validationErrorse.Entry.State);

                    foreach (var validationError in validationErrorse.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/UpdateParameter", dbexp.StackTrace.ToString(), dbexp.Message.ToString(), errorMessages);
                // A validation failure returns false instead of throwing. Other exceptions are
                // logged and rethrown.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/UpdateParameter", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }

        /// <summary>
        /// DELETE PARAMETER METHOD
        /// </summary>
        /// <param name="parameterId"></param>
        /// <returns></returns>
        public bool DeleteParameter(int parameterId)
        {
            // This delete only deactivates the parameter. IsDeleted stays false, so the row drops
            // out of GetAllActiveParameters but still appears in GetAllParameters and still counts
            // in IsParameterExists.
            try
            {
                Parameter parameter = GetBy(cp => cp.ParameterID == parameterId);
                if (parameter != null)
                {
                    parameter.IsActive = false;
                    Update(parameter);
                    return true;
                }
                // An id with no matching row gives false, with nothing written.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/DeleteParameter", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Parameter");
                throw ex;
            }
        }

        /// <summary>
        /// IS PARAMETER EXISTS OR NOT
        /// </summary>
        /// <param name="parameterId"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public bool IsParameterExists(int parameterId, string parameterName, int type)
        {
            // Reports whether another non-deleted parameter already has the same Name and Type.
            // The row with parameterId is left out so a parameter does not clash with itself while
            // being edited. For example, with id 5, name "Size" and type 1, the result is true
            // only if some row with an id other than 5 has name "Size", type 1 and IsDeleted
            // false. Inactive rows still count, and soft-deleted rows do not.
            try
            {
                return GetifAny(f => f.ParameterID != parameterId
                                     && f.Name == parameterName && f.Type == type && f.IsDeleted == false);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/IsParameterExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Parameter Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// UPDATE ISDELETED IN PARAMETER METHOD
        /// </summary>
        /// <param name="parameterId"></param>
        /// <returns></returns>
        public bool UpdateIsDeletedParameter(int parameterId)
        {
            try
            {
                // Soft delete: the row is kept and IsActive is left as it is, so it drops out of
                // GetAllParameters, GetAllActiveParameters and IsParameterExists but can still be
                // returned by GetParameterByParameterID.
                Parameter parameter = dataContext.Parameters.FirstOrDefault(l => l.ParameterID == parameterId);
                // Returns false without writing anything when the id is not found.
                if (parameter != null)
                {
                    // Only IsDeleted changes, and UpdatedUser and UpdatedAt are not set on this
                    // path.
                    parameter.IsDeleted = true;
                    Update(parameter);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorException = new ErrorLogHandling();
                errorException.SaveError("", "System", "ParameterRepository/UpdateIsDeletedParameter", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Parameter");
                throw ex;
            }
        }

        /// <summary>
        /// GET PARAMETER Type(Master,Filter,Both)
        /// </summary>
        /// <returns></returns>
        public IList<EnumCommonModel> GetParameterType()
        {
            // Builds a list from the ParameterTypes enum rather than the database. Each member
            // becomes one EnumCommonModel, with its integer value as Id and its member name as
            // Name, in the order Enum.GetValues returns the members.
            try
            {
                var list = Enum.GetValues(typeof(ParameterTypes))
                    .Cast<ParameterTypes>().Select(t => new EnumCommonModel { Id = (int)t, Name = t.ToString() }).ToList();
                return list;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorException = new ErrorLogHandling();
                // Unlike the other catch blocks, this one passes the client IP from
                // CommanHelper.GetIPAddress as the first logging argument, and it uses a location
                // string with a "CalvoVio/" prefix.
                errorException.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/ParameterRepository/GetParametertype", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetParametertype in ParameterRepository");
                throw ex;
            }
        }

        #endregion parameter methods
    }
}
