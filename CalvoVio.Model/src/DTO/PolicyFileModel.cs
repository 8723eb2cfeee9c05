/*
 * Describes one exported file for a policy: its path, type, export number and document name, with
 * optional audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PolicyFileModel
    {
        public int PolicyFileID { get; set; }
        /// <summary>
        /// PolicyID is nullable, so a file record can exist without a policy link.
        /// </summary>
        public int? PolicyID { get; set; }
        public string ExportFilePath { get; set; }
        public string FileType { get; set; }
        public string ExportFileNo { get; set; }
        public string DocumentName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
    }
}
