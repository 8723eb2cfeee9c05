/*
 * Assignment entity on BaseModel<Int32?>, keyed by AssignmentID, with a long count member.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetSerachAssignment : BaseModel<Int32?>
    {
        [Key]
        public int AssignmentID { get; set; }
        public string AssignmentName { get; set; }
        public Boolean IsActive { get; set; }
        /// <summary>
        /// IsDeleted is nullable, while IsActive is required.
        /// </summary>
        public Boolean? IsDeleted { get; set; }
        public string Description { get; set; }
        public long count { get; set; }
    }
}
