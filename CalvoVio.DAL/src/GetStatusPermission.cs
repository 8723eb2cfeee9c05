/*
 * Status data with its permission id, keyed by Id. It holds final and success flags, a color
 * string, and one nullable flag per module.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetStatusPermission
    {
        [Key]
        public int Id { get; set; }

        public bool IsFinal { get; set; }

        public bool IsSuccesful { get; set; }

        public bool? ModuleProcessing { get; set; }

        public bool? ModuleLeads { get; set; }

        public bool? ModuleAdvisor { get; set; }

        public bool? ModuleWebForms { get; set; }

        /// <summary>
        /// CreatedAt and UpdatedAt are non-nullable, so they read as DateTime.MinValue when unset.
        /// </summary>
        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        public bool? ModuleTestFlows { get; set; }

        public int? SecurityKeyID { get; set; }

        public bool? ModuleIssueTracker { get; set; }

        public bool? ModuleQuestionnaires { get; set; }

        public bool? ModuleSales { get; set; }

        public bool? IsPolicyStatus { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public bool? ModuleSynergyPortal { get; set; }
        /// <summary>
        /// StatusPermissionId is nullable here, unlike the required permission ids in most sibling
        /// classes.
        /// </summary>
        public int? StatusPermissionId { get; set; }
    }
}
