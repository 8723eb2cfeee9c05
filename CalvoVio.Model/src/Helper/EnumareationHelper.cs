namespace CalvoVio.Model.Helper
{
    public class EnumareationHelper
    {
        /// <summary>
        /// RelationTypeID of a questionnaire link; 9 is the lead flow link the lead questionnaire
        /// permissions use.
        /// </summary>
        public enum RelationType
        {
            LeadFlow = 9
        }
    }
}
