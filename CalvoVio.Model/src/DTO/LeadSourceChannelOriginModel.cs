/*
 * A link row that pairs one channel id with one origin id and carries the origin's description for
 * display.
 */
namespace CalvoVio.Model.DTO
{
    public class LeadSourceChannelOriginModel
    {
        public int LeadSourceChannelOriginID { get; set; }
        public int LeadSourceChannelID { get; set; }
        public int LeadSourceOriginID { get; set; }
        public string OriginDescription { get; set; }
    }
}
