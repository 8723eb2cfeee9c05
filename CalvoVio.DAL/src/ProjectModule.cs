/*
 * ProjectModule names a module and carries active and deleted flags; ProjectModulePermission links
 * one module id to one project id, and both ids are required ints.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class ProjectModule : BaseModel<int?>
    {
        [Key]
        public int ProjectModuleID { get; set; }
        public string ModuleName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }

    public class ProjectModulePermission : BaseModel<int?>
    {
        [Key]
        public int ProjectModulePermissionID { get; set; }
        public int ProjectModuleID { get; set; }
        public int ProjectID { get; set; }
    }
}
