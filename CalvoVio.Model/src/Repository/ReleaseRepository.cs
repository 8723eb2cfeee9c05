/*
 * Reads and writes Release rows through the CalvoVio database context, and turns them into
 * ReleaseModel objects for callers and back again. Queries use the dataContext inherited from
 * BaseRepository, and writes go through the base AddNew and Update helpers. Each method logs
 * failures with ErrorLogHandling under a "ReleaseRepository/..." source. The read methods rethrow
 * after logging, while the write and check methods swallow the error and return 0 or false. Two
 * flags, IsDeleted and IsActive, decide which rows show up, and each method sets or filters them
 * in its own way.
 */
#region NameSpaces
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Binds the generic base to the Release entity and CalvoVioDBContext, so dataContext, AddNew,
    /// Update, GetBy and GetifAny all work on Release rows.
    /// </summary>
    public class ReleaseRepository : BaseRepository<Release, CalvoVioDBContext>, IReleaseRepository
    {
        #region Methods for IReleaseRepository.

        /// <summary>
        /// Returns every release that is not soft-deleted, active or inactive, sorted A to Z by
        /// name; the projection into ReleaseModel happens inside the query, so callers get plain
        /// model objects rather than entities tracked by the context.
        /// </summary>
        public IList<ReleaseModel> GetAllReleases()
        {
            List<ReleaseModel> releaseModelList = new List<ReleaseModel>();
            ErrorLogHandling errlog;

            try
            {
                // The filter, projection and OrderBy are composed before ToList, so they run as
                // one database query; an empty table gives an empty list, never null.
                releaseModelList = (from release in dataContext.Releases
                                        where release.IsDeleted == false
                                        select new ReleaseModel()
                                        {
                                            ReleaseID = release.ReleaseID,
                                            ReleaseName = release.ReleaseName,
                                            ReleaseDate = release.ReleaseDate,
                                            CreatedAt = release.CreatedAt,
                                            CreatedUser = release.CreatedUser,
                                            UpdatedAt = release.UpdatedAt,
                                            UpdatedUser = release.UpdatedUser,
                                            IsActive = release.IsActive
                                        }).OrderBy(b => b.ReleaseName).ToList();



                return releaseModelList;
            }
            catch (Exception ex)
            {
                errlog = new ErrorLogHandling();
                // Logs the stack trace and message with an empty first argument and "System" as
                // the actor, then rethrows so the caller still sees the failure.
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/GetAllReleases", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllReleases.");
                throw ex;
            }
        }
        /// <summary>
        /// Uses the same projection as GetAllReleases, so a change to the model's fields must be
        /// made in both queries; for example, names A, B and C come back as C, B, A.
        /// </summary>
        public IList<ReleaseModel> GetAllActiveReleases()
        {
            List<ReleaseModel> releaseModelList = new List<ReleaseModel>();
            ErrorLogHandling errlog;

            try
            {
                // This filters on IsActive and leaves out soft-deleted releases; the order is
                // reversed from GetAllReleases.
                releaseModelList = (from release in dataContext.Releases
                                        where release.IsActive == true && release.IsDeleted == false
                                        select new ReleaseModel()
                                        {
                                            ReleaseID = release.ReleaseID,
                                            ReleaseName = release.ReleaseName,
                                            ReleaseDate = release.ReleaseDate,
                                            CreatedAt = release.CreatedAt,
                                            CreatedUser = release.CreatedUser,
                                            UpdatedAt = release.UpdatedAt,
                                            UpdatedUser = release.UpdatedUser,
                                            IsActive = release.IsActive
                                        }).OrderByDescending(b => b.ReleaseName).ToList();



                return releaseModelList;
            }
            catch (Exception ex)
            {
                errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/GetAllActiveReleases", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveReleases.");
                throw ex;
            }
        }

        /// <summary>
        /// Looks up one release by ID without checking IsDeleted or IsActive, so soft-deleted and
        /// inactive rows are still returned.
        /// </summary>
        public ReleaseModel GetReleaseByReleaseID(int releaseId) 
        {
            ReleaseModel releaseModel = new ReleaseModel();
            ErrorLogHandling errlog;
           
            try
            {
                releaseModel = (from release in dataContext.Releases
                                        where release.ReleaseID == releaseId
                                        select new ReleaseModel()
                                        {
                                            ReleaseID = release.ReleaseID,
                                            ReleaseName = release.ReleaseName,
                                            ReleaseDate = release.ReleaseDate,
                                            CreatedAt = release.CreatedAt,
                                            CreatedUser = release.CreatedUser,
                                            UpdatedAt = release.UpdatedAt,
                                            UpdatedUser = release.UpdatedUser,
                                            IsActive = release.IsActive
                                        }).FirstOrDefault();

                // An unknown ID makes FirstOrDefault yield null, which replaces the empty model
                // built first, so callers must check for null.
                return releaseModel;
            }
            catch (Exception ex)
            {
                errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/GetAllActiveReleases", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveReleases.");
                throw ex;
            }
        }

        /// <summary>
        /// Builds a new Release entity from the model and returns its ReleaseID, or 0 when
        /// validation or anything else fails; only name, date, active flag and creator come from
        /// the model.
        /// </summary>
        public int AddNewRelease(ReleaseModel versionModel)
        {
            Release release;
          
            try
            {
                release = new Release();
                release.ReleaseName = versionModel.ReleaseName;
                release.ReleaseDate = versionModel.ReleaseDate;
                release.IsActive = versionModel.IsActive;
                release.CreatedUser = versionModel.CreatedUser;
                // CreatedAt is taken from the server's local clock, not from the model, and a new
                // row always starts with IsDeleted false.
                release.CreatedAt = DateTime.Now;
                release.IsDeleted = false;

                AddNew(release);

               
                // The ID is read from the entity after AddNew returns, so it holds whatever value
                // the base helper and the database left on it.
                return release.ReleaseID;
            }
            catch (DbEntityValidationException e)
            {
                // Gathers the validation errors into one text for the log: a header line per
                // entity followed by one "- Property" line per failed property; the text is
                // reassigned at each entity, so one entity with two failing properties ends as its
                // header plus two lines.
                var newException = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    newException = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        newException = newException + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/AddNewRelease", e.StackTrace.ToString(), e.Message.ToString(), newException);
                // Returning 0 instead of rethrowing means callers must treat 0 as a failed insert.
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/AddNewRelease", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewRelease.");
                return 0;
            }
        }

        /// <summary>
        /// Loads the tracked row by ID and overwrites its fields from the model; an unknown ID
        /// leaves release null, the next assignment throws NullReferenceException, and the general
        /// catch turns that into false.
        /// </summary>
        public bool UpdateRelease(ReleaseModel versionModel)
        {
            Release release;
            try
            {                
                release = dataContext.Releases.FirstOrDefault(vobj => vobj.ReleaseID == versionModel.ReleaseID);

                release.ReleaseID = versionModel.ReleaseID;
                release.ReleaseName = versionModel.ReleaseName;
                release.ReleaseDate = versionModel.ReleaseDate;
                release.IsActive = versionModel.IsActive;
                release.CreatedUser = versionModel.CreatedUser;
                release.UpdatedUser = versionModel.UpdatedUser;
                // CreatedAt keeps its stored value and UpdatedAt is set to the current time.
                // CreatedUser is taken from the model, so callers must send the original creator
                // back.
                release.UpdatedAt = DateTime.Now;
                // Saving through this method also clears IsDeleted, so updating a soft-deleted
                // release brings it back into both lists.
                release.IsDeleted = false;

               
                Update(release);

                return true;
            }
            catch (DbEntityValidationException e)
            {
                var newException = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    newException = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        newException = newException + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/UpdateRelease", e.StackTrace.ToString(), e.Message.ToString(), newException);
                // Validation failures are logged with the collected property messages and reported
                // to the caller only as false.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/UpdateRelease", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateRelease.");
                return false;
            }
        }

        /// <summary>
        /// Sets only IsActive to false: the row stays and IsDeleted is untouched, so GetAllReleases
        /// still returns it while GetAllActiveReleases does not.
        /// </summary>
        public bool DeleteRelease(int releaseId)
        {
            Release release;
            ErrorLogHandling errlog;
            try
            {
               
                // GetBy is the base-class lookup; when it finds nothing the method returns false
                // without calling Update.
                release = GetBy(cp => cp.ReleaseID == releaseId);
                if (release != null)
                {
                    release.IsActive = false;
                    Update(release); 
                    return true;
                }
                else
                {
                   
                    return false;
                }
            }
            catch (Exception ex)
            {
                errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/DeleteRelease", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Release");
                return false;
            }
        }

        /// <summary>
        /// Returns true when another release that is not soft-deleted already has this exact name;
        /// leaving out releaseId lets an edit keep its own name, so with release 5 named R1, (5,
        /// R1) gives false and (7, R1) gives true.
        /// </summary>
        public bool IsReleaseExists(int releaseId, string releaseName)
        {
            ErrorLogHandling errlog;
            try
            {
                return GetifAny(f => f.ReleaseID != releaseId && f.ReleaseName == releaseName && f.IsDeleted == false);
            }
            catch (Exception ex)
            {
                errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/IsReleaseExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsReleaseExists");
                // A failed query is logged and also returns false, which callers cannot tell apart
                // from "no duplicate".
                return false;
            }
        }


        /// <summary>
        /// This is a soft delete: the row is kept with IsDeleted set to true. IsActive is left
        /// unchanged, but GetAllActiveReleases leaves the row out.
        /// </summary>
        public bool UpdateIsDeletedRelease(int releaseId)
        {
            Release release;
            ErrorLogHandling errlog;
            try
            {
                // Reads through dataContext directly instead of GetBy; in both delete methods a
                // missing ID returns false and nothing is saved.
                release = dataContext.Releases.FirstOrDefault(l => l.ReleaseID == releaseId);
                if (release != null)
                {
                    release.IsDeleted = true;
                    Update(release);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                errlog = new ErrorLogHandling();
                errlog.SaveError(string.Empty, "System", "ReleaseRepository/UpdateIsDeletedRelease", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateIsDeletedRelease");
                return false;
            }
        }
        #endregion
    }
}
