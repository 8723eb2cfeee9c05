/*
 * Links an assignment to one dimension value under a security setting. The IDs come with the
 * dimension title, value name and setting name for display, followed by nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AssignmentDimensionModel
    {
        public int AssignmentDimensionID { get; set; }
        public int AssignmentID { get; set; }
        public int SecuritySettingID { get; set; }
        public int DimensionValueID { get; set; }
        public string Name { get; set; }
        public int DimensionID { get; set; }
        public string DimensionTitle { get; set; }
        public string SecuritySettingName { get; set; }
        
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
    }
}
