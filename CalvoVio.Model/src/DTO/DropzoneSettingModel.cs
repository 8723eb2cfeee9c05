/*
 * A named dropzone setting bound to a security key, with the key's name, an active flag and audit
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class DropzoneSettingModel
    {
        public int DropzoneSettingID { get; set; }
        public string DropzoneSettingName { get; set; }
        /// <summary>
        /// SecurityKeyID is a plain int, so an unset key reads as 0.
        /// </summary>
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public bool IsActive { get; set; }
    }
}
