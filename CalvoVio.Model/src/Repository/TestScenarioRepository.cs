/*
 * Reads and writes test scenarios through the Entity Framework context inherited from
 * BaseRepository, turning entities into the DTO models the callers get back. Read methods build a
 * list of scenarios, each holding its test cases, in one of two ways: LINQ over active scenarios,
 * or stored procedures filtered by user. Write methods copy model fields onto an entity, set the
 * audit fields from SessionHelper.UserID, and leave saving to AddNew or Update. Delete only clears
 * IsActive. Most failures are logged through ErrorLogHandling and rethrown, while validation
 * failures on insert and update are logged and turned into 0 or false.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using CalvoVio.ErrorHanddling;



#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository to get test scenario.
    /// </summary>
    public class TestScenarioRepository : BaseRepository<TestScenario, CalvoVioDBContext>, ITestScenarioRepository
    {
        /// <summary>
        /// Get Test Case And Scenarios.
        /// </summary>
        /// <returns></returns>
        public IList<TestCaseScenarioModel> GetTestCaseAndScenarios()
        {
            // Any exception from the queries or the mapping is logged and then rethrown, so
            // callers still see the failure.
            try
            {
                // ToList runs the query at once; the test-case query inside the loop then issues
                // one more database round trip per active scenario.
                var testscenarios = dataContext.TestScenarios.Where(tc => tc.IsActive == true).ToList();
                List<TestCaseScenarioModel> testCaseScenarioList = new List<TestCaseScenarioModel>();
                // ToList never returns null, so this branch always runs; with no active scenarios
                // the result is simply an empty list.
                if (testscenarios != null)
                {
                    foreach (var testscenario in testscenarios)
                    {
                        TestCaseScenarioModel testCaseScenarioModel = new TestCaseScenarioModel();
                        // Test cases are not filtered on any active flag, so every case tied to an
                        // active scenario is returned.
                        List<TestCase> testCases = dataContext.TestCases.Where(ts => ts.TestScenarioID == testscenario.TestScenarioID).ToList();
                        List<TestCaseModel> testCaseList = new List<TestCaseModel>();
                        foreach (var testCase in testCases)
                        {
                            TestCaseModel testCaseModel = new TestCaseModel();
                            testCaseModel.TestScenarioID = testCase.TestScenarioID;
                            testCaseModel.TestCaseName = testCase.TestCaseName;
                            testCaseModel.TestCaseID = testCase.TestCaseID;
                            testCaseModel.Description = testCase.Description;
                            testCaseModel.ExternalReference = testCase.ExternalReference;
                            testCaseModel.CreatedAt = testCase.CreatedAt;
                            testCaseModel.UpdatedAt = testCase.UpdatedAt;
                            testCaseModel.UpdatedUser = testCase.UpdatedUser;
                            testCaseModel.CreatedUser = testCase.CreatedUser;
                            testCaseList.Add(testCaseModel);
                        }
                        testCaseScenarioModel.TestScenarioID = testscenario.TestScenarioID;
                        testCaseScenarioModel.TestScenarioName = testscenario.TestScenarioName;
                        testCaseScenarioModel.TestCases = testCaseList;
                        testCaseScenarioList.Add(testCaseScenarioModel);
                    }
                }
                // Sorting happens in memory after all scenarios are built, using the default
                // string comparer; for example "Login" and "Checkout" come back as "Checkout",
                // "Login".
                var detmp = testCaseScenarioList.OrderBy(ta => ta.TestScenarioName).ToList();
                return detmp;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                // The empty first argument and "System" are the fixed values every logging call in
                // this class passes; the third argument names the failing method for the log.
                objErrorLog.SaveError("", "System", "TestScenarioRepository/GetTestCaseAndScenarios", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Case And Scenarios");
                throw ex;
            }
        }

        /// <summary>
        /// Get Test Case And Scenarios by user id.
        /// </summary>
        /// <returns></returns>
        public IList<TestCaseScenarioModel> GetTestCaseAndScenariosByUserID(int userID)
        {
            try
            {
                // The user ID is bound to @p0 as a parameter, so which scenarios appear is decided
                // by the stored procedure, not by the IsActive filter the LINQ methods use.
                List<TestScenario> testscenarios = dataContext.TestScenarios.SqlQuery("dbo.GetTestScenariosByTestCaseAndUserID @p0", userID).ToList();
                List<TestCaseScenarioModel> testCaseScenarioList = new List<TestCaseScenarioModel>();
                if (testscenarios != null)
                {
                    // The connection is closed only after ToList has read every scenario row, and
                    // before the per-scenario test-case queries run.
                    dataContext.Database.Connection.Close();
                    foreach (var testscenario in testscenarios)
                    {
                        // At this stage only the ID and name are filled in; TestCases is set in
                        // the second loop below.
                        TestCaseScenarioModel testCaseScenarioModel = new TestCaseScenarioModel();
                        testCaseScenarioModel.TestScenarioID = testscenario.TestScenarioID;
                        testCaseScenarioModel.TestScenarioName = testscenario.TestScenarioName;
                        testCaseScenarioList.Add(testCaseScenarioModel);
                    }
                }

                // A second pass calls another procedure once per scenario, with the scenario ID as
                // @p0 and the user ID as @p1, so a scenario's case list can be empty when the
                // procedure returns nothing for that user.
                foreach (var testCaseScenario in testCaseScenarioList)
                {
                    List<TestCase> testCases = dataContext.TestCases.SqlQuery("dbo.GetTestCaseByUserID @p0, @p1", testCaseScenario.TestScenarioID, userID).ToList();
                    List<TestCaseModel> testCaseList = new List<TestCaseModel>();
                    foreach (var testCase in testCases)
                    {
                        TestCaseModel testCaseModel = new TestCaseModel();
                        testCaseModel.TestScenarioID = testCase.TestScenarioID;
                        testCaseModel.TestCaseName = testCase.TestCaseName;
                        testCaseModel.TestCaseID = testCase.TestCaseID;
                        testCaseModel.Description = testCase.Description;
                        testCaseModel.ExternalReference = testCase.ExternalReference;
                        testCaseModel.CreatedAt = testCase.CreatedAt;
                        testCaseModel.UpdatedAt = testCase.UpdatedAt;
                        testCaseModel.UpdatedUser = testCase.UpdatedUser;
                        testCaseModel.CreatedUser = testCase.CreatedUser;
                        testCaseList.Add(testCaseModel);
                    }
                    testCaseScenario.TestCases = testCaseList;
                }
                // Unlike the LINQ-based methods, this list is not sorted again; it keeps the order
                // in which the procedure returned the scenarios.
                return testCaseScenarioList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "TestScenarioRepository/GetTestCaseAndScenariosByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Case And Scenarios By UserID");
                throw ex;
            }
        }

        /// <summary>
        /// Get all test scenario.
        /// </summary>
        /// <returns></returns>
        public IList<TestScenarioModel> GetAllTestScenario()
        {
            try
            {
                // The whole projection, including the project-name lookup and the sort, is turned
                // into one SQL query, so the order follows the database collation and not the .NET
                // comparer.
                var testscenariolist = dataContext.TestScenarios.Where(testscenario => testscenario.IsActive == true)
                    .Select(testscenario => new TestScenarioModel
                    {
                        TestScenarioID = testscenario.TestScenarioID,
                        TestScenarioName = testscenario.TestScenarioName,
                        Description = testscenario.Description,
                        StartDate = testscenario.StartDate,
                        EndDate = testscenario.EndDate,
                        IsActive = testscenario.IsActive,
                        ExternalReference = testscenario.ExternalReference,
                        CreatedAt = testscenario.CreatedAt,
                        CreatedUser = testscenario.CreatedUser,
                        UpdatedAt = testscenario.UpdatedAt,
                        UpdatedUser = testscenario.UpdatedUser,
                        TestProjectID = testscenario.TestProjectID,
                        TestProjectName = dataContext.TestProjects.Where(s => s.TestProjectID == testscenario.TestProjectID).Select(s => s.TestProjectName).FirstOrDefault()

                    }).OrderBy(t => t.TestScenarioName).ToList();

                // Only active scenarios are returned; a scenario whose TestProjectID matches no
                // project gets a null TestProjectName from FirstOrDefault.
                return testscenariolist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "TestScenarioRepository/GetAllTestScenario", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All TestScenario");
                throw ex;
            }
        }

        /// <summary>
        /// Insert new test scenario.
        /// </summary>
        /// <param name="testScenarioModel"></param>
        /// <returns></returns>
        public int AddNewTestScenario(TestScenarioModel testScenarioModel)
        {
            // Only DbEntityValidationException is logged here; any other exception goes to the
            // last catch and is rethrown without being logged.
            try
            {
                TestScenario testscenario = new TestScenario();

                // The ID from the model is copied as is; the value the caller gets back is read
                // from the entity after AddNew has run.
                testscenario.TestScenarioID = testScenarioModel.TestScenarioID;
                testscenario.TestScenarioName = testScenarioModel.TestScenarioName;
                testscenario.Description = testScenarioModel.Description;
                testscenario.StartDate = testScenarioModel.StartDate;
                testscenario.EndDate = testScenarioModel.EndDate;
                testscenario.IsActive = testScenarioModel.IsActive;
                testscenario.TestProjectID = testScenarioModel.TestProjectID;
                testscenario.ExternalReference = testScenarioModel.ExternalReference;
                // CreatedAt uses local server time, and CreatedUser comes from the current session
                // rather than from the model.
                testscenario.CreatedAt = DateTime.Now;
                testscenario.CreatedUser = SessionHelper.UserID;
                AddNew(testscenario);

                //return id.
                return testscenario.TestScenarioID;
            }
            catch (DbEntityValidationException ex)
            {
                // The message is reassigned for each failing entity, so when several entities fail
                // only the last one's errors are kept; for a single insert that is the whole set.
                string fullErrorMessage = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each property error adds one line, for example a header line followed by
                        // - Property: "TestScenarioName", Error: "...".
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "TestScenarioRepository/AddNewTestScenario", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);
                // 0 is the failure value for a validation error, so callers must check for it
                // before treating the result as an ID.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update test scenario row by id.
        /// </summary>
        /// <param name="testScenarioModel"></param>
        /// <returns></returns>
        public bool UpdateTestScenario(TestScenarioModel testScenarioModel)
        {
            // Validation errors are logged and turned into false, while all other exceptions are
            // rethrown without being logged.
            try
            {
                // When no row has this ID, testscenario is null and the first assignment below
                // throws a NullReferenceException, which reaches the general catch.
                var testscenario = dataContext.TestScenarios.FirstOrDefault(scenario => scenario.TestScenarioID == testScenarioModel.TestScenarioID);

                // Creation fields are not touched; only the editable fields and the update audit
                // pair are overwritten.
                testscenario.TestScenarioName = testScenarioModel.TestScenarioName;
                testscenario.Description = testScenarioModel.Description;
                testscenario.StartDate = testScenarioModel.StartDate;
                testscenario.EndDate = testScenarioModel.EndDate;
                testscenario.IsActive = testScenarioModel.IsActive;
                testscenario.TestProjectID = testScenarioModel.TestProjectID;
                testscenario.ExternalReference = testScenarioModel.ExternalReference;
                testscenario.UpdatedAt = DateTime.Now;
                testscenario.UpdatedUser = SessionHelper.UserID;
                Update(testscenario);

                // true only means the code got past Update without an exception.
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // As in AddNewTestScenario, only the errors of the last failing entity are kept in
                // the message.
                string fullErrorMessage = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "TestScenarioRepository/UpdateTestScenario", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Is active to 0.
        /// </summary>
        /// <param name="testScenarioID"></param>
        /// <returns></returns>
        public bool DeleteTestScenario(int testScenarioID)
        {
            try
            {
                // This is a soft delete: the row stays and only IsActive is cleared, so the
                // IsActive-filtered reads in this class stop returning it.
                TestScenario testscenario = this.GetBy(ts => ts.TestScenarioID == testScenarioID);
                //IF testscenario object is existing then set IsActive flag to false and call Update method to update object TestScenario table row
                if (testscenario != null)
                {
                    testscenario.IsActive = false;
                    // UpdatedAt and UpdatedUser are not set on this path, so the audit fields
                    // still show the last edit.
                    Update(testscenario);
                }
                // true is also returned when no scenario has the ID, so callers cannot tell a
                // missing row from a deleted one.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "TestScenarioRepository/DeleteTestScenario", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete TestScenario");
                throw ex;
            }
        }

        /// <summary>
        /// Get Test Case And Scenarios For Test Project.
        /// </summary>
        /// <returns></returns>
        public IList<TestCaseScenarioModel> GetTestCaseAndScenariosForTestProject(int testProjectId)
        {
            try
            {
                // This works like GetTestCaseAndScenarios but is limited to one project; a project
                // with no active scenarios gives an empty list.
                var testscenarios = dataContext.TestScenarios.Where(tc => tc.IsActive == true && tc.TestProjectID == testProjectId).ToList();
                List<TestCaseScenarioModel> testCaseScenarioList = new List<TestCaseScenarioModel>();
                if (testscenarios != null)
                {
                    foreach (var testscenario in testscenarios)
                    {
                        TestCaseScenarioModel testCaseScenarioModel = new TestCaseScenarioModel();
                        // One test-case query runs per scenario, with no active filter on the
                        // cases.
                        List<TestCase> testCases = dataContext.TestCases.Where(ts => ts.TestScenarioID == testscenario.TestScenarioID).ToList();
                        List<TestCaseModel> testCaseList = new List<TestCaseModel>();
                        foreach (var testCase in testCases)
                        {
                            TestCaseModel testCaseModel = new TestCaseModel();
                            testCaseModel.TestScenarioID = testCase.TestScenarioID;
                            testCaseModel.TestCaseName = testCase.TestCaseName;
                            testCaseModel.TestCaseID = testCase.TestCaseID;
                            testCaseModel.Description = testCase.Description;
                            testCaseModel.ExternalReference = testCase.ExternalReference;
                            testCaseModel.CreatedAt = testCase.CreatedAt;
                            testCaseModel.UpdatedAt = testCase.UpdatedAt;
                            testCaseModel.UpdatedUser = testCase.UpdatedUser;
                            testCaseModel.CreatedUser = testCase.CreatedUser;
                            testCaseList.Add(testCaseModel);
                        }
                        testCaseScenarioModel.TestScenarioID = testscenario.TestScenarioID;
                        testCaseScenarioModel.TestScenarioName = testscenario.TestScenarioName;
                        testCaseScenarioModel.TestCases = testCaseList;
                        testCaseScenarioList.Add(testCaseScenarioModel);
                    }
                }
                // The scenarios are sorted by name in memory before being returned, the same as in
                // GetTestCaseAndScenarios.
                var detmp = testCaseScenarioList.OrderBy(ta => ta.TestScenarioName).ToList();
                return detmp;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "TestScenarioRepository/GetTestCaseAndScenariosForTestProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Case And Scenarios For Test Project");
                throw ex;
            }
        }

        /// <summary>
        /// Get Test Case And Scenarios by user id for Test Project.
        /// </summary>
        /// <returns></returns>
        public IList<TestCaseScenarioModel> GetTestCaseAndScenariosByUserIDForTestProject(int userID, int testProjectId)
        {
            try
            {
                // SqlQuery returns a non-queryable result, so the procedure returns every scenario
                // for the user and the project filter runs in memory afterwards.
                List<TestScenario> testscenarios = dataContext.TestScenarios.SqlQuery("dbo.GetTestScenariosByTestCaseAndUserID @p0", userID).Where(a => a.TestProjectID == testProjectId).ToList();
                List<TestCaseScenarioModel> testCaseScenarioList = new List<TestCaseScenarioModel>();
                if (testscenarios != null)
                {
                    // Closed after the filtered list is built and before the per-scenario case
                    // queries, as in GetTestCaseAndScenariosByUserID.
                    dataContext.Database.Connection.Close();
                    foreach (var testscenario in testscenarios)
                    {
                        TestCaseScenarioModel testCaseScenarioModel = new TestCaseScenarioModel();
                        testCaseScenarioModel.TestScenarioID = testscenario.TestScenarioID;
                        testCaseScenarioModel.TestScenarioName = testscenario.TestScenarioName;
                        testCaseScenarioList.Add(testCaseScenarioModel);
                    }
                }

                foreach (var testCaseScenario in testCaseScenarioList)
                {
                    // The case procedure takes the same scenario-ID and user-ID pair as the method
                    // without a project, so the project limits only which scenarios appear.
                    List<TestCase> testCases = dataContext.TestCases.SqlQuery("dbo.GetTestCaseByUserID @p0, @p1", testCaseScenario.TestScenarioID, userID).ToList();
                    List<TestCaseModel> testCaseList = new List<TestCaseModel>();
                    foreach (var testCase in testCases)
                    {
                        TestCaseModel testCaseModel = new TestCaseModel();
                        testCaseModel.TestScenarioID = testCase.TestScenarioID;
                        testCaseModel.TestCaseName = testCase.TestCaseName;
                        testCaseModel.TestCaseID = testCase.TestCaseID;
                        testCaseModel.Description = testCase.Description;
                        testCaseModel.ExternalReference = testCase.ExternalReference;
                        testCaseModel.CreatedAt = testCase.CreatedAt;
                        testCaseModel.UpdatedAt = testCase.UpdatedAt;
                        testCaseModel.UpdatedUser = testCase.UpdatedUser;
                        testCaseModel.CreatedUser = testCase.CreatedUser;
                        testCaseList.Add(testCaseModel);
                    }
                    testCaseScenario.TestCases = testCaseList;
                }
                // This list is also returned in procedure order, with no sort by name.
                return testCaseScenarioList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                // The log entry uses the same source and message as
                // GetTestCaseAndScenariosByUserID, so entries from the two methods look the same.
                objErrorLog.SaveError("", "System", "TestScenarioRepository/GetTestCaseAndScenariosByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Case And Scenarios By UserID");
                throw ex;
            }
        }

        /// <summary>
        /// Get Test Scenario Columns.
        /// </summary>
        /// <returns></returns>
        public List<string> GetTestScenarioColumns()
        {
            // Builds the column headers for the three tables; this method has no try/catch, so a
            // query failure or a bad RemoveAt index reaches the caller unlogged.
            var testScenariocolumns = dataContext.Database.SqlQuery<string>("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('TestScenarios');").ToList();
            // Each RemoveAt shifts later items left, so four calls at index 6 remove what were
            // positions 6, 7, 8 and 9; the table needs at least 10 columns or this throws
            // ArgumentOutOfRangeException.
            testScenariocolumns.RemoveAt(6);
            testScenariocolumns.RemoveAt(6);
            testScenariocolumns.RemoveAt(6);
            testScenariocolumns.RemoveAt(6);

            var testCasecolumns = dataContext.Database.SqlQuery<string>("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('TestCases');").ToList();
            // Removing index 2 first shifts the rest, so the four RemoveAt(4) calls remove
            // original positions 5, 6, 7 and 8; at least 9 columns are needed.
            testCasecolumns.RemoveAt(2);
            testCasecolumns.RemoveAt(4);
            testCasecolumns.RemoveAt(4);
            testCasecolumns.RemoveAt(4);
            testCasecolumns.RemoveAt(4);
            List<string> testcaseTempColumns = new List<string>();
            foreach (var s in testCasecolumns)
            {
                // Description and ExternalReference are dropped here and added back later with
                // suffixes, so they no longer clash with the unsuffixed scenario columns.
                if (s != "Description" && s != "ExternalReference")
                {
                    testcaseTempColumns.Add(s);
                }
            }

            // These suffixed names match the Description2 and ExternalReference3 properties of
            // ImportTestScenarioWithOtherModel and are placed at the end of the test-case block.
            testcaseTempColumns.Add("Description2");
            testcaseTempColumns.Add("ExternalReference3");

            var testActioncolumns = dataContext.Database.SqlQuery<string>("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('TestActions');").ToList();
            // After index 2 is removed, the four RemoveAt(16) calls remove original positions 17,
            // 18, 19 and 20, so TestActions needs at least 21 columns.
            testActioncolumns.RemoveAt(2);
            testActioncolumns.RemoveAt(16);
            testActioncolumns.RemoveAt(16);
            testActioncolumns.RemoveAt(16);
            testActioncolumns.RemoveAt(16);
            List<string> testActionTempColumns = new List<string>();
            foreach (var action in testActioncolumns)
            {
                // StartDate is also renamed here because the scenario block already has a
                // StartDate column.
                if (action != "Description" && action != "ExternalReference" && action != "StartDate")
                {
                    testActionTempColumns.Add(action);
                }
            }
            // The suffixes 4, 5 and 6 continue the numbering from the test-case block and match
            // the Description4, ExternalReference5 and StartDate6 import-model properties.
            testActionTempColumns.Add("Description4");
            testActionTempColumns.Add("ExternalReference5");
            testActionTempColumns.Add("StartDate6");


            // The final order is scenario columns, then test-case columns, then test-action
            // columns, and each block's renamed columns come at its end.
            List<string> allColumns= new List<string>();
            allColumns.AddRange(testScenariocolumns);
            allColumns.AddRange(testcaseTempColumns);
            allColumns.AddRange(testActionTempColumns);

            return allColumns;
        }

        /// <summary>
        /// Get Test Flow First Row.
        /// </summary>
        /// <returns></returns>
        public ImportTestScenarioWithOtherModel GetTestFlowFirstRow()
        {
            try
            {
                // The procedure's rows are all read, sorted by TestCaseID in memory and copied
                // field by field into the model; OrderBy is stable, so rows with equal TestCaseID
                // keep the procedure's order.
                var dataList = dataContext.ImportTestScenarioWithOtherDatas.SqlQuery("dbo.GetAllTestFlowDefaultValue").OrderBy(ts => ts.TestCaseID).Select(ts =>
                   new ImportTestScenarioWithOtherModel() { TestScenarioName = ts.TestScenarioName, StartDate = ts.StartDate, EndDate = ts.EndDate, Description = ts.Description, ExternalReference = ts.ExternalReference, IsActive = ts.IsActive, TestCaseName = ts.TestCaseName, ExternalReference3 = ts.ExternalReference3, Description2 = ts.Description2, TestActionName = ts.TestActionName, TestCaseID = ts.TestCaseID, TestProjectID = ts.TestProjectID, ExternalReference5 = ts.ExternalReference5, Description4 = ts.Description4, DeadLine = ts.DeadLine, StartDate6 = ts.StartDate6, FlexField1 = ts.FlexField1, FlexField2 = ts.FlexField2, FlexField3 = ts.FlexField3, FlexField4 = ts.FlexField4, FlexField5 = ts.FlexField5, Comment = ts.Comment, ExpectedResult = ts.ExpectedResult, ResponsibleReference = ts.ResponsibleReference, Notification = ts.Notification, Sequence=ts.Sequence }).FirstOrDefault();
                // This is the row with the lowest TestCaseID, or null when the procedure returns
                // no rows.
                return dataList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "TestScenarioRepository/GetTestFlowFirstRow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Flow First Row");
                throw ex;
            }
        }
    }
}
