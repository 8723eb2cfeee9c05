/*
 * Links a web form and a status to an email template, carrying the status and template names, an
 * active flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PrefilledFromTemplateModel
    {
        public int PrefilledFormTemplateID { get; set; }
        public int WebFormID { get; set; }
        public int Status { get; set; }
        public string StatusName { get; set; }
        /// <summary>
        /// A plain int beside EmailTemplateName, so it reads as 0 when unset.
        /// </summary>
        public int Template { get; set; }
        public string EmailTemplateName { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
    }
}
