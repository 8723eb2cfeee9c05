/*
 * Links a flex button to a lead flow; both IDs are required ints.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

public class LeadFlowFlexButton
    {
        [Key]
        public int LeadFlowFlexButtonID { get; set; }
        public int FlexButtonID { get; set; }
        public int LeadFlowID { get; set; }
    }
}
