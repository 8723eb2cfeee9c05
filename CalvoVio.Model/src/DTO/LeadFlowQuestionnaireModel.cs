/*
 * Links a questionnaire, with its title, to a lead flow by their IDs.
 */
namespace CalvoVio.Model.DTO
{
    public class LeadFlowQuestionnaireModel
    {
        public int LeadFlowQuestionnaireID { get; set; }
        public int QuestionaryID { get; set; }
        public int LeadFlowID { get; set; }
        public string Title { get; set; }
    }
}
