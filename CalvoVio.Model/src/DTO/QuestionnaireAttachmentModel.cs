/*
 * Uploaded file for a questionnaire with string content, MIME type and float size; CreatedAt is
 * not nullable, while both links back are optional.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class QuestionnaireAttachmentModel
    {

        public int QuestionnaireAttachmentID { get; set; }
        public DateTime CreatedAt { get; set; }
        public string FileData { get; set; }
        public string MimeType { get; set; }
        public string FileName { get; set; }
        public float Filesize { get; set; }
        public int? RelationId { get; set; }
        public int? QuestionnaireAnswersID { get; set; }
    }
}
