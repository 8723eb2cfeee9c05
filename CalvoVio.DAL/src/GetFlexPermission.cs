/*
 * Flex item data with its permission id, keyed by FlexID. It matches the chart variant but has no
 * chart type member.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetFlexPermission
    {
        [Key]
        public int FlexID { get; set; }

        public string FlexTitle { get; set; }

        public int SecurityKeyID { get; set; }

        public bool IsActive { get; set; }


        /// <summary>
        /// QueryData is stored only as text.
        /// </summary>
        public string QueryData { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public int FlexPermissionId { get; set; }
    }
}
