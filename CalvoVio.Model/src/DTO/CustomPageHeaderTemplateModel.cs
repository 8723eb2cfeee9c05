/*
 * Describes a custom page header template: name, alias and query text, a security key with its
 * name, an active flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CustomPageHeaderTemplateModel
    {
        public int CustomPageHeaderID { get; set; }
        public string HeaderTemplateName { get; set; }
        /// <summary>
        /// The query is held as text only; this class neither runs nor validates it.
        /// </summary>
        public string HeaderTemplateQuery { get; set; }
        public int SecurityKeyID { get; set; }
        public bool IsActive { get; set; }
        public string HeaderTemplateAliase { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string SecurityKeyName { get; set; }
    }
}
