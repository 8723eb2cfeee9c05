using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Security settings row; the numeric limits have no range checks here, so 0 or negative values
    /// are stored as given.
    /// </summary>
    public class SecurityConfiguration:BaseModel<int?>
    {
        /// <summary>
        /// SecurityConfigurationID
        /// </summary>
        [Key]
        public int SecurityConfigurationID { get; set; }

        /// <summary>
        /// EnableCaptcha
        /// </summary>
        public bool EnableCaptcha { get; set; }

        /// <summary>
        /// lockMinute
        /// </summary>
        public int lockMinute { get; set; }

        /// <summary>
        /// AllowNoOfLoginAttempt
        /// </summary>
        public int AllowNoOfLoginAttempt { get; set; }

        /// <summary>
        /// SessionTimeOut
        /// </summary>
        public int SessionTimeOut { get; set; }

        /// <summary>
        /// EnableLockUser
        /// </summary>
        public bool EnableLockUser { get; set; }

        /// <summary>
        /// Enable Flex Permission
        /// </summary>
        public bool EnableFlex { get; set; }
        
        /// <summary>
        /// Enable Graphs Permission
        /// </summary>
        public bool EnableGraphs { get; set; }

        /// <summary>
        /// PasswordMinimumLength
        /// </summary>
        public int PasswordMinimumLength { get; set; }

        /// <summary>
        /// NumberInPassword
        /// </summary>
        public int NumberInPassword { get; set; }

        /// <summary>
        /// StrangeInPassword
        /// </summary>
        public int StrangeInPassword { get; set; }

        /// <summary>
        /// EnablePassword
        /// </summary>
        public bool EnablePassword { get; set; }

        /// <summary>
        /// Count of Characters
        /// </summary>
        public int CharacterInPassword { get; set; }

        /// <summary>
        /// IsUseSamePassword
        /// </summary>
        public bool IsUseSamePassword { get; set; }

        /// <summary>
        /// UnlimitedSessionTime
        /// </summary>
        public bool UnlimitedSessionTime { get; set; }

        /// <summary>
        /// Nullable spam limits: at most AllowEmailPerPeriod emails per PeriodInMinutes, for
        /// example 5 per 10 minutes; null means not set.
        /// </summary>
        public int? AllowEmailPerPeriod { get; set; }

        public int? PeriodInMinutes { get; set; }

        /// <summary>
        /// Null means not set.
        /// </summary>
        public bool? IsPreventSpam { get; set; }

    }
}
