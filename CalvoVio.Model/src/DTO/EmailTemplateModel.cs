/*
 * An email template with its type, security key, subject, body, two query data texts, and nullable
 * flags for enabling, rich text and required message, plus audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EmailTemplateModel
    {
        public int? SecurityKeyID { get; set; }
        /// <summary>
        /// Going by EmailTemplateEnum, 1 here is LeadConfirmEmail and 2 is SendEmailFormat.
        /// </summary>
        public int? EmailTemplateTypeID { get; set; }
        public string EmailBody { get; set; }
        public int EmailTemplateID { get; set; }
        public string EmailTemplateName { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Enable and the other flags are nullable, so null stays distinct from false.
        /// </summary>
        public bool? Enable { get; set; }
        public string QueryData { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public bool? IsMessageRequired { get; set; }
        public int? SystemConstraintID { get; set; }
        public bool? IsRichTextFormat { get; set; }
        public string QueryDataFlowmailer { get; set; }
        public bool? UseFlowmailer { get; set; }
        public string SecurityKeyName { get; set; }
    }
}
