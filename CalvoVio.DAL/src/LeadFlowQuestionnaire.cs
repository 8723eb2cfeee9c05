/*
 * Links a questionnaire to a lead flow; no property carries a [Key] attribute.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

public class LeadFlowQuestionnaire
    {
        public int LeadFlowQuestionnaireID { get; set; }
        public int QuestionaryID { get; set; }
        public int LeadFlowID { get; set; }
    }
}
