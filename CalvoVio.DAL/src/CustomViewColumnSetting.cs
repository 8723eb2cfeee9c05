/*
 * Entity recording, per view and module column, a nullable visibility flag; both ids are nullable.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;

    public class CustomViewColumnSetting : BaseModel<int?>
    {
        [Key]
        public int CustomeViewColumnSettingID { get; set; }

        public int? ModuleColumnID { get; set; }

        public int? CustomViewID { get; set; }
        
        public bool? IsVisible { get; set; }
    }
}
