/*
 * Links a release, by ID and by name, to an issue and/or an issue preset, with audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class IssueReleaseModel
    {
        public int IssueReleaseID { get; set; }
        /// <summary>
        /// IssueID and IssuePresetID are both nullable, so this class does not force exactly one of
        /// them to be set.
        /// </summary>
        public Nullable<int> IssueID { get; set; }
        public int ReleaseID { get; set; }
        public string ReleaseName { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> IssuePresetID { get; set; }
    }
}
