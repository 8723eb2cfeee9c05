/*
 * Carries one project module record: its ID and name, active and deleted flags, and nullable
 * creator, updater and timestamp fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProjectModuleModel
    {
        public int ProjectModuleID { get; set; }

        public string ModuleName { get; set; }

        public bool IsActive { get; set; }

        public bool IsDeleted { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
    }
}
