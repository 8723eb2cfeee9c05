/*
 * Holds one lead row with most of the Lead columns plus the action, origin and channel
 * descriptions, a Name with an IsFinal flag, and flow, appointment and parent-lead fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class LeadDataWithOtherData : BaseModel<Nullable<int>>
    {
        [Key]
        public int LeadID { get; set; }
        /// <summary>
        /// Non-nullable here, unlike on Lead, so every row carries an import ID and a new instance
        /// starts it at 0.
        /// </summary>
        [Required]
        public decimal LeadImportID { get; set; }
        public string ExternalID { get; set; }
        public Nullable<int> RelationOrigin { get; set; }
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
        /// <summary>
        /// Startdate and the reminder fields are nullable, so a row may carry none of them.
        /// </summary>
        public Nullable<System.DateTime> Startdate { get; set; }
        /// <summary>
        /// [MaxLength] without a length, as on Lead, allows the largest length the store permits
        /// for these text columns.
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
        /// Kept as a string, as on Lead.
        /// </summary>
        public string RelationID { get; set; }
        public Nullable<System.DateTime> ReminderDate { get; set; }
        public Nullable<System.DateTime> ReminderTime { get; set; }

        /// <summary>
        /// These three descriptions, and Name and IsFinal below, have no counterpart on Lead.
        /// </summary>
        public string ActionDescription { get; set; }
        public string OriginDescription { get; set; }
        public string ChannelDescription { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Non-nullable, so every row carries a value and a new instance starts false.
        /// </summary>
        public bool IsFinal { get; set; }
        public string CampaignID { get; set; }
        public Nullable<bool> IsSourceRecordResponseCode { get; set; }
        public Nullable<int> CountryID { get; set; }
        public Nullable<int> LanguageID { get; set; }
        public Nullable<bool> IsFlexButton { get; set; }
        public Nullable<int> LeadFlowID { get; set; }
        public Nullable<bool> IsAppointment { get; set; }
        public Nullable<bool> IsAppointmentSpecification { get; set; }
        public Nullable<bool> IsConfirmation { get; set; }
        public Nullable<int> LeadSourceProductID { get; set; }
        public Nullable<int> ParentLeadID { get; set; }
        /// <summary>
        /// Lead's ExternalReference, LeadPriorityID and Gender columns have no counterpart here.
        /// </summary>
        public Nullable<int> LinkedLeadImportID { get; set; }
    }
}
