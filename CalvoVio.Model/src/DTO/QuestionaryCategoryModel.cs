/*
 * Questionnaire category with name, description, active flag and nullable audit fields; questions
 * point at it through QuestionnaireCategoryID.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class QuestionaryCategoryModel
    {
        public int QuestionnaireCategoryID { get; set; }
        public string QuestionnaireCategoryName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
