/*
 * Links an item to a time record with a decimal amount, the item name and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TimeRecordItemModel
    {
        public int TimeRecordItemID { get; set; }
        public int TimeRecordID { get; set; }
        public int ItemID { get; set; }
        /// <summary>
        /// Non-nullable decimal, so an unset amount reads as 0.
        /// </summary>
        public decimal Amount { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string ItemName { get; set; }
    }
}
