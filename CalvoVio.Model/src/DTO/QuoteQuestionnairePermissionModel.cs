using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote QuestionnairePermission fields
    /// </summary>
    public class QuoteQuestionnairePermissionModel
    {
        /// <summary>
        /// Get and Set the QuoteQuestionnairePermissionID
        /// </summary>
        public int QuoteQuestionnairePermissionID { get; set; }
        /// <summary>
        /// Get and Set the QuestionaryID
        /// </summary>
        public int? QuestionaryID { get; set; }
        /// <summary>
        /// Get and Set the RelationTypeID
        /// </summary>
        public int? RelationTypeID { get; set; }
        /// <summary>
        /// Get and Set the OrderIndex
        /// </summary>
        public int? OrderIndex { get; set; }
        /// <summary>
        /// Get and Set the Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
    }
}
