/*
 * Read shape with every property of CustomPageHeaderTemplate plus SecurityKeyName, lacking the
 * BaseModel audit fields; CustomPageHeaderID stays the key.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomPageHeaderTemplateOtherData
    {
        [Key]
        public int CustomPageHeaderID { get; set; }

        public string HeaderTemplateName { get; set; }

        public string HeaderTemplateQuery { get; set; }

        public int SecurityKeyID { get; set; }

        public string SecurityKeyName { get; set; }

        public bool IsActive { get; set; }
       
        public string HeaderTemplateAliase { get; set; }
    }
}
