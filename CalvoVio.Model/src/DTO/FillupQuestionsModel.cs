/*
 * Carries a questionnaire's question list with its id, quote version and title, plus an
 * ErrorMessage string.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class FillupQuestionsModel
    {
        public List<QuestionsModel> QuestionSet { get; set; }
        public int QuestionaryID { get; set; }
        public int QuoteVersion { get; set; }
        public string Title { get; set; }
        public string ErrorMessage { get; set; }
     }
}
