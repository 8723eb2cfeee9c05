/*
 * Holds one test project with name, active flag, audit fields and a permission ID.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TestProjectModel
    {
        public int TestProjectID { get; set; }
        public string TestProjectName { get; set; }
        public bool IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when no permission ID was set.
        /// </summary>
        public int TestProjectPermissionId { get; set; }
    }
}
