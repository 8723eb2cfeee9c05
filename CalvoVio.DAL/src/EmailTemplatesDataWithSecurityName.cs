/*
 * Carries every property of EmailTemplate, in a different order, plus SecurityKeyName, so a
 * template and that name travel in one object.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle Email Templates
    /// </summary>
    public class EmailTemplatesDataWithSecurityName : BaseModel<int?>
    {
        #region Properties
        [Key]
        public int EmailTemplateID { get; set; }
        /// <summary>
        /// Same [Required] rules as EmailTemplate: validation rejects a null, empty or whitespace
        /// name or subject.
        /// </summary>
        [Required]
        public string EmailTemplateName { get; set; }
        [Required]
        public string Subject { get; set; }
        /// <summary>
        /// No [Required] here, so an empty body passes validation.
        /// </summary>
        public string EmailBody { get; set; }
        public bool? Enable { get; set; }
        public int? SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public int? EmailTemplateTypeID { get; set; }
        public string QueryData { get; set; }
        public bool? IsMessageRequired { get; set; }
        public int? SystemConstraintID { get; set; }
        public bool? IsRichTextFormat { get; set; }
        public string QueryDataFlowmailer { get; set; }
        public bool? UseFlowmailer { get; set; }
        #endregion
    }
}
