/*
 * Carries only a version name paired with its file name.
 */
namespace CalvoVio.Model.DTO
{
    public class UpdaterVersionSessionModel
    {
        public string VersionName { get; set; }

        public string FileName { get; set; }
    }
}
