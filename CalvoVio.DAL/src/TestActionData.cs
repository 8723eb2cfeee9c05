/*
 * Carries the TestAction fields plus IsResponsible and ResponsibleName, and derives from
 * BaseModel<int?>.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class TestActionData : BaseModel<int?>
    {
        [Key]
        public int TestActionID { get; set; }
        public string TestActionName { get; set; }
        public int TestCaseID { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
        public string ResponsibleReference { get; set; }
        public string ExpectedResult { get; set; }
        /// <summary>
        /// DeadLine, Sequence and Notification are non-nullable here, though they are nullable in
        /// TestAction. When unset they read as DateTime.MinValue or 0, never as null.
        /// </summary>
        public System.DateTime DeadLine { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public int Status { get; set; }
        public string Comment { get; set; }
        public int Sequence { get; set; }
        public int Notification { get; set; }
        public string FlexField1 { get; set; }
        public string FlexField2 { get; set; }
        public string FlexField3 { get; set; }
        public string FlexField4 { get; set; }
        public string FlexField5 { get; set; }
        /// <summary>
        /// IsResponsible stays nullable, so it may be true, false or unset.
        /// </summary>
        public Nullable<bool> IsResponsible { get; set; }
        public string ResponsibleName { get; set; }
    }
}
