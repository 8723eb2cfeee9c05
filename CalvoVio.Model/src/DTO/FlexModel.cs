/*
 * Holds one flex record: its query text and title, the security key it belongs to (by ID and by
 * name), an active flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlexModel
    {
        public int FlexID { get; set; }
        public int SecurityKeyID { get; set; }
        public string QueryData { get; set; }
        public string FlexTitle { get; set; }
        
        public bool IsActive { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string SecurityKeyName { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as 0 rather than null, unlike the nullable audit
        /// user IDs.
        /// </summary>
        public int FlexPermissionId { get; set; }
    }
}
