/*
 * Lookup row for a lead source origin, keyed by LeadSourceOriginID, with a description, an active
 * flag and a nullable deleted flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSourceOrigine : BaseModel<int?>
    {
        [Key]
        public int LeadSourceOriginID {get; set;}	
        public bool IsActive {get; set;}
        public string OriginDescription {get; set;}
        public bool? IsDeleted {get; set;}
    }
}
