/*
 * Entity holding layout text for the dashboard, login, forgot-password and reset-password screens,
 * a logo path and a nullable notifications flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class ConfigurationSetting : BaseModel<int?>
    {
        [Key]
        public int ConfigurationSettingID { get; set; }

        public string LayoutDeshboardDetail { get; set; }

        public string LayoutLoginDetail { get; set; }

        /// <summary>
        /// Limits the path to 200 characters for validation and column size.
        /// </summary>
        [MaxLength(200)]
        public string LogoPath { get; set; }

        public string LayoutForgotPasswordDetail { get; set; }

        public string LayoutResetPasswordDetail { get; set; }

        public bool? IsNotifications { get; set; }
        
    }
}
