/*
 * Describes a custom page row template: body, name and query text, a security key with its name,
 * an active flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CustomPageRowTemplateModel
    {
        public int CustomPageRowID { get; set; }
        public string RowTemplateBody { get; set; }
        public string RowTemplateName { get; set; }
        public string RowTemplateQuery { get; set; }
        public int SecurityKeyID { get; set; }
        public bool IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string SecurityKeyName { get; set; }
    }
}
