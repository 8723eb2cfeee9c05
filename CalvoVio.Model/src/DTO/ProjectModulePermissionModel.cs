/*
 * Links a project module to a project by their two IDs and carries the module name beside them,
 * with nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProjectModulePermissionModel
    {
        public int ProjectModulePermissionID { get; set; }
        public int ProjectModuleID { get; set; }
        public int ProjectID { get; set; }
        public string ModuleName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Nullable, so null is a third state apart from false.
        /// </summary>
        public bool? IsActive { get; set; }
    }
}
