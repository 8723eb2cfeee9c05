using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Questionnaire Setting fields
    /// </summary>
    public class QuoteQuestionnaireSettingModel
    {
        /// <summary>
        /// Get and Set the QuoteQuestionnaireSettingID
        /// </summary>
        public int QuoteQuestionnaireSettingID { get; set; }
        /// <summary>
        /// Get and Set the QuoteCategoryID
        /// </summary>
        public int QuoteCategoryID { get; set; }
        /// <summary>
        /// Get and Set the CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindID
        /// </summary>
        public int QuoteKindID { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindName
        /// </summary>
        public string QuoteKindName { get; set; }
        /// <summary>
        /// Get and Set the QuestionaryIDs
        /// </summary>
        public string QuestionaryIDs { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Get and Set the QuestionaryID
        /// </summary>
        public int? QuestionaryID { get; set; }
        /// <summary>
        /// Get and Set the Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Get and Set the QuoteTitle
        /// </summary>
        public string QuoteTitle { get; set; }
    }
}
