/*
 * Entity describing a database connection by server, database and user name, with active and
 * deleted flags and a stored password hash.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class ConnectionString : BaseModel<int?>
    {
        [Key]
        public int ConnectionStringID { get; set; }

        public string Name { get; set; }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public string UserName { get; set; }

        public bool IsActive { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// [Required] by default fails on null, empty or whitespace-only strings.
        /// </summary>
        [Required]
        public string HashedPassword { get; set; }

    
    }
}
