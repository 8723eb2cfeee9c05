/*
 * Maps one pair of QuoteCategoryID and QuoteKindID to a string of questionnaire IDs; both ints are
 * non-nullable and read 0 until set.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteQuestionnaireSetting : BaseModel<Nullable<int>>
    {
        [Key]
        public int QuoteQuestionnaireSettingID { get; set; }
        public int QuoteCategoryID { get; set; }
        public int QuoteKindID { get; set; }
        public string QuestionaryIDs { get; set; }
    }
}
