/*
 * Question definition with data type, control, label, options text, category and required flag,
 * which can also carry a filled-in value, answer ids, attachments and a nested list of child
 * questions of the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.DTO
{
    public class QuestionsModel
    {
        public int QuestionID { get; set; }
        public int QuestionDataTypeID { get; set; }
        public string QuestionDataTypeName { get; set; }
        public int QuestionControlsID { get; set; }
        public string Label { get; set; }
        public string Options { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        public int  QuestionnaireCategoryID { get; set; }
        public string QuestionnaireCategoryName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string FormFilledValue { get; set; }
        public string QuestionnaireAnswersID { get; set; }
        public List<QuestionsModel> Questions { get; set; }

        public int QuestionnaireQuestionsAnswersID { get; set; }

        /// <summary>
        /// Computed on every read: non-null Options text, even an empty string, goes through
        /// OptionItems.CreatOptions and becomes a fresh list, while null gives an empty list, so
        /// edits made to the returned list are never kept.
        /// </summary>
        public List<CalvoVio.Helper.Options> OptionsList
        {
            get 
            {
                if (Options != null)
                {
                    return CalvoVio.Helper.OptionItems.CreatOptions(Options).ToList();
                }
                else
                {
                    return new List<CalvoVio.Helper.Options>();
                }
            }
        }

        public List<QuestionnaireAttachmentModel> QuestionnaireAttachmentList { get; set; }
    }
}
