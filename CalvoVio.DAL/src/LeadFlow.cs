/*
 * Holds one lead flow: a name, int settings for relation, appointment, confirmation and quote
 * creation, an AppointmentVia value, an optional status and flex button, and active and deleted
 * flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class LeadFlow : BaseModel<Nullable<int>>
    {
        [Key]
        public int LeadFlowID { get; set; }
        public string LeadFlowName { get; set; }
        public int CreateRelation { get; set; }
        public int CreateAppointment { get; set; }
        public int AppointmentVia { get; set; }
        public int SendConfirmation { get; set; }
        public Nullable<int> LeadFlowStatus { get; set; }
        public Nullable<int> FlexButton { get; set; }
        public int CreateQuote { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
