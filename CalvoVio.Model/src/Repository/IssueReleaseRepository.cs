/*
 * Stores and reads the links between an issue, a release and an issue preset, mapping IssueRelease
 * entities to and from IssueReleaseModel objects. The two read methods filter by issue or by
 * preset, look up each release's name and sort newest first. Add, update and delete go through the
 * inherited AddNew, Update, Delete and GetBy helpers and the shared dataContext. Failures are
 * written through ErrorLogHandling with the method's path as the source, and most are then
 * rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL.Entity;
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
   /// The base class fixes the entity and context types and supplies the dataContext and write
   /// helpers that every method below uses.
   /// </summary>
   public class IssueReleaseRepository :BaseRepository<IssueRelease,CalvoVioDBContext>, IIssueReleaseRepository
    {
        /// <summary>
        /// Returns every link row for one issue; an issue with no links yields an empty list, not
        /// null.
        /// </summary>
        public IList<IssueReleaseModel> GetIssueReleaseByIssueId(int issueID)
        {
            List<IssueReleaseModel> objIssueReleaseModel;
            try
            {
                var result = dataContext.IssueReleases.Where(i => i.IssueID == issueID).Select(i => new IssueReleaseModel
                {
                    IssueReleaseID = i.IssueReleaseID,
                    ReleaseID = i.ReleaseID,
                    IssueID = i.IssueID,
                    ReleaseName = dataContext.Releases.Where(r => r.ReleaseID == i.ReleaseID).Select(r => r.ReleaseName).FirstOrDefault(),
                    IssuePresetID = i.IssuePresetID,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser
                });
                // The query runs here, inside the try, so database errors surface at this line and
                // reach the catch below. Newest rows come first, and rows with equal CreatedAt
                // have no set order.
                objIssueReleaseModel = result.OrderByDescending(ic => ic.CreatedAt).ToList();
                return objIssueReleaseModel;
                   
                
            }
            catch (Exception err)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                // The empty first argument and "System" are passed the same way in every log call
                // of this class.
                objErr.SaveError("", "System", "IssueReleaseRepository/GetIssueReleaseByIssueId", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at GetIssueReleaseByIssueId");
                throw err;
            }
        }
        /// <summary>
        /// Creates a link from the model's issue, release and preset IDs and returns the new row's
        /// key. Any IssueReleaseID or audit fields on the model are ignored.
        /// </summary>
        public int AddNewIssueRelease(IssueReleaseModel issueReleaseModel)
        {
            try
            {
                IssueRelease issueReleaseObj = new IssueRelease();
               
                issueReleaseObj.ReleaseID = issueReleaseModel.ReleaseID;
                issueReleaseObj.IssueID = issueReleaseModel.IssueID;
                issueReleaseObj.IssuePresetID = issueReleaseModel.IssuePresetID;
                // The creator comes from the session, not from the model, unlike
                // UpdateIssueRelease, which takes UpdatedUser from the model.
                issueReleaseObj.CreatedUser = SessionHelper.UserID;
                // Uses local server time, the same as UpdatedAt in the update path.
                issueReleaseObj.CreatedAt = DateTime.Now;


                AddNew(issueReleaseObj);
                // The key is read after AddNew returns, so the value is whatever AddNew leaves in
                // IssueReleaseID.
                return issueReleaseObj.IssueReleaseID;

                

            }
            catch (DbEntityValidationException e)
            {
                // Builds readable text from the Entity Framework validation errors, one line per
                // failing property, for the log entry.
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }

                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "IssueReleaseRepository/AddNewIssueRelease", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                throw e;
            }

            catch (Exception err)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "IssueReleaseRepository/AddNewIssueRelease", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Add New Issue Release");
                throw err;
            }
        }
        /// <summary>
        /// Overwrites the link's IDs and its update audit fields, while CreatedAt and CreatedUser
        /// stay as stored. Returns false when no row has the given key.
        /// </summary>
        public bool UpdateIssueRelease(IssueReleaseModel issueReleaseModel)
        {

            try
            {
                IssueRelease issueReleaseObj = dataContext.IssueReleases.FirstOrDefault(issuemoduleobj => issuemoduleobj.IssueReleaseID == issueReleaseModel.IssueReleaseID);
                if (issueReleaseObj == null)
                {
                    return false;
                }
                
                issueReleaseObj.IssueID = issueReleaseModel.IssueID;
                issueReleaseObj.IssuePresetID = issueReleaseModel.IssuePresetID;
                issueReleaseObj.IssueReleaseID = issueReleaseModel.IssueReleaseID;
                issueReleaseObj.ReleaseID = issueReleaseModel.ReleaseID;
                issueReleaseObj.UpdatedAt = DateTime.Now;
                // UpdatedUser is taken from the caller's model as is, not from the session.
                issueReleaseObj.UpdatedUser = issueReleaseModel.UpdatedUser;

                Update(issueReleaseObj);
                return true;

                

            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }

                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "IssueReleaseRepository/UpdateIssueRelease", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // Unlike the add path, a validation failure here is logged and reported as false
                // rather than thrown, so callers get the same result as for a missing row.
                return false;
            }

            catch (Exception err)
            {
                // Other errors are rethrown without being logged here.
                throw err;
            }
        }
        /// <summary>
        /// Returns true after deleting the matching row and false when none matches; the lookup
        /// uses the inherited GetBy.
        /// </summary>
        public bool DeleteIssueRelease(int issueReleaseId)
        {
            try
            {
                IssueRelease IssueReleaseObj = GetBy(wf => wf.IssueReleaseID == issueReleaseId);
                if (IssueReleaseObj != null)
                {
                    
                    Delete(IssueReleaseObj);
                    return true;
                }
                else
                {
                    return false;
                }
               
               
            }
            catch (Exception err)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "IssueReleaseRepository/DeleteIssueRelease", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at DeleteIssueRelease");
                throw err;
            }
        }

        /// <summary>
        /// Uses the same projection and ordering as GetIssueReleaseByIssueId but filters by preset,
        /// so it can return links across several issues.
        /// </summary>
        public IList<IssueReleaseModel> GetIssueReleaseByIssuePresetId(int issuePresetId)
        {
            List<IssueReleaseModel> objIssueReleaseModel;
            try
            {
                var result = dataContext.IssueReleases.Where(i => i.IssuePresetID == issuePresetId).Select(i => new IssueReleaseModel
                {
                    IssueReleaseID = i.IssueReleaseID,
                    ReleaseID = i.ReleaseID,
                    IssueID = i.IssueID,
                    ReleaseName = dataContext.Releases.Where(r => r.ReleaseID == i.ReleaseID).Select(r => r.ReleaseName).FirstOrDefault(),
                    IssuePresetID = i.IssuePresetID,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser
                });
                objIssueReleaseModel = result.OrderByDescending(ic => ic.CreatedAt).ToList();
                return objIssueReleaseModel;
                
            }
            catch (Exception err)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "IssueReleaseRepository/GetIssueReleaseByIssuePresetId", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at GetIssueReleaseByIssuePresetId");
                throw err;
            }
        }

    }
}
