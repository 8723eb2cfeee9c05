/*
 * An indicator in a category, with its name, description, flags, audit fields and the name of its
 * category.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class IndicatorModel
    {
        public int IndicatorID { get; set; }
        public int IndicatorCategoryID { get; set; }
        public string IndicatorName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsDeleted { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// Indicators is a list of the same type, so one indicator can hold others, and it stays
        /// null unless something sets it.
        /// </summary>
        public List<IndicatorModel> Indicators { get; set; }
    }
}
