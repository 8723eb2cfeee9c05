/*
 * Declares listing by quote, lookup, add and delete for quote attachments, plus an export path
 * update.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
   public interface IQuoteAttachmentRepository
    {
        IList<QuoteAttachmentModel> GetQuoteAttachmentByQuoteID(int quoteId);
        QuoteAttachmentModel GetQuoteAttachmentByQuoteAttachmentID(int quoteAttachmentId);
        int AddNewQuoteAttachment(QuoteAttachmentModel quoteAttachmentModel);
        bool DeleteQuoteAttachment(int quoteAttachmentId);
        /// <summary>
        /// Takes a file ID and export file path, like the questionnaire attachment update.
        /// </summary>
        bool UpdateQuoteWizardCurrentAttachment(int FileId, string exportFilePath);
    }
}
