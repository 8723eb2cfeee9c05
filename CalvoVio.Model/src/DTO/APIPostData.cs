namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// APIModel Class for get API Responce model
    /// </summary>
    public class APIPostData
    {
        /// <summary>
        /// The whole payload travels as one string. Its format is agreed between the caller and the
        /// endpoint.
        /// </summary>
        public string data { get; set; }
    }
}
