/*
 * A notification type lookup row with name, description, an IsActive flag and audit fields;
 * NotificationLogModel.NotificationTypeID refers to it by id.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class NotificationTypeModel
    {
        public int NotificationTypeID { get; set; }

        public string NotificationTypeName { get; set; }

        public string NotificationTypeDescription { get; set; }

        public bool IsActive { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
    }
}
