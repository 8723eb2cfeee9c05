/*
 * Flattens a FlexButton's fields together with one action's fields and one URL's fields into a
 * single object.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexButtonData:BaseModel<int?>
    {
        [Key]
        public int FlexButtonID { get; set; }
        public string Name { get; set; }
        public int TabID { get; set; }
        public int SecurityKeyID { get; set; }
        public bool? IsActive { get; set; }
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// From here on every field is nullable or a string, so a button with no action or URL
        /// values can still be held.
        /// </summary>
        public int? ActionID { get; set; }
        public int? DisplayOrder { get; set; }
        public int? FlexButtonActionID { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public int? FlexURLID { get; set; }
        public string FlexURLLink { get; set; }
        public string QueryData { get; set; }
        public int? TargetURL { get; set; }
    }
}
