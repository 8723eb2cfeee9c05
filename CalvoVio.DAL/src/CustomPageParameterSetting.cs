/*
 * Entity pairing a header placeholder of one header template with a row parameter of one row
 * template, by int ids.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomPageParameterSetting : BaseModel<int?>
    {
        [Key]
        public int ParameterID { get; set; }

        public int CustomPageHeaderID { get; set; }
        
        public string HeaderPlaceholder { get; set; }

        public int CustomPageRowID { get; set; }

        public string RowParameter { get; set; }
    }
}
