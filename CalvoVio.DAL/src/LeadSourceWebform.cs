/*
 * Link row joining a lead source to a webform by their two required IDs.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSourceWebform
    {
        [Key]
        public int LeadSourceWebformID { get; set; }
        public int LeadSourceID { get; set; }
        public int WebformID { get; set; }
    }
}
