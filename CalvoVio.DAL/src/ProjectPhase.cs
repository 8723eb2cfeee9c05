/*
 * A project phase entity with a name, an optional project id, an active flag and an optional
 * decimal estimate of hours.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class ProjectPhase : BaseModel<int?>
    {
        [Key]
        public int ProjectPhaseID { get; set; }
        public string ProjectPhaseName { get; set; }
        public int? ProjectID { get; set; }
        public bool IsActive { get; set; }
        public decimal? EstimateHours { get; set; }
    }
}
