using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Type fields
    /// </summary>
    public class QuoteTypeModel
    {
        /// <summary>
        /// Get and Set the QuoteTypeID
        /// </summary>
        public int QuoteTypeID { get; set; }
        /// <summary>
        /// Get and Set the QuoteTypeName
        /// </summary>
        public string QuoteTypeName { get; set; }
        /// <summary>
        /// Get and Set the QuoteTypeDescription
        /// </summary>
        public string QuoteTypeDescription { get; set; }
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
        /// Get and Set the IsDeleted
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
    }
}
