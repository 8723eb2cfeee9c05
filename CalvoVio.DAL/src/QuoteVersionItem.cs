/*
 * Represents one item line on a quote version, with an amount, a price, an external price, and the
 * item's name and code stored with it.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteVersionItem
    {
        [Key]
        public Nullable<int> QuoteVersionItemID { get; set; }
        public Nullable<int> QuoteVersionID { get; set; }
        public int ItemID { get; set; }
        public Nullable<int> ItemGroupKindID { get; set; }
        public Nullable<int> Amount { get; set; }
        public Nullable<decimal> ItemPrice { get; set; }
        public string ItemDescription { get; set; }
        public Nullable<bool> CashPayoff { get; set; }
        public Nullable<decimal> ExternalItemPrice { get; set; }
        public string ItemName { get; set; }
        public string ItemCode { get; set; }
    }
}
