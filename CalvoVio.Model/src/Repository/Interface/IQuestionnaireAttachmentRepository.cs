/*
 * Declares reading, adding, deleting and updating questionnaire attachments.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
   public interface IQuestionnaireAttachmentRepository
    {
        /// <summary>
        /// Returns a FillupQuestionsModel rather than an attachment model, keyed by questionnaire
        /// ID and relation id.
        /// </summary>
        FillupQuestionsModel GetQuestionnaireAttachmentByQuestionaryIdAndRelationId(int questionaryId, int relationid);
        int AddNewQuestionnaireAttachment(QuestionnaireAttachmentModel questionnaireattachmentModel);
        bool DeleteQuestionnaireAttachment(int id);
        /// <summary>
        /// Updates by file ID and a new export file path, returning a bool.
        /// </summary>
        bool UpdateQuestionnaireAttachment(int FileId,string exportFilePath);
    }
}
