/*
 * Describes a named database connection by server, database, user name and a password field, with
 * non-nullable active and deleted flags and nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ConnectionStringModel
    {
        public int ConnectionStringID { get; set; }
        public string Name { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Only the value placed here is carried; this class does no hashing of its own.
        /// </summary>
        public string HashedPassword { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
