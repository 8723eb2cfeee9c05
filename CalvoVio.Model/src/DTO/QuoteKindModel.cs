using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Kind fields
    /// </summary>
    public class QuoteKindModel
    {
        /// <summary>
        /// Get and Set the QuoteKindID
        /// </summary>
        public int QuoteKindID { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindName
        /// </summary>
        public string QuoteKindName { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindDescription
        /// </summary>
        public string QuoteKindDescription { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindCode
        /// </summary>
        public string QuoteKindCode { get; set; }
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
        /// Get and Set the Recurrent
        /// </summary>
        public bool Recurrent { get; set; }
        /// <summary>
        /// Get and Set the IsDeleted
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
    }
}
