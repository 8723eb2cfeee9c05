/*
 * Declares the JSON-over-HTTP service contract, with operations to add, update and delete quotes,
 * relations, source records and leads, and to add quote versions, files, items and equipment. Each
 * operation takes a single request DTO and returns a response model. With the default bare body
 * style, the JSON request body is that DTO itself and is not wrapped in an object named after the
 * parameter. Add and update operations for the same entity share one request type, so the DTO's
 * required members apply to both calls.
 */
using CalvoVio.Webservice.Model.DTO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace CalvoVio.Webservice
{
    using CalvoVio.Model.DTO;
    
    /// <summary>
    /// The empty namespace matches the DataContract namespace of the DTOs. The metadata name
    /// "Zalvevia" replaces the interface name in the contract that clients see.
    /// </summary>
    [ServiceContract(Namespace = "", Name = "Zalvevia")]
    public interface ICalvoVioWebService
    {

        /// <summary>
        /// QuoteDetailsRequest requires ExternalReference, so a body without it fails during
        /// deserialization before the method runs.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "/AddQuote", RequestFormat = WebMessageFormat.Json,ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseQuoteWebserviceModel AddQuote(QuoteDetailsRequest QuoteDetails);
             
        /// <summary>
        /// This reuses the same request shape as AddQuote, so updates also have to supply
        /// ExternalReference.
        /// </summary>
        [WebInvoke(Method = "PUT", UriTemplate = "/UpdateQuote", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseQuoteWebserviceModel UpdateQuote(QuoteDetailsRequest QuoteDetails);

        [WebInvoke(Method = "POST", UriTemplate = "/AddRelation", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseRelationWebserviceModel AddRelation(RelationDetailsRequest RelationDetail);

        [WebInvoke(Method = "PUT", UriTemplate = "/UpdateRelation", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseRelationWebserviceModel UpdateRelation(RelationDetailsRequest RelationDetail);

        /// <summary>
        /// The DELETE verb still carries a JSON body, because the quote to delete is described by
        /// DeleteQuoteRequest and not by the URI.
        /// </summary>
        [WebInvoke(Method = "DELETE", UriTemplate = "/DeleteQuote", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseWebserviceModel DeleteQuote (DeleteQuoteRequest DeleteQuoteDetail);

        [WebInvoke(Method = "POST", UriTemplate = "/AddSourceRecord", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseSourceRecordWebserviceModel AddSourceRecord(SourceRecordDetailRequest SourceRecordDetail);

        [WebInvoke(Method = "PUT", UriTemplate = "/UpdateSourceRecord", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseSourceRecordWebserviceModel UpdateSourceRecord(SourceRecordDetailRequest SourceRecordDetail);

        [WebInvoke(Method = "DELETE", UriTemplate = "/DeleteSourceRecord", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseWebserviceModel DeleteSourceRecord(DeleteSourceRecordRequest DeleteSourceRecordDetail);

        [WebInvoke(Method = "POST", UriTemplate = "/AddLead", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseLeadWebserviceModel AddLead(LeadDetailsRequest LeadDetail);

        /// <summary>
        /// This operation is reached with POST at /UpdateLeads, not with PUT as the other update
        /// operations are, so clients must use exactly that verb and path.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "/UpdateLeads", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseLeadWebserviceModel UpdateLead(LeadDetailsRequest LeadDetail);

        [WebInvoke(Method = "DELETE", UriTemplate = "/DeleteLead", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseWebserviceModel DeleteLead(DeleteLeadRequest DeleteLeadDetail);

        /// <summary>
        /// The fully qualified type name selects the request class in
        /// CalvoVio.Webservice.Model.DTO, even though CalvoVio.Model.DTO is also imported.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "/AddQuoteVersion", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseAddQuoteVersionWebserviceModel AddQuoteVersion(CalvoVio.Webservice.Model.DTO.AddQuoteVersionRequest addQuoteVersion);

        [WebInvoke(Method = "POST", UriTemplate = "/AddFile", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseFileWebserviceModel AddFile(FileRequest File);

        [WebInvoke(Method = "POST", UriTemplate = "/AddItem", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseItemWebserviceModel AddItem(ItemDetailsRequest ItemDetail);

        [WebInvoke(Method = "POST", UriTemplate = "/AddEquipment", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseEquipmentWebserviceModel AddEquipment(EquipmentDetailsRequest EquipmentDetail);

        /// <summary>
        /// This returns the same response model as AddQuoteVersion, so callers can handle both
        /// kinds of version creation in the same way.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "/AddFixedQuoteVersion", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract()]
        ResponseAddQuoteVersionWebserviceModel AddFixedQuoteVersion(AddFixedQuoteVersionRequest FixedQuoteVersionDetail);
    }
}
