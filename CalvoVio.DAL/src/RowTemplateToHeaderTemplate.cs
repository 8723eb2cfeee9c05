using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Link between a page row template and a header; RowTemplateID is the key, so each row
    /// template maps to one header.
    /// </summary>
    public class RowTemplateToHeaderTemplate:BaseModel<int?>
    {
        /// <summary>
        /// Relationship ID
        /// </summary>
        [Key]
        public int RowTemplateID { get; set; }

        /// <summary>
        /// Custom page header table hold header ids
        /// </summary>
        public int CustomPageHeaderID { get; set; }

        /// <summary>
        /// Conatins Template ID
        /// </summary>
       public int CustomPageRowID { get; set; }
    }

}
