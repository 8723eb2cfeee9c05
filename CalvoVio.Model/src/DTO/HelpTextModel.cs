/*
 * One help text under a security key, with DefaultEnValue and DefaultNlValue and their matching
 * override pair, a system flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class HelpTextModel
    {
        public int HelpTextID { get; set; }
        public int SecurityKeyID { get; set; }
        public string DefaultEnValue { get; set; }
        public string DefaultNlValue { get; set; }
        public string OverrideEnValue { get; set; }
        public string OverrideNlValue { get; set; }
        public bool IsSystem { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// HelpTextKey is text, kept separate from the numeric HelpTextID.
        /// </summary>
        public string HelpTextKey { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public string SecurityKeyName { get; set; }
    }
}
