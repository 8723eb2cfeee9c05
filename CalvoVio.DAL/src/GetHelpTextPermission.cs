/*
 * Help text data with its permission id, keyed by HelpTextID, plus a HelpTextKey string.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetHelpTextPermission
    {
        [Key]
        public int HelpTextID { get; set; }
        public int SecurityKeyID { get; set; }
        /// <summary>
        /// Default and override values are held as separate En and Nl strings, and nothing here
        /// chooses between them.
        /// </summary>
        public string DefaultEnValue { get; set; }
        public string DefaultNlValue { get; set; }
        public string OverrideEnValue { get; set; }
        public string OverrideNlValue { get; set; }
        public bool IsSystem { get; set; }
        /// <summary>
        /// IsActive is nullable, while IsSystem is required.
        /// </summary>
        public bool? IsActive { get; set; }
        public string HelpTextKey { get; set; }
        public int HelpTextPermissionId { get; set; }
    }
}
