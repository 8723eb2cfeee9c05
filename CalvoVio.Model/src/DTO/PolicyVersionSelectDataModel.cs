/*
 * Selection data for one policy version, with optional links to a policy, a quote and a quote
 * version, a nullable IsApproved flag, and the list of QuoteVersionModel entries in
 * QuoteVersonDetails.
 */
namespace CalvoVio.Model.DTO
{
    using System.Collections.Generic;

    public class PolicyVersionSelectDataModel
    {
        public int? PolicyVersionID { get; set; }
        public int? PolicyID { get; set; }
        public string PolicyVersionName { get; set; }
        public int? QuoteID { get; set; }
        public int? QuoteVersionID { get; set; }
        public bool? IsApproved { get; set; }
        public IList<QuoteVersionModel> QuoteVersonDetails { get; set; }
    }
}
