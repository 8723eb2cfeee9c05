using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This Details provides information about Quote Version Tab Model
    /// </summary>
    public class QuoteVersionTabModel
    {
        /// <summary>
        /// gets or sets the QuoteVersionTabID
        /// </summary>
        public int QuoteVersionTabID { get; set; }
        /// <summary>
        /// gets or sets the QuoteCategoryID
        /// </summary>
        public int QuoteCategoryID { get; set; }
        /// <summary>
        /// gets or sets the DisplayOrder
        /// </summary>
        public int DisplayOrder { get; set; }
        /// <summary>
        /// gets or sets the TabID
        /// </summary>
        public int TabID { get; set; }
        /// <summary>
        /// gets or sets the TabCount
        /// </summary>
        public string TabCount { get; set; }
        /// <summary>
        /// gets or sets the TabPercentageCount
        /// </summary>
        public string TabPercentageCount { get; set; }
        /// <summary>
        /// gets or sets the DataIdCount
        /// </summary>
        public string DataIdCount { get; set; }
        /// <summary>
        /// gets or sets the LiID
        /// </summary>
        public string LiID { get; set; }
    }
}
