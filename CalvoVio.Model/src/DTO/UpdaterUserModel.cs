/*
 * Links an updater account to a user ID and carries its name and email address, along with the
 * hashed password and salt as plain strings.
 */
namespace CalvoVio.Model.DTO
{
    public class UpdaterUserModel
    {
        public int UpdaterUserID { get; set; }

        public string UserName { get; set; }

        public int UserID { get; set; }

        public string HashedPassword { get; set; }

        public string PasswordSaltKey { get; set; }

        public string EmailAddress { get; set; }
    }
}
