/*
 * Entity for one logged action by a user against a security key id and key field, holding the
 * previous and current values as strings, without BaseModel fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class AuditLog 
    {
        [Key]
        public int AuditLogID { get; set; }

        public int UserID { get; set; }

        public int SecurityKeyID { get; set; }

        public string Action { get; set; }

        public DateTime ActionDate { get; set; }

        public string PreviousValue { get; set; }

        public string CurrentValue { get; set; }

        public string KeyField { get; set; }
    }
}
