/*
 * One flat row that holds the same fields as the three nested import models, with scenario, case
 * and action values side by side.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ImportTestScenarioWithOtherModel
    {
        public string TestScenarioName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
        public bool? IsActive { get; set; }
        public string TestCaseName { get; set; }
        /// <summary>
        /// The numbered names, such as ExternalReference3, Description2 and StartDate6, sit beside
        /// TestCaseName or TestActionName, which keeps them apart from the scenario fields of the
        /// same name.
        /// </summary>
        public string ExternalReference3 { get; set; }
        public string Description2 { get; set; }
        public string TestActionName { get; set; }
        /// <summary>
        /// TestCaseID and TestProjectID are nullable here, while TestProjectID in
        /// ImportTestScenarioModel is a plain int.
        /// </summary>
        public int? TestCaseID { get; set; }
        public int? TestProjectID { get; set; }
        public string ExternalReference5 { get; set; }
        public string Description4 { get; set; }
        public DateTime? DeadLine { get; set; }
        public DateTime? StartDate6 { get; set; }
        public string FlexField1 { get; set; }
        public string FlexField2 { get; set; }
        public string FlexField3 { get; set; }
        public string FlexField4 { get; set; }
        public string FlexField5 { get; set; }
        public string Comment { get; set; }
        public string ExpectedResult { get; set; }
        public string ResponsibleReference { get; set; }
        /// <summary>
        /// Notification and Sequence are plain ints, as they are in ImportTestActionModel.
        /// </summary>
        public int Notification { get; set; }
        public int Sequence { get; set; }
        public string Status { get; set; }
    }
}
