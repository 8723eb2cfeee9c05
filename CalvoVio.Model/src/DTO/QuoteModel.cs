using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This entity class used to  hold the fields related to Quote.
    /// </summary>
    public class QuoteModel
    {
        /// <summary>
        /// Get and Set the QuoteID
        /// </summary>
        public int QuoteID { get; set; }
        /// <summary>
        /// Get and Set the RelationID
        /// </summary>
        public int? RelationID { get; set; }
        /// <summary>
        /// Get and Set the LeadID
        /// </summary>
        public int? LeadID { get; set; }
        /// <summary>
        /// Get and Set the ExternalReference
        /// </summary>
        public string ExternalReference { get; set; }
        /// <summary>
        /// Get and Set the StatusID
        /// </summary>
        public int? StatusID { get; set; }
        /// <summary>
        /// Get and Set the EmployeeID
        /// </summary>
        public int? EmployeeID { get; set; }
        /// <summary>
        /// Get and Set the Date
        /// </summary>
        public DateTime? Date { get; set; }
        /// <summary>
        /// Get and Set the QuoteType
        /// </summary>
        public int? QuoteType { get; set; }
        /// <summary>
        /// Get and Set the Comments
        /// </summary>
        public string Comments { get; set; }
        /// <summary>
        /// Get and Set the QuoteCategoryID
        /// </summary>
        public int? QuoteCategoryID { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Get and Set the QuoteTypeName
        /// </summary>
        public string QuoteTypeName { get; set; }
        /// <summary>
        /// Get and Set the CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// Get and Set the Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Get and Set the QuoteDetails
        /// </summary>
        public List<QuoteVersionModel> QuoteDetails { get; set; }
        /// <summary>
        /// Get and Set the ReminderDate
        /// </summary>
        public DateTime? ReminderDate { get; set; }
        /// <summary>
        /// Get and Set the NumberOFQuoteVersion
        /// </summary>
        public int? NumberOFQuoteVersion { get; set; }
        /// <summary>
        /// Get and Set the TotalSumOfPrice
        /// </summary>
        public decimal? TotalSumOfPrice { get; set; }
        /// <summary>
        /// Get and Set the EmployeeName
        /// </summary>
        public string EmployeeName { get; set; }
        /// <summary>
        /// Get and Set the StatusName
        /// </summary>
        public string StatusName { get; set; }
        /// <summary>
        /// Get and Set the RelationName
        /// </summary>
        public string RelationName { get; set; }
        /// <summary>
        /// Get and Set the Phone
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// Get and Set the Zipcode
        /// </summary>
        public string Zipcode { get; set; }
        /// <summary>
        /// Get and Set the SearchCode
        /// </summary>
        public string SearchCode { get; set; }
        /// <summary>
        /// Get and Set the IsFinal
        /// </summary>
        public bool IsFinal { get; set; }
        /// <summary>
        /// Get and Set the count
        /// </summary>
        public long count { get; set; }
        /// <summary>
        /// Get and Set the EmailAddress
        /// </summary>
        public string EmailAddress { get; set; }
        /// <summary>
        /// Get and Set the Street
        /// </summary>
        public string Street { get; set; }
        /// <summary>
        /// Get and Set the HouseNr
        /// </summary>
        public string HouseNr { get; set; }
        /// <summary>
        /// Get and Set the HouseNrExt
        /// </summary>
        public string HouseNrExt { get; set; }
        /// <summary>
        /// Get and Set the City
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Get and Set the stringReminderDate
        /// </summary>
        public string stringReminderDate { get; set; }
        /// <summary>
        /// Get and Set the stringDate
        /// </summary>
        public string stringDate { get; set; }
        /// <summary>
        /// Get and Set the IsFinalQuote
        /// </summary>
        public Nullable<bool> IsFinalQuote { get; set; }
        /// <summary>
        /// Get and Set the ExternalRelationID
        /// </summary>
        public Nullable<int> ExternalRelationID { get; set; }
        /// <summary>
        /// Get and Set the ExternalRelationName
        /// </summary>
        public string ExternalRelationName { get; set; }
        /// <summary>
        /// Get and Set the CountForSave
        /// </summary>
        public int CountForSave { get; set; }

        /// <summary>
        /// Nullable, so null (not set) is a separate state from false; callers must handle all
        /// three. QuoteVersionModel carries a property of the same name and type, and this class
        /// does nothing to keep the two in agreement. PolicyID and PolicyReference further down are
        /// stored independently of this flag.
        /// </summary>
        public Nullable<bool> AssignedToPolicy { get; set; }
        /// <summary>
        /// Get and Set the IsSourceRecordResponseCode
        /// </summary>
        public Nullable<bool> IsSourceRecordResponseCode { get; set; }
        /// <summary>
        /// Get and Set the QuoteModelDetails
        /// </summary>
        public List<QuoteModel> QuoteModelDetails { get; set; }
        /// <summary>
        /// Get and Set the CancellationComment
        /// </summary>
        public string CancellationComment { get; set; }
        /// <summary>
        /// Get and Set the QualityQuote
        /// </summary>
        public int? QualityQuote { get; set; }
        /// <summary>
        /// Get and Set the CancellationReasonID
        /// </summary>
        public int? CancellationReasonID { get; set; }
        /// <summary>
        /// Get and Set the QuoteCancellationReasonID
        /// </summary>
        public int QuoteCancellationReasonID { get; set; }
        /// <summary>
        /// Get and Set the PolicyReference
        /// </summary>
        public string PolicyReference { get; set; }
        /// <summary>
        /// Get and Set the PolicyID
        /// </summary>
        public int? PolicyID { get; set; }

        /// <summary>
        /// A plain int separate from QuoteID, with no link between them in this class. Being
        /// non-nullable, it reads 0 on a new instance rather than null, so 0 cannot be told apart
        /// from "never set".
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Get and Set the LanguageID
        /// </summary>
        public int? LanguageID { get; set; }
        /// <summary>
        /// Display text paired with LanguageID above. Nothing here keeps the two in step: setting
        /// LanguageID leaves this name unchanged, and it may stay null while the ID is filled in.
        /// </summary>
        public string LanguageName { get; set; }
    }
}
