/*
 * Configures a lead flow: its name, the linked flex buttons and questionnaires as ID strings, five
 * int step settings, status flags and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class LeadFlowModel
    {
        public int LeadFlowID { get; set; }
        public string LeadFlowName { get; set; }
        /// <summary>
        /// Both ID fields are single strings, not collections, so their format is not enforced
        /// here.
        /// </summary>
        public string LeadFlowFlexButttonIDs { get; set; }
        public string LeadFlowQuestionnaireIDs { get; set; }
        /// <summary>
        /// These five settings are plain ints and read as 0 when unset; their codes are not defined
        /// in this class.
        /// </summary>
        public int CreateRelation { get; set; }
        public int CreateAppointment { get; set; }
        public int AppointmentVia { get; set; }
        public int SendConfirmation { get; set; }
        public int CreateQuote { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> FlexButton { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<int> LeadFlowStatus { get; set; }
    }
}
