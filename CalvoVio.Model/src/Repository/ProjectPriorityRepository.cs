/*
 * Reads, adds, updates and deletes project priority rows through the Entity Framework context and
 * maps each row to a ProjectPriorityModel. The alphabetical list of all priorities may be cached
 * under the key "GetAllProjectPriority". Add and update clear that key, and delete clears it when
 * a row was found, so the next list read is rebuilt from the database. Colours are stored with
 * every '#' removed. Each public method writes a failure to ErrorLogHandling with its own method
 * tag and then rethrows, so callers still see the exception.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
namespace CalvoVio.Model.Repository
{
    public class ProjectPriorityRepository : BaseRepository<ProjectPrioritie, CalvoVioDBContext>, IProjectPriorityRepository
    {
        /// <summary>
        /// Each repository instance creates its own CacheProvider, and every method here uses the
        /// same fixed key with it.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Get project priority by priority id
        /// </summary>
        public ProjectPriorityModel GetProjectPriorityByProjectPriorityID(int projectPriorityId)
        {
            try
            {
                // The projection runs inside the query, so only the mapped columns are read and a
                // model comes back with no tracked entity; an unknown ID gives null rather than an
                // exception.
                var projectPriorityModel = (from pp in dataContext.ProjectPriorities where pp.ProjectPriorityID == projectPriorityId
                                            select new ProjectPriorityModel()
                                            {
                                                ProjectPriorityID = pp.ProjectPriorityID,
                                                ProjectPriorityName = pp.ProjectPriorityName,
                                                CreatedAt = pp.CreatedAt,
                                                IsActive = pp.IsActive,
                                                CreatedUser = pp.CreatedUser,
                                                UpdatedAt = pp.UpdatedAt,
                                                UpdatedUser = pp.UpdatedUser,
                                                Color = pp.Color
                                            }).FirstOrDefault();
                return projectPriorityModel;
            }
            catch (Exception ex)
            {
                // Logging happens before the rethrow, so the stack trace and message are recorded
                // even when a caller handles the exception.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "ProjectPriorityRepository/GetProjectPriorityByProjectPriorityID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Project Priority By Project Priority ID");
                throw ex;
            }
        }
        /// <summary>
        /// Get all project priority
        /// </summary>
        public IList<ProjectPriorityModel> GetAllProjectPriority()
        {
            try
            {
                List<ProjectPriorityModel> lstProjectPriorityModel = new List<ProjectPriorityModel>();
                // The key is removed before the cache lookup below.
                cacheProvider.Remove("GetAllProjectPriority");
                var cacheKey = "";
                cacheKey = "GetAllProjectPriority";
                // Two switches control caching: a global flag from CommanMethods and a per-key
                // setting read from the DisableCacheByKey app setting.
                bool IsDisableCache = CommanMethods.IsDisableCache();
                var disableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cacheKey))
                {
                    // The cached object is cast back to List<ProjectPriorityModel>, which matches
                    // the type stored by the Set call further down.
                    lstProjectPriorityModel = (List<ProjectPriorityModel>)cacheProvider.Get(cacheKey);
                    return lstProjectPriorityModel;
                }
                // The IQueryable is only defined here; no database work happens until ToList on
                // the next statement.
                IQueryable<ProjectPriorityModel> projectPriorities = (from pc in dataContext.ProjectPriorities
                                                                      select new ProjectPriorityModel()
                                                                      {
                                                                          ProjectPriorityID = pc.ProjectPriorityID,
                                                                          ProjectPriorityName = pc.ProjectPriorityName,
                                                                          CreatedAt = pc.CreatedAt,
                                                                          IsActive = pc.IsActive,
                                                                          CreatedUser = pc.CreatedUser,
                                                                          UpdatedAt = pc.UpdatedAt,
                                                                          UpdatedUser = pc.UpdatedUser,
                                                                          Color = pc.Color
                                                                      });
                // Sorting by name happens before materialising, so callers get priorities
                // alphabetically, e.g. "High", "Low", "Medium".
                lstProjectPriorityModel = projectPriorities.OrderBy(pp => pp.ProjectPriorityName).ToList();
                // The per-key check is a case-insensitive substring test on the whole setting. For
                // example, a setting of "getallprojectpriority,OtherKey" contains the key once
                // both are lowercased, so the list is returned without being cached.
                if (!IsDisableCache && !(disableCacheByKey.ToLower()).Contains(cacheKey.ToLower()))
                {
                    // The product 24 * 60 = 1440 is passed to the provider as the entry's lifetime
                    // argument.
                    cacheProvider.Set(cacheKey, lstProjectPriorityModel, 24 * 60);
                }

                return lstProjectPriorityModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "ProjectPriorityRepository/GetAllProjectPriority", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Project Priority");
                throw ex;
            }
        }
        /// <summary>
        /// Add new project priority
        /// </summary>
        public int AddNewProjectPriority(ProjectPriorityModel projectPriorityModel)
        {
            try
            {
                // A new entity is filled field by field from the model. CreatedAt comes from the
                // server clock, not from the model, and UpdatedAt is left unset.
                ProjectPrioritie projectPrioritie = new ProjectPrioritie();
                string color = null;
                // Removes every '#' when a colour is given, so "#FF0000" becomes "FF0000" and
                // "#a#b" becomes "ab". A null colour stays null.
                if (projectPriorityModel.Color != null)
                {
                    color = projectPriorityModel.Color.Replace("#", "");
                }
                // The caller's ID is copied in as well. The value returned at the end is whatever
                // ID the entity holds after AddNew.
                projectPrioritie.ProjectPriorityID = projectPriorityModel.ProjectPriorityID;
                projectPrioritie.ProjectPriorityName = projectPriorityModel.ProjectPriorityName;
                projectPrioritie.IsActive = projectPriorityModel.IsActive;
                projectPrioritie.CreatedUser = projectPriorityModel.CreatedUser;
                projectPrioritie.CreatedAt = DateTime.Now;
                projectPrioritie.UpdatedUser = projectPriorityModel.UpdatedUser;
                projectPrioritie.Color = color;

                // The cache is dropped only after AddNew returns; if AddNew throws, the catch
                // blocks run and the cached list is left alone.
                this.AddNew(projectPrioritie);
                // Delete cache 
                cacheProvider.Remove("GetAllProjectPriority");
                return projectPrioritie.ProjectPriorityID;

            }
            catch (DbEntityValidationException ex)
            {
                // Builds a readable message listing each failing property with its validation
                // error, which is stored in the log's extra-detail argument.
                string fullErrorMessage = string.Empty;
                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    // This assignment replaces the text built so far, so the message ends up with
                    // the heading and errors of the last entity in the exception.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError error in validationResult.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine
                            + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling error1 = new ErrorLogHandling();
                error1.SaveError("", "System", "ProjectPriorityRepository/AddNewProjectPriority", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);
                // The validation catch has to come before the general Exception catch, because C#
                // picks the first matching catch.
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "ProjectPriorityRepository/AddNewProjectPriority", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Project Priority");
                throw ex;
            }
        }
        /// <summary>
        /// Update Project Priority
        /// </summary>
        public bool UpdateProjectPriority(ProjectPriorityModel projectPriorityModel)
        {
            try
            {

                // Loads the tracked entity so that the assignments below change it in place. If no
                // row has this ID the result is null, the first assignment throws, and the general
                // catch logs and rethrows that exception.
                var projectPriority = dataContext.ProjectPriorities.FirstOrDefault(pp => pp.ProjectPriorityID == projectPriorityModel.ProjectPriorityID);
                string color = null;
                if (projectPriorityModel.Color != null)
                {
                    color = projectPriorityModel.Color.Replace("#", "");
                }
                // Every column is overwritten from the model, including CreatedUser and CreatedAt,
                // so the caller must send the original creation values or they are replaced.
                projectPriority.ProjectPriorityID = projectPriorityModel.ProjectPriorityID;
                projectPriority.ProjectPriorityName = projectPriorityModel.ProjectPriorityName;
                projectPriority.IsActive = projectPriorityModel.IsActive;
                projectPriority.CreatedUser = projectPriorityModel.CreatedUser;
                projectPriority.CreatedAt = projectPriorityModel.CreatedAt;
                // UpdatedAt always comes from the server clock, whatever the model holds.
                projectPriority.UpdatedAt = DateTime.Now;
                projectPriority.UpdatedUser = projectPriorityModel.UpdatedUser;
                projectPriority.Color = color;

                // The cached list is cleared only after Update returns, so a failed update leaves
                // the cache as it was.
                this.Update(projectPriority);
                cacheProvider.Remove("GetAllProjectPriority");

                // Returns true on every path that finishes; failures reach the caller as
                // exceptions, not as false.
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string fullErrorMessage = string.Empty;
                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError error in validationResult.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine
                            + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling error1 = new ErrorLogHandling();
                // The UpdateProjectPriority tag goes with the joined validation text, so the log
                // shows which write and which properties failed.
                error1.SaveError("", "System", "ProjectPriorityRepository/UpdateProjectPriority", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "ProjectPriorityRepository/UpdateProjectPriority", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Project Priority");
                throw ex;
            }
        }
        /// <summary>
        /// Delete project priority
        /// </summary>
        public bool DeleteProjectPriority(int projectPriorityID)
        {
            try
            {
                // Looks up the entity through the base repository's GetBy with a predicate on the
                // ID.
                var projectPriority = this.GetBy(pp => pp.ProjectPriorityID == projectPriorityID);
                // An unknown ID skips both the delete and the cache removal, yet the method still
                // returns true, so a repeated delete does not fail.
                if (projectPriority != null)
                {
                    this.Delete(projectPriority);
                    cacheProvider.Remove("GetAllProjectPriority");
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "ProjectPriorityRepository/DeleteProjectPriority", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Project Priority");
                throw ex;
            }
        }
        /// <summary>
        /// Is Project Priority Name Exists
        /// </summary>
        public bool IsProjectPriorityNameExists(int projectPriorityId, int pid, string projectPriorityName)
        {
            try
            {
                // Rows with the given ID are left out, so a record being edited is not matched by
                // its own name. Passing an ID that no row has checks the name against all rows, as
                // for a new record. The pid argument is not used in the filter.
                bool status = this.GetifAny(pp => pp.ProjectPriorityID != projectPriorityId && pp.ProjectPriorityName == projectPriorityName);
                return status;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "ProjectPriorityRepository/IsProjectPriorityNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Project Priority Name Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Is Priority Name Exists
        /// </summary>
        public bool IsPriorityNameExists(int projectPriorityId, string projectPriorityName)
        {
            try
            {
                // Uses the same filter as IsProjectPriorityNameExists and takes no extra argument.
                // With rows (1, "High") and (2, "Low"), a call with ID 2 and name "High" returns
                // true, and a call with ID 1 and name "High" returns false.
                bool status = this.GetifAny(pp => pp.ProjectPriorityID != projectPriorityId && pp.ProjectPriorityName == projectPriorityName);
                return status;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "ProjectPriorityRepository/IsPriorityNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Priority Name Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Check Priority Detail Exist
        /// </summary>
        public bool IsPriorityDetailExist(int projectPriorityId)
        {
            try
            {
                // Loads every issue that uses this priority ID and then counts them in memory. The
                // method returns true when at least one issue refers to the priority and false
                // when none do.
                List<Issue> list = dataContext.Issues.Where(i => i.ProjectPriorityID == projectPriorityId).ToList();
                if (list.Count() > 0)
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
                // Errors from the issue query are logged under their own method tag and rethrown,
                // like the other methods here.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "ProjectPriorityRepository/IsPriorityDetailExist", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Priority Detail Exist Or Not");
                throw ex;
            }
        }

    }

}
