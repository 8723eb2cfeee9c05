/*
 * Carries one mail attachment as its content string, content type and file name.
 */
namespace CalvoVio.Model.DTO
{
    public class FlowMailerAttachmentModel
    {
        public string Content { get; set; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
    }
}
