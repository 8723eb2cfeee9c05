/*
 * Assignment data combined with permission and user fields, keyed by AssignmentID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAssignmentPermission
    {
        [Key]
        public int AssignmentID { get; set; }
        public string AssignmentName { get; set; }
        public Boolean IsActive { get; set; }
        public Boolean? IsDeleted { get; set; }
        public string Description { get; set; }
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// UserID is nullable, while AssignmentPermissionID is a required int that defaults to 0.
        /// </summary>
        public int? UserID { get; set; }
        public string DisplayName { get; set; }
        public int AssignmentPermissionID { get; set; }
    }
}
