/*
 * Declares the data-access contract for FolderModel records: id lookup, full list, add, update,
 * delete and an IsDeleted update. It also exposes folder views shaped as FolderList and
 * ParentFolderModel, one of them filtered by folder id.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IFolderRepository
    {
        FolderModel GetFolderByFolderID(int folderID);
        IList<FolderModel> GetAllFolder();
        int AddNewFolder(FolderModel folderModel);
        bool UpdateFolder(FolderModel folderModel);
        bool DeleteFolder(int folderID);
        /// <summary>
        /// The check needs the folder id, name and parent folder id together, so callers must know
        /// the parent before testing a name.
        /// </summary>
        bool IsFolderExists(int folderID, string folderName,int parentFolderid);
        bool UpdateIsDeletedFolder(int folderID);
        IList<FolderList> GetAllParentFolderList();
        IList<ParentFolderModel> GetAllFolderTreeList();
        /// <summary>
        /// Returns a concrete List, unlike the IList results of the two other folder views.
        /// </summary>
        List<ParentFolderModel> GetAllChildFolderListByFolderId(int folderId);
    }
}
