/*
 * Maps a QuoteCategoryID and QuoteKindID pair to report IDs and custom page IDs, each list held in
 * a single string. Its key is spelled QuoteVersionReportId.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteVersionReportSetting : BaseModel<Nullable<int>>
    {
        [Key]
        public int QuoteVersionReportId { get; set; }
        public int QuoteCategoryID { get; set; }
        public int QuoteKindID { get; set; }
        public string ReportIDs { get; set; }
        public string CustomPageIDs { get; set; }
    }
}
