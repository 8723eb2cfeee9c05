/*
 * Named project type with an active flag and nullable creator, updater and timestamps;
 * ProjectModel carries a type as a nullable ProjectTypeID and a name.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProjectTypeModel
    {
        public int ProjectTypeID { get; set; }
        public string ProjectTypeName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public bool IsActive { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

    }
}
