/*
 * Holds one test scenario with name, description, external reference, optional start and end
 * dates, a nullable active flag, audit fields and its project ID and name.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TestScenarioModel
    {
        public int TestScenarioID { get; set; }
        public string TestScenarioName { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        /// <summary>
        /// Both dates are nullable, and nothing here checks that EndDate is not before StartDate.
        /// </summary>
        public Nullable<System.DateTime> EndDate { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable <int> TestProjectID { get; set; }
        public string TestProjectName { get; set; }
    }
}
