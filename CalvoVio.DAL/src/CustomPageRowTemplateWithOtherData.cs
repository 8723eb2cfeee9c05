/*
 * Read shape with every property of CustomPageRowTemplate plus SecurityKeyName, lacking the
 * BaseModel audit fields; CustomPageRowID stays the key.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomPageRowTemplateWithOtherData
    {
        [Key]
        public int CustomPageRowID { get; set; }

        public string RowTemplateBody { get; set; }

        
        public string RowTemplateName { get; set; }

        public string RowTemplateQuery { get; set; }
        
        public int SecurityKeyID { get; set; }
     
        public bool IsActive { get; set; }

        public string SecurityKeyName { get; set; }
    }
}
