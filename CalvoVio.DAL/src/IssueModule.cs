/*
 * Links a required project module to an issue and/or an issue preset; both of those IDs are
 * nullable.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class IssueModule : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssueModuleID { get; set; }
        public Nullable<int> IssueID { get; set; }
        public int ProjectModuleID { get; set; }
        public Nullable<int> IssuePresetID { get; set; }
    }
}
