/*
 * Links a policy to a quote, with the quote category ID and name, an external reference and a list
 * of quote details.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class PolicyAssignQuoteModel
    {
        public int PolicyAssignQuoteID { get; set; }
        public int? PolicyID { get; set; }
        public int? QuoteID { get; set; }
        public int? QuoteCategoryID { get; set; }
        public string CategoryName { get; set; }
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// It has no initializer, so it stays null until assigned.
        /// </summary>
        public List<QuoteModel> QuoteDetail { get; set; }
        public string ExternalReference { get; set; }
    }
}
