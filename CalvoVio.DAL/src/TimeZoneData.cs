/*
 * Describes one time zone: display and standard names, a UTC offset kept as text, and a DST flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TimeZoneData
    {
        [Key]
        public int TimeZoneID { get; set; }
        public string DisplayName { get; set; }
        public string UTCOffset { get; set; }
        public bool HasDST { get; set; }
        public string StandardName { get; set; }
    }
}
