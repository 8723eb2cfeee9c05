/*
 * Holds login fields for a user ID: user name, hashed password, salt and email. It has none of the
 * Required or MaxLength attributes that User applies.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class UpdaterUser
    {
        [Key]
        public int UpdaterUserID { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string HashedPassword { get; set; }
        public string PasswordSaltKey { get; set; }
        public string EmailAddress { get; set; }
    }
}
