/*
 * Reads and writes project type rows through the Entity Framework context that the class inherits
 * from BaseRepository. Queries project each row straight into a ProjectTypeModel inside the query,
 * so only the mapped columns are fetched. Adds and updates copy fields from the model onto an
 * entity and stamp the audit fields from SessionHelper.UserID and the server clock. The entity is
 * then passed to the inherited AddNew, Update or Delete. Most failures are logged through
 * ErrorLogHandling with a method-specific location string and then rethrown, but UpdateProjectType
 * returns false on a validation failure instead.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Security;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Helper;
using System.Data;



namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository provides all the database operation related to ProjectType
    /// </summary>
    public class ProjectTypeRepository : BaseRepository<ProjectType,
                                                 CalvoVioDBContext>,
                                                 IProjectTypeRepository
    {
        private readonly CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Gets all projecttypes
        /// </summary>
        /// <returns></returns>
        public IList<ProjectTypeModel> GetAllProjectType()
        {
            try
            {
                IList<ProjectTypeModel> projecttypeList = new List<ProjectTypeModel>();
                // The projection runs inside the query, and OrderBy is applied to the projected
                // name so the sort happens in the database. An empty table yields an empty list,
                // not null.
                projecttypeList = dataContext.ProjectTypes
                    .Select(projecttype => new ProjectTypeModel()
                    {
                        ProjectTypeID = projecttype.ProjectTypeID,
                        ProjectTypeName = projecttype.ProjectTypeName,
                        CreatedAt = projecttype.CreatedAt,
                        CreatedUser = projecttype.CreatedUser,
                        UpdatedAt = projecttype.UpdatedAt,
                        UpdatedUser = projecttype.UpdatedUser,
                        IsActive=projecttype.IsActive
                    })
                    .OrderBy(pt => pt.ProjectTypeName)
                    .ToList();
                return projecttypeList;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                // The empty first argument and the "System" user are passed on every error logged
                // by this class; the location string identifies the method so log entries can be
                // traced back here.
                errorLogHandling.SaveError("", "System",
                    "ProjectTypeRepository/GetAllProjectType", ex.StackTrace.ToString(),
                    ex.Message.ToString(), "Error generating at Get All Project Type");
                // Rethrowing after logging lets callers see the failure while the log keeps the
                // message and stack trace.
                throw ex;
            }
        }
        /// <summary>
        /// Gets ProjectTypes by ProjectType ID
        /// </summary>
        /// <param name="projectTypeID">selected ProjectType ID</param>
        /// <returns>ProjectType Model</returns>
        public ProjectTypeModel GetProjectTypeByProjectTypeId(int projectTypeID)
        {
            try
            {
                // FirstOrDefault yields null when no row has the given id, so callers must handle
                // a null model rather than expect an exception.
                ProjectTypeModel projectTypeModel = dataContext.ProjectTypes
                    .Where(project => project.ProjectTypeID == projectTypeID)
                    .Select(project => new ProjectTypeModel()
                    {
                        ProjectTypeID = project.ProjectTypeID,
                        ProjectTypeName = project.ProjectTypeName,
                        CreatedAt = project.CreatedAt,
                        CreatedUser = project.CreatedUser,
                        IsActive = project.IsActive,
                        UpdatedAt = project.UpdatedAt,
                        UpdatedUser = project.UpdatedUser
                    })
                    .FirstOrDefault();
                return projectTypeModel;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System",
                    "ProjectTypeRepository/GetProjectTypeByProjectTypeId", ex.StackTrace.ToString(),
                    ex.Message.ToString(), "Error generating at GetProjectTypeByProjectTypeId");
                throw ex;
            }
        }
        /// <summary>
        /// Add new ProjectType
        /// </summary>
        /// <param name="projectTypeModel">projectType Model</param>
        /// <returns>ProjectTypeID</returns>
        public int AddNewProjectType(ProjectTypeModel projectTypeModel)
        {
            try
            {
                // Only the name and active flag come from the model; ProjectTypeID, UpdatedAt and
                // UpdatedUser are not copied, so any values the caller set for them are ignored on
                // insert.
                ProjectType tProjectType = new ProjectType();
                tProjectType.ProjectTypeName = projectTypeModel.ProjectTypeName;
                // The creator is taken from the session rather than from
                // projectTypeModel.CreatedUser, so the model's own value has no effect.
                tProjectType.CreatedUser = SessionHelper.UserID;
                tProjectType.CreatedAt = DateTime.Now;
                tProjectType.IsActive = projectTypeModel.IsActive;
                
                AddNew(tProjectType);
                // The id is read from the entity after AddNew returns, so the value returned is
                // whatever key the entity holds once AddNew has finished.
                return tProjectType.ProjectTypeID;
            }
            catch (DbEntityValidationException ex)
            {
                string Message = string.Empty;
                // Message is reassigned for each entity in the list, so the logged text holds only
                // the header and property errors of the last entity.
                foreach (DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    Message = string.Format(
                        "Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationError.Entry.Entity.GetType().Name,
                        validationError.Entry.State);
                    foreach (var error in validationError.ValidationErrors)
                    {
                        // For one entity with two failing properties, Message ends up as the
                        // header line followed by two lines of the form - Property: "Name", Error:
                        // "text".
                        Message = Message + Environment.NewLine +
                                  string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                error.PropertyName,
                                                error.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System",
                    "ProjectTypeRepository/AddNewProjectType", ex.StackTrace.ToString(),
                    ex.Message.ToString(), Message);
                // Validation failures are logged and then rethrown to the caller.
                throw ex;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown without being logged.
                throw ex;
            }
        }

        /// <summary>
        ///  Update Project Type
        /// </summary>
        /// <param name="projectTypeModel">Project Type Model</param>
        /// <returns>True</returns>
        public bool UpdateProjectType(ProjectTypeModel projectTypeModel)
        {
            try
            {
                // If no row has the model's id, tProjectType is null and the next line throws a
                // NullReferenceException, which the general catch below rethrows.
                ProjectType tProjectType = dataContext.ProjectTypes.Where(pt => pt.ProjectTypeID == projectTypeModel.ProjectTypeID).FirstOrDefault();
                tProjectType.ProjectTypeName = projectTypeModel.ProjectTypeName;
                // A caller-supplied UpdatedAt wins; otherwise the current server time is used, so
                // a null model value never clears the column.
                if (projectTypeModel.UpdatedAt.HasValue)
                {
                    tProjectType.UpdatedAt = projectTypeModel.UpdatedAt;
                }
                else
                {
                    tProjectType.UpdatedAt = DateTime.Now;
                }
                tProjectType.IsActive = projectTypeModel.IsActive;
                // The updater always comes from the session, so any UpdatedUser set on the model
                // is ignored.
                tProjectType.UpdatedUser = SessionHelper.UserID;
                Update(tProjectType);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string Message = string.Empty;
                foreach (DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    Message = string.Format(
                        "Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationError.Entry.Entity.GetType().Name,
                        validationError.Entry.State);
                    foreach (var error in validationError.ValidationErrors)
                    {
                        Message = Message + Environment.NewLine +
                                  string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                error.PropertyName,
                                                error.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System",
                    "ProjectTypeRepository/UpdateProjectType", ex.StackTrace.ToString(),
                    ex.Message.ToString(), Message);
                // Unlike AddNewProjectType, a validation failure here is logged and reported as
                // false instead of being rethrown, so callers must check the result.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks if ProjectTypeName is Already exists
        /// </summary>
        /// <param name="projectTypeID">Selected ProjectType ID</param>
        /// <param name="name">Project Type Name</param>
        /// <returns>false/true</returns>
        public bool IsProjectTypeExists(int projectTypeID,string name)
        {
            try
            {
                // The id exclusion keeps the row being edited from matching its own name. With
                // rows (1, "Web") and (2, "Mobile"), calling with (1, "Web") returns false, while
                // calling with (2, "Web") returns true.
                var retVal = GetifAny(r => r.ProjectTypeID != projectTypeID
                                       && r.ProjectTypeName == name);
                return retVal;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System",
                    "ProjectTypeRepository/IsProjectTypeExists", ex.StackTrace.ToString(),
                    ex.Message.ToString(), "Error generating at Is Project Type Exists");
                throw ex;
            }
        }

        /// <summary>
        /// Deletes ProjectType by ProjectTypeID
        /// </summary>
        /// <param name="projectTypeID">Selected ProjectType ID</param>
        /// <returns>false/true</returns>
        public bool DeleteProjectType(int projectTypeID)
        {
            try
            {
                // The entity is loaded first so that Delete receives a tracked instance; a missing
                // id is reported as false instead of raising an error.
                var objTSReturnTypes = GetBy(pt => pt.ProjectTypeID == projectTypeID);
                if (objTSReturnTypes != null)
                {
                    // Any failure from Delete, such as a database constraint rejecting the
                    // removal, reaches the catch below and is logged and rethrown.
                    Delete(objTSReturnTypes);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System",
                    "ProjectTypeRepository/DeleteProjectType", ex.StackTrace.ToString(),
                    ex.Message.ToString(), "Error generating at delete projectType");
                throw ex;
            }
        }

        /// <summary>
        /// Same projection and ordering as GetAllProjectType, but limited to rows whose IsActive
        /// flag is true.
        /// </summary>
        public IList<ProjectTypeModel> GetAllActiveProjectType()
        {
            try
            {
                IList<ProjectTypeModel> projecttypeList = new List<ProjectTypeModel>();
                // The filter runs in the database before the projection. When no type is active,
                // the result is an empty list.
                projecttypeList = dataContext.ProjectTypes.Where(projecttype => projecttype.IsActive == true)
                    .Select(projecttype => new ProjectTypeModel()
                    {
                        ProjectTypeID = projecttype.ProjectTypeID,
                        ProjectTypeName = projecttype.ProjectTypeName,
                        CreatedAt = projecttype.CreatedAt,
                        CreatedUser = projecttype.CreatedUser,
                        UpdatedAt = projecttype.UpdatedAt,
                        UpdatedUser = projecttype.UpdatedUser,
                        IsActive = projecttype.IsActive
                    })
                    .OrderBy(pt => pt.ProjectTypeName)
                    .ToList();
                return projecttypeList;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                // Logged under its own location string so that failures in the active-only list
                // can be told apart from failures in the full list.
                errorLogHandling.SaveError("", "System",
                    "ProjectTypeRepository/GetAllActiveProjectType", ex.StackTrace.ToString(),
                    ex.Message.ToString(), "Error generating at Get All Active Project Type");
                throw ex;
            }
        }
    }
}
