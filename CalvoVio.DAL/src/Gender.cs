/*
 * Lookup entity on BaseModel<Int32?> with a GenderID key, a name and separate active and deleted
 * flags.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Gender : BaseModel<Int32?>
    {
        [Key]
        public int GenderID { get; set; }
        public string GenderName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
