/*
 * Describes a time zone by ID, display and standard names, UTC offset text and a daylight-saving
 * flag.
 */
namespace CalvoVio.Model.DTO
{
    public class TimeZoneModel
    {
        public int TimeZoneID { get; set; }
        public string DisplayName { get; set; }
        public string UTCOffset { get; set; }
        public bool HasDST { get; set; }
        public string StandardName { get; set; }
    }
}
