/*
 * Reads and writes project category rows through the database context and the base repository,
 * mapping each entity to a ProjectCategoryModel. The full, name-sorted list is cached under the
 * key GetAllProjectCategory. The add, update and delete methods remove that key after their write,
 * so the next list read goes back to the database. Two name checks and an issue lookup answer
 * yes/no questions without changing data. Every method logs any exception through ErrorLogHandling
 * and then rethrows it, so callers still see the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Helper;
using System.Configuration;
using System.Collections;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for ProjectCategorie entities. It combines the base repository's AddNew, Update,
    /// Delete, GetBy and GetifAny helpers with direct queries on dataContext.
    /// </summary>
    public class ProjectCategoryRepository : BaseRepository<ProjectCategorie, CalvoVioDBContext>, IProjectCategoryRepository
    {
        /// <summary>
        /// Each instance creates its own provider. The same provider reads the category list key
        /// and removes it again after writes.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();

        #region Global Methods

        public ProjectCategoryModel GetProjectCategoryByProjectCategoryID(int projectCategoryId)
        {
            try
            {
                // The projection to ProjectCategoryModel is part of the query. FirstOrDefault
                // returns null when no category has the given ID, so callers must handle a null
                // result.
                var result = dataContext.ProjectCategories.Where(pc => pc.ProjectCategoryID == projectCategoryId)
                    .Select(pc =>
                        new ProjectCategoryModel
                        {
                            ProjectCategoryID = pc.ProjectCategoryID,
                            ProjectCategoryName = pc.ProjectCategoryName,
                            IsActive = pc.IsActive,
                            CreatedAt = pc.CreatedAt,
                            CreatedUser = pc.CreatedUser,
                            UpdatedAt = pc.UpdatedAt,
                            UpdatedUser = pc.UpdatedUser,
                            Color = pc.Color
                        }).FirstOrDefault();

                return result;
            }
            catch (Exception ex)
            {
                // The error is logged with the method path and a fixed description before the
                // exception is rethrown to the caller.
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/GetProjectCategoryByProjectCategoryID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Project Category By Project Category ID");
                throw ex;
            }
        }

        public IList<ProjectCategoryModel> GetAllProjectCategory()
        {
            try
            {
                var projectCategoryList = new List<ProjectCategoryModel>();
                // The key is shared with the Remove calls in the write methods, so the two must
                // stay the same string.
                var cacheKey = "";

                cacheKey = "GetAllProjectCategory";
                // Two settings can stop the list from being stored: the global disable flag and a
                // per-key list read from the DisableCacheByKey app setting.
                bool isDisableCache = CommanMethods.IsDisableCache();
                var DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // The cache is checked whatever the disable settings say. They only decide whether
                // a fresh database result is stored.
                if (cacheProvider.IsSet(cacheKey) == true)
                {
                    // The cast assumes the entry under this key is a List<ProjectCategoryModel>,
                    // which is the type stored further down.
                    projectCategoryList = (List<ProjectCategoryModel>)cacheProvider.Get(cacheKey);
                }
                else
                {
                    // This runs on a cache miss. It loads every category, active or not, and sorts
                    // the models by name in ascending order.
                    var result = dataContext.ProjectCategories.
                        Select(pc => new ProjectCategoryModel
                        {
                            ProjectCategoryID = pc.ProjectCategoryID,
                            ProjectCategoryName = pc.ProjectCategoryName,
                            CreatedAt = pc.CreatedAt,
                            IsActive = pc.IsActive,
                            CreatedUser = pc.CreatedUser,
                            Color = pc.Color,
                            UpdatedAt = pc.UpdatedAt,
                            UpdatedUser = pc.UpdatedUser,
                        }).OrderBy(pc => pc.ProjectCategoryName).ToList();
                    projectCategoryList = result;

                    // The per-key check is a case-insensitive substring test. For example, if
                    // DisableCacheByKey is "getallprojectcategory,other", Contains finds the key
                    // and the list is returned without being stored.
                    if (isDisableCache == false && DisableCacheByKey.ToLower().Contains(cacheKey.ToLower()) == false)
                    {
                        cacheProvider.Set(cacheKey, projectCategoryList, 1440);
                    }
                }
                return projectCategoryList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/GetAllProjectCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Project Category");
                throw ex;
            }
        }

        public int AddNewProjectCategory(ProjectCategoryModel projectCategoryModel)
        {
            try
            {
                // A new entity is built from the model. CreatedAt comes from the server's local
                // clock, not the model, and UpdatedAt is left unset on insert.
                var projectCategory = new ProjectCategorie();

                projectCategory.ProjectCategoryID = projectCategoryModel.ProjectCategoryID;
                projectCategory.ProjectCategoryName = projectCategoryModel.ProjectCategoryName;
                projectCategory.IsActive = projectCategoryModel.IsActive;
                projectCategory.CreatedUser = projectCategoryModel.CreatedUser;
                projectCategory.CreatedAt = DateTime.Now;
                projectCategory.Color = projectCategoryModel.Color;
                projectCategory.UpdatedUser = projectCategoryModel.UpdatedUser;

                // If AddNew throws, control jumps to a catch block before the cache removal, so
                // the cached list is left unchanged.
                AddNew(projectCategory);

                // The removal drops the cached list so the new category appears on the next
                // GetAllProjectCategory call.
                cacheProvider.Remove("GetAllProjectCategory");

                // Returns the entity's ProjectCategoryID as it stands after AddNew.
                return projectCategory.ProjectCategoryID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds a readable message from the entity validation errors for the log.
                string getfulldbvalidationerror = string.Empty;

                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    // Each entity's header line is assigned with "=", replacing the text built so
                    // far. The logged message therefore holds only the last entity's header and
                    // property errors.
                    getfulldbvalidationerror = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);

                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        getfulldbvalidationerror += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }

                }
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/AddNewProjectCategory", ex.StackTrace.ToString(), ex.Message.ToString(), getfulldbvalidationerror);
                throw ex;

            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/AddNewProjectCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Project Category");
                throw ex;
            }


        }

        public bool UpdateProjectCategory(ProjectCategoryModel projectCategoryModel)
        {
            try
            {
                // Loads the tracked entity by ID, then copies every field from the model onto it.
                var projectCategory = dataContext.ProjectCategories.FirstOrDefault(pc => pc.ProjectCategoryID == projectCategoryModel.ProjectCategoryID);

                projectCategory.ProjectCategoryID = projectCategoryModel.ProjectCategoryID;
                projectCategory.ProjectCategoryName = projectCategoryModel.ProjectCategoryName;
                projectCategory.IsActive = projectCategoryModel.IsActive;
                // CreatedUser and CreatedAt are overwritten with whatever the model carries.
                // Callers must pass the original values to keep them.
                projectCategory.CreatedUser = projectCategoryModel.CreatedUser;
                projectCategory.CreatedAt = projectCategoryModel.CreatedAt;
                // UpdatedAt is always the server's local time at the moment of the update,
                // whatever the model holds.
                projectCategory.UpdatedAt = DateTime.Now;
                projectCategory.Color = projectCategoryModel.Color;
                projectCategory.UpdatedUser = projectCategoryModel.UpdatedUser;

                Update(projectCategory);

                // The cache is removed only after Update returns. A failed update leaves the
                // cached list in place.
                cacheProvider.Remove("GetAllProjectCategory");
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string getfulldbvalidationerror = string.Empty;

                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    // As in AddNewProjectCategory, each entity replaces the message, so only the
                    // last entity's errors are logged.
                    getfulldbvalidationerror = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);

                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        getfulldbvalidationerror += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }

                }
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/UpdateProjectCategory", ex.StackTrace.ToString(), ex.Message.ToString(), getfulldbvalidationerror);
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/UpdateProjectCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Project Category");
                throw ex;
            }
        }

        public bool DeleteProjectCategory(int projectCategoryId)
        {
            try
            {
                // Returns true whether or not a row matched. The delete and the cache removal
                // happen only when GetBy finds the category.
                var result = GetBy(pc => pc.ProjectCategoryID == projectCategoryId);

                if (result != null)
                {
                    Delete(result);
                    cacheProvider.Remove("GetAllProjectCategory");
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/DeleteProjectCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Project Category");
                throw ex;
            }
        }

        public bool IsProjectCategoryNameExists(int projectCategoryId, int pid, string projectCategoryName)
        {
            try
            {
                // Finds another category with the same name, leaving out the row with the given ID
                // so that a record being edited does not clash with itself. For example, if
                // category 5 is named "Web", a check of (5, "Web") gives false and a check of (7,
                // "Web") gives true.
                return GetifAny(pc => pc.ProjectCategoryID != projectCategoryId
                    && pc.ProjectCategoryName == projectCategoryName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/IsProjectCategoryNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Project Category Name Exists Or Not");
                throw ex;
            }
        }

        public bool ManageIsProjectCategoryNameExists(int projectCategoryId, string projectCategoryName)
        {
            try
            {
                // Uses the same predicate as IsProjectCategoryNameExists, so both checks give the
                // same answer for the same ID and name.
                return GetifAny(pc => pc.ProjectCategoryID != projectCategoryId
                    && pc.ProjectCategoryName == projectCategoryName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/ManageIsProjectCategoryNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Manage Is Project Category Name Exists Or Not");
                throw ex;
            }
        }

        public bool IsProjectCategoryDetailExist(int projectCategoryId)
        {
            try
            {
                // Every issue row that references the category is loaded into memory, then
                // counted. The result is true as soon as at least one issue uses this category.
                var result = dataContext.Issues.Where(r => r.ProjectCategoryID == projectCategoryId).ToList();

                if (result.Count() > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogger = new ErrorLogHandling();
                objLogger.SaveError(string.Empty, "System", "ProjectCategoryRepository/IsProjectCategoryDetailExist", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsProjectCategoryDetailExist");
                throw ex;
            }
        }

        #endregion
    }
}
