/*
 * Links a required release to an issue and/or an issue preset; IssueID and IssuePresetID are
 * nullable.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class IssueRelease : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssueReleaseID { get; set; }
        public Nullable<int> IssueID { get; set; }
        public int ReleaseID { get; set; }
        public Nullable<int> IssuePresetID { get; set; }
    }
}
