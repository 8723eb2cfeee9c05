namespace CalvoVio.Model.Helper
{
    public class HelperModel
    {
        /// <summary>
        /// StatusId of a questionnaire answer: saved as a draft, or submitted.
        /// </summary>
        public enum StatuesTypes
        {
            StatusDraft = 1,
            StatusSubmit = 2
        }
    }
}
