/*
 * Manages the link rows that give a project access to a project module. Reads go through two
 * stored procedures or through LINQ over ProjectModulePermissions and ProjectModules, and writes
 * go through the base repository's AddNew, Update and Delete. Every read returns
 * ProjectModulePermissionModel items sorted by ModuleName. Adding and deleting both find a row by
 * the pair of project ID and module ID, so adding the same pair twice through this class does not
 * insert a second row. Each catch logs through ErrorLogHandling.SaveError with the class and
 * method name before rethrowing, except the general catch in AddProjectModulePermission, which
 * only rethrows.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Inherits dataContext and the AddNew, Update and Delete helpers from BaseRepository, typed to
    /// the ProjectModulePermission entity and CalvoVioDBContext.
    /// </summary>
    public class ProjectModulePermissionRepository : BaseRepository<ProjectModulePermission, CalvoVioDBContext>, IProjectModulePermissionRepository
    {
        /// <summary>
        /// GetAssignProjectModuleToProject
        /// </summary>
        /// <param name="projectID">projectID</param>
        /// <param name="projectModuleID">projectModuleID</param>
        /// <returns>IList<ProjectModulePermissionModel></returns>
        public IList<ProjectModulePermissionModel> GetAssignProjectModuleToProject(int projectID,int projectModuleID)
        {
            try
            {
                // The procedure takes positional parameters, so @p0 receives projectID and @p1
                // receives projectModuleID, and swapping the arguments would query a different
                // pair. The rows are copied field by field into new model instances, with IsActive
                // left unset. Sorting by ModuleName then runs in memory after the query, using the
                // default string comparer rather than the database collation.
                List<ProjectModulePermissionModel> workitems = dataContext.Database.SqlQuery<ProjectModulePermissionModel>("dbo.GetProjectModuleToProject @p0,@p1", projectID, projectModuleID).
                    Select(gro => new ProjectModulePermissionModel
                    {
                        ProjectModuleID = gro.ProjectModuleID,
                        ModuleName = gro.ModuleName,
                        CreatedUser = gro.CreatedUser,
                        UpdatedUser = gro.UpdatedUser,
                        CreatedAt = gro.CreatedAt,
                        UpdatedAt = gro.UpdatedAt,
                        ProjectID = gro.ProjectID
                    }).OrderBy(g => g.ModuleName).
                    ToList();

                return workitems;
            }
            catch (Exception ex)
            {
                // The logged message is fixed text naming the method, while the exception's own
                // message and stack trace go in separate arguments.
                var errorHanddling = new ErrorLogHandling();
                errorHanddling.SaveError("", "System", "ProjectModulePermissionRepository/GetAssignProjectModuleToProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAssignProjectModuleToProject");
                throw ex;
            }
        }

        /// <summary>
        /// AddProjectModulePermission
        /// </summary>
        /// <param name="projectmodulepermissionModel">projectmodulepermissionModel</param>
        /// <returns>bool</returns>
        public bool AddProjectModulePermission(ProjectModulePermissionModel projectmodulepermissionModel)
        {
            bool retval;

            try
            {
                // Finds the row for this exact project and module pair. FirstOrDefault yields null
                // when none exists, and null selects the insert branch below.
                ProjectModulePermission projectmodulepermission = dataContext.ProjectModulePermissions.Where(qv => qv.ProjectID == projectmodulepermissionModel.ProjectID && qv.ProjectModuleID == projectmodulepermissionModel.ProjectModuleID).FirstOrDefault();
                if (projectmodulepermission != null)
                {
                    // An existing pair is passed to Update as it was loaded, with none of its
                    // fields changed here, so adding an already assigned module still returns true
                    // and creates no second row.
                    base.Update(projectmodulepermission);
                }
                else
                {
                    var projectmodulepermissionnew = new ProjectModulePermission();
                    projectmodulepermissionnew.ProjectID = projectmodulepermissionModel.ProjectID;
                    projectmodulepermissionnew.ProjectModuleID = projectmodulepermissionModel.ProjectModuleID;
                    // DateTime.Now is read twice, so CreatedAt and UpdatedAt can differ by a few
                    // ticks, and both hold local server time.
                    projectmodulepermissionnew.CreatedAt = DateTime.Now;
                    projectmodulepermissionnew.UpdatedAt = DateTime.Now;
                    // CreatedUser comes from the current session user, and UpdatedUser stays unset
                    // on a new row.
                    projectmodulepermissionnew.CreatedUser = SessionHelper.UserID;

                    AddNew(projectmodulepermissionnew);
                }
                // Set only when the lookup and the write both finished without throwing. Every
                // failure leaves through an exception, so callers never receive false from this
                // method.
                retval = true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessages = string.Empty;
                // The text for each entity that failed validation replaces the previous entity's
                // text, so the logged detail holds the last entity's header plus one line per
                // failed property, such as - Property: "ProjectID", Error: followed by the
                // validation message.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorHanddling = new ErrorLogHandling();
                errorHanddling.SaveError("", "System", "ProjectModulePermissionRepository/AddProjectModulePermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Errors other than validation failures are rethrown here without being logged.
                throw ex;
            }
            // Reached only from the try block, since both catch blocks rethrow.
            return retval;
        }
        /// <summary>
        /// DeleteProjectModuleToProject
        /// </summary>
        /// <param name="projectmoduleID">projectmoduleID</param>
        /// <param name="projectID">projectID</param>
        /// <returns>bool</returns>
        public bool DeleteProjectModuleToProject(int projectmoduleID, int projectID)
        {
            bool status;
            ProjectModulePermission projectmodulepermission;
            try
            {
                // Starts false so that a missing row reports false instead of throwing.
                status = false;

                // Uses the same pair lookup as AddProjectModulePermission, but this method's
                // parameters come in the opposite order: module ID first, then project ID.
                projectmodulepermission = dataContext.ProjectModulePermissions.Where(ug => ug.ProjectModuleID == projectmoduleID && ug.ProjectID == projectID).FirstOrDefault();
                if (projectmodulepermission != null)
                {
                    // Only the first matching row is deleted. The return value tells the caller
                    // whether a row was found.
                    Delete(projectmodulepermission);
                    status = true;
                }
                return status;
            }
            catch (Exception ex)
            {
                var errorHanddling = new ErrorLogHandling();
                errorHanddling.SaveError("", "System", "ProjectModulePermissionRepository/DeleteProjectModuleToProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteProjectModuleToProject");
                throw ex;
            }
        }

        #region Party
        /// <summary>
        /// GetAssignProjectModuleByProjectID
        /// </summary>
        /// <param name="projectID">projectID</param>
        /// <returns>IList<ProjectModulePermissionModel></returns>
        public IList<ProjectModulePermissionModel> GetAssignProjectModuleByProjectID(int projectID)
        {
            try
            {
                // Follows the same pattern as GetAssignProjectModuleToProject with a single
                // positional parameter, where @p0 is projectID. Returns an empty list when the
                // procedure yields no rows.
                List<ProjectModulePermissionModel> workitems = dataContext.Database.SqlQuery<ProjectModulePermissionModel>("dbo.GetAssignProjectModuleListByProjectId @p0", projectID).
                    Select(gro => new ProjectModulePermissionModel
                    {
                        ProjectModuleID = gro.ProjectModuleID,
                        ModuleName = gro.ModuleName,
                        CreatedUser = gro.CreatedUser,
                        UpdatedUser = gro.UpdatedUser,
                        CreatedAt = gro.CreatedAt,
                        UpdatedAt = gro.UpdatedAt,
                        ProjectID = gro.ProjectID
                    }).OrderBy(g => g.ModuleName).
                    ToList();

                return workitems;
            }
            catch (Exception ex)
            {
                var errorHanddling = new ErrorLogHandling();
                errorHanddling.SaveError("", "System", "ProjectModulePermissionRepository/GetAssignProjectModuleByProjectID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAssignProjectModuleByProjectID");
                throw ex;
            }
        }

        /// <summary>
        /// GetProjectModuleAssignToProject
        /// </summary>
        /// <param name="projectID">projectID</param>
        /// <returns>IList<ProjectModulePermissionModel></returns>
        public IList<ProjectModulePermissionModel> GetProjectModuleAssignToProject(int projectID)
        {
            List<ProjectModulePermissionModel> projectmodules;
            try
            {
                // First round trip: collects into memory the IDs of modules linked to the project.
                // An empty list means no module is assigned.
                var projectmodulepermissions = dataContext.ProjectModulePermissions.Where(projectmodulepermission => projectmodulepermission.ProjectID == projectID).Select(projectmodulepermission => projectmodulepermission.ProjectModuleID).ToList();

                // Second round trip: the in-memory ID list becomes an IN filter on ProjectModules,
                // so inactive modules are included and sorting by ModuleName runs in the database.
                // ProjectID is set from the argument rather than read from the module row. For
                // example, links to modules 1 and 3 return modules 1 and 3 whatever their IsActive
                // value.
                projectmodules = dataContext.ProjectModules.Where(role => projectmodulepermissions.Contains(role.ProjectModuleID)).
                    Select(role => new ProjectModulePermissionModel()
                    {
                        ProjectModuleID = role.ProjectModuleID,
                        ModuleName = role.ModuleName,
                        CreatedUser = role.CreatedUser,
                        UpdatedUser = role.UpdatedUser,
                        CreatedAt = role.CreatedAt,
                        UpdatedAt = role.UpdatedAt,
                        IsActive = role.IsActive,
                        ProjectID = projectID
                    }).OrderBy(r => r.ModuleName).ToList();
            }
            catch (Exception ex)
            {
                var errorHanddling = new ErrorLogHandling();
                errorHanddling.SaveError("", "System", "ProjectModulePermissionRepository/GetProjectModuleAssignToProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetProjectModuleAssignToProject");
                throw ex;
            }
            return projectmodules;
        }

        /// <summary>
        /// GetProjectModuleNotAssignToProject
        /// </summary>
        /// <param name="projectID">projectID</param>
        /// <returns>IList<ProjectModulePermissionModel></returns>
        public IList<ProjectModulePermissionModel> GetProjectModuleNotAssignToProject(int projectID)
        {
            List<ProjectModulePermissionModel> projectmodules;
            try
            {
                // Collects the same IDs as GetProjectModuleAssignToProject, and this list decides
                // how the two methods split the modules.
                var projectmodulepermissions = dataContext.ProjectModulePermissions.Where(projectmodulepermission => projectmodulepermission.ProjectID == projectID).Select(projectmodulepermission => projectmodulepermission.ProjectModuleID).ToList();

                // Keeps only active modules whose ID is absent from the list, so the two methods'
                // results cover every module only when all are active. For example, modules 1, 2,
                // 3 and 4, with 4 inactive and links to 1 and 3, give 1 and 3 from the assigned
                // method and only 2 here. With no links at all, every active module is returned.
                projectmodules = dataContext.ProjectModules.Where(role => !projectmodulepermissions.Contains(role.ProjectModuleID) && role.IsActive == true).
                    Select(role => new ProjectModulePermissionModel()
                    {
                        ProjectModuleID = role.ProjectModuleID,
                        ModuleName = role.ModuleName,
                        CreatedUser = role.CreatedUser,
                        UpdatedUser = role.UpdatedUser,
                        CreatedAt = role.CreatedAt,
                        UpdatedAt = role.UpdatedAt,
                        IsActive = role.IsActive,
                        ProjectID = projectID
                    }).OrderBy(r => r.ModuleName).ToList();
            }
            catch (Exception ex)
            {
                var errorHanddling = new ErrorLogHandling();
                errorHanddling.SaveError("", "System", "ProjectModulePermissionRepository/GetProjectModuleNotAssignToProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetProjectModuleNotAssignToProject");
                throw ex;
            }
            return projectmodules;
        }
        #endregion
    }
}
