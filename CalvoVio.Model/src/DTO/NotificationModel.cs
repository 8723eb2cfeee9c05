/*
 * Plain data holder for one notification: name, title, body and URL, toaster and email flags, an
 * optional security key, query text, type and email template ids, and creator and updater ids.
 */
namespace CalvoVio.Model.DTO
{
    public class NotificationModel
    {
        public int NotificationID { get; set; }
        public string Name { get; set; }
        public bool? IsToaster { get; set; }
        public bool? IsEmail { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string URL { get; set; }
        public int? SecurityKeyID { get; set; }
        public string Query { get; set; }
        public int? NotificationTypeID { get; set; }
        public int? EmailTemplateID { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
    }
}
