/*
 * Holds description text for one element ID on a named page, with an ID and an active flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class ToolTip : BaseModel<int?>
    {
        public int ToolTipID { get; set; }
        public bool IsActive { get; set; }
        public string PageName { get; set; }
        public string ElementID { get; set; }
        public string Description { get; set; }
    }
}
