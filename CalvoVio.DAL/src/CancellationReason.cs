/*
 * Entity for a cancellation reason with per-module flags and per-screen visibility flags, carrying
 * its own required timestamps instead of BaseModel.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class CancellationReason
    {
        [Key]
        public int CancellationReasonID { get; set; }

        public string CancellationReasonName { get; set; }
        /// <summary>
        /// A bool always holds a value, so [Required] on these flags never fails validation; it
        /// only keeps the columns non-null.
        /// </summary>
        [Required]
        public bool ModuleProcessing { get; set; }

        [Required]
        public bool ModuleLeads { get; set; }

        [Required]
        public bool ModuleAdvisor { get; set; }

        [Required]
        public bool ModuleWebForms { get; set; }

        public int? SecurityKeyID { get; set; }

        [Required]
        public bool ModuleIssueTracker { get; set; }

        [Required]
        public bool ModuleTestFlows { get; set; }
        /// <summary>
        /// These nullable flags allow null as a third state next to true and false.
        /// </summary>
        public bool? ModuleSales{ get; set; }
        public bool? CommentRequired { get; set; }
        /// <summary>
        /// Non-nullable DateTime; left unset it holds DateTime.MinValue.
        /// </summary>
        [Required]
        public DateTime CreatedAt { get; set; }

        [Required]
        public DateTime UpdatedAt { get; set; }

        public bool? ShowInLeads { get; set; }

        public bool? ShowInSales { get; set; }

        public bool? ShowInPages { get; set; }

        public bool? ShowInPolicy { get; set; }
        public bool? ShowInAssignedQuotesPolicy { get; set; }
        public string ExternalReference { get; set; }
        public bool? IsBadLead { get; set; }
    }
}
