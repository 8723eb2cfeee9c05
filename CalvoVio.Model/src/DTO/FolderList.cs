/*
 * A minimal folder entry with only its ID and name.
 */
namespace CalvoVio.Model.DTO
{
    public class FolderList
    {
        public int FolderID { get; set; }
        public string FolderName { get; set; }
    }
}
