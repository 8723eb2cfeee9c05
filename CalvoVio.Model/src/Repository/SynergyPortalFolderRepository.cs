/*
 * Maps folder rows from the data context to folder models and keeps a matching directory tree
 * under the UNCPath of the first portal setting. Add and update build a stored relative path
 * (parent's stored path, then name, then a backslash) and check that the full path stays under the
 * base with EnsurePathWithinBase. They then create directories, and update also moves the old
 * directory and rewrites descendant paths, before the row is written through the base repository's
 * AddNew or Update. Deletion only sets flags, and the tree readers load rows once into memory and
 * then recurse over that list by ParentFolderID, treating null or 0 as a root. Most methods log
 * failures through ErrorLogHandling and rethrow, while add and update turn entity validation
 * errors into a 0 or false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Class SynergyPortalFolderRepository.
    /// </summary>
    public class SynergyPortalFolderRepository : BaseRepository<SynergyPortalFolder, CalvoVioDBContext>, ISynergyPortalFolderRepository
    {
        /// <summary>
        /// Get synergy portal folder by synergy portal folder identifier.
        /// </summary>
        /// <param name="synergyportalfolderId">The synergy portal folder identifier.</param>
        /// <returns>SynergyPortalFolderModel.</returns>
        public SynergyPortalFolderModel GetSynergyPortalFolderBySynergyPortalFolderID(int synergyportalfolderId)

        {
            // Stays null when no row has the id, because the query ends in FirstOrDefault; there
            // is no IsDeleted filter, so a soft-deleted folder is still returned.
            SynergyPortalFolderModel objFolderModel;
            try
            {
                // The projection runs in the database; ParentFolderName is not filled here and
                // keeps the model's default.
                objFolderModel = dataContext.SynergyPortalFolders.Where(synergyportalfolder => synergyportalfolder.SynergyPortalFolderID == synergyportalfolderId)
               .Select(
                 synergyportalfolder => new SynergyPortalFolderModel
                 {
                     SynergyPortalFolderID = synergyportalfolder.SynergyPortalFolderID,
                     FolderName = synergyportalfolder.FolderName,
                     FolderPath = synergyportalfolder.FolderPath,
                     IsActive = synergyportalfolder.IsActive,
                     ParentFolderID = synergyportalfolder.ParentFolderID,
                     CreatedAt = synergyportalfolder.CreatedAt,
                     CreatedUser = synergyportalfolder.CreatedUser,
                     UpdatedAt = synergyportalfolder.UpdatedAt,
                     UpdatedUser = synergyportalfolder.UpdatedUser,
                     IsDeleted = synergyportalfolder.IsDeleted
                 }
                ).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // The error is logged with an empty first argument and the "System" user, then the
                // same exception object is thrown on to the caller.
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "SynergyPortalFolderRepository/GetSynergyPortalFolderBySynergyPortalFolderID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetSynergyPortalFolderBySynergyPortalFolderID");
                throw ex;
            }
            return objFolderModel;
        }

        /// <summary>
        /// Select All Synergy portal folders.
        /// </summary>
        /// <returns>IList&lt;SynergyPortalFolderModel&gt;.</returns>
        public IList<SynergyPortalFolderModel> GetAllSynergyPortalFolder()
        {
            // Null until the query succeeds; on failure the catch rethrows, so the method never
            // returns a partial list.
            List<SynergyPortalFolderModel> lsFolders;

            try
            {
                // Only rows with IsDeleted false are listed. ParentFolderName comes from a
                // correlated subquery with no IsDeleted filter, so a deleted parent still supplies
                // its name, and a root (parent id null or 0 with no matching row) gets null.
                // Sorting by FolderName happens after the projection, over the whole filtered set.
                lsFolders = dataContext.SynergyPortalFolders.Where(synergyportalfolder => synergyportalfolder.IsDeleted == false)
                .Select(
                  synergyportalfolder => new SynergyPortalFolderModel
                  {
                      SynergyPortalFolderID = synergyportalfolder.SynergyPortalFolderID,
                      FolderName = synergyportalfolder.FolderName,
                      FolderPath = synergyportalfolder.FolderPath,
                      ParentFolderID = synergyportalfolder.ParentFolderID,
                      ParentFolderName = (from eq in dataContext.SynergyPortalFolders where (eq.SynergyPortalFolderID == synergyportalfolder.ParentFolderID) select eq.FolderName).FirstOrDefault(),
                      IsActive = synergyportalfolder.IsActive,
                      IsDeleted = synergyportalfolder.IsDeleted
                  }
                  ).OrderBy(f => f.FolderName).ToList();
            }
            catch (Exception ex)
            {
                // Logged with the method's own location string, then rethrown.
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "SynergyPortalFolderRepository/GetAllSynergyPortalFolder", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllSynergyPortalFolder");
                throw ex;
            }
            return lsFolders;
        }
        #region "Add New"
        /// <summary>
        /// Add New Synergy portal Folder .
        /// </summary>
        /// <param name="synergyportalfolderModel">The folder model.</param>
        /// <returns>int.</returns>
        /// <exception cref="System.Exception"></exception>
        public int AddNewSynergyPortalFolder(SynergyPortalFolderModel synergyportalfolderModel)
        {
            // File-system work runs before the row is saved, so directories may already exist on
            // disk when the save later fails.
            try
            {
                // New entity; it is filled after the directory steps so that FolderPath can take
                // the computed stored path.
                SynergyPortalFolder objFolder = new SynergyPortalFolder();

                // These stay empty when no setting or no UNCPath is available, which saves the row
                // with an empty FolderPath.
                string uncFolderBasePath = string.Empty;
                string uncFolderCreatePath = string.Empty;
                string uncFolderDBPath = string.Empty;

                // A fresh settings repository is created per call; only the first setting row is
                // used, and any others are ignored.
                ISynergyPortalSettingRepository setting = new SynergyPortalSettingRepository();
                SynergyPortalSettingModel objSynergyPortalSettingModel = setting.GetAllSynergyPortalSetting().FirstOrDefault();

                // Without a setting or a UNCPath, no directory is checked or created, and the row
                // is still saved below.
                if (objSynergyPortalSettingModel != null && objSynergyPortalSettingModel.UNCPath != null)
                {
                    // ParentFolderID is nullable; both null and 0 count as "no parent", matching
                    // how roots are found elsewhere in this class.
                    if (synergyportalfolderModel.ParentFolderID != 0 && synergyportalfolderModel.ParentFolderID != null)
                    {

                        // Only the parent's stored FolderPath is needed to place the child; the
                        // lookup has no IsDeleted filter, so a soft-deleted parent is still used.
                        SynergyPortalFolderModel objParentFolder = dataContext.SynergyPortalFolders.Where(folderdata => folderdata.SynergyPortalFolderID == synergyportalfolderModel.ParentFolderID)
                           .Select(
                             folderdata => new SynergyPortalFolderModel
                             {
                                 SynergyPortalFolderID = folderdata.SynergyPortalFolderID,
                                 FolderName = folderdata.FolderName,
                                 FolderPath = folderdata.FolderPath,
                                 ParentFolderID = folderdata.ParentFolderID
                             }
                            ).FirstOrDefault();

                        // UNCPath and the parent's relative path are joined with no separator
                        // added, so UNCPath needs its trailing separator. Example: "D:\Portal\" +
                        // "Reports\" gives "D:\Portal\Reports\".
                        uncFolderBasePath = objSynergyPortalSettingModel.UNCPath + objParentFolder.FolderPath;

                        if (synergyportalfolderModel.FolderName != null)
                        {
                            // Runs before any directory is created. A name such as "..\Other"
                            // would resolve outside the base and raise ArgumentException, which
                            // leaves through the general catch unlogged.
                            EnsurePathWithinBase(objSynergyPortalSettingModel.UNCPath, uncFolderBasePath + synergyportalfolderModel.FolderName + @"\");
                        }

                        // The parent directory may be missing on disk even though its row exists;
                        // it is created first, and the child is created inside it.
                        if (!System.IO.Directory.Exists(uncFolderBasePath))
                        {
                            System.IO.Directory.CreateDirectory(uncFolderBasePath);

                            // With a null name the stored path stays empty, so the row is saved
                            // with no FolderPath even though the parent directory was created.
                            if (synergyportalfolderModel.FolderName != null)
                            {
                                // Example: parent path "Reports\" and name "Q1" give the stored
                                // path "Reports\Q1\" and the full path "D:\Portal\Reports\Q1\".
                                uncFolderDBPath = objParentFolder.FolderPath + synergyportalfolderModel.FolderName + @"\";
                                uncFolderCreatePath = uncFolderBasePath + synergyportalfolderModel.FolderName + @"\";

                                // CreateDirectory is only called when the target is absent; an
                                // existing directory of the same name is reused as is.
                                if (!System.IO.Directory.Exists(uncFolderCreatePath))
                                {
                                    System.IO.Directory.CreateDirectory(uncFolderCreatePath);
                                }
                            }
                        }
                        else
                        {
                            // Same path building as the branch above, for the case where the
                            // parent directory already exists.
                            if (synergyportalfolderModel.FolderName != null)
                            {
                                uncFolderDBPath = objParentFolder.FolderPath + synergyportalfolderModel.FolderName + @"\";
                                uncFolderCreatePath = uncFolderBasePath + synergyportalfolderModel.FolderName + @"\";

                                if (!System.IO.Directory.Exists(uncFolderCreatePath))
                                {
                                    System.IO.Directory.CreateDirectory(uncFolderCreatePath);
                                }
                            }
                        }
                    }
                    else
                    {
                        // For a root the stored path is just the name plus a backslash, e.g.
                        // "Reports\". A null name concatenates as empty and gives "\", which the
                        // update and move code treat as "no stored path".
                        uncFolderDBPath = synergyportalfolderModel.FolderName + @"\";
                        uncFolderCreatePath = objSynergyPortalSettingModel.UNCPath + uncFolderDBPath;
                        // Unlike the parent branch, the check runs even when the name is null, in
                        // which case the path resolves to the base itself and passes.
                        EnsurePathWithinBase(objSynergyPortalSettingModel.UNCPath, uncFolderCreatePath);

                        if (!System.IO.Directory.Exists(uncFolderCreatePath))
                        {
                            System.IO.Directory.CreateDirectory(uncFolderCreatePath);
                        }
                    }
                }

                // ParentFolderID is copied as given, so a root may be stored with either null or
                // 0.
                objFolder.FolderName = synergyportalfolderModel.FolderName;
                objFolder.ParentFolderID = synergyportalfolderModel.ParentFolderID;
                objFolder.FolderPath = uncFolderDBPath;
                objFolder.IsActive = synergyportalfolderModel.IsActive;
                objFolder.IsDeleted = false;
                // Both user fields come from the model; UpdatedAt is left unset on creation, and
                // only CreatedAt gets the local time.
                objFolder.CreatedUser = synergyportalfolderModel.CreatedUser;
                objFolder.UpdatedUser = synergyportalfolderModel.UpdatedUser;
                objFolder.CreatedAt = System.DateTime.Now;

                // The base repository's AddNew writes the entity; the id returned next is read
                // from the same entity object afterwards.
                AddNew(objFolder);

                return objFolder.SynergyPortalFolderID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds a text block per failing entity: a heading with the entity type and
                // state, then one "- Property: ..., Error: ..." line per validation error, joined
                // with newlines.
                var fullErrorMessage = string.Empty; ;

                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    var exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    fullErrorMessage = exceptionMessage;

                    foreach (var error in validationErrors.ValidationErrors)
                    {
                        exceptionMessage = string.Concat(exceptionMessage, Environment.NewLine,
                                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                            error.PropertyName, error.ErrorMessage));
                        fullErrorMessage = exceptionMessage;
                    }
                }

                // Only this validation path logs with the detailed text; the exception's own
                // message is logged alongside it.
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "SynergyPortalFolderRepository/AddNewSynergyPortalFolder", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);

                // Returns 0 instead of an id to signal that the row was not saved; callers must
                // check for 0.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other failure, including the ArgumentException from EnsurePathWithinBase or
                // an I/O error, is passed on without logging here.
                throw ex;
            }
        }
        #endregion

        #region"Update Folder"

        /// <summary>
        /// Update Synergy Portal Folder .
        /// </summary>
        /// <param name="synergyportalfolderModel">The folder model.</param>
        /// <returns><c>true</c> if updated, <c>false</c> otherwise.</returns>
        /// <exception cref="System.Exception"></exception>
        public bool UpdateSynergyPortalFolder(SynergyPortalFolderModel synergyportalfolderModel)
        {
            try
            {
                // Loads the tracked entity by id with no IsDeleted filter; later changes to it are
                // written by Update at the end.
                SynergyPortalFolder objFolder = dataContext.SynergyPortalFolders.FirstOrDefault(folderobj => folderobj.SynergyPortalFolderID == synergyportalfolderModel.SynergyPortalFolderID);
                objFolder.SynergyPortalFolderID = synergyportalfolderModel.SynergyPortalFolderID;
                // The path stored before the change is kept, because it is needed both to find the
                // old directory to move and to find descendant rows to rewrite.
                string oldFolderDBPath = objFolder.FolderPath;

                string uncFolderBasePath = string.Empty;
                string uncFolderCreatePath = string.Empty;
                string uncFolderDBPath = string.Empty;

                // As in add, only the first setting row supplies the base path.
                ISynergyPortalSettingRepository setting = new SynergyPortalSettingRepository();

                SynergyPortalSettingModel objSynergyPortalSettingModel = setting.GetAllSynergyPortalSetting().FirstOrDefault();

                if (objSynergyPortalSettingModel != null && objSynergyPortalSettingModel.UNCPath != null)
                {
                    // Null and 0 both mean the folder becomes a root.
                    if (synergyportalfolderModel.ParentFolderID != 0 && synergyportalfolderModel.ParentFolderID != null)
                    {
                        SynergyPortalFolderModel objParentFolder = dataContext.SynergyPortalFolders.Where(folderdata => folderdata.SynergyPortalFolderID == synergyportalfolderModel.ParentFolderID)
                        .Select(
                        folderdata => new SynergyPortalFolderModel
                            {
                                SynergyPortalFolderID = folderdata.SynergyPortalFolderID,
                                FolderName = folderdata.FolderName,
                                FolderPath = folderdata.FolderPath,
                                ParentFolderID = folderdata.ParentFolderID
                            }).FirstOrDefault();

                        // The new parent's stored path places the folder; moving a folder under a
                        // different parent changes this base.
                        uncFolderBasePath = objSynergyPortalSettingModel.UNCPath + objParentFolder.FolderPath;

                        if (synergyportalfolderModel.FolderName != null)
                        {
                            // The new target is checked against the base before anything is moved
                            // or created.
                            EnsurePathWithinBase(objSynergyPortalSettingModel.UNCPath, uncFolderBasePath + synergyportalfolderModel.FolderName + @"\");
                        }

                        // The new parent's directory is created first because Directory.Move in
                        // MoveExistingFolder needs the destination's parent to exist.
                        if (!System.IO.Directory.Exists(uncFolderBasePath))
                        {
                            System.IO.Directory.CreateDirectory(uncFolderBasePath);

                            if (synergyportalfolderModel.FolderName != null)
                            {
                                uncFolderDBPath = objParentFolder.FolderPath + synergyportalfolderModel.FolderName + @"\";
                                uncFolderCreatePath = uncFolderBasePath + synergyportalfolderModel.FolderName + @"\";
                                // The move must come before CreateDirectory: if the new directory
                                // were created first, MoveExistingFolder would see it existing,
                                // skip the move, and leave the contents at the old location.
                                MoveExistingFolder(objSynergyPortalSettingModel.UNCPath, oldFolderDBPath, uncFolderCreatePath);

                                // After a successful move this check finds the directory and does
                                // nothing; it only creates an empty one when there was nothing to
                                // move.
                                if (!System.IO.Directory.Exists(uncFolderCreatePath))
                                {
                                    System.IO.Directory.CreateDirectory(uncFolderCreatePath);
                                }
                            }
                        }
                        else
                        {
                            // Same rename-or-move handling for when the new parent directory
                            // already exists.
                            if (synergyportalfolderModel.FolderName != null)
                            {
                                uncFolderDBPath = objParentFolder.FolderPath + synergyportalfolderModel.FolderName + @"\";
                                uncFolderCreatePath = uncFolderBasePath + synergyportalfolderModel.FolderName + @"\";
                                // Example: old stored path "Reports\Q1\" and new full path
                                // "D:\Portal\Archive\Q1\" move the whole "Q1" tree under
                                // "Archive".
                                MoveExistingFolder(objSynergyPortalSettingModel.UNCPath, oldFolderDBPath, uncFolderCreatePath);

                                if (!System.IO.Directory.Exists(uncFolderCreatePath))
                                {
                                    System.IO.Directory.CreateDirectory(uncFolderCreatePath);
                                }
                            }
                        }

                    }
                    else
                    {
                        // The stored path keeps a trailing backslash, while the full path built
                        // next has none; MoveExistingFolder trims separators, so both forms behave
                        // the same there.
                        uncFolderDBPath = synergyportalfolderModel.FolderName + @"\";
                        uncFolderCreatePath = objSynergyPortalSettingModel.UNCPath + synergyportalfolderModel.FolderName;
                        // A null name gives the base path itself, which passes this check.
                        EnsurePathWithinBase(objSynergyPortalSettingModel.UNCPath, uncFolderCreatePath);

                        // A rename moves the existing directory, with its contents, to the new
                        // path before the existence check.
                        MoveExistingFolder(objSynergyPortalSettingModel.UNCPath, oldFolderDBPath, uncFolderCreatePath);
                        if (!System.IO.Directory.Exists(uncFolderCreatePath))
                        {
                            System.IO.Directory.CreateDirectory(uncFolderCreatePath);
                        }
                    }
                }

                // The name, flag and parent are updated on the tracked entity; the path is set
                // only after descendants are rewritten, so the old value is still at hand.
                objFolder.FolderName = synergyportalfolderModel.FolderName;
                objFolder.IsActive = synergyportalfolderModel.IsActive;
                objFolder.ParentFolderID = synergyportalfolderModel.ParentFolderID;
                // FolderPath is recomputed from the new name and parent. Descendant paths that
                // start with the old path are rewritten to start with the new one.
                if (!string.IsNullOrEmpty(oldFolderDBPath) && oldFolderDBPath.Trim('\\').Length > 0 && !string.IsNullOrEmpty(uncFolderDBPath) && oldFolderDBPath != uncFolderDBPath)
                {
                    // Copied into a local so the query below compares against a plain value.
                    var currentFolderId = synergyportalfolderModel.SynergyPortalFolderID;
                    // The trailing backslash in stored paths keeps siblings apart: "Reports\" is a
                    // prefix of "Reports\Q1\" but not of "ReportsOld\". The result is materialized
                    // before changes, and deleted rows are included because there is no IsDeleted
                    // filter.
                    foreach (SynergyPortalFolder objChildFolder in dataContext.SynergyPortalFolders.Where(f => f.SynergyPortalFolderID != currentFolderId && f.FolderPath.StartsWith(oldFolderDBPath)).ToList())
                    {
                        // Swaps the old prefix for the new one. Example: old "Reports\", new
                        // "Archive\Reports\", child "Reports\Q1\" gives "Archive\Reports\Q1\",
                        // because Substring(8) leaves "Q1\".
                        objChildFolder.FolderPath = uncFolderDBPath + objChildFolder.FolderPath.Substring(oldFolderDBPath.Length);
                        Update(objChildFolder);
                    }
                }
                // Becomes empty when no setting was found or the name is null.
                objFolder.FolderPath = uncFolderDBPath;
                // CreatedUser is overwritten from the model, and IsDeleted is forced to false, so
                // updating a soft-deleted folder restores it.
                objFolder.CreatedUser = synergyportalfolderModel.CreatedUser;
                objFolder.UpdatedUser = synergyportalfolderModel.UpdatedUser;
                objFolder.UpdatedAt = System.DateTime.Now;
                objFolder.IsDeleted = false;
                Update(objFolder);

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Same message building as in add: one heading per entity followed by its property
                // errors.
                var fullErrorMessage = string.Empty; ;

                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    var exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    fullErrorMessage = exceptionMessage;

                    foreach (var error in validationErrors.ValidationErrors)
                    {
                        exceptionMessage = string.Concat(exceptionMessage, Environment.NewLine,
                                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                            error.PropertyName, error.ErrorMessage));
                        fullErrorMessage = exceptionMessage;
                    }
                }

                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "SynergyPortalFolderRepository/UpdateSynergyPortalFolder", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);

                // Returns false so the caller can tell that the row was not saved, although
                // directory moves may already have happened.
                return false;
            }
            catch (Exception ex)
            {
                // Other failures, including path-check and I/O errors, are rethrown without
                // logging.
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Both paths are made absolute with GetFullPath, which resolves ".." and makes relative
        /// paths absolute against the current directory. Trailing separators are trimmed and
        /// exactly one is added, so "D:\Portal" and "D:\Portal\" compare equal, while "D:\PortalX\"
        /// does not start with "D:\Portal\". An empty base is treated as ".", the current
        /// directory.
        /// </summary>
        private static void EnsurePathWithinBase(string basePath, string path)
        {
            char[] separators = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
            string fullBase = System.IO.Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath).TrimEnd(separators) + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(path).TrimEnd(separators) + System.IO.Path.DirectorySeparatorChar;
            // The comparison ignores case. Example: "D:\Portal\..\Other\" resolves to "D:\Other\",
            // which fails against "D:\Portal\" and throws. A path equal to the base passes.
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The folder name must refer to a folder inside the base folder.");
            }
        }

        /// <summary>
        /// Moves the folder's existing directory, with its contents, to the new path when the
        /// stored path names a directory that exists and the new path does not exist yet.
        /// </summary>
        internal static void MoveExistingFolder(string basePath, string oldFolderDBPath, string newFolderPath)
        {
            // Nothing is moved when there is no stored path or only backslashes, as with "\".
            // Joining "\" to the base and trimming would otherwise name the base directory itself
            // as the source.
            if (string.IsNullOrEmpty(oldFolderDBPath) || oldFolderDBPath.Trim('\\').Length == 0)
            {
                return;
            }
            // Example: base "D:\Portal\" and stored "Reports\" give "D:\Portal\Reports".
            // Separators are trimmed so that both sides name the directories in the same form.
            string oldFolderPath = (basePath + oldFolderDBPath).TrimEnd('\\', '/');
            string newPath = newFolderPath.TrimEnd('\\', '/');
            // Skips when the old directory is absent (nothing to carry over) or the target already
            // exists (no merge). An unchanged path falls in the second case, so renaming to the
            // same name is a no-op.
            if (System.IO.Directory.Exists(oldFolderPath) && !System.IO.Directory.Exists(newPath))
            {
                // Moves the directory with all files and subdirectories; the destination's parent
                // must already exist, which callers ensure by creating the parent directory first.
                System.IO.Directory.Move(oldFolderPath, newPath);
            }
        }

        #region "Delete Folder"

        /// <summary>
        /// Delete Synergy Portal  Folder by synergy portal folder identifier.
        /// </summary>
        /// <param name="synergyportalfolderId">The synergy portal folder identifier.</param>
        /// <returns><c>true</c>.</returns>
        /// <exception cref="System.Exception"></exception>
        public bool DeleteSynergyPortalFolder(int synergyportalfolderId)
        {
            try
            {
                // Soft delete only: the row is flagged, and neither the directory on disk nor any
                // child rows are touched.
                SynergyPortalFolder folder = this.GetBy(cp => cp.SynergyPortalFolderID == synergyportalfolderId);
                if (folder != null)
                {
                    folder.IsDeleted = true;
                    folder.IsActive = false;
                    Update(folder);
                }
                // Also returns true when no row has the id, since a missing folder is skipped
                // silently.
                return true;
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so a failed update never returns false.
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "SynergyPortalFolderRepository/DeleteSynergyPortalFolder", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Folder");
                throw ex;
            }
        }
        #endregion





        /// <summary>
        /// Determines whether [is synergy portal folder exists] [the specified synergy portal folder identifier].
        /// </summary>
        /// <param name="synergyportalfolderId">The synergy portal folder identifier.</param>
        /// <param name="folderName">Name of the folder.</param>
        /// <param name="parentFolderid">The parent folderid.</param>
        /// <returns><c>true</c> if [is synergy portal folder exists] [the specified synergy portal folder identifier]; otherwise, <c>false</c>.</returns>
        public bool IsSynergyPortalFolderExists(int synergyportalfolderId, string folderName, int parentFolderid)
        {
            try
            {
                // Looks for another folder (different id) with the same name under the same
                // parent. For a new folder the caller passes an id that no row has, and deleted
                // rows still count because there is no IsDeleted filter.
                if (parentFolderid != 0)
                {
                    return this.GetifAny(f => f.SynergyPortalFolderID != synergyportalfolderId && f.FolderName == folderName
                    && f.ParentFolderID == parentFolderid);
                }
                else
                {
                    // Roots may be stored with either null or 0, so both count as the same top
                    // level.
                    return this.GetifAny(f => f.SynergyPortalFolderID != synergyportalfolderId && f.FolderName == folderName
                        && (f.ParentFolderID == 0 || f.ParentFolderID == null));
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "SynergyPortalFolderRepository/IsSynergyPortalFolderExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsSynergyPortalFolderExists");
                throw ex;
            }
        }

        /// <summary>
        /// Update Is Deleted Synergy Portal Folder by synergy portal folder identifier.
        /// </summary>
        /// <param name="synergyportalfolderId">The synergy portal folder identifier.</param>
        /// <returns><c>true</c>.</returns>
        public bool UpdateIsDeletedSynergyPortalFolder(int synergyportalfolderId)
        {
            try
            {
                // Unlike DeleteSynergyPortalFolder, this leaves IsActive unchanged and does not
                // check for a missing row before setting the flag.
                SynergyPortalFolder objFolder = dataContext.SynergyPortalFolders.FirstOrDefault(l => l.SynergyPortalFolderID == synergyportalfolderId);
                objFolder.IsDeleted = true;
                Update(objFolder);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "SynergyPortalFolderRepository/UpdateIsDeletedFolder", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Folder");
                throw ex;
            }
        }

        /// <summary>
        /// Select All Synergy portal parent folder's.
        /// </summary>
        /// <returns>IList&lt;SynergyPortalFolderList&gt;.</returns>
        public IList<SynergyPortalFolderList> GetAllSynergyPortalParentFolderList()
        {
            // The result is flat, not nested: depth is shown by leading dashes on the name.
            List<SynergyPortalFolderList> lsSynergyPortalFolderList = new List<SynergyPortalFolderList>();
            List<SynergyPortalFolder> lsSynergyPortalFolders;

            try
            {
                // All non-deleted folders, active or not, are loaded once so the recursion works
                // in memory. Example: root "A", child "B", grandchild "C" give "A", "-B", "--C" in
                // that depth-first order.
                lsSynergyPortalFolders = dataContext.SynergyPortalFolders.Where(folder => folder.IsDeleted == false).ToList();
                foreach (SynergyPortalFolder folder in lsSynergyPortalFolders.Where(p => ((p.ParentFolderID == null) || (p.ParentFolderID == 0))).ToList())
                {
                    lsSynergyPortalFolderList.Add(
                        new SynergyPortalFolderList
                        {
                            SynergyPortalFolderID = folder.SynergyPortalFolderID,
                            FolderName = folder.FolderName
                        }
                        );
                    // Each root starts its children at one dash; a copy of the loaded list is
                    // passed as the lookup data.
                    getRecursiveFolderList(folder, "-", lsSynergyPortalFolderList, lsSynergyPortalFolders.ToList());
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "FolderRepository/GetAllParentFolderList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllParentFolderList");
                throw ex;
            }
            return lsSynergyPortalFolderList;
        }

        /// <summary>
        /// Get Recursive folder list .
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="prefix"></param>
        /// <param name="list"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<SynergyPortalFolderList> getRecursiveFolderList(SynergyPortalFolder folder, string prefix, List<SynergyPortalFolderList> list, List<SynergyPortalFolder> data)
        {
            // Children are found by ParentFolderID in the given data and keep its order. Each
            // level adds one dash to the prefix, and recursion ends at folders with no children.
            List<SynergyPortalFolder> objChildList = data.Where(p => p.ParentFolderID == folder.SynergyPortalFolderID).ToList();
            foreach (SynergyPortalFolder child in objChildList)
            {
                list.Add(new SynergyPortalFolderList { SynergyPortalFolderID = child.SynergyPortalFolderID, FolderName = prefix + child.FolderName });
                getRecursiveFolderList(child, prefix + "-", list, data);
            }
            // Returns the same list that was passed in, now extended; callers can ignore the
            // return value.
            return list;
        }

        /// <summary>
        /// Select All Synergy portal folder tree.
        /// </summary>
        /// <returns>IList&lt;SynergyPortalParentFolderModel&gt;.</returns>
        /// <exception cref="System.Exception"></exception>
        public IList<SynergyPortalParentFolderModel> GetAllSynergyPortalFolderTreeList()
        {
            List<SynergyPortalFolderListModel> lsSynergyPortalFolders;
            try
            {
                // Only active, non-deleted folders take part. Sorting by name here sets the order
                // of both roots and children, because the later Where filters keep list order.
                lsSynergyPortalFolders = dataContext.SynergyPortalFolders.Where(folder => folder.IsDeleted == false && folder.IsActive == true)
                  .Select(
                    folder => new SynergyPortalFolderListModel
                    {
                        SynergyPortalFolderID = folder.SynergyPortalFolderID,
                        FolderName = folder.FolderName,
                        ParentFolderID = folder.ParentFolderID
                    }).OrderBy(f => f.FolderName).ToList();
                // Builds the nested tree from the flat list in memory.
                return GetAllChildSynergyPortalFolderList(lsSynergyPortalFolders);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "FolderRepository/GetAllFolderTreeList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllFolderTreeList");
                throw ex;
            }
        }

        /// <summary>
        /// Get all root Synergy Portal folders with their child folders.
        /// </summary>
        /// <param name="parentfolderlist">The Synergy Portal folder list.</param>
        /// <returns>List&lt;SynergyPortalParentFolderModel&gt;.</returns>
        public List<SynergyPortalParentFolderModel> GetAllChildSynergyPortalFolderList(List<SynergyPortalFolderListModel> parentfolderlist)
        {
            List<SynergyPortalParentFolderModel> lsFolderModel = new List<SynergyPortalParentFolderModel>();
            List<SynergyPortalFolderListModel> objParentList;

            try
            {

                // A folder whose parent was filtered out (inactive or deleted) is neither a root
                // nor reachable from one, so it and its subtree are left out.
                objParentList = parentfolderlist.Where(p => ((p.ParentFolderID == null) || (p.ParentFolderID == 0))).ToList();
                foreach (SynergyPortalFolderListModel folder in objParentList)
                {
                    SynergyPortalParentFolderModel objFolder = new SynergyPortalParentFolderModel();
                    objFolder.SynergyPortalFolderID = folder.SynergyPortalFolderID;
                    objFolder.FolderName = folder.FolderName;
                    objFolder.ParentFolderID = folder.ParentFolderID;
                    // Fills the full subtree of each root recursively.
                    objFolder.ChildFolderModel = GetSynergyPortalFolderChildItem(parentfolderlist, objFolder);
                    lsFolderModel.Add(objFolder);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError(string.Empty, "System", "FolderRepository/GetAllChildFolderList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllChildFolderList");
                throw ex;
            }
            return lsFolderModel;
        }
        #region"GetAllChildSynergyPortalFolderList method"
        /// <summary>
        /// Get All Child Synergy Portal Folder List.
        /// </summary>
        /// <param name="folderlistmodel">The Synergy Portal folder list model.</param>
        /// <param name="foldermodel">The Synergy Portal folder model.</param>
        /// <returns>List&lt;SynergyPortalParentFolderModel&gt;.</returns>
            public List<SynergyPortalParentFolderModel> GetSynergyPortalFolderChildItem(List<SynergyPortalFolderListModel> folderlistmodel, SynergyPortalParentFolderModel foldermodel)
            {

                // Empty when the folder has no children in the list.
                List<SynergyPortalParentFolderModel> lsChildFolderParentModel = new List<SynergyPortalParentFolderModel>();

                try
                {
                    // Direct children only, kept in input order.
                    List<SynergyPortalFolderListModel> objChildSynergyPortalFolderList = folderlistmodel.Where(p => p.ParentFolderID == foldermodel.SynergyPortalFolderID).ToList();

                    foreach (SynergyPortalFolderListModel nextfolder in objChildSynergyPortalFolderList)
                    {
                        SynergyPortalParentFolderModel objFolderChildParentModel = new SynergyPortalParentFolderModel();
                        objFolderChildParentModel.SynergyPortalFolderID = nextfolder.SynergyPortalFolderID;
                        objFolderChildParentModel.FolderName = nextfolder.FolderName;
                        objFolderChildParentModel.ParentFolderID = nextfolder.ParentFolderID;

                        // Recursion only happens when this child has children of its own;
                        // otherwise ChildFolderModel keeps the model's default.
                        if (folderlistmodel.Any(p => p.ParentFolderID == nextfolder.SynergyPortalFolderID))
                        {
                            objFolderChildParentModel.ChildFolderModel = this.GetSynergyPortalFolderChildItem(folderlistmodel, objFolderChildParentModel);
                        }
                        lsChildFolderParentModel.Add(objFolderChildParentModel);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                    objErrorHandling.SaveError(string.Empty, "System", "FolderRepository/GetFolderChildItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetFolderChildItem");
                    throw ex;
                }
                return lsChildFolderParentModel;
            }

            /// <summary>
            /// Get All Child Synergy Portal Folder  List By Folders id's.
            /// </summary>
            /// <param name="synergyportalfolderId">The synergyportalfolder  id's.</param>
            /// <returns>List&lt;SynergyPortalParentFolderModel&gt;.</returns>
            public List<SynergyPortalParentFolderModel> GetAllChildSynergyPortalFolderListBySynergyPortalFolderId(int synergyportalfolderId)
            {
                // Holds at most the entries for the requested id, and stays empty when that folder
                // is inactive, deleted or absent.
                List<SynergyPortalParentFolderModel> lsSynergyPortalFolderModel = new List<SynergyPortalParentFolderModel>();
                List<SynergyPortalFolderListModel> lsSynergyPortalFolderList;
                List<SynergyPortalFolderListModel> lsFilteredSynergyPortalFolderList;

                try
                {
                    // All active, non-deleted folders are loaded with creator and updater display
                    // names from correlated subqueries; a name is null when no user row matches.
                    lsFilteredSynergyPortalFolderList = dataContext.SynergyPortalFolders.Where(folder => folder.IsDeleted == false && folder.IsActive == true)
                      .Select(
                        folder => new SynergyPortalFolderListModel
                        {
                            SynergyPortalFolderID = folder.SynergyPortalFolderID,
                            FolderName = folder.FolderName,
                            ParentFolderID = folder.ParentFolderID,
                            CreatedAt = folder.CreatedAt,
                            UpdatedAt = folder.UpdatedAt,
                            CreatedUser = folder.CreatedUser,
                            UpdatedUser = folder.UpdatedUser,
                            CreatedUserName = (from eq in dataContext.Users where (eq.UserID == folder.CreatedUser) select eq.DisplayName).FirstOrDefault(),
                            UpdatedUserName = (from eq in dataContext.Users where (eq.UserID == folder.UpdatedUser) select eq.DisplayName).FirstOrDefault()
                        }).OrderBy(f => f.FolderName).ToList();


                    // Narrows to the requested folder; the full list is still kept for finding its
                    // children below.
                    lsSynergyPortalFolderList = lsFilteredSynergyPortalFolderList.Where(p => p.SynergyPortalFolderID == synergyportalfolderId).ToList();
                    foreach (SynergyPortalFolderListModel folder in lsSynergyPortalFolderList)
                    {
                        // True only when the session's permission list has an entry with key 254
                        // and HasAccess true; with no such entry, FirstOrDefault on bool gives
                        // false.
                        bool ViewDocumentPermission = Convert.ToBoolean(CalvoVio.Model.Helper.SessionHelper.SecurityPermissionList.ToList().Where(s => s.HasAccess == true && s.SecurityKeyID == 254).Select(h => h.HasAccess).FirstOrDefault());

                        List<SynergyPortalDocumentTreeModel> lsDocumentModel = new List<SynergyPortalDocumentTreeModel>();

                        if (ViewDocumentPermission)
                        {
                            // With the permission, the stored procedure is called with only the
                            // folder id, and every document it returns is shown.
                            var documentlist = dataContext.GetViewAllSynergyPortalDocuments.SqlQuery("GetViewAllSynergyPortalDocument @p0", folder.SynergyPortalFolderID);
                            // Type is the file extension including the dot, e.g. "a.pdf" gives
                            // ".pdf"; documents are sorted by FileName.
                            lsDocumentModel = documentlist.Select
                                (pd => new SynergyPortalDocumentTreeModel
                                {
                                    SynergyPortalDocumentID = Convert.ToInt32(pd.SynergyPortalDocumentID),
                                    FileName = pd.FileName,
                                    DocumentName = pd.DocumentName,
                                    IsActive = pd.IsActive,
                                    DocumentPath = pd.DocumentPath,
                                    SynergyPortalFolderID = pd.SynergyPortalFolderID,
                                    IsDeleted = pd.IsDeleted,
                                    CreatedAt = pd.CreatedAt,
                                    UpdatedAt = pd.UpdatedAt,
                                    CreatedUser = pd.CreatedUser,
                                    UpdatedUser = pd.UpdatedUser,
                                    CreatedUserName = pd.CreatedUserName,
                                    UpdatedUserName = pd.UpdatedUserName,
                                    Type = System.IO.Path.GetExtension(pd.FileName)
                                }).OrderBy(f => f.FileName).ToList();
                        }
                        else
                        {

                            // Without it, a second procedure receives the session user's id and
                            // the folder id, and rows with DocumentPermissionID 2 or 5 are dropped
                            // before mapping.
                            var documentlist = dataContext.GetSynergyPortalDocumentPermissions.SqlQuery("GetAllSynergyPortalDocumentByPermission @p0,@p1", CalvoVio.Model.Helper.SessionHelper.UserID, folder.SynergyPortalFolderID);
                            lsDocumentModel = documentlist.Where(pd => pd.DocumentPermissionID != 2 && pd.DocumentPermissionID != 5).Select
                                (pd => new SynergyPortalDocumentTreeModel
                                {
                                    SynergyPortalDocumentID = Convert.ToInt32(pd.SynergyPortalDocumentID),
                                    FileName = pd.FileName,
                                    DocumentName = pd.DocumentName,
                                    IsActive = pd.IsActive,
                                    DocumentPath = pd.DocumentPath,
                                    SynergyPortalFolderID = pd.SynergyPortalFolderID,
                                    IsDeleted = pd.IsDeleted,
                                    CreatedAt = pd.CreatedAt,
                                    UpdatedAt = pd.UpdatedAt,
                                    CreatedUser = pd.CreatedUser,
                                    UpdatedUser = pd.UpdatedUser,
                                    CreatedUserName = pd.CreatedUserName,
                                    UpdatedUserName = pd.UpdatedUserName,
                                    Type = System.IO.Path.GetExtension(pd.FileName)
                                }).OrderBy(f => f.FileName).ToList();
                        }

                        // The requested folder carries its documents; its children, built below,
                        // carry none.
                        SynergyPortalParentFolderModel objParentFolderModel = new SynergyPortalParentFolderModel
                        {
                            SynergyPortalFolderID = folder.SynergyPortalFolderID,
                            FolderName = folder.FolderName,
                            ParentFolderID = folder.ParentFolderID,
                            CreatedAt = folder.CreatedAt,
                            UpdatedAt = folder.UpdatedAt,
                            CreatedUser = folder.CreatedUser,
                            UpdatedUser = folder.UpdatedUser,
                            CreatedUserName = folder.CreatedUserName,
                            UpdatedUserName = folder.UpdatedUserName,
                            SynergyPortalDocumentTreeModel = lsDocumentModel.ToList()
                        };

                        // Only one level of children is added, taken from the full active list, so
                        // deeper descendants are not included.
                        objParentFolderModel.ChildFolderModel = GetFolderChildTreeItem(lsFilteredSynergyPortalFolderList, objParentFolderModel);
                        lsSynergyPortalFolderModel.Add(objParentFolderModel);

                    }
                }
                catch (Exception ex)
                {
                    ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                    objErrorHandling.SaveError(string.Empty, "System", "FolderRepository/GetAllChildFolderList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllChildFolderList");
                    throw ex;
                }
                return lsSynergyPortalFolderModel;
            }

            /// <summary>
            /// Get All Child Synergy Portal Folder List Models.
            /// </summary>
            /// <param name="folderlistmodel">The Synergy Portal folder list model.</param>
            /// <param name="foldermodel">The Synergy Portal folder model.</param>
            /// <returns>List&lt;SynergyPortalParentFolderModel&gt;.</returns>
            public List<SynergyPortalParentFolderModel> GetFolderChildTreeItem(List<SynergyPortalFolderListModel> folderlistmodel, SynergyPortalParentFolderModel foldermodel)
            {
                // Builds a single level with no recursion; each child's ChildFolderModel and
                // documents keep their defaults.
                List<SynergyPortalParentFolderModel> lsChildFolderParentModel = new List<SynergyPortalParentFolderModel>();
                try
                {
                    // Children are matched by ParentFolderID and keep the name order of the loaded
                    // list.
                    List<SynergyPortalFolderListModel> objChildSynergyPortalFolderList = folderlistmodel.Where(p => p.ParentFolderID == foldermodel.SynergyPortalFolderID).ToList();

                    foreach (SynergyPortalFolderListModel nextfolder in objChildSynergyPortalFolderList)
                    {
                        SynergyPortalParentFolderModel objFolderChildParentModel = new SynergyPortalParentFolderModel();
                        objFolderChildParentModel.SynergyPortalFolderID = nextfolder.SynergyPortalFolderID;
                        objFolderChildParentModel.FolderName = nextfolder.FolderName;
                        objFolderChildParentModel.ParentFolderID = nextfolder.ParentFolderID;
                        objFolderChildParentModel.CreatedAt = nextfolder.CreatedAt;
                        objFolderChildParentModel.UpdatedAt = nextfolder.UpdatedAt;
                        objFolderChildParentModel.CreatedUser = nextfolder.CreatedUser;
                        objFolderChildParentModel.UpdatedUser = nextfolder.UpdatedUser;
                        objFolderChildParentModel.CreatedUserName = nextfolder.CreatedUserName;
                        objFolderChildParentModel.UpdatedUserName = nextfolder.UpdatedUserName;
                        lsChildFolderParentModel.Add(objFolderChildParentModel);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                    objErrorHandling.SaveError(string.Empty, "System", "FolderRepository/GetFolderChildTreeItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetFolderChildTreeItem");
                    throw ex;
                }
                return lsChildFolderParentModel;
            }

            /// <summary>
            /// Select All Synergy portal folder  Tree List.
            /// </summary>
            /// <param name="synergyportalfolderIds">The Synergy Portal folder ids.</param>
            /// <returns>IList&lt;SynergyPortalParentFolderModel&gt;.</returns>
            /// <exception cref="System.Exception"></exception>
            public IList<SynergyPortalParentFolderModel> GetAllSynergyPortalFolderTreeListBySynergyPortalFolderId(string synergyportalfolderIds)
            {
                List<SynergyPortalFolderListModel> lsSynergyPortalFolders;
                try
                {
                    // The id string goes to the stored procedure as one parameter, and the
                    // procedure decides which rows it returns.
                    var folderlist = dataContext.SynergyPortalFolders.SqlQuery("GetALLSynergyPortalFolderBySynergyPortalFolderList @p0", synergyportalfolderIds);
                    lsSynergyPortalFolders = folderlist.Select
                       (folder => new SynergyPortalFolderListModel
                       {
                           SynergyPortalFolderID = folder.SynergyPortalFolderID,
                           FolderName = folder.FolderName,
                           ParentFolderID = folder.ParentFolderID
                       }).OrderBy(f => f.FolderName).ToList();

                    // The tree is built only from the returned rows, so a returned folder whose
                    // parent was not returned and is not a root is left out.
                    return GetAllChildSynergyPortalFolderList(lsSynergyPortalFolders);
                }
                catch (Exception ex)
                {
                    // Logged under the same location text as GetAllSynergyPortalFolderTreeList,
                    // then rethrown.
                    ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                    objErrorHandling.SaveError(string.Empty, "System", "FolderRepository/GetAllFolderTreeList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllFolderTreeList");
                    throw ex;
                }
            }
            #endregion
        }
}
