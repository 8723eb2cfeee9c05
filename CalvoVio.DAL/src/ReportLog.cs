using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Log row without BaseModel, so it carries only its own CreatedDate.
    /// </summary>
    public class ReportLog
    {
        #region-Public Properties

        /// <summary>
        /// ReportLog Unique ID
        /// </summary>
        [Key]
        public int ReportLogID { get; set; }

        /// <summary>
        /// IPaddress
        /// </summary>
        [MaxLength(20)]
        public string IPAddress { get; set; }

        /// <summary>
        /// Report Custom Message
        /// </summary>
        public string CustomMessage { get; set; }

        /// <summary>
        /// Module name
        /// </summary>
        [MaxLength(100)]
        public string ModuleName { get; set; }

        /// <summary>
        /// Tracking code
        /// </summary>
        public string TrackTrace { get; set; }

        /// <summary>
        /// System message
        /// </summary>
        public string SystemMessage { get; set; }

        /// <summary>
        /// Log type
        /// </summary>
        [MaxLength(20)]
        public string LogType { get; set; }

        /// <summary>
        /// Date
        /// </summary>
        public DateTime CreatedDate { get; set; }

        #endregion
    }
}
