/*
 * Entity for a named header template holding a query string and an alias, tied to a security key
 * id, with BaseModel audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomPageHeaderTemplate : BaseModel<int?>
    {
        [Key]
        public int CustomPageHeaderID { get; set; }

        public string HeaderTemplateName { get; set; }

        public string HeaderTemplateQuery { get; set; }

        public int SecurityKeyID { get; set; }

        public bool IsActive { get; set; }

       
        public string HeaderTemplateAliase { get; set; }
    }
}
