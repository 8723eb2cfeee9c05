/*
 * Lookup row for a notification type, with a name, a description and an active flag that defaults
 * to false.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class NotificationType : BaseModel<int?>
    {     
        [Key]
        public int NotificationTypeID { get; set; }
        public string NotificationTypeName { get; set; }
        public string NotificationTypeDescription { get; set; }
        public bool IsActive { get; set; }
    }
}
