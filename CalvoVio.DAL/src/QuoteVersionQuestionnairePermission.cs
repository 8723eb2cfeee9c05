/*
 * Lists questionnaires for a quote version by pointing at a QuoteQuestionnaireSetting by ID, with
 * an OrderIndex; the setting ID, the questionnaire ID and the index are all nullable ints.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteVersionQuestionnairePermission : BaseModel<Nullable<int>>
    {
        [Key]
        public int QuoteVersionQuestionnairePermissionID { get; set; }
        public Nullable<int> QuoteQuestionnaireSettingID { get; set; }
        public Nullable<int> QuestionaryID { get; set; }
        public Nullable<int> OrderIndex { get; set; }
    }
}
