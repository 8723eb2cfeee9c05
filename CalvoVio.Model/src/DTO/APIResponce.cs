using System.Web;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// APIResponceData Class for Intgregation Account model
    /// </summary>
    public class APIResponce<T>
    {
        /// <summary>
        /// Wrapper for any API result. typeData holds the typed value and Data a raw string, and
        /// isEncrypted tells the reader how to treat Data.
        /// </summary>
        public string status { get; set; }
        public string Message { get; set; }
        public T typeData { get; set; }
        public string Data { get; set; }
        public bool isEncrypted { get; set; }
    }
}
