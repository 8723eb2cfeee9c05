/*
 * Stores one message from one user ID to another, with its send time and an offline flag; every
 * field is non-nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class MessageManagement
    {
        [Key]
        public int MessageID { get; set; }
        public int FromUserID { get; set; }
        public int ToUserID { get; set; }
        public string Message { get; set; }
        public DateTime SendDateTime { get; set; }
        public bool IsOffline { get; set; }
    }
}
