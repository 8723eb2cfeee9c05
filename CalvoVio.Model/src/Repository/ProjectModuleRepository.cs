/*
 * Reads and writes ProjectModule rows through the inherited data context and base repository
 * helpers, handing them out as ProjectModuleModel objects. Queries project each entity field by
 * field into a model, and writes copy model fields back onto an entity before calling the base
 * AddNew or Update. Deletion is soft: rows stay in the table and are hidden by the IsDeleted flag,
 * which the list queries filter on. Most failures are logged through ErrorLogHandling and
 * rethrown, while validation failures on add and update are logged and turned into a 0 or false
 * return.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class ProjectModuleRepository : BaseRepository<ProjectModule, CalvoVioDBContext>, Interface.IProjectModuleRepository
    {
        public IList<ProjectModuleModel> GetAllProjectModules()
        {
            try
            {
                List<ProjectModuleModel> lstPM = new List<ProjectModuleModel>();

                // The query skips soft-deleted rows but keeps inactive ones, and orders by name
                // after projection, so sorting happens on the model's ModuleName.
                lstPM = dataContext.ProjectModules.Where(projectmodule => projectmodule.IsDeleted == false).Select(projectmodule => new ProjectModuleModel
                {
                    ProjectModuleID = projectmodule.ProjectModuleID,
                    ModuleName = projectmodule.ModuleName,
                    IsDeleted = projectmodule.IsDeleted,
                    CreatedAt = projectmodule.CreatedAt,
                    CreatedUser = projectmodule.CreatedUser,
                    UpdatedAt = projectmodule.UpdatedAt,
                    UpdatedUser = projectmodule.UpdatedUser,
                    IsActive = projectmodule.IsActive
                }).OrderBy(b => b.ModuleName).ToList();

                return lstPM;
            }
            catch (Exception ex)
            {
                // Each catch logs with an empty first argument and the fixed user "System", then
                // rethrows so the caller still sees the failure.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "ProjectModuleRepository/GetAllProjectModules", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Project Modules.");
                throw ex;
            }
        }

        public IList<ProjectModuleModel> GetAllActiveProjectModules()
        {
            try
            {
                List<ProjectModuleModel> lstPM = new List<ProjectModuleModel>();

                // Only active rows not flagged as deleted are returned, sorted by name.
                lstPM = dataContext.ProjectModules.Where(projectmodule => projectmodule.IsActive == true && projectmodule.IsDeleted == false).Select(projectmodule => new ProjectModuleModel
                {
                    ProjectModuleID = projectmodule.ProjectModuleID,
                    ModuleName = projectmodule.ModuleName,
                    IsDeleted = projectmodule.IsDeleted,
                    CreatedAt = projectmodule.CreatedAt,
                    CreatedUser = projectmodule.CreatedUser,
                    UpdatedAt = projectmodule.UpdatedAt,
                    UpdatedUser = projectmodule.UpdatedUser,
                    IsActive = projectmodule.IsActive
                }).OrderBy(b => b.ModuleName).ToList();

                return lstPM;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "ProjectModuleRepository/GetAllActiveProjectModules", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveProjectModules.");
                throw ex;
            }
        }

        public ProjectModuleModel GetProjectModuleByProjectModuleID(int ProjectModuleId)
        {
            try
            {
                ProjectModuleModel objPM = new ProjectModuleModel();

                // There is no IsDeleted filter here, so a soft-deleted module is still found by
                // its ID. FirstOrDefault on the projection returns null when no row matches, which
                // replaces the empty model built above.
                objPM = dataContext.ProjectModules.Where(projectmodule => projectmodule.ProjectModuleID == ProjectModuleId).Select(projectmodule => new ProjectModuleModel
                {
                    ProjectModuleID = projectmodule.ProjectModuleID,
                    ModuleName = projectmodule.ModuleName,
                    IsDeleted = projectmodule.IsDeleted,
                    CreatedAt = projectmodule.CreatedAt,
                    CreatedUser = projectmodule.CreatedUser,
                    UpdatedAt = projectmodule.UpdatedAt,
                    UpdatedUser = projectmodule.UpdatedUser,
                    IsActive = projectmodule.IsActive
                }).FirstOrDefault();

                return objPM;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "ProjectModuleRepository/GetProjectModuleByProjectModuleID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetProjectModuleByProjectModuleID");
                throw ex;
            }
        }

        public int AddNewProjectModule(ProjectModuleModel projectmoduleModel)
        {
            try
            {
                // Only name, active flag and the two user fields come from the model; CreatedAt is
                // stamped with local server time and IsDeleted always starts false, whatever the
                // caller passed.
                ProjectModule objPM = new ProjectModule();
                objPM.ModuleName = projectmoduleModel.ModuleName;
                objPM.IsActive = projectmoduleModel.IsActive;
                objPM.CreatedUser = projectmoduleModel.CreatedUser;
                objPM.UpdatedUser = projectmoduleModel.UpdatedUser;
                objPM.CreatedAt = DateTime.Now;
                objPM.IsDeleted = false;

                this.AddNew(objPM);
                // The ID returned is whatever ProjectModuleID holds after AddNew returns, so
                // callers depend on AddNew filling in the key.
                return objPM.ProjectModuleID;
            }
            catch (DbEntityValidationException ex)
            {
                // errorMessages is reassigned for each failing entity, so only the last entity's
                // header and its property lines survive; for one entity with two invalid
                // properties the text is the header followed by two "- Property" lines.
                string errorMessages = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "ProjectModuleRepository/AddNewBrand", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // A validation failure is reported as 0, so callers must treat 0 as "not saved".
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors reach the caller without being logged
                // here.
                throw ex;
            }
        }

        public bool UpdateProjectModule(ProjectModuleModel projectmoduleModel)
        {
            try
            {
                // The entity is loaded from the context and then modified, so Update works on the
                // tracked instance rather than a detached copy.
                ProjectModule objPM = dataContext.ProjectModules.FirstOrDefault(projectobj => projectobj.ProjectModuleID == projectmoduleModel.ProjectModuleID);

                objPM.ProjectModuleID = projectmoduleModel.ProjectModuleID;
                objPM.ModuleName = projectmoduleModel.ModuleName;
                objPM.IsActive = projectmoduleModel.IsActive;
                // CreatedUser is overwritten from the model and CreatedAt is left untouched, so
                // callers must send the original creator back to keep it.
                objPM.CreatedUser = projectmoduleModel.CreatedUser;
                objPM.UpdatedUser = projectmoduleModel.UpdatedUser;
                objPM.UpdatedAt = DateTime.Now;
                // Forcing IsDeleted to false means updating a soft-deleted module brings it back
                // into the lists.
                objPM.IsDeleted = false;

                this.Update(objPM);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string errorMessages = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "ProjectModuleRepository/UpdateProjectModule", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Like the add path, validation failure is logged and reported as false instead of
                // being thrown.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteProjectModule(int ProjectModuleId)
        {
            try
            {
                // GetBy supplies the entity that gets changed; the second lookup below only
                // decides whether that change is made.
                ProjectModule objPM = this.GetBy(cp => cp.ProjectModuleID == ProjectModuleId);

                if (objPM != null)
                {
                    var projectbj = dataContext.ProjectModules.Where(cp => cp.ProjectModuleID == objPM.ProjectModuleID).FirstOrDefault();

                    if (projectbj != null)
                    {
                        // Soft delete also clears IsActive, so the row drops out of both the full
                        // and the active lists.
                        objPM.IsDeleted = true;
                        objPM.IsActive = false;
                        this.Update(objPM);
                    }
                    else
                    {
                        return false;
                    }
                }
                // This is reached both after a soft delete and when GetBy finds nothing, so true
                // does not by itself show that a row existed.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "ProjectModuleRepository/DeleteProjectModule", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Project Module");
                throw ex;
            }
        }

        public bool IsProjectModuleExists(int ProjectModuleId, string ProjectModuleName)
        {
            bool IsNameAvail;
            try
            {
                // Returns true when some other row already uses the name; excluding the given ID
                // lets an edited module keep its own name, and an ID that matches no row compares
                // against every row. Deleted rows count too, because IsDeleted is not filtered.
                IsNameAvail = this.GetifAny(f => f.ProjectModuleID != ProjectModuleId && f.ModuleName == ProjectModuleName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "ProjectModuleRepository/IsProjectModuleExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Project Module Exists oR Not");
                throw ex;
            }
            // The result is assigned only in the try block; the catch always rethrows, so the
            // variable is always set when this line runs.
            return IsNameAvail;
        }

        public bool UpdateIsDeletedProjectModule(int ProjectModuleId)
        {
            try
            {
                // Unlike DeleteProjectModule, this sets only IsDeleted and leaves IsActive as it
                // was, and it returns false when no row has the ID.
                ProjectModule objPM = dataContext.ProjectModules.FirstOrDefault(l => l.ProjectModuleID == ProjectModuleId);
                if (objPM != null)
                {
                    objPM.IsDeleted = true;
                    this.Update(objPM);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "ProjectModuleRepository/UpdateIsDeletedProjectModule", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Project Module");
                throw ex;
            }
        }
    }
}
