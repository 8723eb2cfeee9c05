/*
 * Holds the application's layout settings: dashboard, login, forgot-password and reset-password
 * detail strings, a logo path, a nullable notifications flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ConfigurationSettingModel
    {
        public int ConfigurationSettingID { get; set; }
        public string LayoutDeshboardDetail { get; set; }
        public string LayoutLoginDetail { get; set; }
        public string LogoPath { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string LayoutForgotPasswordDetail { get; set; }
        public string LayoutResetPasswordDetail { get; set; }
        /// <summary>
        /// Nullable, so null is distinct from false and must be handled by readers.
        /// </summary>
        public Nullable<bool> IsNotifications { get; set; }
    }
}
