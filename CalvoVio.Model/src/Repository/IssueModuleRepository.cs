/*
 * Reads and writes IssueModule rows, which tie an issue or an issue preset to a project module,
 * and maps each row to an IssueModuleModel. The two list queries read dataContext directly and
 * return rows newest first by CreatedAt. Add, update and delete hand entities to the inherited
 * AddNew, Update, GetBy and Delete helpers. Failures are logged through ErrorLogHandling.SaveError
 * and rethrown. The one exception is an update that fails entity validation, which is logged and
 * reported by returning false.
 */
using CalvoVio.DAL;
using System;
using System.Collections.Generic;
using System.Linq;

using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using System.Data.Entity;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;
using System.Diagnostics;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The base class supplies dataContext and the generic AddNew, Update, GetBy and Delete helpers
    /// used below.
    /// </summary>
    public class IssueModuleRepository : BaseRepository<IssueModule, CalvoVioDBContext>, IIssueModuleRepository
    {
        /// <summary>
        /// Get IssueModules by IssueId
        /// </summary>
        /// <param name="issueID">Check IsssueId</param>
        /// <returns>List of IssueModules</returns>
        public IList<IssueModuleModel> GetProjectModuleByIssueId(int issueID)
        {
            List<IssueModuleModel> issueModuleList;
            try
            {
                // The filter, projection and ordering form one query that ToList runs. An issue
                // with no linked modules gives an empty list, not null.
                issueModuleList = dataContext.IssueModules.Where(i => i.IssueID == issueID).Select(i => new IssueModuleModel
                {
                    IssueModuleID = i.IssueModuleID,
                    ProjectModuleID = i.ProjectModuleID,
                    IssueID = i.IssueID,
                    IssuePresetID=i.IssuePresetID,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser
                }).OrderByDescending(ic => ic.CreatedAt).ToList();
            }
            catch (Exception objException)
            {
                //call error log

                ErrorLogHandling handling = new ErrorLogHandling();
                // The message is logged first, and then the same exception object is thrown again,
                // so callers still see the failure.
                handling.SaveError("", "System", "IssueModuleRepository/GetIssueModuleByIssueModuleID", objException.StackTrace.ToString(), objException.Message.ToString(), "Error generating at Get IssueModule By IssueModuleID");
                throw objException;
            }
            return issueModuleList;

        }

        /// <summary>
        ///To add Issue-IssueModule
        /// </summary>
        /// <param name="issueModuleModel">IssueModule object</param>
        /// <returns>IssueModuleID of the new IssueModule</returns>
        public int AddNewIssueModule(IssueModuleModel issueModuleModel)
        {
            // The new entity is built from the model field by field. The model itself is never
            // attached to the context.
            IssueModule issueModule = new IssueModule();
            try
            {
                issueModule.IssueID = issueModuleModel.IssueID;
                issueModule.IssueModuleID = issueModuleModel.IssueModuleID;
                issueModule.ProjectModuleID = issueModuleModel.ProjectModuleID;
                issueModule.IssuePresetID = issueModuleModel.IssuePresetID;
                // The creator comes from the session user, not from the model, so any CreatedUser
                // value in the model is ignored. CreatedAt uses local server time.
                issueModule.CreatedUser = SessionHelper.UserID;
                issueModule.CreatedAt = DateTime.Now;
                // UpdatedUser is copied from the model, but UpdatedAt is not set here.
                issueModule.UpdatedUser = issueModuleModel.UpdatedUser;
                AddNew(issueModule);
                // Returns whatever IssueModuleID the entity holds once AddNew has run. If the
                // model carried an ID, that is the value it starts with.
                return issueModule.IssueModuleID;
            }
            catch (DbEntityValidationException e)
            {
                string detailed = string.Empty;
                // Builds a readable message from the validation results. Because the assignment
                // inside the loop replaces the text, only the last result's header and its
                // property errors remain. For example, one entity with two bad properties gives a
                // header line followed by two "- Property" lines.
                foreach (DbEntityValidationResult eve in e.EntityValidationErrors)
                {
                    detailed = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (DbValidationError ve in eve.ValidationErrors)
                    {
                        detailed += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                //call error log
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "IssueModuleRepository/AddNewIssueModule", e.StackTrace.ToString(), e.Message.ToString(), detailed);
                // The detailed text goes into SaveError's last argument, in place of the fixed
                // message used by the general catch.
                throw e;
            }
            catch (Exception objException)
            {
                //call error log

                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "IssueModuleRepository/AddNewIssueModule", objException.StackTrace.ToString(), objException.Message.ToString(), "Error generating at Add New Issue Module");
                throw objException;
            }

        }

        /// <summary>
        /// Overwrites the stored row identified by the model's IssueModuleID with the model's
        /// values. Returns true once Update completes, and false only on a validation failure.
        /// </summary>
        public bool UpdateIssueModule(IssueModuleModel issueModuleModel)
        {
            try
            {
                // The lookup uses the model's IssueModuleID. The following assignments assume a
                // row was found.
                IssueModule issueModule = dataContext.IssueModules.FirstOrDefault(issuemoduleobj => issuemoduleobj.IssueModuleID == issueModuleModel.IssueModuleID);
                issueModule.IssueID = issueModuleModel.IssueID;
                issueModule.IssuePresetID = issueModuleModel.IssuePresetID;
                issueModule.IssueModuleID = issueModuleModel.IssueModuleID;
                issueModule.ProjectModuleID = issueModuleModel.ProjectModuleID;
                // CreatedUser is taken from the model, so callers must send back the original
                // creator, or the stored value will be replaced.
                issueModule.CreatedUser = issueModuleModel.CreatedUser;
                // The stored CreatedAt is kept, and UpdatedAt is set to the current time on every
                // update, so an updated link keeps its place in the lists ordered by CreatedAt.
                issueModule.UpdatedAt = DateTime.Now;
                issueModule.UpdatedUser = issueModuleModel.UpdatedUser;
                Update(issueModule);
                return true;
            }
            catch (DbEntityValidationException e)
            {
                string detailed = string.Empty;
                foreach (DbEntityValidationResult eve in e.EntityValidationErrors)
                {
                    detailed = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (DbValidationError ve in eve.ValidationErrors)
                    {
                        detailed += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                //call error log
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "IssueModuleRepository/UpdateIssueModule", e.StackTrace.ToString(), e.Message.ToString(), detailed);
                // Validation failures are logged and reported as false instead of being thrown.
                // Callers must check the return value.
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown without logging, unlike the other methods here.
                throw ex;
            }
        }

        public bool DeleteIssueModel(int issueModuleId)
        {
            try
            {
                // Finds the row through the base GetBy helper. A missing ID is not treated as an
                // error.
                IssueModule del = GetBy(wf => wf.IssueModuleID == issueModuleId);
                if (del != null)
                {
                    Delete(del);
                    return true;
                }
                // False means no row matched issueModuleId, so nothing was deleted.
                return false;
            }
            catch (Exception objException)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "IssueModuleRepository/DeleteIssueModel", objException.StackTrace.ToString(), objException.Message.ToString(), "Error generating at Delete Issue Model");
                throw objException;
            }

        }
 
        /// <summary>
        /// Same projection and newest-first ordering as GetProjectModuleByIssueId, but it filters
        /// on IssuePresetID, so it lists the modules attached to a preset.
        /// </summary>
        public IList<IssueModuleModel> GetProjectModuleByIssuePresetId(int issuePresetId)
        {
            List<IssueModuleModel> issueModuleList;
            try
            {
                issueModuleList = dataContext.IssueModules.Where(i => i.IssuePresetID == issuePresetId).Select(i => new IssueModuleModel
                {
                    IssueModuleID = i.IssueModuleID,
                    ProjectModuleID = i.ProjectModuleID,
                    IssueID = i.IssueID,
                    IssuePresetID = i.IssuePresetID,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser
                }).OrderByDescending(ic => ic.CreatedAt).ToList();
            }
            catch (Exception objException)
            {
                //call error log

                ErrorLogHandling handling = new ErrorLogHandling();
                // The error is logged under this method's name and then rethrown to the caller.
                handling.SaveError("", "System", "IssueModuleRepository/GetProjectModuleByIssuePresetId", objException.StackTrace.ToString(), objException.Message.ToString(), "Error generating at GetProjectModuleByIssuePresetId");
                throw objException;
            }
            return issueModuleList;

        }
       
    }
}
