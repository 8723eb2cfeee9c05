/*
 * Attaches an item ID and a decimal amount to one time record ID. Nothing here stops several items
 * per record.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TimeRecordItem : BaseModel<int?>
    {
        [Key]
        public int TimeRecordItemID { get; set; }
        public int TimeRecordID { get; set; }
        public int ItemID { get; set; }
        public decimal Amount { get; set; }
    }
}
