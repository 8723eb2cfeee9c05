/*
 * Reads and changes the links between users and projects, along with the designation each user
 * holds on a project, through the Entity Framework context the base repository provides. Three
 * per-project reads and the designation list use a cache. Each checks for its key first, queries
 * the database only on a miss, and stores the result unless caching is turned off globally or for
 * that key's prefix in the DisableCacheByKey app setting. The add and delete methods write through
 * the base class and then drop the three per-project keys for the affected project, so the next
 * read of that project goes back to the database. Two lookups skip the cache entirely, and
 * failures are logged through ErrorLogHandling and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Configuration;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Update, AddNew, Delete and the dataContext used by every query are inherited from
    /// BaseRepository, since none of them is declared here.
    /// </summary>
    public class ProjectAssignmentRepository : BaseRepository<ProjectAssignment, CalvoVioDBContext>, IProjectAssignmentRepository
    {

        /// <summary>
        /// Every cached read and every invalidation in this class goes through this one instance,
        /// so the key strings built by the write methods must match the ones the reads build.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Get Project Assignment By Project ID
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public IList<ProjectAssignmentModel> GetProjectAssignmentByProjectID(int projectId)
        {
            try
            {
                List<ProjectAssignmentModel> projectAssignmentModels = new List<ProjectAssignmentModel>();
                string cachekey = "";
                // The key is the method name, an underscore and the project ID, e.g. project 42
                // gives "GetProjectAssignmentByProjectID_42"; AddProjectAssignment and
                // DeleteProjectAssignToUser rebuild this exact string to evict it.
                cachekey = "GetProjectAssignmentByProjectID_" + projectId;

                // The disable flag and the per-key setting only decide whether a fresh result is
                // stored; an entry already in the cache is still returned below.
                var disableOrNotCache = CommanMethods.IsDisableCache();
                var CacheKeyDeletewithkey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cachekey))
                {
                    // The cached object is cast back to the concrete List type that was stored
                    // under this key, so only this method may write this key.
                    projectAssignmentModels = (List<ProjectAssignmentModel>)cacheProvider.Get(cachekey);
                    return projectAssignmentModels;
                }
                else
                {
                    // Rows for the project are projected to the model and sorted by
                    // ProjectAssignID, giving a stable order; a project with no assignments yields
                    // an empty list, which is cached like any other result.
                    projectAssignmentModels = dataContext.ProjectAssignments.Where(pa => pa.ProjectID == projectId).Select(pa => new ProjectAssignmentModel
                    {
                        ProjectAssignID = pa.ProjectAssignID,
                        UserID = pa.UserID,
                        UserDesignationID = pa.UserDesignationID,
                        ProjectID = pa.ProjectID,
                        CreatedAt = pa.CreatedAt,
                        CreatedUser = pa.CreatedUser,
                        UpdatedAt = pa.UpdatedAt,
                        UpdatedUser = pa.UpdatedUser
                    }).OrderBy(p => p.ProjectAssignID).ToList();
                    if (!disableOrNotCache)
                    {
                        // Everything before the first underscore plus "_" forms the prefix, e.g.
                        // "GetProjectAssignmentByProjectID_42" gives
                        // "GetProjectAssignmentByProjectID_"; if that text appears anywhere in the
                        // setting, compared case-insensitively, caching is skipped for every
                        // project ID of this method.
                        string[] sppliter = (cachekey).Split('_');
                        string cachecheck = sppliter[0].ToString() + "_";
                        if (!CacheKeyDeletewithkey.ToLower().Contains(cachecheck.ToLower()))
                        {
                            // 1440 is passed to the provider as the entry's lifetime; until it
                            // lapses or a write method removes the key, this list is what callers
                            // see.
                            cacheProvider.Set(cachekey, projectAssignmentModels, 1440);
                        }
                    }
                    // The same list is returned whether or not it was stored, so the caller gets
                    // the freshly queried data either way.
                    return projectAssignmentModels;
                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                // The error is logged with the method's path as its source before the exception is
                // rethrown to the caller.
                _errorLogHandling.SaveError("", "System", "ProjectAssignmentRepository/GetProjectAssignmentByProjectID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Project Assignment By Project ID");
                throw ex;
            }
        }

        /// <summary>
        /// Get User Assign To Project
        /// </summary>
        /// <param name="projectID"></param>
        /// <returns></returns>
        public IList<ProjectAssignmentModel> GetUserAssignToProject(int projectID)
        {
            try
            {
                List<ProjectAssignmentModel> projectAssignmentModels = new List<ProjectAssignmentModel>();
                string cachekey = "";
                // Built as "GetUserAssignToProject_" plus the ID, matching the string the write
                // methods remove.
                cachekey = ("GetUserAssignToProject_" + projectID);
                var disableOrNotCache = CommanMethods.IsDisableCache();
                var CacheKeyDeletewithkey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cachekey))
                {
                    projectAssignmentModels = (List<ProjectAssignmentModel>)cacheProvider.Get(cachekey);

                    return projectAssignmentModels;

                }
                else
                {
                    // The stored procedure receives the project ID as positional parameter @p0 and
                    // returns rows shaped as ProjectAssignmentDataByProjectID, which carry the
                    // user's display name, e-mail and designation name.
                    var q = this.dataContext.ProjectAssignmentDataByProjectIDs.SqlQuery("dbo.GetUserAssignToProjectByProjectID @p0", projectID);
                    // The ProjectID filter and the sort by DisplayName are applied to the
                    // procedure's result rows, so only rows for the requested project survive.
                    projectAssignmentModels = q.Where(project => project.ProjectID == projectID).Select(project => new ProjectAssignmentModel()
                    {
                        ProjectID = project.ProjectID,
                        UserID = project.UserID,
                        DisplayName = project.DisplayName,
                        EmailAddress = project.EmailAddress,
                        UserDesignationID = project.UserDesignationID,
                        UserDesignationName = project.UserDesignationName,
                        ProjectAssignID = project.ProjectAssignID
                    }).OrderBy(ps => ps.DisplayName).ToList();
                    if (!disableOrNotCache)
                    {
                        string[] sppliter = (cachekey).Split('_');
                        string cachecheck = sppliter[0].ToString() + "_";
                        if (!CacheKeyDeletewithkey.ToLower().Contains(cachecheck.ToLower()))
                        {
                            cacheProvider.Set(cachekey, projectAssignmentModels, 1440);
                        }
                    }
                    return projectAssignmentModels;
                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "ProjectAssignmentRepository/GetUserAssignToProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Project");
                throw ex;
            }
        }

        /// <summary>
        /// Get User Not Assign To Project
        /// </summary>
        /// <param name="projectID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserNotAssignToProject(int projectID)
        {
            try
            {
                // This is a deferred query over the IDs of users assigned to the project; it does
                // not run here and, on a cache hit, never runs at all.
                var projectAssignments = dataContext.ProjectAssignments.Where(projectAssignment => projectAssignment.ProjectID == projectID).Select(projectAssignment => projectAssignment.UserID);
                List<UserModel> userModels = new List<UserModel>();
                string cachekey = "";
                cachekey = ("GetUserNotAssignToProject_" + projectID);
                var disableOrNotCache = CommanMethods.IsDisableCache();
                var CacheKeyDeletewithkey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cachekey))
                {
                    userModels = (List<UserModel>)cacheProvider.Get(cachekey);
                    return userModels;
                }
                else
                {
                    // The assigned-ID query is composed into this one, so users with any
                    // assignment row for the project are excluded in a single database query; the
                    // list is sorted by DisplayName.
                    userModels = dataContext.Users.Where(users => !projectAssignments.Contains(users.UserID)).Select(userModel => new UserModel
                    {
                        UserID = userModel.UserID,
                        UserName = userModel.UserName,
                        HashedPassword = userModel.HashedPassword,
                        PasswordSaltKey = userModel.PasswordSaltKey,
                        CreatedAt = userModel.CreatedAt,
                        UpdatedAt = userModel.UpdatedAt,
                        EmailAddress = userModel.EmailAddress,
                        DisplayName = userModel.DisplayName,
                        PasswordResetRequired = userModel.PasswordResetRequired,
                        isActive = userModel.isActive,
                        PreferLanguage = userModel.PreferLanguage,
                        ActivationDate = userModel.ActivationDate,
                        ActivationCode = userModel.ActivationCode,
                        IsDimensionUser = userModel.IsDimensionUser,
                    }).OrderBy(ps => ps.DisplayName).ToList();

                    if (!disableOrNotCache)
                    {
                        string[] sppliter = (cachekey).Split('_');
                        string cachecheck = sppliter[0].ToString() + "_";
                        // Same prefix rule as above, here yielding "GetUserNotAssignToProject_".
                        if (!CacheKeyDeletewithkey.ToLower().Contains(cachecheck.ToLower()))
                        {
                            cacheProvider.Set(cachekey, userModels, 1440);
                        }
                    }
                    return userModels;
                }
                

            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "ProjectAssignmentRepository/GetUserNotAssignToProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Project");
                throw ex;
            }
        }

        /// <summary>
        /// Add Project Assignment
        /// </summary>
        /// <param name="projectAssignmentModel"></param>
        /// <returns></returns>
        public Boolean AddProjectAssignment(ProjectAssignmentModel projectAssignmentModel)
        {
            try
            {
                // An existing row is matched on the pair of project and user, so one user holds at
                // most one designation per project through this method.
                ProjectAssignment model = dataContext.ProjectAssignments.Where(pa => pa.ProjectID == projectAssignmentModel.ProjectID && pa.UserID == projectAssignmentModel.UserID).FirstOrDefault();
                // Only an existing row with a non-null UserID is updated, changing just its
                // designation and UpdatedAt; any other case falls through to inserting a new row.
                if (model != null && projectAssignmentModel.UserID != null)
                {
                    model.UserDesignationID = projectAssignmentModel.UserDesignationID;
                    model.UpdatedAt = DateTime.Now;
                    this.Update(model);
                    // Eviction happens after the write succeeds; if the write throws, these keys
                    // stay and the cached lists remain as they were.
                    cacheProvider.Remove("GetProjectAssignmentByProjectID" + "_" + model.ProjectID);
                    cacheProvider.Remove("GetUserAssignToProject" + "_" + model.ProjectID);
                    cacheProvider.Remove("GetUserNotAssignToProject" + "_" + model.ProjectID);
                }
                else
                {
                    // CreatedAt and UpdatedAt both take the local time at insert, so a new row
                    // starts with equal timestamps.
                    var newModel = new ProjectAssignment();
                    newModel.ProjectID = projectAssignmentModel.ProjectID;
                    newModel.UserID = projectAssignmentModel.UserID;
                    newModel.UserDesignationID = projectAssignmentModel.UserDesignationID;
                    newModel.CreatedAt = DateTime.Now;
                    newModel.UpdatedAt = DateTime.Now;
                    this.AddNew(newModel);
                    cacheProvider.Remove("GetProjectAssignmentByProjectID" + "_" + newModel.ProjectID);
                    cacheProvider.Remove("GetUserAssignToProject" + "_" + newModel.ProjectID);
                    cacheProvider.Remove("GetUserNotAssignToProject" + "_" + newModel.ProjectID);

                }
                // Reaching this line means the insert or update completed; every failure leaves
                // through a catch block instead of returning false.
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string errorMessages = string.Empty;
                // For each entity that failed validation, a header naming its type and state is
                // built, followed by one line per failing property and its message, and this text
                // goes into the log entry.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "ProjectAssignmentRepository/AddProjectAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown here without a log entry.
                throw ex;
            }
        }

        /// <summary>
        /// Delete Project Assign To User
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="projectID"></param>

        public Boolean DeleteProjectAssignToUser(int userID, int projectID)
        {
            try
            {
                // The assignment is found by the user and project pair; the key removal below uses
                // the found row's ProjectID.
                ProjectAssignment model = dataContext.ProjectAssignments.Where(pa => pa.UserID == userID && pa.ProjectID == projectID).FirstOrDefault();
                if (model != null)
                {
                    // Cache keys are removed only after the delete succeeds, so a failed delete
                    // keeps the cached lists.
                    this.Delete(model);
                    cacheProvider.Remove("GetProjectAssignmentByProjectID" + "_" + model.ProjectID);
                    cacheProvider.Remove("GetUserAssignToProject" + "_" + model.ProjectID);
                    cacheProvider.Remove("GetUserNotAssignToProject" + "_" + model.ProjectID);
                    return true;
                }
                else
                {
                    // A missing row still returns true, so deleting an assignment that does not
                    // exist is treated as success.
                    return true;
                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "ProjectAssignmentRepository/DeleteProjectAssignToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Project Assign To User");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Users Designation
        /// </summary>
        /// <returns></returns>
        public IList<UserDesignationModel> GetAllUserDesignation()
        {
            try
            {
                List<UserDesignationModel> userDesignationModels = new List<UserDesignationModel>();
                string cachekey = "";
                // This key has no project ID and no underscore, so it is never evicted by the
                // write methods here.
                cachekey = "GetAllUserDesignation";
                var disableOrNotCache = CommanMethods.IsDisableCache();
                var CacheKeyDeletewithkey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cachekey))
                {
                    userDesignationModels = (List<UserDesignationModel>)cacheProvider.Get(cachekey);
                    return userDesignationModels;
                }
                else
                {
                    userDesignationModels = dataContext.UserDesignations.Select(designation => new UserDesignationModel
                    {
                        UserDesignationID = designation.UserDesignationID,
                        UserDesignationName = designation.UserDesignationName
                    }).OrderBy(ud => ud.UserDesignationName).ToList();
                    // Without an underscore in the key, the whole key is matched against the
                    // setting, so "GetAllUserDesignation" must appear in it to disable caching.
                    if ((!disableOrNotCache) && !CacheKeyDeletewithkey.ToLower().Contains(cachekey.ToLower()))
                    {
                        cacheProvider.Set(cachekey, userDesignationModels, 1440);
                    }
                    return userDesignationModels;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "ProjectAssignmentRepository/GetAllUserDesignation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All User Designation");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Project User Assign To By Project ID
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public IList<ProjectAssignmentModel> GetAllProjectUserAssignToByProjectID(string projectId)
        {
            List<ProjectAssignmentModel> projectAssignmentModels;
            try
            {
                // An empty string, null, or the literal text "null" all return an empty list
                // without touching the database.
                if ((projectId != "null") && (!string.Equals(projectId, string.Empty)) && (projectId != null))
                {

                    // Input is a comma-separated ID list; a trailing comma is dropped, e.g.
                    // "3,5,7," becomes "3,5,7", and that trimmed string is what the procedure
                    // receives.
                    projectId = projectId.TrimEnd(',');
                    string[] arrItems = projectId.Split(',');
                    // Parsing each item to int makes a non-numeric or empty item such as in "3,,5"
                    // throw a FormatException before the query runs, which is then logged and
                    // rethrown.
                    List<int> intArray = (from n in arrItems select int.Parse(n)).ToList();
                    // The procedure gets the whole ID string as @p0, and its columns are mapped by
                    // name onto ProjectAssignmentModel.
                    var q = this.dataContext.Database.SqlQuery<ProjectAssignmentModel>("dbo.GetAllProjectAssignUserByProejctId @p0", projectId);
                    projectAssignmentModels = q.Select(project => new ProjectAssignmentModel()
                    {
                        ProjectID = project.ProjectID,
                        ProjectName = project.ProjectName,
                        UserID = project.UserID,
                        DisplayName = project.DisplayName,
                        ProjectAssignID = project.ProjectAssignID,
                        EmailAddress = project.EmailAddress
                    }).ToList();

                    // A user assigned to several of the listed projects appears once, keeping the
                    // first row returned for that user, e.g. projects 3 and 5 both listing user 9
                    // leave only the row that came first with its ProjectID and ProjectName; the
                    // result is sorted by DisplayName.
                    projectAssignmentModels = projectAssignmentModels
                       .GroupBy(x => x.UserID)
                       .Select(x => x.First()).OrderBy(u => u.DisplayName)
                       .ToList();
                    return projectAssignmentModels;
                }


                // Not cached, so every call with a valid list reruns the procedure.
                return new List<ProjectAssignmentModel>();
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "ProjectAssignmentRepository/GetAllProjectUserAssignToByProjectID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Project User Assign To By Project ID");
                throw ex;
            }

        }

        /// <summary>
        /// Get Project Assign By Project AssignID
        /// </summary>
        /// <param name="projectAssignID"></param>
        /// <returns></returns>
        public ProjectAssignmentModel GetProjectAssignByProjectAssignID(int projectAssignID)
        {
            try
            {
                ProjectAssignmentModel projectAssignmentModel = new ProjectAssignmentModel();
                // The pre-built instance is replaced by the query result, so an unknown
                // projectAssignID returns null rather than an empty model.
                projectAssignmentModel = dataContext.ProjectAssignments.Where(project => project.ProjectAssignID == projectAssignID).Select(project => new ProjectAssignmentModel
                {
                    ProjectID = project.ProjectID,
                    UserID = project.UserID,
                    UserDesignationID = project.UserDesignationID,
                    ProjectAssignID = project.ProjectAssignID,
                }).FirstOrDefault();
                // Only the four IDs are filled; display name, e-mail and the audit fields are left
                // at their defaults.
                return projectAssignmentModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "ProjectAssignmentRepository/GetProjectAssignByProjectAssignID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Project Assign By Project Assign ID");
                throw ex;
            }
        }
    }
}
