/*
 * Entity for an email template: name, subject, body, enable flag, links to a security key,
 * template type and system constraint, two query fields, a Flowmailer switch and a rich text flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle Email Templates
    /// </summary>
    public class EmailTemplate:BaseModel<int?>
    {
        #region Properties
        [Key]
        public int EmailTemplateID { get; set; }
        /// <summary>
        /// [Required] makes DataAnnotations validation fail when the name is null, empty or
        /// whitespace; Subject below has the same rule.
        /// </summary>
        [Required]
        public string EmailTemplateName { get; set; }
        [Required]
        public string Subject { get; set; }
        /// <summary>
        /// EmailBody has no [Required], so an empty body passes validation.
        /// </summary>
        public string EmailBody { get; set; }
        public bool? Enable { get; set; }
        public int? SecurityKeyID { get; set; }
        public int? EmailTemplateTypeID { get; set; }
        public string QueryData { get; set; }
        public bool? IsMessageRequired { get; set; }
        public string QueryDataFlowmailer { get; set; }
        public bool? UseFlowmailer { get; set; }
        public int? SystemConstraintID { get; set; }
        public bool? IsRichTextFormat { get; set; }
        #endregion
    }
}
