/*
 * Defines a notification with name, title, body, URL and query text, nullable toaster and email
 * flags, and optional type, email template and security key IDs.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Notification : BaseModel<int?>
    {
        [Key]
        public int NotificationID {get; set;}
        public string Name {get; set;}
        public bool? IsToaster {get; set;}
        public bool? IsEmail {get; set;}	
        public string Title {get; set;}	
        public string Body {get; set;}
        public string URL {get; set;}
        /// <summary>
        /// Query is held as plain text; this class does not run it.
        /// </summary>
        public string Query {get; set;}
        public int? NotificationTypeID {get; set;}
        public int? EmailTemplateID {get; set;}
        public int? SecurityKeyID { get; set; }
    }
}
