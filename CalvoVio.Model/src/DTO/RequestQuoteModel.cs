/*
 * Webservice request carrying one quote: the relation and employee by nullable ID or by external
 * reference string, plus status, type, category, comments, cancellation data and response codes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestQuoteModel : BaseRequestWebserviceModel
    {
        [DataMember]
        public Nullable<int> RelationID { get; set; }
        /// <summary>
        /// IsRequired makes DataContractSerializer throw a SerializationException when an incoming
        /// message lacks this element, while an element that is present but nil still gives null.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string ExternalReference { get; set; }
        [DataMember]
        public Nullable<int> StatusID { get; set; }
        [DataMember]
        public Nullable<int> EmployeeID { get; set; }
        [DataMember]
        public Nullable<int> QuoteType { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public Nullable<int> QuoteCategoryID { get; set; }
		[DataMember]
		public string ReminderDate { get; set; }

        [DataMember]
        public List<SourceRecordResponseCode> SourceRecordResponseCodes { get; set; }

        [DataMember]
        public Nullable<int> CancellationReasonID { get; set; }

        [DataMember]
        public string CancellationComment { get; set; }

        [DataMember]
        public string EmployeeExternalReference { get; set; }

        [DataMember]
        public string RelationExternalReference { get; set; }
        /// <summary>
        /// Date and ReminderDate are strings, so no date parsing happens during deserialization.
        /// </summary>
        [DataMember]
        public string Date { get; set; }

    }
}
