using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema; 
namespace CalvoVio.DAL.Entity
{
    public class Status
    {
        /// <summary>
        /// Not store generated, so callers must set Id before inserting.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public bool IsFinal { get; set; }

        [Required]
        public bool IsSuccesful { get; set; }

        /// <summary>
        /// Nullable module flags: null means the status is not marked for that module.
        /// </summary>
        public bool? ModuleProcessing { get; set; }

        /// <summary>
        /// true if it's the lead module
        /// </summary>
        public bool? ModuleLeads { get; set; }

        public bool? ModuleAdvisor { get; set; }

        public bool? ModuleWebForms { get; set; }

        /// <summary>
        /// Creation date
        /// </summary>
        [Required]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Update date
        /// </summary>
        [Required]
        public DateTime UpdatedAt { get; set; }

        public string Color { get; set; }

        public bool? ModuleTestFlows { get; set; }

        public int? SecurityKeyID { get; set; }

        /// <summary>
        /// Is it for Issue Tracker module
        /// </summary>
        public bool? ModuleIssueTracker { get; set; }

        /// <summary>
        /// Is it for Questionnaire modulee
        /// </summary>
        public bool? ModuleQuestionnaires { get; set; }

        /// <summary>
        /// Is it for Sales module
        /// </summary>
        public bool? ModuleSales { get; set; }

        /// <summary>
        /// Is Policy Status
        /// </summary>
        public bool? IsPolicyStatus { get; set; }

        /// <summary>
        /// Is it Active or not
        /// </summary>
        [Required]
        public bool IsActive { get; set; }

        /// <summary>
        /// 1 = deleted, 0 = not deleted yet
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Null means the status is not marked for this module.
        /// </summary>
        public bool? ModuleSynergyPortal { get; set; }

        /// <summary>
        /// Refer to the External System where the data came from
        /// </summary>
        public string ExternalReference { get; set; }
    }
}
