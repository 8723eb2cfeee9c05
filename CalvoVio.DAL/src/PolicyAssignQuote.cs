/*
 * Link row between a policy and a quote; both IDs are nullable.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PolicyAssignQuote
    {
        [Key]
        public int PolicyAssignQuoteID { get; set; }
        public int? PolicyID { get; set; }
        public int? QuoteID { get; set; }
    }
}
