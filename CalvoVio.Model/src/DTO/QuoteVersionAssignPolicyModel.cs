using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details are holding quote version assign policy model
    /// </summary>
    public class QuoteVersionAssignPolicyModel
    {
        /// <summary>
        /// gets and sets quote version assign policy ID
        /// </summary>
        public int QuoteVersionAssignPolicyID { get; set; }
        /// <summary>
        /// gets and sets policy ID
        /// </summary>
        public Nullable<int> PolicyID { get; set; }
        /// <summary>
        /// gets and sets quote ID
        /// </summary>
        public Nullable<int> QuoteID { get; set; }
        /// <summary>
        /// gets and sets qooute version ID
        /// </summary>
        public Nullable<int> QuoteVersionID { get; set; }
        /// <summary>
        /// gets and sets policy version ID
        /// </summary>
        public Nullable<int> PolicyVersionID { get; set; }
        /// <summary>
        /// gets and sets IsAssignPolicyVersion
        /// </summary>
        public Nullable<bool> IsAssignPolicyVersion { get; set; }
    }
}
