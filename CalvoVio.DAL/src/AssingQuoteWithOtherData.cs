/*
 * Flat row combining a policy-quote assignment with its quote category name; it declares its own
 * nullable CreatedAt instead of inheriting BaseModel.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;


    public class AssingQuoteWithOtherData
    {
        [Key]
        public int PolicyAssignQuoteID { get; set; }

        public int? PolicyID { get; set; }

        public int? QuoteID { get; set; }

        public int? QuoteCategoryID { get; set; }

        public string CategoryName { get; set; }

        public DateTime? CreatedAt { get; set; }
    }
}
