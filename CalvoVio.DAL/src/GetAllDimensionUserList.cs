/*
 * User row keyed by UserID, holding login data, profile data and several flags.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAllDimensionUserList
    {
        [Key]
        public int UserID { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Only the hash and salt are held, both as strings; there is no plain password member.
        /// </summary>
        public string HashedPassword { get; set; }

        public string PasswordSaltKey { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }

        public bool PasswordResetRequired { get; set; }

        /// <summary>
        /// isActive is a required bool, while IsDimensionUser, IsChatEnable and IsDeleted are
        /// nullable and may be null.
        /// </summary>
        public Boolean isActive { get; set; }

        /// <summary>
        /// ActivationDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime ActivationDate { get; set; }

        public string ActivationCode { get; set; }

        public string UserProfilePath { get; set; }

        public Boolean? IsDimensionUser { get; set; }

        public Boolean? IsChatEnable { get; set; }

        public string ExternalReference { get; set; }

        public Boolean? IsDeleted { get; set; }
    }
}
