/*
 * Links a flex button to an action, with optional display order, key field and value, and a
 * backoffice user name.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexButtonAction:BaseModel<int?>
    {
        [Key]
        public int FlexButtonActionID { get; set; }
        public int FlexButtonID { get; set; }
        public int ActionID { get; set; }
        public int? DisplayOrder { get; set; }
        public string KeyValue { get; set; }
        public string KeyField { get; set; }
        public string BackofficeUserName { get; set; }
    }
}
