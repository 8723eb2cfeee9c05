/*
 * Priority level for projects with a name, color string, active flag, the project name and
 * nullable audit fields; same shape as ProjectCategoryModel apart from the field names.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProjectPriorityModel
    {
        public int ProjectPriorityID { get; set; }
        public string ProjectPriorityName { get; set; }
        public string ProjectName { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string Color { get; set; }
    }
}
