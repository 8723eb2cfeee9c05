/*
 * Holds one lead: its import and origin references, source channel, origin and action, phase,
 * status, contact and address details, reminder, flow, appointment and confirmation flags, and
 * links to a parent lead and a linked import.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class Lead : BaseModel<Nullable<int>>
    {
        [Key]
        public int LeadID { get; set; }
        /// <summary>
        /// LeadImportID is a nullable decimal here, while LeadDataWithOtherData holds it as a
        /// required non-nullable decimal.
        /// </summary>
        public Nullable<decimal> LeadImportID { get; set; }
        public Nullable<int> RelationOrigin { get; set; }
        public string ExternalID { get; set; }
        public string MessageID { get; set; }
        public string DataID { get; set; }
        public string AnalyticsID { get; set; }
        public string ObjectID { get; set; }
        public Nullable<int> LeadSourceChannelID { get; set; }
        public Nullable<int> LeadSourceOriginID { get; set; }
        public Nullable<int> LeadSourceActionID { get; set; }
        public Nullable<int> LeadPhase { get; set; }
        public Nullable<int> LeadStatus { get; set; }
        public string Division { get; set; }
        public Nullable<System.DateTime> Startdate { get; set; }
        /// <summary>
        /// [MaxLength] with no length lets the name, email and text fields take the largest length
        /// the store allows instead of a fixed limit.
        /// </summary>
        [MaxLength]
        public string Firstname { get; set; }
        [MaxLength]
        public string Middlename { get; set; }
        [MaxLength]
        public string Lastname { get; set; }
        public string Postalcode { get; set; }
        public string HouseNr { get; set; }
        public string HouseNrExt { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        [MaxLength]
        public string Email { get; set; }
        [MaxLength]
        public string Additions { get; set; }
        [MaxLength]
        public string Comment { get; set; }
        public Nullable<bool> Relation { get; set; }
        /// <summary>
        /// RelationID is held as a string, unlike the int RelationID on the issue rows.
        /// </summary>
        public string RelationID { get; set; }
        /// <summary>
        /// The reminder's date and time are kept as two separate nullable DateTime values.
        /// </summary>
        public Nullable<System.DateTime> ReminderDate { get; set; }
        public Nullable<System.DateTime> ReminderTime { get; set; }
        public Nullable<bool> IsAppointment { get; set; }
        public Nullable<bool> IsConfirmation { get; set; }
        public string CampaignID { get; set; }
        public Nullable<bool> IsAppointmentSpecification { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<bool> IsSourceRecordResponseCode { get; set; }
        public Nullable<int> CountryID { get; set; }
        public Nullable<int> LanguageID { get; set; }
        public Nullable<bool> IsFlexButton { get; set; }
        public Nullable<int> LeadFlowID { get; set; }
        public Nullable<int> LeadSourceProductID { get; set; }
        /// <summary>
        /// ParentLeadID is a nullable int, so a lead may point to no parent lead.
        /// </summary>
        public Nullable<int> ParentLeadID { get; set; }
        public Nullable<int> LinkedLeadImportID { get; set; }
        public Nullable<int> LeadPriorityID { get; set; }
        /// <summary>
        /// Gender is stored as a nullable int, not text.
        /// </summary>
        public Nullable<int> Gender { get; set; }

    }
}
