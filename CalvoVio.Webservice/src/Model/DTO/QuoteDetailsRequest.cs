/*
 * Request body for both AddQuote and UpdateQuote. Only ExternalReference is required. The nullable
 * ints let a caller leave out a status, employee, type, category or cancellation reason and see
 * null instead of 0.
 */
namespace CalvoVio.Webservice.Model.DTO
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "")]
    public class QuoteDetailsRequest
    {
        [DataMember()]
        public int? RelationID { set; get; }

        /// <summary>
        /// If this member is missing, deserialization throws, so no quote operation runs without an
        /// external reference.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string ExternalReference { set; get; }

        [DataMember()]
        public int? StatusID { set; get; }

        [DataMember()]
        public int? EmployeeID { set; get; }

        [DataMember()]
        public int? QuoteType { set; get; }

        [DataMember()]
        public string Comments { set; get; }

        [DataMember()]
        public int? QuoteCategoryID { set; get; }

        /// <summary>
        /// ReminderDate and Date are plain strings, so the serializer enforces no date format on
        /// them.
        /// </summary>
        [DataMember()]
        public string ReminderDate { set; get; }
        
        /// <summary>
        /// This list is null when the member is absent from the JSON, which is different from an
        /// empty array.
        /// </summary>
        [DataMember()]
        public List<SourceRecordResponseCode> SourceRecordResponseCodes { set; get; }

        [DataMember()]
        public int? CancellationReasonID { set; get; }

        [DataMember()]
        public string CancellationComment { set; get; }

        /// <summary>
        /// An employee and a relation can each be given by a numeric ID or by an external
        /// reference, and this class requires neither.
        /// </summary>
        [DataMember()]
        public string EmployeeExternalReference { set; get; }
        [DataMember()]
        public string RelationExternalReference { set; get; }

        [DataMember()]
        public string Date { set; get; }
    }
}
