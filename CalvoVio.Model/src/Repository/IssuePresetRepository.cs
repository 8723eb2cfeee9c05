/*
 * Maps IssuePreset rows to and from IssuePresetModel objects through the inherited dataContext and
 * the base-class AddNew, Update, Delete and GetBy helpers. Add and update first turn the
 * dash-separated stringDueDate into DueDate, fill a zero CoverTypeID from the preset's project,
 * and then copy the model's fields onto an entity before saving it. The read methods project rows
 * into models; the per-user list covers only named presets of the session user. Of the two delete
 * paths, one refuses while releases, subscriptions or modules still reference the preset, and the
 * other removes those rows first. Most methods log failures through ErrorLogHandling.SaveError and
 * rethrow; entity validation errors during add and update are instead logged and reported as 0 or
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Every public method here works on IssuePreset rows, or the rows that point at them, through
    /// the dataContext and the helpers this class inherits from BaseRepository.
    /// </summary>
    public class IssuePresetRepository : BaseRepository<IssuePreset,CalvoVio.DAL.CalvoVioDBContext>, IIssuePresetRepository
    {

        /// <summary>
        /// Projects the matching row straight into a model inside the query. IssuePresetID and
        /// UserID are not copied, so callers must keep the ID they passed in. When no row matches,
        /// FirstOrDefault gives the type's default instead of throwing.
        /// </summary>
        public IssuePresetModel GetIssuePresetByIssuePresetID(int issuePresetId)
        {
            try
            {
                IssuePresetModel issuepresetmodel = dataContext.IssuePresets.Where(issuepreset => issuepreset.IssuePresetID == issuePresetId)
                          .Select(issuepreset => new IssuePresetModel
                          {
                              Name = issuepreset.Name,                              
                              ProjectID = issuepreset.ProjectID,
                              ProjectPhaseID = issuepreset.ProjectPhaseID,
                              Description = issuepreset.Description,
                              CreatedUser = issuepreset.CreatedUser,
                              UpdatedUser = issuepreset.UpdatedUser,
                              CreatedAt = issuepreset.CreatedAt,                            
                              UpdatedAt = issuepreset.UpdatedAt,
                              CoverTypeID = issuepreset.CoverTypeID,
                              Title = issuepreset.Title,
                              ApplicationVersion = issuepreset.ApplicationVersion,
                              ModuleIDs = issuepreset.ModuleIDs,
                              ProjectPriorityID = issuepreset.ProjectPriorityID,
                              StatusID = issuepreset.StatusID,
                              Hours = issuepreset.Hours,
                              ProjectCategoryID=issuepreset.ProjectCategoryID,
                              AssignUserID = issuepreset.AssignUserID,                             
                              DueDate=issuepreset.DueDate
                          }).FirstOrDefault();
                return issuepresetmodel;
            }
            catch (Exception exp)
            {
                // Logs the stack trace and message under this method's name, then rethrows so the
                // caller still sees the failure.
                ErrorLogHandling e = new ErrorLogHandling();
                e.SaveError("", "System", "IssuePresetRepository/GetIssuePresetByIssuePresetID", exp.StackTrace.ToString(), exp.Message.ToString(), "Error generating at Get Get Issue Preset By IssuePresetID");
                throw exp;
            }
        }

        public int AddNewIssuePreset(IssuePresetModel issuePresetModel)
        {
            try
            {
                // The text only overrides DueDate when it is non-empty; with an empty or null
                // string, the model's existing DueDate is saved as it is.
                if (!string.IsNullOrEmpty(issuePresetModel.stringDueDate))
                {
                    try
                    {
                        // First pass: only the first three dash parts are rejoined, so any later
                        // parts are dropped. The result is parsed strictly as d-M-yyyy or yyyy-M-d
                        // with invariant culture. Fewer than three parts, or any other text,
                        // throws here and falls into the catch below.
                        var tempdate = issuePresetModel.stringDueDate.Split('-');
                        string tempdueDate = tempdate[0] + "-" + tempdate[1] + "-" + tempdate[2];
                        issuePresetModel.DueDate = DateTime.ParseExact(tempdueDate, new[] { "d-M-yyyy", "yyyy-M-d" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
                    }
                    catch
                    {
                        // Fallback: swaps the first two parts and hands the result to
                        // DateTime.Parse, which reads it with the current culture. With fewer than
                        // three parts this throws again and ends in the outer general catch.
                        var parts = issuePresetModel.stringDueDate.Split('-');
                        string dueDateSplit = parts[1] + "-" + parts[0] + "-" + parts[2];
                        issuePresetModel.DueDate = DateTime.Parse(dueDateSplit);
                    }
                }
                // Map our poco back to the entity class to be saved.
                IssuePreset issuepreset = new IssuePreset();
                // The ID is copied from the model as given. The value returned at the end is
                // whatever the entity's IssuePresetID holds once AddNew has run.
                issuepreset.IssuePresetID = issuePresetModel.IssuePresetID;
                issuepreset.DueDate = issuePresetModel.DueDate;
                issuepreset.ProjectID = issuePresetModel.ProjectID;
                issuepreset.ProjectPhaseID = issuePresetModel.ProjectPhaseID;
                // A CoverTypeID of 0 means none was chosen. The cover type of the project with the
                // model's ProjectID is used instead, or the default value when no such project
                // exists.
                if (issuePresetModel.CoverTypeID == 0)
                {
                    issuepreset.CoverTypeID = dataContext.Projects.Where(c => c.ProjectID == issuePresetModel.ProjectID).Select(c => c.CoverTypeID).FirstOrDefault();
                }
                else
                {
                    issuepreset.CoverTypeID = issuePresetModel.CoverTypeID;
                }
                issuepreset.UserID = issuePresetModel.UserID;
                issuepreset.Description = issuePresetModel.Description;
                issuepreset.CreatedUser = issuePresetModel.CreatedUser;
                issuepreset.UpdatedUser = issuePresetModel.UpdatedUser;
                // CreatedAt is stamped with the server's local time and UpdatedAt is left unset.
                // Name is never assigned in this method.
                issuepreset.CreatedAt = DateTime.Now;
                issuepreset.AssignUserID = issuePresetModel.AssignUserID;
                issuepreset.Title = issuePresetModel.Title;
                issuepreset.ProjectCategoryID = issuePresetModel.ProjectCategoryID;             
                issuepreset.ProjectPriorityID = issuePresetModel.ProjectPriorityID;
                issuepreset.ApplicationVersion = issuePresetModel.ApplicationVersion;
                issuepreset.ModuleIDs = issuePresetModel.ModuleIDs;
                issuepreset.StatusID = issuePresetModel.StatusID;
                issuepreset.Hours = issuePresetModel.Hours;                
                this.AddNew(issuepreset);
                return issuepreset.IssuePresetID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Builds the log detail from a header line naming the entity type and its state,
                // followed by one line per failing property with its error message.
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling exp = new ErrorLogHandling();
                exp.SaveError("", "System", "IssuePresetRepository/AddNewIssuePreset", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // Validation failures end here, after logging, with a return of 0, so callers must
                // treat 0 as a failed add rather than as an ID.
                return 0;
            }
            catch (Exception exp)
            {
                ErrorLogHandling e = new ErrorLogHandling();
                e.SaveError("", "System", "IssuePresetRepository/AddNewIssuePreset", exp.StackTrace.ToString(), exp.Message.ToString(), "Error generating at Add New Issue Preset");
                throw exp;
            }
        }

        public bool UpdateIssuePreset(IssuePresetModel issuePresetModel)
        {
            try
            {
                // Uses the same two-pass due-date parsing as AddNewIssuePreset, so a change to the
                // accepted formats has to be made in both places.
                if (!string.IsNullOrEmpty(issuePresetModel.stringDueDate))
                {
                    try
                    {
                        var tempdate = issuePresetModel.stringDueDate.Split('-');
                        string tempdueDate = tempdate[0] + "-" + tempdate[1] + "-" + tempdate[2];
                        issuePresetModel.DueDate = DateTime.ParseExact(tempdueDate, new[] { "d-M-yyyy", "yyyy-M-d" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
                    }
                    catch
                    {
                        var parts = issuePresetModel.stringDueDate.Split('-');
                        string dueDateSplit = parts[1] + "-" + parts[0] + "-" + parts[2];
                        issuePresetModel.DueDate = DateTime.Parse(dueDateSplit);
                    }
                }               
                // The preset must already exist. If no row matches, the first assignment below
                // throws a NullReferenceException, which the general catch rethrows.
                IssuePreset issuepreset = dataContext.IssuePresets.FirstOrDefault(obj => obj.IssuePresetID == issuePresetModel.IssuePresetID);
                issuepreset.IssuePresetID = issuePresetModel.IssuePresetID;
                issuepreset.DueDate = issuePresetModel.DueDate;
                issuepreset.ProjectID = issuePresetModel.ProjectID;
                issuepreset.ProjectPhaseID = issuePresetModel.ProjectPhaseID;
                // Same rule as on add: a zero CoverTypeID is replaced by the project's cover type.
                if (issuePresetModel.CoverTypeID == 0)
                {
                    issuepreset.CoverTypeID = dataContext.Projects.Where(c => c.ProjectID == issuePresetModel.ProjectID).Select(c => c.CoverTypeID).FirstOrDefault();
                }
                else
                {
                    issuepreset.CoverTypeID = issuePresetModel.CoverTypeID;
                }
                issuepreset.UserID = issuePresetModel.UserID;
                issuepreset.Description = issuePresetModel.Description;
                // CreatedUser and CreatedAt are taken from the model, so the caller must send back
                // the original values or they are overwritten. UpdatedUser comes from the session
                // and UpdatedAt from the local clock, whatever the model holds.
                issuepreset.CreatedUser = issuePresetModel.CreatedUser;
                issuepreset.UpdatedUser = SessionHelper.UserID;
                issuepreset.CreatedAt = issuePresetModel.CreatedAt;
                issuepreset.UpdatedAt = DateTime.Now;
                issuepreset.AssignUserID = issuePresetModel.AssignUserID;
                issuepreset.Title = issuePresetModel.Title;
                issuepreset.ProjectCategoryID = issuePresetModel.ProjectCategoryID;
                issuepreset.ProjectPriorityID = issuePresetModel.ProjectPriorityID;
                issuepreset.ApplicationVersion = issuePresetModel.ApplicationVersion;
                issuepreset.ModuleIDs = issuePresetModel.ModuleIDs;
                issuepreset.StatusID = issuePresetModel.StatusID;
                issuepreset.Hours = issuePresetModel.Hours;               
                this.Update(issuepreset);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling exp = new ErrorLogHandling();
                exp.SaveError("", "System", "IssuePresetRepository/UpdateIssuePreset", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // Validation failures are logged and give false. Any other exception is rethrown
                // by the next catch without a log entry, unlike the other methods in this class.
                return false;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }


        public IList<IssuePresetModel> GetAllIssuePresetByUserID()
        {
            try
            {
                // Reads the session user only to see whether that read throws. If it does, the
                // method returns null rather than an empty list, so callers must handle both.
                try
                {
                    int userID = SessionHelper.UserID;
                }
                catch (Exception)
                {
                    return null;
                }
                // Lists only the session user's presets whose Name is not null. AddNewIssuePreset
                // never copies Name, and UpdateIssuePresetName is the method here that sets it.
                // The projection fills the ID, name, due date, project, phase, description, audit
                // and cover fields; Title, status, priority, hours, modules and the rest stay at
                // their defaults.
                var filtered = dataContext.IssuePresets.Where(issuepreset => issuepreset.UserID == SessionHelper.UserID && issuepreset.Name != null)
                                .Select(issuepreset => new IssuePresetModel
                                {                                
                                    IssuePresetID=issuepreset.IssuePresetID,
                                    Name = issuepreset.Name,                                    
                                    DueDate=issuepreset.DueDate,
                                    ProjectID = issuepreset.ProjectID,
                                    ProjectPhaseID = issuepreset.ProjectPhaseID,
                                    Description = issuepreset.Description,
                                    CreatedUser = issuepreset.CreatedUser,
                                    UpdatedUser = issuepreset.UpdatedUser,
                                    CreatedAt = issuepreset.CreatedAt,                                 
                                    UpdatedAt = issuepreset.UpdatedAt,
                                    CoverTypeID = issuepreset.CoverTypeID
                                }).ToList();
                return filtered;
            }
            catch (Exception exp)
            {
                ErrorLogHandling e = new ErrorLogHandling();
                e.SaveError("", "System", "IssuePresetRepository/GetAllIssuePresetByUserID", exp.StackTrace.ToString(), exp.Message.ToString(), "Error generating at Get All Issue Preset By UserID");
                throw exp;
            }
        }

        public bool UpdateIssuePresetName(int id, string name)
        {
            try
            {
                // A zero ID or an empty name gives false without touching the database. An ID with
                // no matching row throws on the null entity, and that exception is logged and
                // rethrown.
                if (id != 0)
                {
                    if (!string.IsNullOrEmpty(name))
                    {
                        IssuePreset issuePreset = dataContext.IssuePresets.FirstOrDefault(obj => obj.IssuePresetID == id);
                        issuePreset.IssuePresetID = issuePreset.IssuePresetID;
                        // Only Name is changed; every other column keeps the value already stored
                        // on the loaded entity.
                        issuePreset.Name = name;
                        this.Update(issuePreset);
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch(Exception exp)
            {
                ErrorLogHandling e = new ErrorLogHandling();
                e.SaveError("", "System", "IssuePresetRepository/UpdateIssuePresetName", exp.StackTrace.ToString(), exp.Message.ToString(), "Error generating at Update Issue Preset Name");
                throw exp;
            }
        }

        public bool DeleteIssuePreset(int issuePresetId)
        {
            try
            {
                // A preset that is not found gives false, the same result as a preset that is
                // still referenced, so callers cannot tell the two cases apart from the return
                // value.
                IssuePreset preset = this.GetBy(pc => pc.IssuePresetID == issuePresetId);
                if (preset != null)
                {
                    // Deletion is refused while any release, subscription or module row still
                    // carries this IssuePresetID. All three sets are loaded in full only to count
                    // them.
                    var presetReleaseData = dataContext.IssueReleases.Where(obj => obj.IssuePresetID == issuePresetId).ToList();
                    var subscriptionReleaseData = dataContext.IssueSubscriptions.Where(obj => obj.IssuePresetID == issuePresetId).ToList();
                    var presetModuleData = dataContext.IssueModules.Where(obj => obj.IssuePresetID == issuePresetId).ToList();
                    if (presetReleaseData.Count == 0 && subscriptionReleaseData.Count == 0 && presetModuleData.Count == 0)
                    {
                        this.Delete(preset);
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
            catch (Exception exp)
            {
                ErrorLogHandling e = new ErrorLogHandling();
                e.SaveError("", "System", "IssuePresetRepository/DeleteIssuePreset", exp.StackTrace.ToString(), exp.Message.ToString(), "Error generating at Delete Issue Preset");
                throw exp;
            }
        }


        /// <summary>
        /// Unlike DeleteIssuePreset, this method clears the referencing release, subscription and
        /// module rows first, so the preset is removed even while it is still in use.
        /// </summary>
        public bool DeleteIssuePresetWithRelation(int issuePresetId)
        {
            try
            {
                IssuePreset preset = this.GetBy(pc => pc.IssuePresetID == issuePresetId);
                if (preset != null)
                {
                    var presetReleaseData = dataContext.IssueReleases.Where(obj => obj.IssuePresetID == issuePresetId).ToList();
                    if(presetReleaseData.Count>0)
                    {
                        // Releases, then subscriptions, then modules are each removed and saved by
                        // a separate SaveChanges call before the preset itself is deleted. Unless
                        // a caller wraps this in a transaction, a failure partway through leaves
                        // the earlier removals saved.
                        dataContext.IssueReleases.RemoveRange(presetReleaseData);
                        dataContext.SaveChanges();
                    }
                    var subscriptionReleaseData = dataContext.IssueSubscriptions.Where(obj => obj.IssuePresetID == issuePresetId).ToList();
                    if (subscriptionReleaseData.Count > 0)
                    {
                        dataContext.IssueSubscriptions.RemoveRange(subscriptionReleaseData);
                        dataContext.SaveChanges();
                    }
                    var presetModuleData = dataContext.IssueModules.Where(obj => obj.IssuePresetID == issuePresetId).ToList();
                    if (presetModuleData.Count > 0)
                    {
                        dataContext.IssueModules.RemoveRange(presetModuleData);
                        dataContext.SaveChanges();
                    }
                    // Returns true once Delete has been called for the preset; false comes only
                    // from a preset that was not found.
                    this.Delete(preset);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                ErrorLogHandling e = new ErrorLogHandling();
                e.SaveError("", "System", "IssuePresetRepository/DeleteIssuePreset", exp.StackTrace.ToString(), exp.Message.ToString(), "Error generating at Delete Issue Preset");
                throw exp;
            }
        }
    }
}
