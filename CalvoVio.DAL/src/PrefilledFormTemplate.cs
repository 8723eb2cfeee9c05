/*
 * An entity that links a web form id to an int status, an int template value and an active flag;
 * both ints read as 0 when unset.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class PrefilledFormTemplate : BaseModel<int?>
    {
        [Key]
        public int PrefilledFormTemplateID { get; set; }
        public int WebFormID { get; set; }
        public int Status { get; set; }
        public int Template { get; set; }
        public bool IsActive { get; set; }
    }
}
