/*
 * Entity with no base class for an imported email: sender, recipient, subject, XML, HTML and plain
 * bodies, a processed flag and log text.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class for Email Import
    /// </summary>
    public class EmailImport
    {
        #region "Properties"

        [Key]
        public int EmailImportID{ get; set; }
        public int EmailLogUniqueID{ get; set; }
        public string From { get; set; }
        public string To { get; set; }
        /// <summary>
        /// EmailDate and EmailTime are nullable ints, held apart from the non-nullable CreatedAt
        /// DateTime below.
        /// </summary>
        public int? EmailDate { get; set; }
        public int? EmailTime { get; set; }
        public string Subject { get; set; }
        public string XML{ get; set; }
        public string BodyHTML { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// Non-nullable, so an instance never given a value holds DateTime.MinValue.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public bool? IsProcessed { get; set; }
        public string EmailImportLog { get; set; }

        #endregion

    }
}
