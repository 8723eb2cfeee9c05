/*
 * Holds only a key and a document setting name.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DocumentSetting : BaseModel<int?>
    {
        [Key]
        public int DocumentSettingID { get; set; }

        public string DocumentSettingName { get; set; }
    }
}
