/*
 * Wraps one integer count, marked [Key] so the class has an entity key.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class DocumentCountData
    {
        [Key]
        public int Count { get; set; }
    }
}
