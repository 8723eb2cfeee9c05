/*
 * Minimal issue record: an IssueID key and an IssueName string.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAllIssueByUser
    {
        [Key]
        public int IssueID { get; set; }

        public string IssueName { get; set; }
    }
}
