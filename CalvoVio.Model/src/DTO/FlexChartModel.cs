/*
 * Describes one flex chart: its title, chart query text, type, owning security key and a
 * permission id, with audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlexChartModel
    {
        public int FlexChartID { get; set; }
        public int SecurityKeyID { get; set; }
        public string ChartQueryData { get; set; }
        public string FlexChartTitle { get; set; }
        public bool IsActive { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string SecurityKeyName { get; set; }
        public int FlexChartTypeID { get; set; }
        public string FlexChartTypeName { get; set; }
        /// <summary>
        /// FlexChartPermissionId is a plain int, so a chart with no permission set reads as 0.
        /// </summary>
        public int FlexChartPermissionId { get; set; }
    }
}
