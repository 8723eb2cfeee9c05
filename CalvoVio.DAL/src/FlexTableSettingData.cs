/*
 * Same fields as FlexTableSetting plus SecurityKeyName, with no base class.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexTableSettingData
    {
        #region Properties
        [Key]
        public int FlexTableSettingID { get; set; }

        public int SecurityKeyID { get; set; }

        public string SecurityKeyName { get; set; }

        public bool EnableFlexTable { get; set; }
        #endregion
    }
}
