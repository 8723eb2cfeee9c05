using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Named security setting; inherits its timestamps from DateTimeModel rather than BaseModel.
    /// </summary>
    public class SecuritySetting : DateTimeModel
    {
        #region-Public Properties

        /// <summary>
        /// SecuritySettingID
        /// </summary>
        [Key]
        public int SecuritySettingID { get; set; }

        /// <summary>
        /// SecuritySettingName
        /// </summary>
        [Required, MaxLength(50)]
        public string SecuritySettingName { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        public int CreatedUser { get; set; }

        /// <summary>
        /// Updated By
        /// </summary>
        public int UpdatedUser { get; set; }

        #endregion
    }
}
