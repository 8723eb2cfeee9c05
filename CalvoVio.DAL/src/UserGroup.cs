/*
 * Links a nullable user ID to a group ID, with creator and updater IDs, and derives from
 * DateTimeModel.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class UserGroup : DateTimeModel
    {
        [Key]
        public int UserGroupID { get; set; }
        /// <summary>
        /// GroupID is a non-nullable int, so Required is always met, even by 0.
        /// </summary>
        [Required]
        public int GroupID { get; set; }
        public Nullable<int> UserID { get; set; }
        public int CreatedUser { get; set; }
        public int UpdatedUser { get; set; }
    }
}
