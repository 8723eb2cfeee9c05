/*
 * Quote file record keyed by QuoteFileID and tied to a quote by the required QuoteID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetQuoteFilesData
    {
        [Key]
        public int QuoteFileID { get; set; }

        public int QuoteID { get; set; }

        /// <summary>
        /// The path and file type are strings and are not checked here.
        /// </summary>
        public string ExportFilePath { get; set; }

        public string FileType { get; set; }


        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// ExportFileNo is a string, so it may hold non-numeric text.
        /// </summary>
        public string ExportFileNo { get; set; }

        public string DocumentName { get; set; }
    }
}
