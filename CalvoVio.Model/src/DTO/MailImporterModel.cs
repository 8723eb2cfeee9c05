/*
 * Configures one mail import: the mailbox, an application, a subject filter, an active flag and
 * audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class MailImporterModel
    {
        public int MailImporterID { get; set; }
        public string MailBox { get; set; }
        public string Application { get; set; }
        /// <summary>
        /// A plain string, and this class applies no matching with it.
        /// </summary>
        public string SubjectFilter { get; set; }
        public bool IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
