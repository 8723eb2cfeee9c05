/*
 * Assigns a user to a project under a designation id, with audit fields; UserID is nullable while
 * the designation id is not.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProjectAssignmentModel
    {
        public int ProjectAssignID { get; set; }
        public int ProjectID { get; set; }
        public string ProjectName { get; set; }
        public int? UserID { get; set; }
        public int UserDesignationID { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// Readable names and email held alongside the ids they describe.
        /// </summary>
        public string DisplayName { get; set; }
        public string UserDesignationName { get; set; }
        public string EmailAddress { get; set; }
    }
}
