/*
 * Links a user ID to a role ID, with nullable creator and updater IDs, and derives from
 * DateTimeModel.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class UserRole : DateTimeModel
    {
        [Key]
        public int UserRoleID { get; set; }
        /// <summary>
        /// RoleID and UserID are non-nullable ints, so Required is always met; an unset value is 0.
        /// </summary>
        [Required]
        public int RoleID { get; set; }
        [Required]
        public int UserID { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
    }
}
