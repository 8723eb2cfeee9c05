/*
 * Category of a project with a display name, a color string and an active flag, plus the project
 * name and nullable audit fields for who created or last changed it.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProjectCategoryModel
    {
        public int ProjectCategoryID { get; set; }
        public string ProjectCategoryName { get; set; }
        public string Color { get; set; }
        public string ProjectName { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
