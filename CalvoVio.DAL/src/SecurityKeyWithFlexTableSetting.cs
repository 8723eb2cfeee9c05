/*
 * Same two-field shape as SecurityKeyWithFlexChartSetting: a security key's ID, marked [Key], and
 * its name, with no BaseModel members.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class SecurityKeyWithFlexTableSetting
    {
        #region-Public Properties

        /// <summary>
        /// SecurityKeyID
        /// </summary>
        [Key]
        public int SecurityKeyID { get; set; }

        /// <summary>
        /// SecurityKeyName
        /// </summary>
        public string SecurityKeyName { get; set; }

        #endregion
    }
}
