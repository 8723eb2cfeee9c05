/*
 * ProjectAssignment ties a user and a designation to a project. ProjectAssignmentDataByProjectID
 * repeats those ids and adds the user's display name, email address and designation name.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class ProjectAssignment : BaseModel<int?>
    {
        [Key]
        public int ProjectAssignID { get; set; }
        public int ProjectID { get; set; }
        /// <summary>
        /// UserID is nullable, so an assignment row may have a designation without a user.
        /// </summary>
        public int? UserID { get; set; }
        public int UserDesignationID { get; set; }
    }

    public class ProjectAssignmentDataByProjectID
    {
        [Key]
        public int ProjectAssignID { get; set; }
        public int ProjectID { get; set; }
        public int? UserID { get; set; }
        public int UserDesignationID { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string UserDesignationName { get; set; }
    }
}
