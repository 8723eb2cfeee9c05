/*
 * One password reset request keyed by a Guid RequestCode, for an email address and an optional
 * UserID. RequestDate and RequestCloseDate are non-nullable, so they read DateTime.MinValue when
 * unset.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class PasswordResetRequestModel
    {
        public int RequestID { get; set; }

        public string EmailAddress { get; set; }

        public int? UserID { get; set; }

        public Guid RequestCode { get; set; }

        public DateTime RequestDate { get; set; }

        public DateTime RequestCloseDate { get; set; }

        public bool Active { get; set; }
    }
}
