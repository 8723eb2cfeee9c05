/*
 * An output record for an OPM workflow step. It holds printer and template IDs, a UNC value and
 * file name, a phone number, sender and recipient emails, From, To, CC and BCC lines, a subject,
 * content and attachments.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WorkflowOutputRecordsOPM : BaseModel<int?>
    {
        [Key]
        public int WorkflowOutputRecordOPMID { get; set; }
        public int WorkflowTaskStepType { get; set; }
        /// <summary>
        /// Plain ints, so PrinterID and TemplateID read 0 when unset.
        /// </summary>
        public int PrinterID { get; set; }
        public int TemplateID { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public string UNC { get; set; }
        public string FileName { get; set; }
        public string Phone { get; set; }
        public string FromEmail { get; set; }
        public string ToEmail { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string ContentData { get; set; }
        public string Attachments { get; set; }
    }
}
