/*
 * Webservice request carrying one lead: source and status IDs, contact and address strings,
 * appointment and mailing flags, and a list of source record response codes. When
 * DataContractSerializer handles them as XML, members are written after the base class members in
 * alphabetical order. The serializer expects that order when reading, and an element that arrives
 * out of order is skipped, so its member keeps its default value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestLeadModel : BaseRequestWebserviceModel
    {
        [DataMember]
        public Nullable<int> LeadImportID { get; set; }
        [DataMember]
        public string DataID { get; set; }
        [DataMember]
        public Nullable<int> LeadSourceChannelID { get; set; }
        [DataMember]
        public Nullable<int> LeadSourceOriginID { get; set; }
        [DataMember]
        public Nullable<int> LeadSourceActionID { get; set; }
        [DataMember]
        public Nullable<int> LeadStatus { get; set; }
        [DataMember]
        public string Postalcode { get; set; }
        /// <summary>
        /// RelationID is a string here, unlike the Nullable&lt;int&gt; RelationID of
        /// RequestQuoteModel, so deserialization accepts any text and does no numeric check.
        /// </summary>
        [DataMember]
        public string RelationID { get; set; }
        [DataMember]
        public string ExternalReference { get; set; }
        [DataMember]
        public Nullable<int> LeadPhase { get; set; }
        /// <summary>
        /// Startdate is a nullable DateTime that the serializer parses, whereas ReminderDate and
        /// ReminderTime are plain strings that reach the caller unparsed.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> Startdate { get; set; }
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

        [DataMember]
        public string ReminderTime { get; set; }
        [DataMember]
        public Nullable<bool> IsAppointment { get; set; }

        [DataMember]
        public Nullable<bool> IsConfirmation { get; set; }

        [DataMember]
        public string CampaignID { get; set; }

        [DataMember]
        public Nullable<bool> IsAppointmentSpecification { get; set; }

        [DataMember]
        public Nullable<int> CountryID { get; set; }

        [DataMember]
        public Nullable<int> LanguageID { get; set; }


        [DataMember]
        public string RelationOrigin { get; set; }

        /// <summary>
        /// Relation is a nullable bool, separate from the string members RelationID and
        /// RelationOrigin; null, true and false are three different values.
        /// </summary>
        [DataMember]
        public Nullable<bool> Relation { get; set; }

		[DataMember]
		public string ReminderDate { get; set; }

        /// <summary>
        /// The list stays null when the element is absent from the message, so code that iterates
        /// it must check for null first.
        /// </summary>
        [DataMember]
        public List<SourceRecordResponseCode> SourceRecordResponseCodes { get; set; }

        [DataMember]
        public string SourceURL { get; set; }
        [DataMember]
        public Nullable<int> LeadFlowID { get; set; }
        /// <summary>
        /// The four mail flags are independent nullable bools, and nothing here ties one to
        /// another.
        /// </summary>
        [DataMember]
        public Nullable<bool> InfoMail { get; set; }
        [DataMember]
        public Nullable<bool> ProductMail { get; set; }
        [DataMember]
        public Nullable<bool> ActionMail { get; set; }
        [DataMember]
        public Nullable<bool> NewsLetter { get; set; }
        [DataMember]
        public Nullable<int> LeadSourceProductID { get; set; }
        [DataMember]
        public string LeadPriorityExternalReference { get; set; }
        /// <summary>
        /// Gender is an integer code with no enum here, so any int or null is accepted.
        /// </summary>
        [DataMember]
        public Nullable<int> Gender { get; set; }
    }

}
