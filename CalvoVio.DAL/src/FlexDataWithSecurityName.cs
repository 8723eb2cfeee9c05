using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to Flex Data with security name
    /// </summary>
    public class FlexDataWithSecurityName:BaseModel<int?>
    {
        [Key]
        public int FlexID { get; set; }
        public int SecurityKeyID { get; set; }
        public string QueryData { get; set; }
        public string FlexTitle { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Added beside Flex's columns; keep the others matching Flex.
        /// </summary>
        public string SecurityKeyName { get; set; }
    }
}
