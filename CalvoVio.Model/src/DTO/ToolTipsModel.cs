/*
 * Holds one tooltip tied to a page name and element ID, with description and detail text, an
 * active flag and nullable creator, updater and timestamp fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ToolTipsModel
    {
        public int ToolTipID { get; set; }
        public bool IsActive { get; set; }
        public string PageName { get; set; }
        public string ElementID { get; set; }
        public string Description { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string ToolTipDetail { get; set; }
    }
}
