/*
 * Project record with code, name, start and optional end date, relation and type ids paired with
 * their names, a cover type and audit fields, plus lists of phases and issues, a phase count and
 * total estimated hours.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class ProjectModel
    {
        public int ProjectID { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public DateTime ProjectStartDate { get; set; }
        public DateTime? ProjectEndDate { get; set; }
        public bool IsActive { get; set; }    
        public int RelationID{ get; set; }
        public string RelationName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsCompleted { get; set; }
        /// <summary>
        /// No initializer, so both lists are null until assigned and readers must check before
        /// iterating.
        /// </summary>
        public List<ProjectPhaseModel> ProjectPhases { get; set; }

        public List<IssueModel> ProjectIssues { get; set; }

        public int PhaseTotal { get; set; }

        public decimal TotalEstimateHours { get; set; }


        public int? ProjectTypeID { get; set; }
        public string ProjectTypeName { get; set; }

        public int CoverTypeID { get; set; }
        public string CoverTypeName { get; set; }

        /// <summary>
        /// Nullable flags, so null is a third value distinct from false.
        /// </summary>
        public bool? IsVersionMandatory { get; set; }
        public bool? IsShowAddVersion { get; set; }
    }
}
