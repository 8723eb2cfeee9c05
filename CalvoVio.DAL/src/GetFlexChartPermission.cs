/*
 * Flex chart data with its permission id and security key, keyed by FlexChartID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetFlexChartPermission
    {
        [Key]
        public int FlexChartID { get; set; }

        public string FlexChartTitle { get; set; }

        public int SecurityKeyID { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// ChartQueryData is a plain string, and nothing here checks or runs it.
        /// </summary>
        public string ChartQueryData { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// FlexChartTypeID is nullable, unlike the required SecurityKeyID.
        /// </summary>
        public int? FlexChartTypeID { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public int FlexChartPermissionId { get; set; }
    }
}
