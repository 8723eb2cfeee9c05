/*
 * Keeps a tree of folders in sync between the database and a directory share, and reads that tree
 * back for lists and views. Each folder row holds a path relative to the configured FolderUNCPath,
 * built as the parent's path plus the folder's name and a trailing backslash. AddNewFolder and
 * UpdateFolder create or move the matching directories before saving, and EnsureWithinFolder keeps
 * the resolved path under the configured root. The read methods load the rows once and assemble
 * flat or nested lists in memory. Most methods log failures through ErrorLogHandling and then
 * rethrow.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.IO;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository over the Folder entity; dataContext and the AddNew, Update, GetBy and GetifAny
    /// helpers come from the base class.
    /// </summary>
    public class FolderRepository : BaseRepository<DAL.Entity.Folder, DAL.CalvoVioDBContext>, IFolderRepository
    {
        /// <summary>
        /// Each repository instance gets its own configuration repository; AddNewFolder and
        /// UpdateFolder re-read the configuration on every call and use only its first row.
        /// </summary>
        private IPortalLayoutConfigurationRepository portallayoutconfigurationrepository = new PortalLayoutConfigurationRepository();
        /// <summary>
        /// Returns the folder with the given ID mapped to a FolderModel, or null when no row
        /// matches; soft-deleted folders are returned too, and ParentFolderName is not filled.
        /// </summary>
        public FolderModel GetFolderByFolderID(int folderID)
        {
            FolderModel folderModel = null;
            try
            {
                folderModel = dataContext.Folders.Where(folder => folder.FolderID == folderID).Select(folder => new FolderModel
                {
                    FolderID = folder.FolderID,
                    FolderName = folder.FolderName,
                    FolderPath = folder.FolderPath,
                    IsActive = folder.IsActive,
                    ParentFolderID = folder.ParentFolderID,
                    CreatedAt = folder.CreatedAt,
                    CreatedUser = folder.CreatedUser,
                    UpdatedAt = folder.UpdatedAt,
                    UpdatedUser = folder.UpdatedUser,
                    IsDeleted = folder.IsDeleted
                }).FirstOrDefault();

            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                // Logs the failure with the method's name, then rethrows so callers still see the
                // exception.
                error.SaveError("", "System", "FolderRepository/GetFolderByFolderID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Folder By Folder ID");
                throw ex;
            }
            return folderModel;
        }


        /// <summary>
        /// Lists every folder not soft-deleted, inactive ones included, sorted by name, each with
        /// the name of its parent.
        /// </summary>
        public IList<FolderModel> GetAllFolder()
        {
            List<FolderModel> folderModelList = null;
            try
            {
                folderModelList = dataContext.Folders.Where(folder => folder.IsDeleted == false).Select(folder => new FolderModel
                {
                    FolderID = folder.FolderID,
                    FolderName = folder.FolderName,
                    FolderPath = folder.FolderPath,
                    ParentFolderID = folder.ParentFolderID,
                    ParentFolderName = dataContext.Folders.Where(f => f.FolderID == folder.ParentFolderID).Select(eq => eq.FolderName).FirstOrDefault(),
                    IsActive = folder.IsActive,
                    IsDeleted = folder.IsDeleted
                }).OrderBy(f => f.FolderName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/GetAllFolder", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Folder");
                throw ex;
            }
            return folderModelList;
        }

        /// <summary>
        /// Creates the directory for a new folder, then inserts the row and returns its ID; a
        /// validation failure returns 0 instead of throwing.
        /// </summary>
        public int AddNewFolder(FolderModel folderModel)
        {
            int folderID = 0;
            try
            {
                DAL.Entity.Folder folder = new DAL.Entity.Folder();
                // foldermainpath is the path stored in the row, relative to FolderUNCPath;
                // folderfullPath is the absolute directory on the share.
                string folderuncPath = "", folderfullPath = "", foldermainpath = "";
                // With no configuration row or no FolderUNCPath, no directory is created and the
                // row is saved with an empty FolderPath.
                PortalLayoutConfigurationModel portallayoutconfigurationmodel = portallayoutconfigurationrepository.GetAllPortalLayoutConfiguration().FirstOrDefault();
                if (portallayoutconfigurationmodel != null)
                {
                    if (portallayoutconfigurationmodel.FolderUNCPath != null)
                    {
                        // A ParentFolderID of null or 0 both mean a root folder.
                        if (folderModel.ParentFolderID != null && folderModel.ParentFolderID != 0)
                        {
                            // Only the parent's stored path is needed here; the lookup is not
                            // filtered on IsDeleted or IsActive.
                            FolderModel foldermodel = dataContext.Folders.Where(folderdata => folderdata.FolderID == folderModel.ParentFolderID).Select(folderdata => new FolderModel
                            {
                                FolderID = folderdata.FolderID,
                                FolderName = folderdata.FolderName,
                                FolderPath = folderdata.FolderPath,
                                ParentFolderID = folderdata.ParentFolderID,
                            }).FirstOrDefault();
                            // No separator is inserted between FolderUNCPath and the relative
                            // path, so the configured value has to end with one for the two to
                            // join.
                            folderuncPath = portallayoutconfigurationmodel.FolderUNCPath + foldermodel.FolderPath;
                            // Both branches compute the same paths; this one first creates the
                            // parent's directory when it is missing on disk.
                            if (!Directory.Exists(folderuncPath))
                            {
                                Directory.CreateDirectory(folderuncPath);
                                if (folderModel.FolderName != null)
                                {
                                    // Example: parent path "Docs\\" and name "Reports" give the
                                    // stored path "Docs\\Reports\\" and the directory
                                    // FolderUNCPath + "Docs\\Reports\\".
                                    foldermainpath = foldermodel.FolderPath + folderModel.FolderName + "\\";
                                    folderfullPath = folderuncPath + folderModel.FolderName + "\\";
                                    // Runs before any directory is created from the user-supplied
                                    // name, so a name such as "..\\x" throws ArgumentException and
                                    // nothing is made for it.
                                    EnsureWithinFolder(portallayoutconfigurationmodel.FolderUNCPath, folderfullPath);
                                    if (!Directory.Exists(folderfullPath))
                                    {
                                        Directory.CreateDirectory(folderfullPath);
                                    }
                                }
                            }
                            else
                            {
                                // When the folder name is null under a parent, both paths stay
                                // empty and the row is saved with an empty FolderPath.
                                if (folderModel.FolderName != null)
                                {
                                    foldermainpath = foldermodel.FolderPath + folderModel.FolderName + "\\";
                                    folderfullPath = folderuncPath + folderModel.FolderName + "\\";
                                    EnsureWithinFolder(portallayoutconfigurationmodel.FolderUNCPath, folderfullPath);
                                    if (!Directory.Exists(folderfullPath))
                                    {
                                        Directory.CreateDirectory(folderfullPath);
                                    }
                                }

                            }
                        }
                        else
                        {
                            // A root folder's stored path is just its name plus a backslash, e.g.
                            // "Reports\\".
                            foldermainpath = folderModel.FolderName + "\\";
                            folderfullPath = portallayoutconfigurationmodel.FolderUNCPath + foldermainpath;
                            EnsureWithinFolder(portallayoutconfigurationmodel.FolderUNCPath, folderfullPath);
                            if (!Directory.Exists(folderfullPath))
                            {
                                Directory.CreateDirectory(folderfullPath);
                            }
                        }
                    }

                }


                // Row values come from the model except IsDeleted and CreatedAt, which are always
                // set here.
                folder.FolderName = folderModel.FolderName;
                folder.ParentFolderID = folderModel.ParentFolderID;
                folder.FolderPath = foldermainpath;
                folder.IsActive = folderModel.IsActive;
                folder.IsDeleted = false;
                folder.CreatedUser = folderModel.CreatedUser;
                folder.UpdatedUser = folderModel.UpdatedUser;
                folder.CreatedAt = DateTime.Now;
                // Directories are created before this insert, so a failed insert leaves the new
                // directory on disk.
                AddNew(folder);
                // The new key is read back from the entity after AddNew returns.
                folderID = folder.FolderID;
            }          
            catch (DbEntityValidationException e)
            {
                // Builds a readable message from the validation errors, one line per failing
                // property, for the error log.
                string message = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        message += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/AddNewFolder", e.StackTrace.ToString(), e.Message.ToString(), message);
                // Validation failures are logged and reported as 0, while any other exception is
                // rethrown.
                folderID = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return folderID;
        }

        /// <summary>
        /// Renames or moves a folder: moves its directory, rewrites the stored paths of its
        /// descendants, then saves the folder; returns false on a validation failure.
        /// </summary>
        public bool UpdateFolder(FolderModel folderModel)
        {
            bool issuccess = false;
            try
            {
                // The row is loaded tracked, so the changes below are written back through Update.
                DAL.Entity.Folder folder = dataContext.Folders.Where(folderobj => folderobj.FolderID == folderModel.FolderID).FirstOrDefault();
                folder.FolderID = folderModel.FolderID;
                // Captured before FolderPath is overwritten; it is both the source for the
                // directory move and the prefix to replace in descendant paths.
                string oldFolderPath = folder.FolderPath;
                string folderuncPath = "", folderfullPath = "", foldermainpath = "";
                // Without a configuration row or FolderUNCPath, foldermainpath stays empty, the
                // descendant rewrite is skipped and the folder's stored path is cleared.
                PortalLayoutConfigurationModel portallayoutconfigurationmodel = portallayoutconfigurationrepository.GetAllPortalLayoutConfiguration().FirstOrDefault();
                if (portallayoutconfigurationmodel != null)
                {
                    if (portallayoutconfigurationmodel.FolderUNCPath != null)
                    {
                        // The new parent decides the new path, so changing ParentFolderID moves
                        // the folder under that parent's directory.
                        if (folderModel.ParentFolderID != null && folderModel.ParentFolderID != 0)
                        {
                            FolderModel foldermodel = dataContext.Folders.Where(folderdata => folderdata.FolderID == folderModel.ParentFolderID).Select(folderdata => new FolderModel
                            {
                                FolderID = folderdata.FolderID,
                                FolderName = folderdata.FolderName,
                                FolderPath = folderdata.FolderPath,
                                ParentFolderID = folderdata.ParentFolderID,
                            }).FirstOrDefault();
                            // Same join as in AddNewFolder: configured root plus the parent's
                            // relative path.
                            folderuncPath = portallayoutconfigurationmodel.FolderUNCPath + foldermodel.FolderPath;
                            // The path rules are the same as in AddNewFolder. On a rename or move,
                            // the old directory, with its contents, is moved to the new path.
                            if (!Directory.Exists(folderuncPath))
                            {
                                Directory.CreateDirectory(folderuncPath);
                                if (folderModel.FolderName != null)
                                {
                                    foldermainpath = foldermodel.FolderPath + folderModel.FolderName + "\\";
                                    folderfullPath = folderuncPath + folderModel.FolderName + "\\";
                                    EnsureWithinFolder(portallayoutconfigurationmodel.FolderUNCPath, folderfullPath);
                                    // Called after the containment check, so a rejected name
                                    // throws before anything on disk moves.
                                    SynergyPortalFolderRepository.MoveExistingFolder(portallayoutconfigurationmodel.FolderUNCPath, oldFolderPath, folderfullPath);
                                    if (!Directory.Exists(folderfullPath))
                                    {
                                        Directory.CreateDirectory(folderfullPath);
                                    }
                                }

                            }
                            else
                            {
                                if (folderModel.FolderName != null)
                                {
                                    foldermainpath = foldermodel.FolderPath + folderModel.FolderName + "\\";
                                    folderfullPath = folderuncPath + folderModel.FolderName + "\\";
                                    EnsureWithinFolder(portallayoutconfigurationmodel.FolderUNCPath, folderfullPath);
                                    SynergyPortalFolderRepository.MoveExistingFolder(portallayoutconfigurationmodel.FolderUNCPath, oldFolderPath, folderfullPath);
                                    if (!Directory.Exists(folderfullPath))
                                    {
                                        Directory.CreateDirectory(folderfullPath);
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Root case: stored path is the name plus a backslash.
                            foldermainpath = folderModel.FolderName + "\\";

                            // This absolute path has no trailing backslash; EnsureWithinFolder
                            // trims and re-adds separators, so the check is unaffected.
                            folderfullPath = portallayoutconfigurationmodel.FolderUNCPath + folderModel.FolderName;
                            EnsureWithinFolder(portallayoutconfigurationmodel.FolderUNCPath, folderfullPath);
                            SynergyPortalFolderRepository.MoveExistingFolder(portallayoutconfigurationmodel.FolderUNCPath, oldFolderPath, folderfullPath);
                            if (!Directory.Exists(folderfullPath))
                            {
                                Directory.CreateDirectory(folderfullPath);
                            }
                        }
                    }

                }


                // The new parent ID is written here; the path written below was derived from that
                // same parent.
                folder.FolderName = folderModel.FolderName;
                folder.IsActive = folderModel.IsActive;
                folder.ParentFolderID = folderModel.ParentFolderID;
                // Descendant paths that start with the old path are rewritten to start with the
                // new one.
                if (!string.IsNullOrEmpty(oldFolderPath) && oldFolderPath.Trim('\\').Length > 0 && !string.IsNullOrEmpty(foldermainpath) && oldFolderPath != foldermainpath)
                {
                    // Because every stored path ends in a backslash, the prefix "Docs\\" matches
                    // "Docs\\Sub\\" but not "Docs2\\"; the folder itself is excluded so it is not
                    // rewritten twice.
                    foreach (DAL.Entity.Folder childFolder in dataContext.Folders.Where(f => f.FolderID != folder.FolderID && f.FolderPath.StartsWith(oldFolderPath)).ToList())
                    {
                        // Example: old "Docs\\Reports\\", new "Archive\\Reports\\", child
                        // "Docs\\Reports\\2020\\" becomes "Archive\\Reports\\2020\\".
                        childFolder.FolderPath = foldermainpath + childFolder.FolderPath.Substring(oldFolderPath.Length);
                        Update(childFolder);
                    }
                }
                // Set only after the descendants are rewritten, while oldFolderPath still holds
                // the previous value.
                folder.FolderPath = foldermainpath;
                folder.CreatedUser = folderModel.CreatedUser;
                folder.UpdatedUser = folderModel.UpdatedUser;
                folder.UpdatedAt = DateTime.Now;
                // Saving through this method always clears IsDeleted, so updating a soft-deleted
                // folder restores it.
                folder.IsDeleted = false;
                Update(folder);
                issuccess = true;
            }

            catch (DbEntityValidationException e)
            {
                // Same message building as in AddNewFolder.
                string message = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        message += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/UpdateFolder", e.StackTrace.ToString(), e.Message.ToString(), message);
                // Validation failures become false; other exceptions are rethrown.
                issuccess = false;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return issuccess;
        }

        /// <summary>
        /// Soft-deletes a folder unless a document refers to it; returns false only in that case.
        /// </summary>
        public bool DeleteFolder(int folderID)
        {
            try
            {
                DAL.Entity.Folder folder = GetBy(cp => cp.FolderID == folderID);
                if (folder != null)
                {
                    // Any PortalDocument row with this FolderID blocks the delete, whatever that
                    // document's own IsDeleted or IsActive values are; subfolders are not checked.
                    DAL.Entity.PortalDocument portaldocument = dataContext.PortalDocuments.Where(f => f.FolderID == folder.FolderID).FirstOrDefault();
                    if (portaldocument == null)
                    {
                        // Marks the row inactive as well as deleted; the directory on disk is left
                        // in place.
                        folder.IsDeleted = true;
                        folder.IsActive = false;
                        Update(folder);
                    }                
                    else
                    {
                        return false;
                    }
                }
                // Also reached when no folder has the ID, so a missing folder reports true.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/DeleteFolder", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Folder");
                throw ex;
            }
        }

        /// <summary>
        /// Reports whether another folder with the same name already exists under the same parent;
        /// folderID is the folder being edited and is left out of the match.
        /// </summary>
        public bool IsFolderExists(int folderID, string folderName,int parentFolderid)
        {
            try
            {
                // A nonzero parent ID matches siblings under that parent.
                if (parentFolderid != 0)
                {
                    return GetifAny(f => f.FolderID != folderID && f.ParentFolderID == parentFolderid && f.FolderName == folderName);
                }
                else
                {
                    // At the root, a parent of 0 or null counts as the same level, matching how
                    // roots are read elsewhere; soft-deleted folders still count as existing.
                    return GetifAny(f => f.FolderID != folderID && f.FolderName == folderName && (f.ParentFolderID == 0 || f.ParentFolderID == null));
                }                             
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/IsFolderExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Folder Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Sets IsDeleted only, leaving IsActive as it was and without the document check that
        /// DeleteFolder makes.
        /// </summary>
        public bool UpdateIsDeletedFolder(int folderID)
        {
            try
            {
                DAL.Entity.Folder folder = dataContext.Folders.Where(l => l.FolderID == folderID).FirstOrDefault();
                // A missing ID makes folder null, and the resulting exception is logged and
                // rethrown.
                folder.IsDeleted = true;
                Update(folder);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/UpdateIsDeletedFolder", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Folder");
                throw ex;
            }
        }

        /// <summary>
        /// Builds a flat list for selection, with each folder's depth shown as leading dashes.
        /// </summary>
        public IList<FolderList> GetAllParentFolderList()
        {
            List<FolderList> parentfolderlist = null;
            List<DAL.Entity.Folder> folderlist;
            try
            {
                parentfolderlist = new List<FolderList>();
                // Loads every non-deleted folder once; the tree is then walked in memory.
                folderlist = dataContext.Folders.Where(folder => folder.IsDeleted == false).ToList();
                // Roots are those with a parent of null or 0, taken in database order; a folder
                // whose parent is soft-deleted is never reached and stays out of the list.
                foreach (var folder in folderlist.Where(p => p.ParentFolderID == null || p.ParentFolderID == 0).ToList())
                {
                    parentfolderlist.Add((new FolderList
                    {
                        FolderID = folder.FolderID,
                        FolderName = folder.FolderName
                    }));
                    // Example: root "A" with child "B" and grandchild "C" adds "A", "-B", "--C" in
                    // that order.
                    getRecursiveFolderList(folder, "-", parentfolderlist, folderlist.ToList());
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/GetAllParentFolderList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllParentFolderList");
                throw ex;
            }

            return parentfolderlist;
        }

        /// <summary>
        /// Depth-first walk that appends each descendant of folder to list, one more dash per
        /// level, and returns the same list it was given.
        /// </summary>
        public List<FolderList> getRecursiveFolderList(DAL.Entity.Folder folder, string prefix, List<FolderList> list, List<DAL.Entity.Folder> data)
        {
            // Parent links are expected to form a tree; a cycle would make the recursion never
            // end.
            var subfolders = data.Where(p => p.ParentFolderID == folder.FolderID).ToList();
            foreach (var subfolder in subfolders)
            {
                list.Add(new FolderList
                {
                    FolderID = subfolder.FolderID,
                    FolderName = prefix + subfolder.FolderName
                });
                // Recursing before the next sibling puts each subtree directly under its parent in
                // the flat list.
                getRecursiveFolderList(subfolder, prefix + "-", list, data);
            }
            return list;
        }

        /// <summary>
        /// Returns the active, non-deleted folders as a nested tree of ParentFolderModel, with
        /// siblings sorted by name.
        /// </summary>
        public IList<ParentFolderModel> GetAllFolderTreeList()
        {
            List<FolderListModel> parentfolderlist = null;
            IList<ParentFolderModel> folderlist = null;
            try
            {
                // Sorting before the tree is built keeps siblings alphabetical at every level,
                // since the builders keep list order.
                parentfolderlist = dataContext.Folders.Where(folder => folder.IsDeleted == false && folder.IsActive == true).Select(folder => new FolderListModel
                {
                    FolderID = folder.FolderID,
                    FolderName = folder.FolderName,
                    ParentFolderID = folder.ParentFolderID,
                }).OrderBy(f => f.FolderName).ToList();
                // A folder whose parent is inactive or deleted is left out, along with its whole
                // subtree, because it is never reached from a root.
                folderlist = GetAllChildFolderList(parentfolderlist);
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/GetAllFolderTreeList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllFolderTreeList");
                throw ex;
            }

            return folderlist;
        }

        /// <summary>
        /// Turns the flat list into one node per root, each carrying its full subtree.
        /// </summary>
        public List<ParentFolderModel> GetAllChildFolderList(List<FolderListModel> parentfolderlist)
        {
            List<ParentFolderModel> parentfolderitemlist = null;
            List<FolderListModel> folderitemlist;
            ParentFolderModel parentfolderitem;
            try
            {
                parentfolderitemlist = new List<ParentFolderModel>();
                // Roots are entries whose parent is null or 0.
                folderitemlist = parentfolderlist.Where(p => p.ParentFolderID == null || p.ParentFolderID == 0).ToList();
                foreach (var folder in folderitemlist)
                {
                    parentfolderitem = new ParentFolderModel();
                    parentfolderitem.FolderID = folder.FolderID;
                    parentfolderitem.FolderName = folder.FolderName;
                    parentfolderitem.ParentFolderID = folder.ParentFolderID;
                    // Roots always get a child list, empty for a root with no children.
                    parentfolderitem.ChildFolderModel = GetFolderChildItem(parentfolderlist, parentfolderitem);
                    parentfolderitemlist.Add(parentfolderitem);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/GetAllChildFolderList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllChildFolderList");
                throw ex;
            }

            return parentfolderitemlist;
        }

        /// <summary>
        /// Returns the direct children of foldermodel from the flat list, each with its own subtree
        /// built recursively.
        /// </summary>
        public List<ParentFolderModel> GetFolderChildItem(List<FolderListModel> folderlistmodel, ParentFolderModel foldermodel)
        {
            List<ParentFolderModel> parentfolderlist = null;
            List<FolderListModel> folderlist;
            ParentFolderModel folderitem;
            try
            {
                parentfolderlist = new List<ParentFolderModel>();
                // Filters the whole flat list at every level.
                folderlist = folderlistmodel.Where(p => p.ParentFolderID == foldermodel.FolderID).ToList();
                foreach (var folder in folderlist)
                {
                    folderitem = new ParentFolderModel();
                    folderitem.FolderID = folder.FolderID;
                    folderitem.FolderName = folder.FolderName;
                    folderitem.ParentFolderID = folder.ParentFolderID;
                    // Deeper nodes get ChildFolderModel only when they have children, so below the
                    // roots a leaf's list is left unassigned.
                    if (folderlistmodel.Any(p => p.ParentFolderID == folder.FolderID))
                    {
                        folderitem.ChildFolderModel = GetFolderChildItem(folderlistmodel, folderitem);
                    }
                    parentfolderlist.Add(folderitem);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/GetFolderChildItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetFolderChildItem");
                throw ex;
            }
            return parentfolderlist;
        }


        /// <summary>
        /// Returns the folder with the given ID, if active and not deleted, with the documents the
        /// current user may see and its direct subfolders; otherwise an empty list.
        /// </summary>
        public List<ParentFolderModel> GetAllChildFolderListByFolderId(int folderId)
        {
            List<ParentFolderModel> parentfolderitemlist = null;
            List<FolderListModel> parentfolderlist;
            List<FolderListModel> folderitemlist;
            bool status;
            List<PortalDocumentTreeModel> portaldocumentlist;
            ParentFolderModel parentfolderitem;
            try
            {
                parentfolderitemlist = new List<ParentFolderModel>();
                // All active folders are loaded with creator and updater display names looked up
                // from Users, because the child step below needs the whole list.
                parentfolderlist = dataContext.Folders.Where(folder => folder.IsDeleted == false && folder.IsActive == true).Select(folder => new FolderListModel
                {
                    FolderID = folder.FolderID,
                    FolderName = folder.FolderName,
                    ParentFolderID = folder.ParentFolderID,
                    CreatedAt = folder.CreatedAt,
                    UpdatedAt = folder.UpdatedAt,
                    CreatedUser = folder.CreatedUser,
                    UpdatedUser = folder.UpdatedUser,
                    CreatedUserName = dataContext.Users.Where(bn => bn.UserID == (int?)folder.CreatedUser).Select(eq => eq.DisplayName).FirstOrDefault(),
                    UpdatedUserName = dataContext.Users.Where(bn => bn.UserID == (int?)folder.UpdatedUser).Select(eq => eq.DisplayName).FirstOrDefault(),
                }).OrderBy(f => f.FolderName).ToList();
                // FolderID is the key, so this yields zero or one folder.
                folderitemlist = parentfolderlist.Where(p => p.FolderID == folderId).ToList();
                foreach (var folder in folderitemlist)
                {
                    // true only when the session's permission list has a granted ViewAllDocuments
                    // entry; with no such entry FirstOrDefault gives false.
                    status = Convert.ToBoolean(CalvoVio.Model.Helper.SessionHelper.SecurityPermissionList.ToList().Where(s => s.HasAccess && s.SecurityKeyID == (int)Enumeration.SecurityKey.ViewAllDocuments).Select(h => h.HasAccess).FirstOrDefault());
                    portaldocumentlist = new List<PortalDocumentTreeModel>();
                    if (status)
                    {
                        // Users who may view all documents get every document in the folder from
                        // the GetViewAllPortalDocument procedure, with the folder ID passed as a
                        // parameter.
                        var getportaldocument = dataContext.GetViewAllPortalDocuments.SqlQuery("GetViewAllPortalDocument @p0", folder.FolderID);
                        portaldocumentlist = getportaldocument.Select(pd => new PortalDocumentTreeModel
                        {
                            PortalDocumentID = Convert.ToInt32(pd.PortalDocumentID),
                            FileName = pd.FileName,
                            DocumentName = pd.DocumentName,
                            IsActive = pd.IsActive,
                            DocumentPath = pd.DocumentPath,
                            FolderID = pd.FolderID,
                            IsDeleted = pd.IsDeleted,
                            CreatedAt = pd.CreatedAt,
                            UpdatedAt = pd.UpdatedAt,
                            CreatedUser = pd.CreatedUser,
                            UpdatedUser = pd.UpdatedUser,
                            CreatedUserName = pd.CreatedUserName,
                            UpdatedUserName = pd.UpdatedUserName,
                            ValidUntil = pd.ValidUntil,
                            Type = Path.GetExtension(pd.FileName)
                        }).OrderBy(f => f.FileName).ToList();

                    }
                    else
                    {
                        // Everyone else goes through GetAllPortalDocumentByPermission, which takes
                        // the session user's ID and the folder ID.
                        var getportaldocument = dataContext.GetPortalDocumentPermissions.SqlQuery("GetAllPortalDocumentByPermission @p0,@p1", SessionHelper.UserID, folder.FolderID);
                        // Rows whose permission is NoAccess or Deny are dropped here, in memory,
                        // after the procedure returns.
                        portaldocumentlist = getportaldocument.Where(pd => pd.PortalDocumentPermissionID != (int)Enumeration.SecuritySettings.NoAccess && pd.PortalDocumentPermissionID != (int)Enumeration.SecuritySettings.Deny).Select(pd => new PortalDocumentTreeModel
                        {
                            PortalDocumentID = Convert.ToInt32(pd.PortalDocumentID),
                            FileName = pd.FileName,
                            DocumentName = pd.DocumentName,
                            IsActive = pd.IsActive,
                            DocumentPath = pd.DocumentPath,
                            FolderID = pd.FolderID,
                            IsDeleted = pd.IsDeleted,
                            CreatedAt = pd.CreatedAt,
                            UpdatedAt = pd.UpdatedAt,
                            CreatedUser = pd.CreatedUser,
                            UpdatedUser = pd.UpdatedUser,
                            CreatedUserName = pd.CreatedUserName,
                            UpdatedUserName = pd.UpdatedUserName,
                            Type = Path.GetExtension(pd.FileName),
                            ValidUntil = pd.ValidUntil
                        }).OrderBy(f => f.FileName).ToList();

                    }
                    parentfolderitem = new ParentFolderModel();
                    parentfolderitem.FolderID = folder.FolderID;
                    parentfolderitem.FolderName = folder.FolderName;
                    parentfolderitem.ParentFolderID = folder.ParentFolderID;
                    parentfolderitem.CreatedAt = folder.CreatedAt;
                    parentfolderitem.UpdatedAt = folder.UpdatedAt;
                    parentfolderitem.CreatedUser = folder.CreatedUser;
                    parentfolderitem.UpdatedUser = folder.UpdatedUser;
                    parentfolderitem.CreatedUserName = folder.CreatedUserName;
                    parentfolderitem.UpdatedUserName = folder.UpdatedUserName;
                    parentfolderitem.PortalDocumentTreeModel = portaldocumentlist.ToList();
                    // Only one level of subfolders is added, without their documents or deeper
                    // children.
                    parentfolderitem.ChildFolderModel = GetFolderChildTreeItem(parentfolderlist, parentfolderitem);
                    parentfolderitemlist.Add(parentfolderitem);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/GetAllChildFolderList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllChildFolderList");
                throw ex;
            }
            return parentfolderitemlist;
        }

        /// <summary>
        /// Copies the direct children of foldermodel, with names and audit fields, without
        /// recursing and without documents.
        /// </summary>
        public List<ParentFolderModel> GetFolderChildTreeItem(List<FolderListModel> folderlistmodel, ParentFolderModel foldermodel)
        {
            List<ParentFolderModel> parentfolderlist = null;
            List<FolderListModel> folderlist;
            ParentFolderModel folderitem;
            try
            {
                parentfolderlist = new List<ParentFolderModel>();
                // Only entries whose parent is this folder are kept, in the order of the
                // name-sorted input.
                folderlist = folderlistmodel.Where(p => p.ParentFolderID == foldermodel.FolderID).ToList();
                foreach (var folder in folderlist)
                {
                    folderitem = new ParentFolderModel();
                    folderitem.FolderID = folder.FolderID;
                    folderitem.FolderName = folder.FolderName;
                    folderitem.ParentFolderID = folder.ParentFolderID;
                    folderitem.CreatedAt = folder.CreatedAt;
                    folderitem.UpdatedAt = folder.UpdatedAt;
                    folderitem.CreatedUser = folder.CreatedUser;
                    folderitem.UpdatedUser = folder.UpdatedUser;
                    folderitem.CreatedUserName = folder.CreatedUserName;
                    folderitem.UpdatedUserName = folder.UpdatedUserName;
                    parentfolderlist.Add(folderitem);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FolderRepository/GetFolderChildTreeItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetFolderChildTreeItem");
                throw ex;
            }
            return parentfolderlist;
        }

        /// <summary>
        /// Throws ArgumentException when path, once resolved, does not sit inside basePath.
        /// </summary>
        private static void EnsureWithinFolder(string basePath, string path)
        {
            // An empty base resolves to the current directory; a single backslash is appended
            // after trimming so that "docs" cannot match "docs2".
            string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath).TrimEnd('\\', '/') + "\\";
            // GetFullPath collapses "." and ".." segments, so "Docs\\..\\..\\x" resolves outside
            // the root and fails the check below.
            string full = Path.GetFullPath(path).TrimEnd('\\', '/') + "\\";
            // The comparison ignores case, matching Windows paths; a path equal to the root itself
            // also passes.
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Folder name is not valid.", "folderModel");
            }
        }
    }
}
