/*
 * Names one section of a form and gives it an Xpath string and a description. WebFormID and
 * IsActive are nullable, so either may be unset.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WebFormSection:BaseModel<int?>
    {
        [Key]
        public int WebFormSectionID { get; set; }
        public string WebFormSectionName { get; set; }
        public int? WebFormID { get; set; }
        public bool? IsActive { get; set; }
        public string Xpath { get; set; }
        public string Description { get; set; }
    }
}
