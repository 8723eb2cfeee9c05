namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details provides QuestionWithOtherDataModel 
    /// </summary>
    public class QuestionWithOtherDataModel
    {
        /// <summary>
        /// gets or sets the QuestionID
        /// </summary>
        public int QuestionID { get; set; }       
        /// <summary>
        /// gets or sets the QuestionDataTypeID
        /// </summary>
        public int QuestionDataTypeID { get; set; }
        /// <summary>
        /// gets or sets the QuestionControlsID
        /// </summary>
        public int QuestionControlsID { get; set; }
        /// <summary>
        /// gets or sets the QuestionnaireCategoryID
        /// </summary>
        public int QuestionnaireCategoryID { get; set; }
        /// <summary>
        /// gets or sets the Label
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// gets or sets the options
        /// </summary>
        public string Options { get; set; }
        /// <summary>
        /// gets or sets the description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// gets or sets the required
        /// </summary>
        public bool Required { get; set; }      /// <summary>
        /// gets or sets the QuestionDataTypeName
        /// </summary>
        public string QuestionDataTypeName { get; set; }
        /// <summary>
        /// gets or sets the QuestionnaireCategoryName
        /// </summary>
        public string QuestionnaireCategoryName { get; set; }
        /// <summary>
        /// gets or sets the QuestionControlsName
        /// </summary>
        public string QuestionControlsName { get; set; }
    }

}
