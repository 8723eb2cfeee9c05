/*
 * Records, for a security key, whether flex graphs are enabled, along with the key's name and
 * nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlexChartSettingModel
    {
        public int FlexChartSettingID { get; set; }
        public int SecurityKeyID { get; set; }
        public bool EnableFlexGraphs { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string SecurityKeyName { get; set; }
    }
}
