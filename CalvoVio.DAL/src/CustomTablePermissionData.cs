/*
 * Read shape combining CustomTable fields with a CustomTablePermissionId, keyed by CustomTableID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomTablePermissionData : BaseModel<int?>
    {
        [Key]
        public int CustomTableID { get; set; }

        public int ConnectionStringID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string OriginalTableName { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Unlike CustomTable, IsDeleted is a non-nullable bool here, and IsCustomColumnWidth is
        /// absent.
        /// </summary>
        public bool IsDeleted { get; set; }

        public int CustomTablePermissionId { get; set; }

       
        public string RecordPerPage { get; set; }
    }
}
