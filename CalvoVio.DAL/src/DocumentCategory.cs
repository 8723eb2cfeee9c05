/*
 * Entity for a document category with name, description and two status flags.
 */
using System.ComponentModel.DataAnnotations;


namespace CalvoVio.DAL.Entity
{
    public class DocumentCategory : BaseModel<int?>
    {
        [Key]
        public int DocumentCategoryID { get; set; }
        public string CategoryName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Unlike IsActive, this flag is nullable, so null is kept apart from false.
        /// </summary>
        public bool? IsDeleted { get; set; }
    }
}
