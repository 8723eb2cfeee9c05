/*
 * Entity with no base class for a file tied to an email log row by EmailLogID, given as a UNC path
 * and file name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class EmailLogAttachment
    {
        #region Properties

        [Key]
        public int EmailLogAttachmentID { get; set; }
        public int EmailLogID { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public string UNCPath { get; set; }
        public string Filename { get; set; }
        /// <summary>
        /// CreatedAt and CreatedUser are nullable, unlike the ints above.
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        #endregion
    }
}
