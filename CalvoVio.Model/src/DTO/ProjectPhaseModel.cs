/*
 * One phase of a project with an active flag and audit fields; ProjectID and the per-phase
 * EstimateHours are nullable, while PhaseTotal and TotalEstimateHours default to zero.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProjectPhaseModel
    {
        public int ProjectPhaseID { get; set; }
        public string ProjectPhaseName { get; set; }
        public int? ProjectID { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public int PhaseTotal { get; set; }

        public decimal TotalEstimateHours { get; set; }


        public decimal? EstimateHours { get; set; }
    }
}
