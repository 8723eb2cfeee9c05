/*
 * Describes a user account: name, hashed password and salt, email, activation data, lockout state,
 * last login, language, profile path and several flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class User
    {
        [Key]
        public int UserID { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings. MaxLength(64) then caps
        /// length, so a 64-character value passes and a 65-character one fails.
        /// </summary>
        [Required, MaxLength(64)]
        public string HashedPassword { get; set; }
        /// <summary>
        /// The salt is capped at 32 characters, half the hash limit, and empty values are rejected
        /// as well.
        /// </summary>
        [Required, MaxLength(32)]
        public string PasswordSaltKey { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; } 
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public bool PasswordResetRequired { get; set; }
        public bool isActive { get; set; }
        /// <summary>
        /// ActivationDate is non-nullable, so it is DateTime.MinValue when unset, unlike the
        /// nullable CreatedAt and UpdatedAt.
        /// </summary>
        public System.DateTime ActivationDate { get; set; }
        public string ActivationCode { get; set; }
        public string PreferLanguage { get; set; }
        public Nullable<System.DateTime> LastLockoutDate { get; set; }
        public Nullable<bool> IsLockedOut { get; set; }
        public Nullable<System.DateTime> UserLastLoginTime { get; set; }
        public string UserProfilePath { get; set; }
        public Nullable<bool> IsDimensionUser { get; set; }
        public Nullable<bool> IsChatEnable { get; set; }
        public string ExternalReference { get; set; } 
        public Nullable<bool> IsDeleted { get; set; }
    }
}
