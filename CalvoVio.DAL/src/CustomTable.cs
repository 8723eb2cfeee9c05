/*
 * Entity describing a table reached through a ConnectionStringID, with a display name, its
 * original table name and a paging setting.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomTable : BaseModel<int?>
    {
        [Key]
        public int CustomTableID { get; set; }

        public int ConnectionStringID { get; set; }

        public string Name { get; set; }
        
        public string Description { get; set; }

        public string OriginalTableName { get; set; }

        public bool IsActive { get; set; }

        public bool? IsDeleted { get; set; }

        public bool? IsCustomColumnWidth { get; set; }

        /// <summary>
        /// Records per page is held as a string, so it is not checked as a number here.
        /// </summary>
        public string RecordPerPage { get; set; }
    }
}
