/*
 * Same fields as FlexButtonAction minus BackofficeUserName, plus an ActionName string carried
 * beside ActionID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexButtonActionData:BaseModel<int?>
    {
        [Key]
        public int FlexButtonActionID { get; set; }
        public int FlexButtonID { get; set; }
        public int ActionID { get; set; }
        public string ActionName { get; set; }
        /// <summary>
        /// Nullable, so an action without an order keeps null rather than 0.
        /// </summary>
        public int? DisplayOrder { get; set; }
        public string KeyValue { get; set; }
        public string KeyField { get; set; }
    }
}
