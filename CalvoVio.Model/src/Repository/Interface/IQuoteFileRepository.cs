/*
 * Declares quote file storage: lookup, listing by quote or by quote and version name, add, delete,
 * batch document add and export path update. Webservice adds go with relation, quote and reference
 * checks and path or name checks.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
   public interface IQuoteFileRepository
    {
        QuoteFileModel GetFileByQuoteFileID(int quoteFileId);
        IList<QuoteFileModel> GetAllFileByQuoteId(int quoteId);
        int AddNewQuoteFile(QuoteFileModel quoteFileModel);
        /// <summary>
        /// Delete takes the whole file model rather than an ID.
        /// </summary>
        bool DeleteQuoteFile(QuoteFileModel quoteFileModel);
        /// <summary>
        /// Adds a batch of DocumentModel items and reports one bool.
        /// </summary>
        bool addQuoteDcoument(IList<DocumentModel> documentModel);
        bool isQuoteFileExists(string quoteFilePath);
        IList<QuoteFileModel> GetAllQuoteVersionFileByQuoteIdAndQuoteVersionName(int quoteId, string quoteVersionName);
        bool UpdateQuoteFile(int quoteFileId, string exportFilePath);
        /// <summary>
        /// Takes the request model and a user ID and returns a webservice response model.
        /// </summary>
        ResponseFileWebserviceModel AddNewFileForWebserviceByQuote(RequestFileModel requestfileModel, int UserId);
        
        /// <summary>
        /// This method and the next two check a relation ID string, a quote ID and an external
        /// reference string.
        /// </summary>
        bool IsExistRelationIdByQuote(string relationId); 
        bool IsExistQuoteIdByQuote(int quoteid);
        bool IsExistExternalReferenceByQuote(string externalReference);
        
        /// <summary>
        /// Second webservice add, same parameters and return type as
        /// AddNewFileForWebserviceByQuote.
        /// </summary>
        ResponseFileWebserviceModel AddQuoteFileWebservice(RequestFileModel requestfileModel, int UserId);

        /// <summary>
        /// Checks by export file path, a string.
        /// </summary>
        bool IsExportFilePathExists(String exportfilePath);

        /// <summary>
        /// Checks by document file name, a string.
        /// </summary>
        bool IsDocumentFileNameExists(String documentfileName);
    }
}
