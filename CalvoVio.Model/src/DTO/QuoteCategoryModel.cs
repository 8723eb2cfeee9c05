using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Category fields
    /// </summary>
    public class QuoteCategoryModel
    {
        /// <summary>
        /// Get and Set the QuoteCategoryID
        /// </summary>
        public int QuoteCategoryID { get; set; }
        /// <summary>
        /// Get and Set the CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// Get and Set the CategoryDescription
        /// </summary>
        public string CategoryDescription { get; set; }
        /// <summary>
        /// Get and Set the IsActive
        /// </summary>
        public bool IsActive { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Get and Set the ItemGroupIDs
        /// </summary>
        public string ItemGroupIDs { get; set; }
        /// <summary>
        /// Get and Set the QuoteID
        /// </summary>
        public int? QuoteID { get; set; }
        /// <summary>
        /// Get and Set the QuoteDetails
        /// </summary>
        public List<QuoteVersionModel> QuoteDetails { get; set; }
        /// <summary>
        /// Get and Set the EquipmentTypesIDs
        /// </summary>
        public string EquipmentTypesIDs { get; set; }
        /// <summary>
        /// Get and Set the IsDeleted
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
        /// <summary>
        /// Get and Set the IsSignedStatus
        /// </summary>
        public int? IsSignedStatus { get; set; }

    }
}
