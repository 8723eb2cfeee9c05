/*
 * Maps a form field to a section, with a type number. It has no BaseModel base class.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WebFormFieldSection
    {
        [Key]
        public int WebFormFieldSectionID { get; set; }
        public int WebFormID { get; set; }
        public int WebFormFieldID { get; set; }
        public int WebFormSectionID { get; set; }
        public int Type { get; set; }
    }
}
