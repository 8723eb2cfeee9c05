/*
 * Data contract for an incoming lead. It carries the lead's source, status and phase ids, the
 * contact's name, address and phone details, marketing opt-ins and source record response codes.
 * No member is required or ordered, so any member may be omitted and elements are expected in
 * alphabetical order.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class LeadDetailsRequest
    {
        /// <summary>
        /// A nullable id stays null when its element is missing, which keeps "not sent" distinct
        /// from 0.
        /// </summary>
        [DataMember]
        public int? LeadImportID { get; set; }

        [DataMember]
        public string DataID { get; set; }

        [DataMember]
        public int? LeadSourceChannelID { get; set; }

        [DataMember]
        public int? LeadSourceOriginID { get; set; }

        [DataMember]
        public int? LeadSourceActionID { get; set; }

        /// <summary>
        /// LeadStatus is the only non-nullable int here, so an omitted status arrives as 0 rather
        /// than null.
        /// </summary>
        [DataMember]
        public int LeadStatus { get; set; }

        [DataMember]
        public string Postalcode { get; set; }

        [DataMember]
        public string RelationID { get; set; }

        [DataMember]
        public string ExternalReference { get; set; }

        [DataMember]
        public int? LeadPhase { get; set; }

        [DataMember]
        public DateTime? Startdate { get; set; }

        [DataMember]
        public string Firstname { get; set; }

        [DataMember]
        public string Middlename { get; set; }

        [DataMember]
        public string Lastname { get; set; }

        [DataMember]
        public string HouseNr { get; set; }

        [DataMember]
        public string HouseNrExt { get; set; }

        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Mobile { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string ExternalID { get; set; }

        [DataMember]
        public string MessageID { get; set; }

        [DataMember]
        public string AnalyticsID { get; set; }

        [DataMember]
        public string ObjectID { get; set; }

        [DataMember]
        public string Division { get; set; }

        [DataMember]
        public string Additions { get; set; }

        /// <summary>
        /// ReminderTime and ReminderDate are strings, so no date or time format is checked when the
        /// message is read, unlike the DateTime? Startdate.
        /// </summary>
        [DataMember]
        public string ReminderTime { get; set; }

        [DataMember]
        public bool? IsAppointment { get; set; }

        [DataMember]
        public bool? IsConfirmation { get; set; }

        [DataMember]
        public string CampaignID { get; set; }

        [DataMember]
        public bool? IsAppointmentSpecification { get; set; }

        [DataMember]
        public int? CountryID { get; set; }

        [DataMember]
        public int? LanguageID { get; set; }

        [DataMember]
        public string RelationOrigin { get; set; }

        [DataMember]
        public bool? Relation { get; set; }

        [DataMember]
        public string ReminderDate { get; set; }

        /// <summary>
        /// Each entry uses the model's SourceRecordResponseCode type. If the list is absent it
        /// stays null.
        /// </summary>
        [DataMember]
        public List<CalvoVio.Model.DTO.SourceRecordResponseCode> SourceRecordResponseCodes { get; set; }

        [DataMember]
        public string SourceURL { get; set; }

        [DataMember]
        public int? LeadFlowID { get; set; }

        /// <summary>
        /// The four mail and newsletter opt-ins are nullable, so a message can leave any of them
        /// unstated.
        /// </summary>
        [DataMember]
        public bool? InfoMail { get; set; }

        [DataMember]
        public bool? ProductMail { get; set; }

        [DataMember]
        public bool? ActionMail { get; set; }

        [DataMember]
        public bool? NewsLetter { get; set; }

        [DataMember]
        public int? LeadSourceProductID { get; set; }

        [DataMember]
        public string LeadPriorityExternalReference { get; set; }

        /// <summary>
        /// Gender is a nullable number, and its values are not interpreted here.
        /// </summary>
        [DataMember]
        public int? Gender { get; set; }

    }
}
