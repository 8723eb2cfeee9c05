/*
 * One entity holds the portal's layout settings: a background, header, welcome and rescheduling
 * texts, logo and folder paths, an optional custom page id, and two optional document settings.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class PortalLayoutConfiguration : BaseModel<int?>
    {
        [Key]
        public int PortalLayoutConfigurationsID { get; set; }
        public string Background { get; set; }
        public string HeaderText { get; set; }
        public string PortalWelComeText { get; set; }
        public string ReschedulingText { get; set; }
        public string LogoPath { get; set; }
        public string FolderUNCPath { get; set; }
        public int? CustomPageID { get; set; }
        public bool? DocumentIsActive { get; set; }
        public int? DocumentValidTill { get; set; }
    }
}
