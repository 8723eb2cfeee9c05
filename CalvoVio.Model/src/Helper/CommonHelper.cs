using System.Text.RegularExpressions;

namespace CalvoVio.Helper
{
    public class CommonHelper
    {
        /// <summary>
        /// True when the text has the form local@domain.tld with no spaces.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }
            return Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
