/*
 * Names one user designation by its integer ID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class UserDesignation
    {
        [Key]
        public int UserDesignationID { get; set; }
        public string UserDesignationName { get; set; }
    }
}
