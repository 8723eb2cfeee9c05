/*
 * Lookup row for a lead priority, with an optional numeric priority, a description, a nullable
 * active flag and an external reference.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadPriority
    {
        [Key]
        public int LeadPriorityID { get; set; }
        public bool? IsActive { get; set; }
        public int? Priority { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
    }
}
