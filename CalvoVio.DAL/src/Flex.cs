/*
 * Entity for a titled query text tied to a security key, with an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Flex:BaseModel<int?>
    {
        [Key]
        public int FlexID { get; set; }
        public int SecurityKeyID { get; set; }
        public string QueryData { get; set; }
        public string FlexTitle { get; set; }
        public bool IsActive { get; set; }
    }
}
