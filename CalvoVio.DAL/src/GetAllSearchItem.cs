/*
 * Item search result keyed by ItemID. It carries nullable ids for group, VAT rate, unit and type
 * next to their name strings.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAllSearchItem
    {
        [Key]
        public int ItemID { get; set; }
        public string ItemName { get; set; }
        public int? ItemGroupID { get; set; }
        /// <summary>
        /// ItemPrice is a nullable decimal, so an item may have no price.
        /// </summary>
        public decimal? ItemPrice { get; set; }
        public int? VATRateID { get; set; }
        public int? UnitOfMeasureID { get; set; }
        public bool? IsActive { get; set; }
        public string ItemCode { get; set; }
        public int? ItemTypeID { get; set; }
        public string ItemTypeName { get; set; }
        public string ItemGroupName { get; set; }
        /// <summary>
        /// vatRateName starts lower-case, unlike the other name members.
        /// </summary>
        public string vatRateName { get; set; }
        public string UnitOfMeasureName { get; set; }
    }
}
