/*
 * Entity for a named row template with a body and a query string, tied to a security key id, with
 * BaseModel audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomPageRowTemplate : BaseModel<int?>
    {
        [Key]
        public int CustomPageRowID { get; set; }
        
        public string RowTemplateBody { get; set; }
        
        public string RowTemplateName { get; set; }
        
        public string RowTemplateQuery { get; set; }

        public int SecurityKeyID { get; set; }

        public bool IsActive { get; set; }
    }
}
