/*
 * Holds the text messages for one form's save, error, validation and other outcomes. The
 * non-nullable WebFormID reads 0 when it is unset.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WebFormMessage : BaseModel<int?>
    {
        [Key]
        public int WebFormMessageID { get; set; }
        public int WebFormID { get; set; }
        public string SaveMessage { get; set; }
        public string ErrorMessage { get; set; }
        public string ValidationMessage { get; set; }
        public string SaveAndCloseMessage { get; set; }
        public string CodeNotUseMessage { get; set; }
        public string SavedStatusWrong { get; set; }
    }
}
