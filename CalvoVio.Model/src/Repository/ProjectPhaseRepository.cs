/*
 * Reads and writes ProjectPhase rows through the inherited Entity Framework context and maps them
 * to ProjectPhaseModel objects. The three list readers cache their sorted results under keys built
 * from a method prefix and, for two of them, the project ID, unless caching is turned off globally
 * or for that key by configuration. Add, update and delete then remove the cache entries their
 * change touches. When a shared phase (null ProjectID) is involved, they also sweep every
 * per-project "all phases" list, so the key strings must match between the readers and the
 * writers. Every public method logs a failure through ErrorLogHandling and rethrows it.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Runtime.Caching;

namespace CalvoVio.Model.Repository
{
   /// <summary>
   /// Repository for the ProjectPhase table. The single-ID lookup and the name checks always query
   /// the database, while the three list queries are served from cache when an entry exists.
   /// dataContext, AddNew, Update, Delete, GetBy and GetifAny are not declared in this class and
   /// come from the base repository.
   /// </summary>
   public class ProjectPhaseRepository : BaseRepository<ProjectPhase, CalvoVioDBContext>, IProjectPhaseRepository
    {
        /// <summary>
        /// Every cache lookup, insert and removal in this class goes through this one instance,
        /// which is created along with the repository.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Get ProjectPhase By ProjectPhaseID
        /// </summary>
        /// <param name="projectPhaseId"></param>
        /// <returns></returns>
        public ProjectPhaseModel GetProjectPhaseByProjectPhaseID(int projectPhaseId)
        {
            try
            {
                // Projects the matching row into a model inside the query, so only the listed
                // columns are read. FirstOrDefault yields null when no phase has this ID, and the
                // caller gets that null. This lookup is never cached, so it sees writes at once.
                ProjectPhaseModel projectPhaseModel = (from pp in dataContext.ProjectPhases
                                                       where pp.ProjectPhaseID == projectPhaseId
                                                       select new ProjectPhaseModel
                                                       {
                                                           ProjectPhaseID = pp.ProjectPhaseID,
                                                           ProjectPhaseName = pp.ProjectPhaseName,
                                                           ProjectID = pp.ProjectID,
                                                           IsActive = pp.IsActive,
                                                           CreatedAt = pp.CreatedAt,
                                                           CreatedUser = pp.CreatedUser,
                                                           UpdatedAt = pp.UpdatedAt,
                                                           UpdatedUser = pp.UpdatedUser,
                                                           EstimateHours=pp.EstimateHours
                                                       }).FirstOrDefault();
                return projectPhaseModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logs the method path, the stack trace, the message and a fixed description, then
                // rethrows so callers still see the failure; the other catch blocks follow the
                // same shape.
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/GetProjectPhaseByProjectPhaseID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Project Phase By Project PhaseID");
                throw ex;
            }
        }
        /// <summary>
        /// Get ProjectPhase By ProjectID
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public IList<ProjectPhaseModel> GetProjectPhaseByProjectID(int projectId)
        {
            try
            {
                List<ProjectPhaseModel> projectPhaseModelList = new List<ProjectPhaseModel>();
                string cacheKey = "";
                // The key is the method name, an underscore and the project ID, so project 7 gives
                // "GetProjectPhaseByProjectID_7". The three write methods build the same string to
                // remove it, so a change here must be made there too.
                cacheKey = "GetProjectPhaseByProjectID_" + projectId;
                // Both settings are read before the cache check, though they only matter when the
                // list is loaded from the database.
                var isDisableCache = CommanMethods.IsDisableCache();
                string DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // A cached list is returned with no check against the table, so it stays current
                // only because the write methods remove this key.
                if (cacheProvider.IsSet(cacheKey))
                {
                    projectPhaseModelList = (List<ProjectPhaseModel>)cacheProvider.Get(cacheKey);
                    return projectPhaseModelList;
                }
                else
                {
                    // Returns all phases of this project, active or not, sorted by name. Shared
                    // phases with a null ProjectID are left out here, unlike in
                    // GetAllProjectPhaseByProjectID. An unknown project gives an empty list, which
                    // is cached like any other.
                    projectPhaseModelList = (from pp in dataContext.ProjectPhases
                                             where pp.ProjectID == projectId
                                             select new ProjectPhaseModel
                                             {
                                                 ProjectID = pp.ProjectID,
                                                 ProjectPhaseName = pp.ProjectPhaseName,
                                                 ProjectPhaseID = pp.ProjectPhaseID,
                                                 CreatedAt = pp.CreatedAt,
                                                 IsActive = pp.IsActive,
                                                 CreatedUser = pp.CreatedUser,
                                                 UpdatedAt = pp.UpdatedAt,
                                                 UpdatedUser = pp.UpdatedUser,
                                                 EstimateHours = pp.EstimateHours
                                             }).OrderBy(ph => ph.ProjectPhaseName).ToList();
                    if (!isDisableCache)
                    {
                        // Splitting "GetProjectPhaseByProjectID_7" on '_' gives
                        // "GetProjectPhaseByProjectID" and "7", so keyValue is
                        // "GetProjectPhaseByProjectID_". The setting is searched for it as a
                        // lowercase substring, so that prefix appearing anywhere in
                        // DisableCacheByKey turns off caching for every project ID.
                        var keySplit = cacheKey.Split('_');
                        string keyValue = keySplit[0].ToString() + "_";

                        if (!DisableCacheByKey.ToLower().Contains(keyValue.ToLower()))
                        {
                            // 1440 is the duration handed to CacheProvider.Set, and the other two
                            // list readers pass the same value.
                            cacheProvider.Set(cacheKey, projectPhaseModelList, 1440);
                        }
                    }
                    return projectPhaseModelList;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/GetProjectPhaseByProjectID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Project Phase By Project ID");
                throw ex;
            }
        }
        /// <summary>
        /// Get All ProjectPhase
        /// </summary>
        /// <returns></returns>
        public IList<ProjectPhaseModel> GetAllProjectPhase()
        {
            try
            {
                List<ProjectPhaseModel> projectPhaseModelList = new List<ProjectPhaseModel>();
                string cacheKey = "";
                // This key has no suffix. AddNewProjectPhase, UpdateProjectPhase and
                // DeleteProjectPhase remove it on every successful change.
                cacheKey = "GetAllProjectPhase";
                var isDisableCache = CommanMethods.IsDisableCache();
                string DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cacheKey))
                {
                    projectPhaseModelList = (List<ProjectPhaseModel>)cacheProvider.Get(cacheKey);
                    return projectPhaseModelList;
                }
                else
                {
                    // Reads every phase of every project, shared ones included, ordered by name.
                    // ToList runs the query before caching, so what is cached is a filled list
                    // rather than a deferred query.
                    projectPhaseModelList = (from pp in dataContext.ProjectPhases
                                             select new ProjectPhaseModel
                                             {
                                                 ProjectPhaseID = pp.ProjectPhaseID,
                                                 ProjectPhaseName = pp.ProjectPhaseName,
                                                 ProjectID = pp.ProjectID,
                                                 CreatedAt = pp.CreatedAt,
                                                 IsActive = pp.IsActive,
                                                 CreatedUser = pp.CreatedUser,
                                                 UpdatedAt = pp.UpdatedAt,
                                                 UpdatedUser = pp.UpdatedUser,
                                                 EstimateHours = pp.EstimateHours
                                             }).OrderBy(ph => ph.ProjectPhaseName).ToList();
                    // Here the whole key is tested against the setting. Because the test is a
                    // case-insensitive substring search, a setting holding
                    // "GetAllProjectPhaseByProjectID_" also contains "getallprojectphase" and so
                    // turns off caching for this list as well.
                    if (!isDisableCache && !DisableCacheByKey.ToLower().Contains(cacheKey.ToLower()))
                    {
                        cacheProvider.Set(cacheKey, projectPhaseModelList, 1440);
                    }
                    return projectPhaseModelList;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/GetAllProjectPhase", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Project Phase");
                throw ex;
            }
        }

        /// <summary>
        /// Add New ProjectPhase
        /// </summary>
        /// <param name="projectPhaseModel"></param>
        /// <returns></returns>
        public int AddNewProjectPhase(ProjectPhaseModel projectPhaseModel)
        {
            try
            {
                ProjectPhase projectPhase = new ProjectPhase();
                projectPhase.ProjectPhaseID = projectPhaseModel.ProjectPhaseID;
                projectPhase.ProjectPhaseName = projectPhaseModel.ProjectPhaseName;
                // A model ProjectID of 0 is stored as null, which makes the phase shared across
                // projects. A null model value also ends up null, through the else branch.
                if (projectPhaseModel.ProjectID == 0)
                    projectPhase.ProjectID = null;
                else
                    projectPhase.ProjectID = projectPhaseModel.ProjectID;
                projectPhase.IsActive = projectPhaseModel.IsActive;
                projectPhase.CreatedUser = projectPhaseModel.CreatedUser;
                // CreatedAt comes from the local server clock, and UpdatedAt is left unset on
                // insert.
                projectPhase.CreatedAt = DateTime.Now;
                projectPhase.UpdatedUser = projectPhaseModel.UpdatedUser;
                projectPhase.EstimateHours = projectPhaseModel.EstimateHours;
                // Cache removals run only after AddNew returns, so if the insert throws, the cache
                // is left as it was.
                AddNew(projectPhase);
                // The global list holds every phase, so it is cleared on each insert whatever the
                // ProjectID.
                cacheProvider.Remove("GetAllProjectPhase");
                // A null ProjectID makes a shared phase, which GetAllProjectPhaseByProjectID lists
                // for every project, so each of its cached lists is cleared. These removals must
                // stay in step with the key formats used in GetProjectPhaseByProjectID and
                // GetAllProjectPhaseByProjectID.
                if (projectPhase.ProjectID.HasValue)
                {
                    cacheProvider.Remove("GetProjectPhaseByProjectID_" + projectPhase.ProjectID);
                    cacheProvider.Remove("GetAllProjectPhaseByProjectID_" + projectPhase.ProjectID);
                }
                else
                {
                    RemoveCachedAllPhaseLists();
                }
                // Returns the entity's ProjectPhaseID as it stands after AddNew.
                return projectPhase.ProjectPhaseID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                // Builds readable text of the validation failures for the log. The header
                // assignment starts the string afresh for each failing entity, so with several
                // such entities the text holds the last one's errors.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each property failure adds one line naming the property and its error
                        // message under the entity header.
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/AddNewProjectPhase", dbex.StackTrace.ToString(), dbex.Message.ToString(), fullErrorMessage);
                // Rethrown after logging; the general catch below belongs to the same try, so it
                // does not log this exception a second time.
                throw dbex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/AddNewProjectPhase", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Project Phase");
                throw ex;
            }
        }

        /// <summary>
        /// Update ProjectPhase details
        /// </summary>
        /// <param name="projectPhaseModel"></param>
        /// <returns></returns>
        public bool UpdateProjectPhase(ProjectPhaseModel projectPhaseModel)
        {
            try
            {
                // Loads the tracked row by ID. The model must name an existing phase, because the
                // result is used without a null check.
                ProjectPhase projectPhase = dataContext.ProjectPhases.FirstOrDefault(pp => pp.ProjectPhaseID == projectPhaseModel.ProjectPhaseID);
                // Keeps the ProjectID from before the change, so the old project's cache entries
                // can still be cleared if the phase moves.
                int? oldProjectID = projectPhase.ProjectID;
                projectPhase.ProjectPhaseID = projectPhaseModel.ProjectPhaseID;
                projectPhase.ProjectPhaseName = projectPhaseModel.ProjectPhaseName;
                // Unlike AddNewProjectPhase, this stores the model's ProjectID as given, so 0 is
                // not turned into null here.
                projectPhase.ProjectID = projectPhaseModel.ProjectID;
                projectPhase.IsActive = projectPhaseModel.IsActive;
                // CreatedUser and CreatedAt are overwritten from the model, so callers must send
                // the original values to keep them.
                projectPhase.CreatedUser = projectPhaseModel.CreatedUser;
                projectPhase.CreatedAt = projectPhaseModel.CreatedAt;
                projectPhase.UpdatedAt = DateTime.Now;
                projectPhase.UpdatedUser = projectPhaseModel.UpdatedUser;
                projectPhase.EstimateHours = projectPhaseModel.EstimateHours;
                // Update runs before any cache removal, so a failure leaves the cache unchanged.
                Update(projectPhase);
                cacheProvider.Remove("GetAllProjectPhase");
                // For a nullable ID, "== 0" is false when the value is null. The inner HasValue
                // check decides which keys are removed. The keys of the ProjectID after the update
                // are cleared, and those of the previous ProjectID when it differed. When the phase
                // is or was shared (null ProjectID), every project's cached "all phases" list is
                // cleared.
                if (!(projectPhase.ProjectID == 0))
                {
                    if (projectPhase.ProjectID.HasValue)
                    {
                        cacheProvider.Remove("GetProjectPhaseByProjectID_" + projectPhase.ProjectID);
                        cacheProvider.Remove("GetAllProjectPhaseByProjectID_" + projectPhase.ProjectID);
                    }
                }
                // Worked cases: moving from 5 to 8 removes the keys for 8 above and for 5 here,
                // with no sweep. Moving from 5 to null skips the block above, removes the keys for
                // 5, then sweeps. Moving from null to 8 removes the keys for 8, skips this block,
                // then sweeps.
                if (oldProjectID.HasValue && oldProjectID != projectPhase.ProjectID)
                {
                    cacheProvider.Remove("GetProjectPhaseByProjectID_" + oldProjectID);
                    cacheProvider.Remove("GetAllProjectPhaseByProjectID_" + oldProjectID);
                }
                if (!projectPhase.ProjectID.HasValue || !oldProjectID.HasValue)
                {
                    RemoveCachedAllPhaseLists();
                }

                // Returns true on every path that does not throw.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/UpdateProjectPhase", dbex.StackTrace.ToString(), dbex.Message.ToString(), fullErrorMessage);
                throw dbex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/UpdateProjectPhase", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Project Phase");
                throw ex;
            }
        }

        /// <summary>
        /// Delete ProjectPhase
        /// </summary>
        /// <param name="projectPhaseId"></param>
        /// <returns></returns>
        public bool DeleteProjectPhase(int projectPhaseId)
        {
            try
            {
                // GetBy gives null when no phase has this ID; the method then removes nothing and
                // still returns true.
                var projectPhase = GetBy(pp => pp.ProjectPhaseID == projectPhaseId);
                if (projectPhase != null)
                {
                    Delete(projectPhase);
                    // ProjectID is read from the entity object after Delete, and that object still
                    // holds the values GetBy loaded.
                    cacheProvider.Remove("GetAllProjectPhase");
                    
                    // With a nullable ProjectID, the == 0 test is false for null, so the outer
                    // block runs for null and for any non-zero ID. Only a stored 0 skips all
                    // per-project removals.
                    if (!(projectPhase.ProjectID == 0))
                    {
                        if (projectPhase.ProjectID.HasValue)
                        {
                            cacheProvider.Remove("GetProjectPhaseByProjectID_" + projectPhase.ProjectID);
                            cacheProvider.Remove("GetAllProjectPhaseByProjectID_" + projectPhase.ProjectID);
                        }
                        else
                        {
                            // A shared phase is in every project's cached "all phases" list.
                            RemoveCachedAllPhaseLists();
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/DeleteProjectPhase", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Project Phase");
                throw ex;
            }
        }
        /// <summary>
        /// Is ProjectPhaseName Exists Or Not
        /// </summary>
        /// <param name="projectPhaseId"></param>
        /// <param name="pid"></param>
        /// <param name="projectPhaseName"></param>
        /// <returns></returns>
        public bool IsProjectPhaseNameExists(int projectPhaseId, int pid, string projectPhaseName)
        {
            try
            {
                // Leaving out the phase's own ID lets an edited phase keep its name without
                // matching itself. The name is checked only within project pid, and rows with a
                // null ProjectID never equal pid. The comparison runs in the database, so its
                // collation decides case handling.
                return GetifAny(pp => pp.ProjectPhaseID != projectPhaseId && pp.ProjectID == pid &&
                pp.ProjectPhaseName == projectPhaseName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/IsProjectPhaseNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Project Phase Name Exists Or Not");
                throw ex;
            }
        }
        /// <summary>
        /// Manage IsProjectPhase Name Exists
        /// </summary>
        /// <param name="projectPhaseId"></param>
        /// <param name="projectPhaseName"></param>
        /// <returns></returns>
        public bool ManageIsProjectPhaseNameExists(int projectPhaseId, string projectPhaseName)
        {
            try
            {
                // Same check as IsProjectPhaseNameExists, but across every phase regardless of
                // project, shared ones included.
                return GetifAny(pp => pp.ProjectPhaseID != projectPhaseId &&
                pp.ProjectPhaseName == projectPhaseName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/ManageIsProjectPhaseNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Manage Is Project Phase Name Exists Or Not");
                throw ex;
            }
        }
        /// <summary>
        /// Is ProjectPhaseDetail Exist
        /// </summary>
        /// <param name="phaseID"></param>
        /// <returns></returns>
        public bool IsProjectPhaseDetailExist(int phaseID)
        {
            try
            {
                // Runs the stored procedure with phaseID as its one parameter and reads the first
                // column of the first row as an int. An empty result gives 0 through
                // FirstOrDefault.
                var value = dataContext.Database.SqlQuery<int>("exec dbo.GetPhaseDetailUseByPhaseID @p0", phaseID).FirstOrDefault();
                // Any non-zero value, negative included, yields true; 0 or no rows yields false.
                if (value != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/IsProjectPhaseDetailExist", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Project Phase Detail Exist");
                throw ex;
            }
        }
        /// <summary>
        /// GetAllProjectPhaseByProjectID
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public IList<ProjectPhaseModel> GetAllProjectPhaseByProjectID(int projectId)
        {
            try
            {
                List<ProjectPhaseModel> projectPhaseModelList = new List<ProjectPhaseModel>();
                string cacheKey = "";
                // The key is "GetAllProjectPhaseByProjectID_" plus the ID.
                // RemoveCachedAllPhaseLists finds these entries by that prefix, so the prefix must
                // stay identical in both places.
                cacheKey = "GetAllProjectPhaseByProjectID_" + projectId;
                var isDisableCache = CommanMethods.IsDisableCache();
                string DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cacheKey))
                {
                    projectPhaseModelList = (List<ProjectPhaseModel>)cacheProvider.Get(cacheKey);
                    return projectPhaseModelList;
                }
                else
                {
                    // Returns the project's own phases plus every shared phase, all sorted by name
                    // together: project 3 with "Build" and a shared "Analysis" gives Analysis,
                    // then Build. Since shared phases are in every such list, a change to one
                    // clears all of them.
                    projectPhaseModelList = (from pp in dataContext.ProjectPhases
                                             where pp.ProjectID == projectId || pp.ProjectID == null
                                             select new ProjectPhaseModel
                                             {
                                                 ProjectID = pp.ProjectID,
                                                 ProjectPhaseName = pp.ProjectPhaseName,
                                                 ProjectPhaseID = pp.ProjectPhaseID,
                                                 CreatedAt = pp.CreatedAt,
                                                 IsActive = pp.IsActive,
                                                 CreatedUser = pp.CreatedUser,
                                                 UpdatedAt = pp.UpdatedAt,
                                                 UpdatedUser = pp.UpdatedUser,
                                                 EstimateHours = pp.EstimateHours
                                             }).OrderBy(ph => ph.ProjectPhaseName).ToList();
                    // Same prefix test as GetProjectPhaseByProjectID:
                    // "GetAllProjectPhaseByProjectID_3" becomes "GetAllProjectPhaseByProjectID_"
                    // before it is compared with the setting.
                    if (!isDisableCache)
                    {
                        var keySplit = cacheKey.Split('_');
                        string keyValue = keySplit[0].ToString() + "_";

                        if (!DisableCacheByKey.ToLower().Contains(keyValue.ToLower()))
                        {
                            cacheProvider.Set(cacheKey, projectPhaseModelList, 1440);
                        }
                    }
                    return projectPhaseModelList;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "ProjectPhaseRepository/GetProjectPhaseByProjectID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Project Phase By Project ID");
                throw ex;
            }
        }

        /// <summary>
        /// Removes every project's cached GetAllProjectPhaseByProjectID list, which holds the shared
        /// (null ProjectID) phases too.
        /// </summary>
        private void RemoveCachedAllPhaseLists()
        {
            // Reads the keys from MemoryCache.Default, keeps those with the per-project "all
            // phases" prefix, and removes each through cacheProvider. ToList collects every
            // matching key before the first removal, so no removal runs during the enumeration.
            // The scan walks every entry in that cache, so its cost grows with the cache's size.
            foreach (string cacheKey in MemoryCache.Default.Select(item => item.Key).Where(key => key.StartsWith("GetAllProjectPhaseByProjectID_")).ToList())
                cacheProvider.Remove(cacheKey);
        }
    }
}
