/*
 * Declares the quote data-access contract. It covers lookups and updates by quote id, creation of
 * quotes and policies from number ranges, a paged and filtered sales search, and existence and
 * status checks. Webservice add, update and delete take request DTOs and return response DTOs.
 * Callers work with QuoteModel and other types from CalvoVio.Model.DTO.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteRepository
    {
        IList<QuoteModel> GetAllQuote();
        QuoteModel GetQuoteByQuoteID(int quoteId);
        bool UpdateQuote(QuoteModel quoteModel);
        bool UpdateQuoteFinal(QuoteModel quoteModel);
        /// <summary>
        /// The last two parameters are optional. When the call is made through this interface, the
        /// defaults written here ("" and false) apply, because C# takes default values from the
        /// type the call is made on, not from the implementing class.
        /// </summary>
        int AddNewQuotesFromQuote(string quotesPrefix, string RangeFrom, string RangeTo,int relationId,int userID, bool isquote,string rdate,int employeeId,int externalRelationId,int statusId,int quoteId, string externalreferance="",bool IsRosponceCode = false);
        QuoteModel GetQuoteAndVersionDetailByQuoteID(int quoteId);
        bool UpdateFinalQuote(int quoteId);
        /// <summary>
        /// Each string filter is passed as text, including the ones named as ids. The nullable bool
        /// and DateTime filters can be null. Paging comes from pageNo and pageCount, and sorting
        /// from sortName with sortOrder; languageId comes last.
        /// </summary>
        IList<QuoteModel> GetAllSales(bool isFinalStatus, DateTime? formQuoteDate, DateTime? toQuoteDate, DateTime? fromReminderDate, DateTime? toReminderDate, string quotecategoryId, string quotetypeId, string quotestatusId, string quoteemployeeId, string externalRelationId, string externalReference, string relationName, string zipcode, string searchCode, string phone, bool sortOrder, string sortName, int pageNo, int pageCount, bool? IsHidePolicies, bool? IsHideQuoteassignedtoPolicies, bool? IsShowQuoteAssignToPolicies, string languageId);
        QuoteModel GetQuoteEmailByRelationID(int relationId);
        bool QuoteStatusIsFinalAndIsSuccesful(int statusId);
        ResponseQuoteWebserviceModel AddNewQuoteForWebservice(RequestQuoteModel requestquoteModel, int UserId);
        ResponseQuoteWebserviceModel UpdateQuoteForWebservice(RequestQuoteModel requestquoteModel, int UserId);
        ResponseWebserviceModel DeleteQuoteForWebservice(RequestDeleteQuoteModel requestdeletequoteModel);
        bool IsExternalReferenceExists(string ExternalReference);
        /// <summary>
        /// The existence checks from here down to IsQuoteCategoryIdExists take int?, so a null id
        /// can be passed without a cast or a default value.
        /// </summary>
        bool IsRelationExists(int? relationid);
        bool IsEmployeeExists(int? employeeid);
        bool IsQuoteTypeExists(int? quotetypeid);
        bool IsStatusIdExists(int? statusid);
        bool IsQuoteCategoryIdExists(int? quotecategoryid);
        bool IsCheckQuote(string externalreference);
        bool IsCheckDeleteQuote(string externalreference);
        int AddNewPolicyFromQuote(string quotesPrefix, string RangeFrom, string RangeTo, int relationId, int employeeId, int userID, bool isquote,int quoteID);
        IList<QuoteModel> GetAllQuotebyRelationId(int relationId);
        bool UpdateQuoteFromPlicy(int quoteId,bool IsAssignPolicy);
        IList<QuoteCategoryModel> GetAllQuoteVersionByCategory(IList<QuoteModel> quoteModel);
        bool DeleteQuotebyLeadId(int leadsId);
        bool DeleteQuotebyQuoteId(int quoteid);
        IList<QuoteModel> GetAllQuoteDetailsByQuoteIDForCancellation(IList<QuoteModel> quoteModel);
        bool QuoteStatusIsFinal(int statusId);
        bool UpdateQuoteByPolicy(QuoteModel quoteModel);
        bool UpdateFinalPolicyStatusByPolicyId(int policyId, int statusId);
        IList<QuoteModel> GetSearchQuoteDetails(string searchString, int pageNo, int pageSizeCount, bool sortOrder, string sortName);
        IList<QuoteModel> GetSearchResultForQuoteAndPolicy(string searchString, int pageNo, int pageSizeCount, bool sortOrder, string sortName);
        bool UpdateQuoteStatusByQuoteId(int quoteId, int? statusId);
    }
}
