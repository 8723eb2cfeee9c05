/*
 * A saved custom view, with its name, the SecurityKeyID of the screen it belongs to, default and
 * multi-select flags, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CustomViewModel
    {
        public int CustomViewID { get; set; }
        public string CustomViewName { get; set; }
        /// <summary>
        /// SecurityKeyID is nullable, so a view may carry no key at all.
        /// </summary>
        public int? SecurityKeyID { get; set; }
        public bool? IsDefaultView { get; set; }
        public bool? IsRememberMultiSelect { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
