namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details ProQuote version File Model 
    /// </summary>
    public class QuoteVersionFilesModel
    {
        /// <summary>
        /// Get and Set the QuoteFileID
        /// </summary>
        public int QuoteFileID { get; set; }
        /// <summary>
        /// Get and Set the QuoteID
        /// </summary>
        public int QuoteID { get; set; }
        /// <summary>
        /// Get and Set the ExportFilePath
        /// </summary>
        public string ExportFilePath { get; set; }
        /// <summary>
        /// Get and Set the FileType
        /// </summary>
        public string FileType { get; set; }
        /// <summary>
        /// Get and Set the ExportFileNo
        /// </summary>
        public string ExportFileNo { get; set; }
        /// <summary>
        /// Get and Set the DocumentName 
        /// </summary>
        public string DocumentName { get; set; }
    }

}
