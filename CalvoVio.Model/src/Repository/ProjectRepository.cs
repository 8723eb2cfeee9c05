/*
 * Reads, creates, updates and deletes project rows through an Entity Framework context and maps
 * them to ProjectModel objects for callers. Read methods project entity columns into models and
 * add derived data: running estimate totals from phases or issues, phase lists, and relation and
 * cover type names. The list of open projects is cached under the key "GetAllProject", and every
 * method that adds, updates or deletes a project removes that key so the next read rebuilds it
 * from the database. Most failures are logged through ErrorLogHandling and rethrown; entity
 * validation failures on add and update are logged and reported through the return value instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Helper;
using System.Configuration;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public class ProjectRepository : BaseRepository<Project, CalvoVioDBContext>, IProjectRepository
    {
        /// <summary>
        /// One provider per repository instance; GetAllProject reads and fills the "GetAllProject"
        /// entry, and AddNewProject, UpdateProject and DeleteProject remove it.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Returns the project with the given id, with TotalEstimateHours set to the sum of its
        /// phases' EstimateHours, or null when no project has that id. The phase list is only used
        /// for the sum and is not attached to the returned model.
        /// </summary>
        public ProjectModel GetProjectByProjectID(int projectId)
        {
            try
            {
                // Phases are materialised first so the total can be summed in memory before the
                // project query runs.
                List<ProjectPhaseModel> projectPhases = dataContext.ProjectPhases.Where(projectphase => projectphase.ProjectID == projectId).Select(projectphase => new ProjectPhaseModel()
                {
                    ProjectID = projectphase.ProjectID,
                    ProjectPhaseID = projectphase.ProjectPhaseID,
                    EstimateHours = projectphase.EstimateHours,

                }).ToList();
                // Each phase model gets the running total up to and including itself, so the last
                // value is the project total. Example: estimates 4, 6 and 2.5 give running totals
                // 4, 10 and 12.5, and the project gets 12.5. With no phases the total stays 0.
                decimal totalEstimateHours = 0;
                foreach (var item in projectPhases)
                {
                   item.TotalEstimateHours = totalEstimateHours + Convert.ToDecimal(item.EstimateHours);
                   totalEstimateHours = item.TotalEstimateHours;
                }

                // The total computed above is captured as a constant in the projection;
                // FirstOrDefault yields null for an unknown id, in which case the total is
                // discarded.
                return dataContext.Projects.Where(project => project.ProjectID == projectId).Select(project => new ProjectModel()
                {
                    ProjectID = project.ProjectID,
                    ProjectCode = project.ProjectCode,
                    ProjectName = project.ProjectName,
                    ProjectStartDate = project.ProjectStartDate,
                    ProjectEndDate = project.ProjectEndDate,
                    IsActive = project.IsActive,
                    IsCompleted = project.IsCompleted,
                    RelationID = project.RelationID,
                    CreatedUser = project.CreatedUser,
                    UpdatedUser = project.UpdatedUser,
                    CreatedAt = project.CreatedAt,
                    UpdatedAt = project.UpdatedAt,
                    TotalEstimateHours = totalEstimateHours,
                    ProjectTypeID = project.ProjectTypeID,
                    CoverTypeID = project.CoverTypeID,
                    IsVersionMandatory = project.IsVersionMandatory,
                    IsShowAddVersion = project.IsShowAddVersion,

                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // Logs the stack trace and message under a fixed location string, then rethrows so
                // the caller still sees the failure.
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/GetProjectByProjectID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Project By Project ID");
                throw ex;
            }
        }

        /// <summary>
        /// Returns all projects not marked completed, ordered by name, each with its phases (id,
        /// name, project id) and PhaseTotal set to the phase count. The result comes from the cache
        /// when the key is present; otherwise it is built from the database and cached unless
        /// caching is switched off.
        /// </summary>
        public IList<ProjectModel> GetAllProject()
        {
            try
            {
                List<ProjectModel> projectList = new List<ProjectModel>();
                string cacheKey = "";
                cacheKey = "GetAllProject";
                // Two switches control caching: a global flag from CommanMethods and the
                // "DisableCacheByKey" app setting, a text in which listed keys are excluded from
                // caching.
                bool disableCache = CommanMethods.IsDisableCache();
                string disableCacheResult = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // On a hit, the cached list is returned as stored, without touching the database.
                if (cacheProvider.IsSet(cacheKey))
                {
                    projectList = (List<ProjectModel>)cacheProvider.Get(cacheKey);
                }
                else
                {
                    // Only open projects are loaded; completed ones are returned by GetAllArchief
                    // instead.
                    projectList = dataContext.Projects.Where(project => project.IsCompleted == false).Select(project => new ProjectModel()
                    {
                        ProjectID = project.ProjectID,
                        ProjectCode = project.ProjectCode,
                        ProjectName = project.ProjectName,
                        ProjectStartDate = project.ProjectStartDate,
                        ProjectEndDate = project.ProjectEndDate,
                        IsActive = project.IsActive,
                        IsCompleted = project.IsCompleted,
                        RelationID = project.RelationID,
                        CreatedUser = project.CreatedUser,
                        UpdatedUser = project.UpdatedUser,
                        CreatedAt = project.CreatedAt,
                        UpdatedAt = project.UpdatedAt,
                        ProjectTypeID = project.ProjectTypeID,
                        CoverTypeID = project.CoverTypeID,
                        IsVersionMandatory = project.IsVersionMandatory,
                        IsShowAddVersion = project.IsShowAddVersion,

                    }).OrderBy(p => p.ProjectName).ToList();

                    // One phase query is issued per project, so the number of database round trips
                    // grows with the number of open projects.
                    foreach (var projects in projectList)
                    {
                        var phases = dataContext.ProjectPhases.Where(phase => phase.ProjectID == projects.ProjectID).Select(phase => new ProjectPhaseModel()
                        {
                            ProjectID = phase.ProjectID,
                            ProjectPhaseID = phase.ProjectPhaseID,
                            ProjectPhaseName = phase.ProjectPhaseName

                        }).ToList();
                        projects.ProjectPhases = phases;
                        projects.PhaseTotal = phases.Count();
                    }
                    // The list is cached only when the global flag is off and the setting does not
                    // contain the key, compared case-insensitively as a substring. Example: a
                    // setting of "GetAllProjectByUser" also contains "getallproject", so this list
                    // would not be cached either.
                    if (!disableCache)
                    {
                        if (!disableCacheResult.ToLower().Contains(cacheKey.ToLower()))
                        {
                            cacheProvider.Set(cacheKey, projectList, 1440);
                        }
                    }
                }
                return projectList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/GetAllProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Project");
                throw ex;
            }
        }

        /// <summary>
        /// Open (not completed) projects the logged-in user is assigned to, ordered by name.
        /// Not cached, since the list differs per user.
        /// </summary>
        public IList<ProjectModel> GetAllProjectByUser()
        {
            try
            {
                // The user comes from the session, so the result depends on who is logged in when
                // the call is made.
                int userId = Model.Helper.SessionHelper.UserID;
                // This query is not materialised here; EF composes it as a subquery into the
                // project query below, so the filter runs in one database round trip.
                var assignedProjectIds = dataContext.ProjectAssignments.Where(pa => pa.UserID == userId).Select(pa => pa.ProjectID);
                return dataContext.Projects.Where(project => project.IsCompleted == false && assignedProjectIds.Contains(project.ProjectID)).Select(project => new ProjectModel()
                {
                    ProjectID = project.ProjectID,
                    ProjectCode = project.ProjectCode,
                    ProjectName = project.ProjectName,
                    ProjectStartDate = project.ProjectStartDate,
                    ProjectEndDate = project.ProjectEndDate,
                    IsActive = project.IsActive,
                    IsCompleted = project.IsCompleted,
                    RelationID = project.RelationID,
                    CreatedUser = project.CreatedUser,
                    UpdatedUser = project.UpdatedUser,
                    CreatedAt = project.CreatedAt,
                    UpdatedAt = project.UpdatedAt,
                    ProjectTypeID = project.ProjectTypeID,
                    CoverTypeID = project.CoverTypeID,
                    IsVersionMandatory = project.IsVersionMandatory,
                    IsShowAddVersion = project.IsShowAddVersion,

                }).OrderBy(p => p.ProjectName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/GetAllProjectByUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Project By User");
                throw ex;
            }
        }

        /// <summary>
        /// Inserts the project, then five default phases with zero estimate hours, and returns the
        /// project's id. On an entity validation failure the errors are logged and 0 is returned;
        /// other exceptions propagate unlogged.
        /// </summary>
        public int AddNewProject(ProjectModel projectModel)
        {
            try
            {
                Project project = new Project();
                project.ProjectID = projectModel.ProjectID;
                project.ProjectName = projectModel.ProjectName;
                project.ProjectCode = projectModel.ProjectCode;
                project.ProjectStartDate = projectModel.ProjectStartDate;
                project.ProjectEndDate = projectModel.ProjectEndDate;
                project.IsActive = projectModel.IsActive;
                project.IsCompleted = projectModel.IsCompleted;
                project.RelationID = projectModel.RelationID;
                project.UpdatedUser = projectModel.UpdatedUser;
                project.CreatedUser = projectModel.CreatedUser;
                project.UpdatedUser = projectModel.UpdatedUser;
                // Creation time is taken from the server clock; any CreatedAt on the model is
                // ignored, and UpdatedAt is left unset.
                project.CreatedAt = DateTime.Now;
                project.ProjectTypeID = projectModel.ProjectTypeID;
                project.CoverTypeID = projectModel.CoverTypeID;
                project.IsVersionMandatory = projectModel.IsVersionMandatory;
                project.IsShowAddVersion = projectModel.IsShowAddVersion;
                // The phases below read project.ProjectID after this call, so they carry whatever
                // key the project holds once AddNew returns.
                AddNew(project);
                // Drops the cached open-project list so the new project appears on the next
                // GetAllProject call.
                cacheProvider.Remove("GetAllProject");
                //add project into project phase table
                ProjectPhase objProjectPhase = new ProjectPhase();
                // Each new project gets the same five phases, in this order, all active and with
                // EstimateHours 0; their sum is what GetProjectByProjectID reports until estimates
                // are edited.
                objProjectPhase.ProjectPhaseName = "Initiation, Planning & Analysis";
                objProjectPhase.ProjectID = project.ProjectID;
                objProjectPhase.IsActive = true;
                objProjectPhase.CreatedUser = projectModel.CreatedUser;
                objProjectPhase.CreatedAt = DateTime.Now;
                objProjectPhase.UpdatedUser = projectModel.UpdatedUser;
                objProjectPhase.EstimateHours = 0;
                dataContext.ProjectPhases.Add(objProjectPhase);

                ProjectPhase objProjectPhase2 = new ProjectPhase();
                objProjectPhase2.ProjectPhaseName = "Development / Interfacing";
                objProjectPhase2.ProjectID = project.ProjectID;
                objProjectPhase2.IsActive = true;
                objProjectPhase2.CreatedUser = projectModel.CreatedUser;
                objProjectPhase2.CreatedAt = DateTime.Now;
                objProjectPhase2.UpdatedUser = projectModel.UpdatedUser;
                objProjectPhase2.EstimateHours = 0;
                dataContext.ProjectPhases.Add(objProjectPhase2);

                ProjectPhase objProjectPhase3 = new ProjectPhase();
                objProjectPhase3.ProjectPhaseName = "Testing & Documentation";
                objProjectPhase3.ProjectID = project.ProjectID;
                objProjectPhase3.IsActive = true;
                objProjectPhase3.CreatedUser = projectModel.CreatedUser;
                objProjectPhase3.CreatedAt = DateTime.Now;
                objProjectPhase3.UpdatedUser = projectModel.UpdatedUser;
                objProjectPhase3.EstimateHours = 0;
                dataContext.ProjectPhases.Add(objProjectPhase3);


                ProjectPhase objProjectPhase4 = new ProjectPhase();
                objProjectPhase4.ProjectPhaseName = "Go-Live";
                objProjectPhase4.ProjectID = project.ProjectID;
                objProjectPhase4.IsActive = true;
                objProjectPhase4.CreatedUser = projectModel.CreatedUser;
                objProjectPhase4.CreatedAt = DateTime.Now;
                objProjectPhase4.UpdatedUser = projectModel.UpdatedUser;
                objProjectPhase4.EstimateHours = 0;
                dataContext.ProjectPhases.Add(objProjectPhase4);

                ProjectPhase objProjectPhase5 = new ProjectPhase();
                objProjectPhase5.ProjectPhaseName = "Training & Aftercare";
                objProjectPhase5.ProjectID = project.ProjectID;
                objProjectPhase5.IsActive = true;
                objProjectPhase5.CreatedUser = projectModel.CreatedUser;
                objProjectPhase5.CreatedAt = DateTime.Now;
                objProjectPhase5.UpdatedUser = projectModel.UpdatedUser;
                objProjectPhase5.EstimateHours = 0;
                dataContext.ProjectPhases.Add(objProjectPhase5);
                // The five phases are added to the context first and written together by this
                // single save.
                dataContext.SaveChanges();
                return project.ProjectID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable message from the validation errors: a header naming the entity
                // type and its state, followed by one line per failing property with its error
                // message.
                string str = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    str = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        str += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/AddNewProject", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), str);
                // Returns 0 as the failure signal, since callers otherwise get the new project's
                // id.
                return 0;
            }
            catch (Exception ex)
            {
                // Unlike validation failures, other exceptions are rethrown here without being
                // logged.
                throw ex;
            }

        }

        /// <summary>
        /// Copies the editable fields from the model onto the stored project and returns true, or
        /// returns false when no project has the model's id or validation fails. CreatedUser and
        /// CreatedAt are not touched, so the original creation data is kept.
        /// </summary>
        public bool UpdateProject(ProjectModel projectModel)
        {
            try
            {
                // Loads the tracked entity so that only the fields set below change.
                Project project = dataContext.Projects.Where(projectobj => projectobj.ProjectID == projectModel.ProjectID).FirstOrDefault();

                if (project != null)
                { 
                    project.ProjectID = projectModel.ProjectID;
                    project.ProjectName = projectModel.ProjectName;
                    project.ProjectCode = projectModel.ProjectCode;
                    project.ProjectStartDate = projectModel.ProjectStartDate;
                    project.ProjectEndDate = projectModel.ProjectEndDate;
                    project.IsActive = projectModel.IsActive;
                    project.IsCompleted = projectModel.IsCompleted;
                    project.RelationID = projectModel.RelationID;
                    project.UpdatedUser = projectModel.UpdatedUser;
                    // UpdatedAt is always the server clock time; the model's value is not used.
                    project.UpdatedAt = DateTime.Now;
                    project.ProjectTypeID = projectModel.ProjectTypeID;
                    project.CoverTypeID = projectModel.CoverTypeID;
                    project.IsVersionMandatory = projectModel.IsVersionMandatory;
                    project.IsShowAddVersion = projectModel.IsShowAddVersion;
                    // The cache is removed after Update, so a project changed to completed drops
                    // out of the next open-project list.
                    Update(project);
                    cacheProvider.Remove("GetAllProject");
                    return true;
                }

                else
                {
                    // An unknown id is reported as false rather than as an exception.
                    return false;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string str = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    str = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        str += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/UpdateProject", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), str);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the project only when no issue and no module permission refers to it, and
        /// returns true in that case. It returns false for an unknown id or a referenced project;
        /// other errors are logged and rethrown.
        /// </summary>
        public bool DeleteProject(int projectId)
        {
            try
            {
                Project project = GetBy(p => p.ProjectID == projectId);

                if (project != null)
                {
                    // Both checks count rows by project id; phases are not checked here.
                    int issue = dataContext.Issues.Where(p => p.ProjectID == projectId).Count();
                    int projectModulePermission = dataContext.ProjectModulePermissions.Where(p => p.ProjectID == projectId).Count();
                    // Any issue or permission row blocks the delete, so the caller gets false and
                    // the project and cache stay as they were.
                    if (issue == 0 && projectModulePermission == 0)
                    {
                        Delete(project);
                        cacheProvider.Remove("GetAllProject");
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/DeleteProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Project");
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when another project already uses the given name.
        /// </summary>
        public bool IsProjectNameExists(int projectId, string projectName)
        {
            try
            {
                // The project's own id is excluded so saving an existing project under its
                // unchanged name is not seen as a clash; for a new project, passing an id no
                // stored project has makes every same-name row count.
                return GetifAny(p => p.ProjectID != projectId && p.ProjectName == projectName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/IsProjectNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Project Name Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the completed projects, ordered by name, each with its relation name, cover type
        /// name, its issues and TotalEstimateHours set to the sum of those issues' Hours.
        /// </summary>
        public IList<ProjectModel> GetAllArchief()
        {
            try
            {
                // RelationName and CoverTypeName are looked up by correlated subqueries inside the
                // projection; FirstOrDefault gives null when no matching relation or cover type
                // exists.
                var projectList = dataContext.Projects.Where(project => project.IsCompleted == true).Select(project => new ProjectModel()
                {
                    ProjectID = project.ProjectID,
                    ProjectCode = project.ProjectCode,
                    ProjectName = project.ProjectName,
                    ProjectStartDate = project.ProjectStartDate,
                    ProjectEndDate = project.ProjectEndDate,
                    IsActive = project.IsActive,
                    IsCompleted = project.IsCompleted,
                    RelationID = project.RelationID,
                    RelationName = dataContext.Relations.Where(r => r.RelationID == project.RelationID).Select(p => p.RelationName).FirstOrDefault(),
                    CreatedUser = project.CreatedUser,
                    UpdatedUser = project.UpdatedUser,
                    CreatedAt = project.CreatedAt,
                    UpdatedAt = project.UpdatedAt,
                    ProjectTypeID = project.ProjectTypeID,
                    CoverTypeID = project.CoverTypeID,
                    CoverTypeName = dataContext.CoverTypes.Where(ct => ct.CoverTypeID == project.CoverTypeID).Select(c => c.CoverTypeName).FirstOrDefault(),
                    IsVersionMandatory = project.IsVersionMandatory,
                    IsShowAddVersion = project.IsShowAddVersion,

                }).OrderBy(p => p.ProjectName).ToList();
                foreach (var projects in projectList)
                {
                    // The stored procedure is run with no parameters once per project, and the
                    // ProjectID filter and mapping then run in memory on the returned rows, since
                    // a raw SQL query result is not composable into SQL.
                    var issueList = dataContext.IssueWithOtherDatas.SqlQuery("dbo.GetAllIssueByProjectId", new object[] { }).Where(issue => issue.ProjectID == projects.ProjectID).Select(issue => new IssueModel()
                    {
                        IssueID = issue.IssueID,
                        IssueName = issue.IssueName,
                        ProjectID = issue.ProjectID,
                        UserID = issue.UserID,
                        StatusID = issue.StatusID,
                        Hours = issue.Hours,
                        IssueDescription = issue.IssueDescription,
                        Name = issue.Name,
                        AssignUserName = issue.AssignUserName,
                        ProjectPriorityName = issue.ProjectPriorityName,
                        UserName = issue.UserName,
                        IsAccepted = issue.IsAccepted,
                        TotalActualHours = issue.TotalActualHours,
                        CreatedAt = issue.CreatedAt,
                        CreatedUser = issue.CreatedUser
                    }).ToList();
                    projects.ProjectIssues = issueList;
                    // Same running-total scheme as GetProjectByProjectID, over issue hours: hours
                    // 3, 5 and 1 give the issues running totals 3, 8 and 9.
                    decimal IssueTotalEstimateHours = 0;
                    foreach (var item in issueList)
                    {
                        item.TotalEstimateHours = IssueTotalEstimateHours + Convert.ToDecimal(item.Hours);
                        IssueTotalEstimateHours = item.TotalEstimateHours;
                    }
                    // Overwrites the project total with the issue sum; a project without issues
                    // gets 0.
                    projects.TotalEstimateHours = IssueTotalEstimateHours;
                }

                return projectList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/GetAllArchief", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Archief");
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when the stored procedure reports a count above zero for the given project
        /// id.
        /// </summary>
        public bool IsProjectDetailExists(int projectId)
        {
            try
            {
                // projectId is bound as the positional parameter @p0, not concatenated into the
                // command text; FirstOrDefault yields 0 when the procedure returns no rows.
                int projectcount = dataContext.Database.SqlQuery<int>("exec dbo.GetProjectDetailByProjectId @p0", projectId).FirstOrDefault<int>();
                // Only a positive count means details exist, so zero, negative or missing results
                // give false.
                if (projectcount > 0)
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
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProjectRepository/IsProjectDetailExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Project Detail Exists");
                throw ex;
            }
        }
    }
}
