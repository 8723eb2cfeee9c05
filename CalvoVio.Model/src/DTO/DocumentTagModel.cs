/*
 * Links a tag to a portal document and also carries the tag's name.
 */
namespace CalvoVio.Model.DTO
{
    public class DocumentTagModel
    {
        public int DocumentTagID { get; set; }
        public int SynergyPortalDocumentID { get; set; }
        public int TagID { get; set; }
        public string TagName { get; set; }
    }
}
