/*
 * Groups a list of issues under one key ID and value, together with a total count and a group
 * column ID.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class TrelloIssueModel
    {
        public int KeyId { get; set; }

        public string KeyValue { get; set; }

        /// <summary>
        /// Set on its own, so nothing here keeps it equal to the length of IssueList.
        /// </summary>
        public int TotalCount { get; set; }

        public int GroupColumnId { get; set; }

        public IList<IssueModel> IssueList { get; set; }
    }
}
