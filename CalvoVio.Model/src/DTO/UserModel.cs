/*
 * Carries a user account's data between layers: identity and hashed credentials, activation and
 * lockout state, login tracking, and per-module setting fields that mirror the user-setting
 * record.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class UserModel
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string HashedPassword { get; set; }
        public string PasswordSaltKey { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public bool PasswordResetRequired { get; set; }
        public bool isActive { get; set; }
        public DateTime ActivationDate { get; set; }
        public string ActivationCode { get; set; }
        public string NewPassword { get; set; }
        public string PreferLanguage { get; set; }
        /// <summary>
        /// These mirror UserSettingModel's fields but are nullable here, so a user can be carried
        /// without any setting attached.
        /// </summary>
        public int? UserSettingID { get; set; }
        public int? ModuleID { get; set; }
        public bool? IsDefault { get; set; }
        public bool? IsLockedOut { get; set; }
        public DateTime? LastLockoutDate { get; set; }
        public DateTime? UserLastLoginTime { get; set; }
        /// <summary>
        /// AllowNoOfLoginAttempt and lockMinute are plain ints, so an unset value reads as zero
        /// rather than null.
        /// </summary>
        public int AllowNoOfLoginAttempt { get; set; }
        public int lockMinute { get; set; }
        public DateTime SessionStartTime { get; set; }
        public int LoginCount { get; set; }
        public bool EnableLockUser { get; set; }
        public string UserProfilePath { get; set; }
        public bool? IsDimensionUser { get; set; }
        public bool? IsChatEnable { get; set; }
        public string ExternalReference { get; set; }
        public bool? IsDeleted { get; set; }
    }

}
