/*
 * Same properties as FlexURL plus TabName and SecurityKeyName, strings placed next to TabID and
 * SecurityKeyID so one object holds both IDs and names.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexURLDataWithSecurityName:BaseModel<int?>
    {
        [Key]
        public int FlexURLID { get; set; }
        public string FlexURLName { get; set; }
        public string FlexURLLink { get; set; }
        public int TabID { get; set; }
        public string TabName { get; set; }
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName{ get; set; }
        public bool? IsActive { get; set; }
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// TargetURL and the nullable flags keep null as a state distinct from 0 or false.
        /// </summary>
        public int? TargetURL { get; set; }
        public string QueryData { get; set; }
        public bool? GetBackofficeLoginToken { get; set; }
        public bool? Hidden { get; set; }
    }
}
