/*
 * Entity for a named link on a tab, tied to a security key, with query text, a target number and
 * nullable active, deleted, hidden and login token flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexURL:BaseModel<int?>
    {
        [Key]
        public int FlexURLID { get; set; }
        public string FlexURLName { get; set; }
        public string FlexURLLink { get; set; }
        public int TabID { get; set; }
        public int SecurityKeyID { get; set; }
        public bool? IsActive { get; set; }
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// TargetURL is an int?, not a string; the link text itself is FlexURLLink.
        /// </summary>
        public int? TargetURL { get; set; }
        public string QueryData { get; set; }
        public bool? GetBackofficeLoginToken { get; set; }
        public bool? Hidden { get; set; }
    }
}
