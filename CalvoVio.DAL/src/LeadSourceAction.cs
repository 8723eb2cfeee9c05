/*
 * Lookup row for a lead source action, with a description, an active flag and a nullable deleted
 * flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSourceAction : BaseModel<int?>
    {
        [Key]
        public int LeadSourceActionID {get; set;}
        public string ActionDescription {get; set;}
        public bool ActionActive {get; set;}
        public bool? IsDeleted {get; set;}
    }
}
