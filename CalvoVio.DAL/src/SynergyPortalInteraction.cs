/*
 * Records one interaction tied to a roadmap ID. It holds remarks, a nullable status and assessment
 * date, and the subject and addresses for an email.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class SynergyPortalInteraction : BaseModel<int?>
    {
        [Key]
        public int SynergyInteractionID { get; set; }
        public int RoadmapID { get; set; }
        public string Remarks { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> AssessmentDate { get; set; }
        public string SubjectText { get; set; }
        /// <summary>
        /// To, CC, BCC and From are each one string; nothing here splits or checks multiple
        /// addresses.
        /// </summary>
        public string SynergyToEmail { get; set; }
        public string SynergyCCEmail { get; set; }
        public string SynergyBCCEmail { get; set; }
        public string SynergyFromEmail { get; set; }
    }
}
