/*
 * Records a password reset request by email address, an optional user ID and a GUID code, with
 * request and close dates and an active flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PasswordResetRequest
    {
        [Key]
        public int RequestID { get; set; }
        public string EmailAddress { get; set; }
        public int? UserID { get; set; }
        public Guid RequestCode { get; set; }
        public DateTime RequestDate { get; set; }
        /// <summary>
        /// Non-nullable, so an unset close date reads DateTime.MinValue.
        /// </summary>
        public DateTime RequestCloseDate { get; set; }
        public bool Active { get; set; }
    }
}
