/*
 * One value of a dimension, which also carries the DimensionTitle of its parent dimension.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class DimensionValueModel
    {
        public int DimensionValueID { get; set; }
        public int DimensionID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string DimensionTitle { get; set; }
        /// <summary>
        /// UserId is cased differently from the other IDs, but a case-insensitive match by column
        /// name, as in ToList, still finds a UserID column.
        /// </summary>
        public int UserId { get; set; }
    }
}
