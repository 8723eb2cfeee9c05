/*
 * Links a lead source to a web form by their IDs.
 */
namespace CalvoVio.Model.DTO
{
    public class LeadSourceWebformModel
    {
        public int LeadSourceWebformID { get; set; }
        public int LeadSourceID { get; set; }
        public int WebformID { get; set; }
    }
}
