using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provice the Quote Version Package Fields
    /// </summary>
    public class QuoteVersionPackageModel
    {
        /// <summary>
        /// Get and Set the QuoteVersionPackageID
        /// </summary>
        public int QuoteVersionPackageID { get; set; }
        /// <summary>
        /// Get and Set the QuoteVersionID
        /// </summary>
        public int? QuoteVersionID { get; set; }
        /// <summary>
        /// Get and Set the PackageDescription
        /// </summary>
        public string PackageDescription { get; set; }
        /// <summary>
        /// Get and Set the PackagePrice
        /// </summary>
        public decimal? PackagePrice { get; set; }
        /// <summary>
        /// Get and Set the PackageID
        /// </summary>
        public int PackageID { get; set; }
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

    }
}
