/*
 * Holds one flat import row that spreads a test scenario, a test case and a test action across a
 * single record. Numbered names such as Description2, ExternalReference3 and StartDate6 keep
 * repeated column names apart, and five flex fields follow.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    public class ImportTestScenarioWithOtherData
    {
        /// <summary>
        /// The key is the scenario name itself, so two rows with the same name share one key and
        /// cannot be tracked as separate entities.
        /// </summary>
        [Key]
        public string TestScenarioName { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<int> TestProjectID { get; set; }
        public Nullable<int> TestCaseID { get; set; }
        public string TestCaseName { get; set; }
        public string Description2 { get; set; }
        public string ExternalReference3 { get; set; }
        public string TestActionName { get; set; }
        public string Description4 { get; set; }
        public string ExternalReference5 { get; set; }
        public string ResponsibleReference { get; set; }
        public string ExpectedResult { get; set; }
        public Nullable<System.DateTime> DeadLine { get; set; }
        public Nullable<System.DateTime> StartDate6 { get; set; }
        public string Comment { get; set; }
        public int Sequence { get; set; }
        public int Notification { get; set; }
        public string FlexField1 { get; set; }
        public string FlexField2 { get; set; }
        public string FlexField3 { get; set; }
        public string FlexField4 { get; set; }
        public string FlexField5 { get; set; }
    }
}
