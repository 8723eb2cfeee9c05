/*
 * The typed lead record. It mixes stored lead columns with display values that are set alongside
 * them, such as ActionDescription, OriginDescription and ChannelDescription, which pair with the
 * LeadSource*ID ids. It also copies settings such as IsPostalCodeUse and WorkFlow, which also
 * appear on LeadSettingModel. Most ids, dates and flags are nullable. LeadID, IsFinal,
 * IsPostalCodeUse and WorkFlow are value types, so they read 0 or false when not set rather than
 * null.
 */
using System;
namespace CalvoVio.Model.DTO
{
    public class LeadModel
    {
        public int LeadID { get; set; }
        public Decimal? LeadImportID { get; set; }
        /// <summary>
        /// RelationOrigin is an int? here, while LeadSettingModel has a bool? of the same name, so
        /// the two hold different kinds of value.
        /// </summary>
        public Nullable<int> RelationOrigin { get; set; }
        public String ExternalID { get; set; }
        public String MessageID { get; set; }
        public String DataID { get; set; }
        public String AnalyticsID { get; set; }
        public String ObjectID { get; set; }
        public Nullable<int> LeadSourceChannelID { get; set; }
        public Nullable<int> LeadSourceOriginID { get; set; }
        public Nullable<int> LeadSourceActionID { get; set; }
        public Nullable<int> LeadPhase { get; set; }
        public Nullable<int> LeadStatus { get; set; }
        public string Division { get; set; }
        public Nullable<System.DateTime> Startdate { get; set; }
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Lastname { get; set; }
        public string Postalcode { get; set; }
        public string HouseNr { get; set; }
        public string HouseNrExt { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Additions { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Relation is a bool? while RelationID is a string; the two are separate values and
        /// neither is derived from the other.
        /// </summary>
        public Nullable<bool> Relation { get; set; }
        public String RelationID { get; set; }
        /// <summary>
        /// ReminderDate and ReminderTime are both DateTime?. They are not combined here, and
        /// stringReminderDateTime is a separate string that is set independently.
        /// </summary>
        public Nullable<System.DateTime> ReminderDate { get; set; }
        public Nullable<System.DateTime> ReminderTime { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public string ActionDescription { get; set; }
        public string OriginDescription { get; set; }
        public string ChannelDescription { get; set; }
        public string Name { get; set; }
        public bool IsFinal { get; set; }
        public string Subject { get; set; }
        public string RelationName { get; set; }
        public Boolean IsPostalCodeUse { get; set; }
        public int WorkFlow { get; set; }
        public Nullable<bool> IsAppointment { get; set; }
        /// <summary>
        /// count is a nullable long, unlike the int counters elsewhere; nothing in this class fills
        /// it.
        /// </summary>
        public Nullable<long> count { get; set; }
        /// <summary>
        /// The string* properties are plain text set by callers and are not computed from the
        /// DateTime properties above.
        /// </summary>
        public String stringReminderDate { get; set; }
        public String stringDate { get; set; }
        public String stringReminderDateTime { get; set; }
        public String CampaignID { get; set; }
        public Nullable<bool> IsAppointmentSpecification { get; set; }
        public Nullable<int> ExternalRelationId { get; set; }
        public String ExternalReference { get; set; }
        public Nullable<bool> IsSourceRecordResponseCode { get; set; }
        public String OldRelationID { get; set; }
        public Nullable<int> CountryID { get; set; }
        public Nullable<int> LanguageID { get; set; }
        public string CountryName { get; set; }
        public string LanguageName { get; set; }
        public Nullable<bool> IsFlexButton { get; set; }
        public Nullable<bool> IsConfirmation { get; set; }
        /// <summary>
        /// LeadFlowID is nullable, so a lead may carry no flow; LeadSettingModel.DefaultFlow has
        /// the same int? type.
        /// </summary>
        public Nullable<int> LeadFlowID { get; set; }
    }
}
