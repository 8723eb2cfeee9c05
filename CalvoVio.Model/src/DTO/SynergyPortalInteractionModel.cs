/*
 * Holds one interaction record: the roadmap it belongs to, remarks, a nullable status with its
 * display name, an assessment date, email addressing fields and audit data, all as plain settable
 * properties.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class SynergyPortalInteractionModel
    {
		//SynergyInteractionID: int, RoadmapID: int, Remarks: string, Status: int, AssessmentDate: DateTime
	    public int SynergyInteractionID { get; set; }
		public int RoadmapID { get; set; }
		public string Remarks { get; set; }
		public Nullable<int> Status { get; set; }
        /// <summary>
        /// Not derived from Status in this class; it holds only what the caller sets, so the two
        /// can disagree.
        /// </summary>
        public string StatusName { get; set; }
		public Nullable<System.DateTime> AssessmentDate { get; set; }
        public string SubjectText { get; set; }
        public string SynergyToEmail { get; set; }
        public string SynergyCCEmail { get; set; }
        public string SynergyBCCEmail { get; set; }
        public string SynergyFromEmail { get; set; }
		
        public Nullable<System.DateTime> CreatedAt { get; set; }
	    public Nullable<System.DateTime> UpdatedAt { get; set; }
	    public Nullable<int> UpdatedUser { get; set; }
	    public Nullable<int> CreatedUser { get; set; }
	    public string DisplayName { get; set; }
    }
}
