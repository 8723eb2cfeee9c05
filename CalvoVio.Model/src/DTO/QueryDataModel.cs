/*
 * Parameter bundle passed as one object: a query string, quote category, type, version and id, a
 * token string, a price calculation model, and several optional ids.
 */
namespace CalvoVio.Model.DTO
{
    public class QueryDataModel
    {
        public string QueryString { get; set; }
        public int QuoteCategoryID { get; set; }
        public int QuoteTypeID { get; set; }
        public int QuoteVersionID { get; set; }

        public string IN_Token { get; set; }
        public int QuoteID { get; set; }
        public PriceCalculationModel PriceMappingCalculationModel { get; set; }

        /// <summary>
        /// Nullable ids may be left unset, whereas the int ids above and DocumentID read as 0
        /// instead.
        /// </summary>
        public int? RoadmapID { get; set; }

        public int? MentorUserID { get; set; }

        public int? UserID { get; set; }

        public int? RelationID { get; set; }

        public int? IssueID { get; set; }

        public int DocumentID { get; set; }
    }
}
