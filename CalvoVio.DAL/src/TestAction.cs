/*
 * Describes one action of a test case, reached through TestCaseID. It holds the expected result,
 * external and responsible references, deadline and start date, and status. It also holds ordering
 * and notification values and five free-form text fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class TestAction : BaseModel<int?>
    {
        [Key]
        public int TestActionID { get; set; }
        public string TestActionName { get; set; }
        public int TestCaseID { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
        public string ResponsibleReference { get; set; }
        public string ExpectedResult { get; set; }
        public Nullable<System.DateTime> DeadLine { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public int Status { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Sequence and Notification are nullable here, unlike in TestActionData, so an action may
        /// have no position. Unset means null, not 0.
        /// </summary>
        public Nullable<int> Sequence { get; set; }
        public Nullable<int> Notification { get; set; }
        public string FlexField1 { get; set; }
        public string FlexField2 { get; set; }
        public string FlexField3 { get; set; }
        public string FlexField4 { get; set; }
        public string FlexField5 { get; set; }
    }
}
