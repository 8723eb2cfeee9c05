/*
 * Entity shapes for portal documents. PortalDocument is the stored row, and
 * PortalDocumentPermission links a document to a user, a group or a role through nullable ids.
 * PortalDocumentData and PortalDocumentWithOtherData repeat the document fields and add
 * DocumentTypeName; the Data shape also adds a permission id and TotalItems. All four derive from
 * BaseModel<int?>.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class PortalDocument : BaseModel<int?>
    {
        [Key]
        public int PortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        /// <summary>
        /// IsActive is a plain bool while IsDeleted is bool?, so deletion has three states, and a
        /// test like IsDeleted == true is false for null.
        /// </summary>
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        public int DocumentTypeID { get; set; }
        public int FolderID { get; set; }
        public bool? IsDeleted { get; set; }
        public int DocumentGroupID { get; set; }
        public DateTime? ValidUntil { get; set; }

    }

    public class PortalDocumentData : BaseModel<int?>
    {
        [Key]
        public int PortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        public int DocumentTypeID { get; set; }
        public int FolderID { get; set; }
        public bool? IsDeleted { get; set; }
        public  string DocumentTypeName { get; set; }
        public int DocumentGroupID { get; set; }
        public DateTime? ValidUntil { get; set; }
        /// <summary>
        /// Nullable, so a row in this shape may carry no permission id.
        /// </summary>
        public int? PortalDocumentPermissionID { get; set; }
        public int? TotalItems { get; set; }
    }

    public class PortalDocumentPermission : BaseModel<int?>
    {
        [Key]
        public int PortalDocumentPermissionID { get; set; }
        public int? PortalDocumentID { get; set; }
        public int? SecuritySettingID { get; set; }
        /// <summary>
        /// UserID, GroupID and RoleID are all nullable, and nothing in this class requires exactly
        /// one of them to be set.
        /// </summary>
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
    }

    public class PortalDocumentWithOtherData : BaseModel<int?>
    {
        [Key]
        public int PortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        public int DocumentTypeID { get; set; }
        public int FolderID { get; set; }
        public bool? IsDeleted { get; set; }
        public string DocumentTypeName { get; set; }
        public int DocumentGroupID { get; set; }
        public DateTime? ValidUntil { get; set; }
    }
}
