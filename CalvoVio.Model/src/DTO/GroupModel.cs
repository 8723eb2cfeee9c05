/*
 * A user group with its name, audit fields, and two nullable flags for dimension groups and for
 * the user wizard.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class GroupModel
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsDimensionsGroup { get; set; }
        public bool? AllowUserWizard { get; set; }
    }
}
