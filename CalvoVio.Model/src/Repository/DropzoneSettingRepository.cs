/*
 * Reads and writes dropzone setting records and the MIME types assigned to them, through the
 * Entity Framework context that BaseRepository provides as dataContext. List reads run stored
 * procedures through SqlQuery. They then filter, project to DTOs and sort by name in memory.
 * Single-record reads and the duplicate check query the DropzoneSettings set, while writes go
 * through the inherited AddNew, Update, Delete, GetBy and GetifAny helpers. The three MIME type
 * methods first collect assigned MimeTypeIDs from DropzoneMimeTypes and then match them against
 * the procedure's rows. Most failures are logged with ErrorLogHandling and rethrown, but
 * validation failures on add and update are logged and reported as 0 or false instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Transactions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The base class is bound to the DropzoneSetting entity and CalvoVioDBContext, so the
    /// inherited helpers act on DropzoneSetting rows.
    /// </summary>
    public class DropzoneSettingRepository : BaseRepository<DropzoneSetting, CalvoVioDBContext>, IDropzoneSettingRepository
    {
        public IList<DropzoneSettingModel> GetAllDropzoneSettings()
        {
            try
            {
                var returnModel = new List<DropzoneSettingModel>();

                // SqlQuery runs the procedure and returns a DbSqlQuery, so the Select and OrderBy
                // after it run in memory over every row the procedure returns. SecurityKeyName is
                // filled here only because the procedure's result carries it.
                returnModel = dataContext.DropzoneSettingOtherDatas.SqlQuery("dbo.GetAllDropzoneSetting").Select(dropzonesetting => new DropzoneSettingModel
                {
                    DropzoneSettingID = dropzonesetting.DropzoneSettingID,
                    DropzoneSettingName = dropzonesetting.DropzoneSettingName,
                    SecurityKeyID = dropzonesetting.SecurityKeyID,
                    SecurityKeyName = dropzonesetting.SecurityKeyName,
                    CreatedAt = dropzonesetting.CreatedAt,
                    CreatedUser = dropzonesetting.CreatedUser,
                    UpdatedAt = dropzonesetting.UpdatedAt,
                    UpdatedUser = dropzonesetting.UpdatedUser,
                    IsActive = dropzonesetting.IsActive
                }).OrderBy(b => b.DropzoneSettingName).ToList();

                return returnModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                // The failure is logged and then thrown again, so callers still receive the
                // exception after the log entry is written.
                objLog.SaveError("", "System", "DropzoneSettingRepository/GetAllDropzoneSettings", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ALL DropzoneSettings.");
                throw ex;
            }
        }

        public IList<DropzoneSettingModel> GetAllActiveDropzoneSettings()
        {
            try
            {
                var returnModel = new List<DropzoneSettingModel>();

                // This uses the same procedure as GetAllDropzoneSettings, and inactive rows are
                // dropped in memory after they arrive. Any row whose IsActive is not true,
                // including a null one if the column allows it, is left out.
                returnModel = dataContext.DropzoneSettingOtherDatas.SqlQuery("dbo.GetAllDropzoneSetting")
                    .Where(dropzonesetting => dropzonesetting.IsActive == true)
                    .Select(dropzonesetting => new DropzoneSettingModel
                    {
                        DropzoneSettingID = dropzonesetting.DropzoneSettingID,
                        DropzoneSettingName = dropzonesetting.DropzoneSettingName,
                        SecurityKeyID = dropzonesetting.SecurityKeyID,
                        SecurityKeyName = dropzonesetting.SecurityKeyName,
                        CreatedAt = dropzonesetting.CreatedAt,
                        CreatedUser = dropzonesetting.CreatedUser,
                        UpdatedAt = dropzonesetting.UpdatedAt,
                        UpdatedUser = dropzonesetting.UpdatedUser,
                        IsActive = dropzonesetting.IsActive
                    }).OrderBy(b => b.DropzoneSettingName).ToList<DropzoneSettingModel>();

                return returnModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/GetAllActiveDropzoneSettings", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveDropzoneSettings.");
                throw ex;
            }
        }

        public DropzoneSettingModel GetDropzoneSettingByDropzoneSettingID(int dropzonesettingId)
        {
            try
            {
                // This query runs in SQL against the DropzoneSettings table, not the procedure, so
                // SecurityKeyName stays unset. FirstOrDefault returns null when no row has the ID,
                // and callers must check for that.
                var returnModel = dataContext.DropzoneSettings.Where(dropzonesetting => dropzonesetting.DropzoneSettingID == dropzonesettingId).Select(dropzonesetting => new DropzoneSettingModel
                {
                    DropzoneSettingID = dropzonesetting.DropzoneSettingID,
                    DropzoneSettingName = dropzonesetting.DropzoneSettingName,
                    SecurityKeyID = dropzonesetting.SecurityKeyID,
                    CreatedAt = dropzonesetting.CreatedAt,
                    CreatedUser = dropzonesetting.CreatedUser,
                    UpdatedAt = dropzonesetting.UpdatedAt,
                    UpdatedUser = dropzonesetting.UpdatedUser,
                    IsActive = dropzonesetting.IsActive
                }).FirstOrDefault();

                return returnModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/GetDropzoneSettingByDropzoneSettingID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetDropzoneSettingByDropzoneSettingID.");
                throw ex;
            }
        }

        public int AddNewDropzoneSetting(DropzoneSettingModel dropzonesettingModel)
        {
            DropzoneSetting dropzonesetting = null;
            try
            {
                // Only the name, key, active flag and user fields come from the model. CreatedAt
                // is stamped with local server time, and UpdatedAt is not set on insert.
                dropzonesetting = new DropzoneSetting();

                dropzonesetting.DropzoneSettingName = dropzonesettingModel.DropzoneSettingName;
                dropzonesetting.SecurityKeyID = dropzonesettingModel.SecurityKeyID;
                dropzonesetting.IsActive = dropzonesettingModel.IsActive;
                dropzonesetting.CreatedUser = dropzonesettingModel.CreatedUser;
                dropzonesetting.UpdatedUser = dropzonesettingModel.UpdatedUser;
                dropzonesetting.CreatedAt = DateTime.Now;

                AddNew(dropzonesetting);

                // The return value is whatever DropzoneSettingID holds once AddNew has returned. A
                // return of 0 is also how a validation failure is reported to the caller.
                return dropzonesetting.DropzoneSettingID;
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;

                // The message is built from each failed entity as a header naming its type and
                // state, with one line per failed property appended below it.
                foreach (var validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                             validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (var validationError in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/AddNewDropzoneSetting", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Validation errors are swallowed here rather than rethrown, so callers must treat
                // 0 as failure.
                return 0;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown without a log entry, unlike the read methods.
                throw ex;
            }
        }

        public bool UpdateDropzoneSetting(DropzoneSettingModel dropzonesettingModel)
        {
            DropzoneSetting dropzonesetting = null;
            try
            {
                // The row is loaded and tracked by the context, so the changes made below apply to
                // that tracked instance. If no row has the ID, the next line throws on null, and
                // the general catch rethrows that exception without logging it.
                dropzonesetting = dataContext.DropzoneSettings.Where(dropzonesettingobj => dropzonesettingobj.DropzoneSettingID == dropzonesettingModel.DropzoneSettingID).FirstOrDefault();

                dropzonesetting.DropzoneSettingID = dropzonesettingModel.DropzoneSettingID;
                dropzonesetting.DropzoneSettingName = dropzonesettingModel.DropzoneSettingName;
                dropzonesetting.IsActive = dropzonesettingModel.IsActive;
                dropzonesetting.SecurityKeyID = dropzonesettingModel.SecurityKeyID;
                // CreatedUser is overwritten from the model. The caller must therefore send the
                // original creator, or it will be replaced. CreatedAt is left as stored.
                dropzonesetting.CreatedUser = dropzonesettingModel.CreatedUser;
                dropzonesetting.UpdatedUser = dropzonesettingModel.UpdatedUser;
                dropzonesetting.UpdatedAt = DateTime.Now;

                Update(dropzonesetting);

                return true;
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;

                foreach (var validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                             validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (var validationError in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/UpdateDropzoneSetting", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // As in AddNewDropzoneSetting, a validation failure becomes a false result with a
                // log entry instead of an exception.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteDropzoneSetting(int dropzonesettingId)
        {
            try
            {
                // GetBy runs the lookup through the base helper. A missing row is not an error.
                DropzoneSetting dropzonesetting = this.GetBy(ds => ds.DropzoneSettingID == dropzonesettingId);

                if (dropzonesetting != null)
                {
                    this.Delete(dropzonesetting);
                }

                // This returns true whether or not a row existed, so deleting an ID that is
                // already gone succeeds quietly.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/DeleteDropzoneSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteDropzoneSetting");
                throw ex;
            }
        }

        public bool IsDropzoneSettingExists(int dropzonesettingId, int securitykeyId, string dropzonesettingName)
        {
            try
            {
                // The check is true when another record with a different ID has the same name
                // under the same security key, so names are unique only per key. For example, if
                // record 5 is named Docs under key 2, then (5, 2, "Docs") returns false and (7, 2,
                // "Docs") returns true. Pass the record's own ID when editing so that it does not
                // match itself.
                return this.GetifAny(f => f.DropzoneSettingID != dropzonesettingId && f.SecurityKeyID == securitykeyId && f.DropzoneSettingName == dropzonesettingName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/IsDropzoneSettingExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is DropzoneSetting Exists Or Not");
                throw ex;
            }
        }

        public IList<MimeTypeModel> GetDropzoneSettingAssignToMimeType(int dropzoneSettingId)
        {
            try
            {
                // The assigned MimeTypeIDs are materialized into a list first, so the Contains
                // filter below runs in memory against the procedure's rows.
                var assignDropzoneMime = dataContext.DropzoneMimeTypes.Where(dropzoneMimeType => dropzoneMimeType.DropzoneSettingID == dropzoneSettingId).Select(dropzoneMimeType => dropzoneMimeType.MimeTypeID).ToList();

                var returnModel = new List<MimeTypeModel>();
                // @p0 is bound to dropzoneSettingId as a positional SqlQuery parameter. Only
                // procedure rows whose Id appears in the assigned list are kept, then they are
                // sorted by MimeTypeName.
                returnModel = dataContext.DropZoneMimeTypeWithOtherDatas.SqlQuery("dbo.GetAllDropzoneMimeTypeAssignByDropzoneSettingId @p0", dropzoneSettingId)
                .Where(mimeType => assignDropzoneMime.Contains(mimeType.Id))
                .Select(mimeType => new MimeTypeModel
                {
                    Id = mimeType.Id,
                    MimeTypeName = mimeType.MimeTypeName,
                    FileExtension = mimeType.FileExtension,
                    Title = mimeType.Title,
                    StorageService = mimeType.StorageService,
                    FileSize = mimeType.FileSize,
                    MId = mimeType.MId
                })
                .OrderBy(r => r.MimeTypeName).ToList(); ;

                return returnModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/GetDropzoneSettingAssignToMimeType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Dropzone Setting Assign To MimeType");
                throw ex;
            }
        }

        public IList<MimeTypeModel> GetDropzoneSettingNotAssignToMimeType(int dropzoneSettingId)
        {
            try
            {
                var assignDropzoneMime = dataContext.DropzoneMimeTypes.Where(dropzoneMimeType => dropzoneMimeType.DropzoneSettingID == dropzoneSettingId).Select(dropzoneMimeType => dropzoneMimeType.MimeTypeID).ToList();

                var returnModel = new List<MimeTypeModel>();
                // This is the complement of GetDropzoneSettingAssignToMimeType over the same
                // procedure result. For example, if the procedure returns Ids 1, 2 and 3 and the
                // setting has only 2 assigned, then this returns 1 and 3 while the assigned method
                // returns 2.
                returnModel = dataContext.DropZoneMimeTypeWithOtherDatas.SqlQuery("dbo.GetAllDropzoneMimeTypeAssignByDropzoneSettingId @p0", dropzoneSettingId)
                .Where(mimeType => !assignDropzoneMime.Contains(mimeType.Id))
                .Select(mimeType => new MimeTypeModel
                {
                    Id = mimeType.Id,
                    MimeTypeName = mimeType.MimeTypeName,
                    FileExtension = mimeType.FileExtension,
                    Title = mimeType.Title,
                    StorageService = mimeType.StorageService,
                    FileSize = mimeType.FileSize,
                    MId = mimeType.MId
                })
                .OrderBy(r => r.MimeTypeName).ToList(); ;

                return returnModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/GetDropzoneSettingNotAssignToMimeType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Dropzone Setting Not Assign To Mime Type");
                throw ex;
            }
        }
        public IList<MimeTypeModel> GetDropzoneSettingToMimeTypeName(string dropzoneSettingName, int securitykeyId)
        {
            try
            {
                // A null or empty name skips every query and yields null rather than an empty
                // list.
                if (dropzoneSettingName != string.Empty && dropzoneSettingName != null)
                {
                    // The setting is found by its name together with the security key, which
                    // IsDropzoneSettingExists keeps unique. FirstOrDefault on the projected int
                    // yields 0 when nothing matches.
                    var dropzoneSettingId = dataContext.DropzoneSettings.Where(ds => ds.DropzoneSettingName == dropzoneSettingName && ds.SecurityKeyID == securitykeyId).Select(ds => ds.DropzoneSettingID).FirstOrDefault();
                    // An ID of 0 is read as "no such setting" and returns null. Callers therefore
                    // see null for an unknown name and an empty list for a known setting with no
                    // MIME types assigned.
                    if (dropzoneSettingId != 0)
                    {
                        // From here the steps repeat GetDropzoneSettingAssignToMimeType for the
                        // resolved ID: assigned IDs are collected, then the procedure rows are
                        // filtered, projected and sorted by name.
                        var assignDropzoneMime = dataContext.DropzoneMimeTypes.Where(dropzoneMimeType => dropzoneMimeType.DropzoneSettingID == dropzoneSettingId).Select(dropzoneMimeType => dropzoneMimeType.MimeTypeID).ToList();

                        var returnModel = new List<MimeTypeModel>();
                        returnModel = dataContext.DropZoneMimeTypeWithOtherDatas.SqlQuery("dbo.GetAllDropzoneMimeTypeAssignByDropzoneSettingId @p0", dropzoneSettingId)
                        .Where(mimeType => assignDropzoneMime.Contains(mimeType.Id))
                        .Select(mimeType => new MimeTypeModel
                        {
                            Id = mimeType.Id,
                            MimeTypeName = mimeType.MimeTypeName,
                            FileExtension = mimeType.FileExtension,
                            Title = mimeType.Title,
                            StorageService = mimeType.StorageService,
                            FileSize = mimeType.FileSize,
                            MId = mimeType.MId
                        })
                        .OrderBy(r => r.MimeTypeName).ToList(); ;

                        return returnModel;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "DropzoneSettingRepository/GetDropzoneSettingAssignToMimeType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Dropzone Setting Assign To MimeType");
                throw ex;
            }
        }
    }
}
