/*
 * Entities and read shapes for questionnaires. Question defines one question by data type,
 * control, label, options and category. Questionnaire is a titled set, and the mapping classes
 * place questions in it by DisplayOrder. QuestionnaireAnswer records one filling of a
 * questionnaire for a relation, and QuestionnaireQuestionAnswer and QuestionnaireAttachment hang
 * per-question answers and files off its QuestionnaireAnswersID. The WithOtherData classes add
 * names alongside the ids.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class Question : BaseModel<int?>
    {
        [Key]
        public int QuestionID { get; set; }
        public int QuestionDataTypeID { get; set; }
        public int QuestionControlsID { get; set; }
        public string Label { get; set; }
        /// <summary>
        /// Options is a single string, so any list of choices is held in whatever format the code
        /// that writes it uses.
        /// </summary>
        public string Options { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        public int QuestionnaireCategoryID { get; set; }
    }

    /// <summary>
    /// Has the same four properties as QuestionnaireMappingData below; each row places one question
    /// in one questionnaire at a DisplayOrder position.
    /// </summary>
    public class QuestionaryMappingData
    {
        [Key]
        public int QuestionaryMappingID { get; set; }
        public int QuestionaryID { get; set; }
        public int QuestionID { get; set; }
        public int DisplayOrder { get; set; }
    }

    /// <summary>
    /// Has the same fields as Questionnaire but no BaseModel&lt;int?&gt; base.
    /// </summary>
    public class QuestionaryWithOtherData
    {
        [Key]
        public int QuestionaryID { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public bool IsExternal { get; set; }
        public int RelationTypeID { get; set; }
    }

    public class QuestionControl
    {
        [Key]
        public int QuestionControlsID { get; set; }
        public string QuestionControlsName { get; set; }
    }

    public class QuestionDataType
    {
        [Key]
        public int QuestionDataTypeID { get; set; }
        public string QuestionDataTypeName { get; set; }
        /// <summary>
        /// A data type carries a QuestionControlsID and Question carries both ids, so the two stay
        /// in step only if the code that writes them keeps them matched.
        /// </summary>
        public int QuestionControlsID { get; set; }
    }

    public class Questionnaire : BaseModel<int?>
    {
        /// <summary>
        /// The key keeps the QuestionaryID spelling, which the mapping, answer and result classes
        /// use for the same link.
        /// </summary>
        [Key]
        public int QuestionaryID { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public bool IsExternal { get; set; }
        public int RelationTypeID { get; set; }
    }

    public class QuestionnaireAnswer : BaseModel<int?>
    {
        [Key]
        public int QuestionnaireAnswersID { get; set; }
        public int QuestionaryID { get; set; }
        public int RelationID { get; set; }
        public int StatusId { get; set; }
        /// <summary>
        /// SaveCount is a non-nullable int here but int? in QuestionnaireResultWithOtherData, so a
        /// null value loads as null in that shape and cannot load into this one.
        /// </summary>
        public int SaveCount { get; set; }
        public int? QuoteVersion { get; set; }
        public int? QuoteID { get; set; }
        public int? LeadID { get; set; }
        /// <summary>
        /// The quote, lead, assignment and roadmap ids and IsQuote are all nullable, so an answer
        /// row may carry none or several of them.
        /// </summary>
        public bool? IsQuote { get; set; }
        public int? AssignmentID { get; set; }
        public int? RoadmapID { get; set; }
    }

    public class QuestionnaireAttachment
    {
        [Key]
        public int QuestionnaireAttachmentID { get; set; }
        /// <summary>
        /// Non-nullable DateTime, unlike the nullable CreatedAt in the result shape, so a value
        /// that is never set reads as DateTime.MinValue.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public string FileData { get; set; }
        public string MimeType { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Both links are nullable, so a file may sit on an answer set without a question, or the
        /// reverse.
        /// </summary>
        public int? QuestionnaireAnswersID { get; set; }
        public int? QuestionID { get; set; }
    }

    public class QuestionnaireCategory : BaseModel<int?>
    {
        [Key]
        public int QuestionnaireCategoryID { get; set; }
        public string QuestionnaireCategoryName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
    }

    public class QuestionnaireMappingData
    {
        [Key]
        public int QuestionaryMappingID { get; set; }
        public int QuestionaryID { get; set; }
        public int QuestionID { get; set; }
        public int DisplayOrder { get; set; }
    }

    public class QuestionnaireQuestionAnswer : BaseModel<int?>
    {
        [Key]
        public int QuestionnaireQuestionsAnswersID { get; set; }
        public int QuestionnaireAnswersID { get; set; }
        public int QuestionID { get; set; }
        /// <summary>
        /// The answer is stored as one string, whatever the question's data type.
        /// </summary>
        public string QuestionnaireQuestionAnswerData { get; set; }
    }

    public class QuestionnaireRelationMappingData
    {
        [Key]
        public int RelationMappingID { get; set; }
        public int QuestionaryID { get; set; }
        public int RelationID { get; set; }
    }

    public class QuestionnaireResultWithOtherData
    {
        [Key]
        public int QuestionnaireAnswersID { get; set; }
        public int QuestionaryID { get; set; }
        public int RelationID { get; set; }
        public int? SaveCount { get; set; }
        public int StatusId { get; set; }
        public string RelationName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public string DisplayName { get; set; }
        public string Title { get; set; }
        public int RelationTypeID { get; set; }
    }

    public class QuestionWithOtherData
    {
        [Key]
        public int QuestionID { get; set; }
        public int QuestionDataTypeID { get; set; }
        public int QuestionControlsID { get; set; }
        public int QuestionnaireCategoryID { get; set; }
        public string Label { get; set; }
        public string Options { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        public string QuestionDataTypeName { get; set; }
        public string QuestionnaireCategoryName { get; set; }
        public string QuestionControlsName { get; set; }
    }
}
