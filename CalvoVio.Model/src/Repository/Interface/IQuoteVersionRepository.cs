/*
 * Declares the quote version contract. It has reads and writes by id and a pricing lookup.
 * Targeted updates cover finalize, approve, reopen, signature and policy-assignment state. A
 * webservice add returns a response DTO.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteVersionRepository
    {
        QuoteVersionModel GetQuoteVersionByQuoteVersionID(int quoteversionID);
        IList<QuoteVersionModel> GetAllQuoteVersion();
        int AddQuoteVersion(QuoteVersionModel quoteversionModel);
        bool UpdateQuoteVersion(QuoteVersionModel quoteversionModel);
        bool DeleteQuoteVersion(int quoteversionID);
        IList<QuoteVersionModel> GetAllQuoteVersionByQuoteID(int quoteId);
        int AddNewFinalQuoteVersion(QuoteVersionModel quoteversionModel);
        QuotePriceInformationModel GetQuotePricingInformationByQuoteVersionID(int quoteversionID);
        /// <summary>
        /// This update and the other two-int updates below, for reopen and approval, take two
        /// positional ints of the same type, so a swapped pair compiles without any error.
        /// </summary>
        bool UpdateQuoteVersionForFinalizeQuote(int id, int qid);
        bool UpdateQuoteVersionIsApprovedFalse(int id);
        bool UpdateQuoteVersionSignature(QuoteVersionModel quoteversionModel);
        bool UpdateQuoteVersionSignatureFromExternalPage(QuoteVersionModel quoteversionModel);
        bool UpdateQuoteVersionForReOpenStatus(int id, int quoteversionid);
        bool UpdateQuoteVersionForIsApproved(int id, int qid);
        bool UpdateQuoteVersionForAssigntoPolicy(int quoteVersionid, bool assigntopolicy);
        /// <summary>
        /// Omitting isFixedQuoteVersion passes false when the call is made through this interface.
        /// </summary>
        ResponseAddQuoteVersionWebserviceModel AddQuoteVersionForWebServices(AddQuoteVersionRequest addQuoteVersionRequest, int userID, bool isFixedQuoteVersion = false);
    }
}
