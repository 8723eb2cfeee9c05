/*
 * Reads, adds, updates and deletes test case rows through Entity Framework, and imports flat
 * spreadsheet-style rows as new scenario, case and action records. The single-record methods copy
 * fields between TestCase entities and TestCaseModel objects, and they log failures through
 * ErrorLogHandling before rethrowing them. Imports start at InsertTestScenarioCsvData, which picks
 * a mode from the option it is given. It may check each row against existing records with raw SQL
 * built from the chosen columns and may delete matched records. It then calls ConvertToModel to
 * group rows by scenario, case and action name, and ImportTestCase to save each scenario graph.
 * CheckColumnSkipAndOverride gives each column's table, and removenumeric gives its database name;
 * both run for every column of every row.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// All methods share the inherited dataContext, so entities loaded or added by one call stay
    /// tracked by the same context in later calls on this repository. AddNew, Update, Delete and
    /// GetBy are the inherited helpers used for single-record writes.
    /// </summary>
    public class TestCaseRepository : BaseRepository<TestCase, CalvoVioDBContext>, ITestCaseRepository
    {
        /// <summary>
        /// Get test case by test id
        /// </summary>
        /// <param name="testCaseId"></param>
        /// <returns></returns>
       public TestCaseModel GetTestCaseByTestCaseID(int testCaseId)
        {
            try
            {
                // The projection runs inside the query, so only the listed columns are read.
                // FirstOrDefault returns null when no row has this ID, and callers must handle
                // that null.
                var collection = dataContext.TestCases.Where(testcase => testcase.TestCaseID == testCaseId)
                               .Select(testcase => new TestCaseModel
                               {
                                   TestCaseID = testcase.TestCaseID,
                                   TestCaseName = testcase.TestCaseName,
                                   Description = testcase.Description,
                                   ExternalReference = testcase.ExternalReference,
                                   CreatedAt = testcase.CreatedAt,
                                   CreatedUser = testcase.CreatedUser,
                                   UpdatedAt = testcase.UpdatedAt,
                                   UpdatedUser = testcase.UpdatedUser
                               }).FirstOrDefault();
                return collection;

            }
            catch (Exception ex)
            {
                // The error is logged under this method's location tag and then rethrown, so the
                // caller still receives the failure; the first SaveError argument is passed empty
                // here.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TestCaseRepository/GetTestCaseByTestCaseID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Case By Test Case ID");
                throw ex;
            }

        }
        /// <summary>
        /// Get all test case data
        /// </summary>
        /// <returns></returns>
        public IList<TestCaseModel> GetAllTestCase()
        {
            try
            {
                // Projects every row, sorts by TestCaseName and runs the query at ToList; with no
                // rows the result is an empty list rather than null.
                List<TestCaseModel> testCases = dataContext.TestCases
                                          .Select(testcase => new TestCaseModel
                                          {
                                              TestCaseID = testcase.TestCaseID,
                                              TestCaseName = testcase.TestCaseName,
                                              Description = testcase.Description,
                                              ExternalReference = testcase.ExternalReference,
                                              CreatedAt = testcase.CreatedAt,
                                              CreatedUser = testcase.CreatedUser,
                                              UpdatedAt = testcase.UpdatedAt,
                                              UpdatedUser = testcase.UpdatedUser
                                          }).OrderBy(t=>t.TestCaseName).ToList();
                return testCases;
                

            }
            catch (Exception ex)
            {
                // Same log-then-rethrow pattern as the lookup above, with this method's tag.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TestCaseRepository/GetAllTestCase", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Test Case");
                throw ex;
            }
        }

        /// <summary>
        /// Add new test case data
        /// </summary>
        /// <param name="testCaseModel"></param>
        /// <returns>int</returns>
        public int AddNewTestCase(TestCaseModel testCaseModel)
        {
            // CreatedAt is stamped with the server's local DateTime.Now, and any value in the
            // model is ignored. TestCaseID, UpdatedAt and both user fields are copied from the
            // model as given.
            try
            {
                // Save model values to Entity Values

                TestCase testCase = new TestCase
                {
                    TestCaseID = testCaseModel.TestCaseID,
                    TestCaseName = testCaseModel.TestCaseName,
                    Description = testCaseModel.Description,
                    ExternalReference = testCaseModel.ExternalReference,
                    CreatedUser = testCaseModel.CreatedUser,
                    CreatedAt = DateTime.Now,
                    UpdatedUser = testCaseModel.UpdatedUser,
                    UpdatedAt = testCaseModel.UpdatedAt,
                };

                // Add data by using base repository(Common) class
                this.AddNew(testCase);
                // The ID is read from the entity after the inherited AddNew returns, so whatever
                // key that call leaves on the entity is what the caller gets.
                return testCase.TestCaseID;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds readable text from the validation failures for the error log. Each failed
                // entity reassigns the text with its own header, so with several failed entities
                // only the last one and its property errors reach the log.
                var errorMessages = string.Empty;

                foreach (var failure in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", failure.Entry.Entity.GetType().Name, failure.Entry.State);
                    foreach (var error in failure.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }


                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TestCaseRepository/AddNewTestCase", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Rethrown after logging so callers can still report the validation failure.
                throw ex;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors are rethrown as they are, without an
                // error log entry from this method.
                throw ex;
            }

        }

        /// <summary>
        /// Update existing test case
        /// </summary>
        /// <param name="testCaseModel"></param>
        /// <returns>bool</returns>
        public bool UpdateTestCase(TestCaseModel testCaseModel)
        {
            try
            {
                // Loads the tracked entity by ID. When no row matches, testCase is null and the
                // next line throws NullReferenceException, which the general catch logs and
                // rethrows. So the method either returns true or throws, and never returns false.
                TestCase testCase = dataContext.TestCases.FirstOrDefault(testobj => testobj.TestCaseID == testCaseModel.TestCaseID);
                // Assigning the same ID back leaves the key unchanged, because the row was found
                // by this value.
                testCase.TestCaseID = testCaseModel.TestCaseID;
                testCase.TestCaseName = testCaseModel.TestCaseName;
                testCase.Description = testCaseModel.Description;
                testCase.ExternalReference = testCaseModel.ExternalReference;
                testCase.CreatedUser = testCaseModel.CreatedUser;
                // CreatedAt keeps its stored value, and CreatedUser is taken from the model.
                testCase.UpdatedUser = testCaseModel.UpdatedUser;
                testCase.UpdatedAt = testCaseModel.UpdatedAt;
                // The tracked entity, now holding the copied values, is handed to the inherited
                // Update.
                this.Update(testCase);
                    return true;
            }
            catch (DbEntityValidationException ex)
            {
                // Same validation-message build as in AddNewTestCase; only the last failed
                // entity's text survives the loop.
                var errorMessages = string.Empty;

                foreach (var failure in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", failure.Entry.Entity.GetType().Name, failure.Entry.State);
                    foreach (var error in failure.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }


                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TestCaseRepository/UpdateTestCase", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logs the inner exception's message when there is one, otherwise an empty string.
                errorLog.SaveError("", "System", "TestCaseRepository/UpdateTestCase", ex.StackTrace.ToString(), ex.Message.ToString(), ex.InnerException != null ? ex.InnerException.Message : "");
                throw ex;
            }

        }

        /// <summary>
        /// Delete test case
        /// </summary>
        /// <param name="testCaseId"></param>
        /// <returns>bool</returns>
        public bool DeleteTestCase(int testCaseId)
        {
            try
            {
                // GetBy gives null when no row matches, and the method still returns true, so
                // deleting a missing ID is not treated as an error.
                TestCase testCase = GetBy(tc => tc.TestCaseID == testCaseId);
                if (testCase != null)
                {
                    // The inherited Delete receives the loaded entity, not just its ID.
                    Delete(testCase);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TestCaseRepository/DeleteTestCase", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Test Case");
                throw ex;
            }
        }


        #region Import
        /// <summary>
        /// Saves each imported scenario, with its cases and actions, as one new entity graph. Each
        /// scenario is added and saved on its own, so when a later scenario fails the earlier ones
        /// are already committed. The exception is then logged and rethrown to the caller.
        /// </summary>
        public void ImportTestCase(List<ImportTestScenarioModel> importTestScenario)
        {
            try
            {

                // An empty input list saves nothing and returns normally.
                foreach (var testScenarioModel in importTestScenario)
                {
                    // Scenario fields come from the model, including TestProjectID, which
                    // ConvertToModel fills from the session. Creation time is the server's local
                    // time, and the creator is the session's user ID.
                    TestScenario testScenario = new TestScenario()
                    {
                        TestScenarioName = testScenarioModel.TestScenarioName,
                        Description = testScenarioModel.Description,
                        StartDate = testScenarioModel.StartDate,
                        EndDate = testScenarioModel.EndDate,
                        IsActive = testScenarioModel.IsActive,
                        ExternalReference = testScenarioModel.ExternalReference,
                        TestProjectID = testScenarioModel.TestProjectID,
                        CreatedAt = DateTime.Now,
                        CreatedUser = SessionHelper.UserID,
                    };

                    foreach (var testcaseModel in testScenarioModel.TestCaseModel)
                    {
                        // The copied TestScenarioID is whatever the new, unsaved scenario holds at
                        // this point. The case is tied to its scenario by being added to
                        // testScenario.TestCase below, which lets one Add insert the whole graph.
                        TestCase testCase = new TestCase()
                        {
                            TestScenarioID = testScenario.TestScenarioID,
                            TestCaseName = testcaseModel.TestCaseName,
                            ExternalReference = testcaseModel.ExternalReference,
                            Description = testcaseModel.Description,
                            CreatedAt = DateTime.Now,
                            CreatedUser = SessionHelper.UserID,

                        };
                        // Every action model of the case becomes a TestAction; a case model with
                        // an empty action list produces a case with no actions.
                        foreach (var testActions in testcaseModel.TestActionModel)
                        {
                            // The Status text from the import is looked up by name among Status
                            // rows with ModuleTestFlows set, one query per action. With no match,
                            // FirstOrDefault gives the default value of the Id type. As with the
                            // case, TestCaseID is copied before any key exists, and the real link
                            // comes from testCase.TestAction.
                            TestAction testAction = new TestAction()
                            {

                                TestActionName = testActions.TestActionName,
                                TestCaseID = testCase.TestCaseID,
                                Description = testActions.Description,
                                ExternalReference = testActions.ExternalReference,
                                ResponsibleReference = testActions.ResponsibleReference,
                                ExpectedResult = testActions.ExpectedResult,
                                DeadLine = testActions.DeadLine,
                                StartDate = testActions.StartDate,
                                Status = (from s in dataContext.Status
                                          where s.Name == testActions.Status && s.ModuleTestFlows == true
                                          select s.Id).FirstOrDefault(),
                                Comment = testActions.Comment,
                                Sequence = testActions.Sequence,
                                Notification = testActions.Notification,
                                FlexField1 = testActions.FlexField1,
                                FlexField2 = testActions.FlexField2,
                                FlexField3 = testActions.FlexField3,
                                FlexField4 = testActions.FlexField4,
                                FlexField5 = testActions.FlexField5,
                                CreatedAt = DateTime.Now,
                                CreatedUser = SessionHelper.UserID,
                            };
                            // Actions are attached in input order, so their order in the saved
                            // graph follows the model list.
                            testCase.TestAction.Add(testAction);
                        }
                        testScenario.TestCase.Add(testCase);

                    }
                    // Adding the scenario also adds its attached cases and actions. SaveChanges
                    // inside the loop commits one scenario at a time.
                    dataContext.TestScenarios.Add(testScenario);
                    dataContext.SaveChanges();
                }
            }

            catch (DbEntityValidationException DBEx)
            {
                string errorMessages = string.Empty;
                foreach (var validationErrors in DBEx.EntityValidationErrors)
                {
                    // Each entity reassigns errorMessages, so only the last failed entity's header
                    // and property errors are logged.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                 validationError.PropertyName, validationError.ErrorMessage);

                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TestCaseRepository/ImportTestCase", DBEx.StackTrace.ToString(), DBEx.Message.ToString(), errorMessages);
                // throw; rethrows the same exception with its original stack trace after logging.
                throw;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Non-validation failures log the inner exception's message when present,
                // otherwise an empty string.
                errorLog.SaveError("", "System", "TestCaseRepository/ImportTestCase", ex.StackTrace.ToString(), ex.Message.ToString(), ex.InnerException != null ? ex.InnerException.Message : "");
                throw;
            }
        }




        /// <summary>
        /// Drops every digit from a column name and keeps all other characters in order, turning a
        /// model property name into its database column name. For example, "Description2" becomes
        /// "Description" and "ExternalReference5" becomes "ExternalReference". A name without
        /// digits comes back unchanged, and an empty name gives an empty string.
        /// </summary>
        public string removenumeric(string column)
        {
            string charofcolumn = string.Empty;
            foreach (char var in column)
            {
                // Only the characters '0' to '9' are removed; letters, spaces and all other
                // characters pass through.
                if (var < '0' || var > '9')
                {
                    charofcolumn += var;
                }
            }
            return charofcolumn;

        }

        /// <summary>
        /// Imports parsed spreadsheet rows and returns counts as JSON in result.result, with
        /// result.status set to "success" or "error". With a non-empty option, Isduplicaterequired
        /// true and at least one column, rows are compared with existing records. "Skip" imports
        /// only rows with no match, and "Override" deletes matched records and imports every row.
        /// In all other cases every row is imported without checks. Exceptions are logged and
        /// reported in the result, not rethrown.
        /// </summary>
        public TestScenarioDataTransactionalResult InsertTestScenarioCsvData(List<ImportTestScenarioWithOtherModel> testscenariomodel, string option, string[] columns, bool Isduplicaterequired)
        {

            // These counters become NoOfCreatedRecords, NoOfOverWrittenRecords, NoOfTotalRecords,
            // NoOfSkippedRecords and NoOfFailedRecords in the returned JSON. They count input
            // rows, except that a failed batch import in the unchecked paths adds just one failed
            // record in total.
            int CountOfAddedScenarios = 0;
            int Countofaddedduplicates = 0;
            int total = testscenariomodel.Count();
            int Countofskippedtestscenarios = 0;
            int countoffailedrecords = 0;
            // finalmessage stays null throughout this method, so SuccessMessage is serialized as
            // null.
            string finalmessage = null;
            string query = string.Empty, queryCase = string.Empty, queryAction = string.Empty, deletetestscenario = string.Empty, deletetestcase = string.Empty, deletetestactions = string.Empty;
            var count = 0;
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            TestScenarioDataTransactionalResult result = new TestScenarioDataTransactionalResult();
            List<ImportTestScenarioWithOtherModel> importwithoutmodel = new List<ImportTestScenarioWithOtherModel>();
            List<ImportTestScenarioWithOtherModel> importto = new List<ImportTestScenarioWithOtherModel>();
            List<ImportTestScenarioModel> importTestScenarioModel = new List<ImportTestScenarioModel>();
            List<ImportTestScenarioModel> ListImportTestScenarioModel = new List<ImportTestScenarioModel>();
            // The singular-named lists hold the matches of the latest query for one column. The
            // plural-named lists gather every record queued for deletion across all rows in
            // Override mode.
            List<TestScenario> testScenarioresultModel; List<TestCase> testCaseresultCasesModel; List<TestAction> testActionresultActionsModel; List<TestScenario> testScenariosresultModel; List<TestCase> testCasesresultCasesModel; List<TestAction> testActionsresultActionsModel;

            try
            {
                //for option requried
                if (!string.IsNullOrEmpty(option) && Isduplicaterequired != false)
                {
                    // With no columns chosen there is nothing to compare on, so the else branch
                    // further down imports every row.
                    if (columns.Length > 0)
                    {
                        testScenarioresultModel = new List<TestScenario>();
                        testCaseresultCasesModel = new List<TestCase>();
                        testActionresultActionsModel = new List<TestAction>();

                        // These lists start empty here. In Skip mode, or with any option other
                        // than Skip and Override, the delete loops after the branches therefore do
                        // nothing.
                        testScenariosresultModel = new List<TestScenario>();
                        testCasesresultCasesModel = new List<TestCase>();
                        testActionsresultActionsModel = new List<TestAction>();

                        query = string.Empty; queryCase = string.Empty; queryAction = string.Empty; deletetestscenario = string.Empty; deletetestcase = string.Empty; deletetestactions = string.Empty;
                        // duplicatecount is declared once for all rows and overwritten by each
                        // query that runs. A row is judged by the last count computed, which comes
                        // from an earlier row when this row runs no query.
                        int duplicatecount = 0;

                        // Skip mode: a row is imported only when its final duplicate count is
                        // zero; rows with a match are counted as skipped.
                        if (option == "Skip")
                        {
                       
                            
                            foreach (ImportTestScenarioWithOtherModel testscenario in testscenariomodel)
                            {
                           

                                count++;
                                // Each row rebuilds its three WHERE clauses from scratch.
                                // Conditions on scenario columns go to query, case columns to
                                // queryCase and action columns to queryAction.
                                query = "select Count(*) from TestScenarios where "; //test scenaio building
                                queryCase = "select Count(*) from TestCases where "; //test scenaio building
                                queryAction = "select Count(*) from TestActions where "; //test scenaio building
                                deletetestscenario = "delete  from TestScenarios where TestScenarioID =";
                                deletetestcase = "delete  from TestCases where TestCaseID =";
                                deletetestactions = "delete  from TestActions where TestActionID =";
                                // Each table keeps its own parameter list. A condition's
                                // placeholder number is that list's Count before the value is
                                // added, so {0}, {1}, ... line up with the array passed to
                                // SqlQuery.
                                List<object> queryParameters = new List<object>();
                                List<object> queryCaseParameters = new List<object>();
                                List<object> queryActionParameters = new List<object>();

                                foreach (string column in columns) {

                                    // value is 1, 2 or 3 for a scenario, case or action column and
                                    // 0 for a name no table has; columns with 0 add no condition.
                                    // CheckColumnSkipAndOverride reads the schema on every call,
                                    // so this costs three catalog queries per column per row.
                                    int value = CheckColumnSkipAndOverride(column);
                                    // The property name may carry a digit suffix, but the SQL uses
                                    // the name without digits; for example, Description2 is
                                    // compared against the Description column.
                                    string getcharcolumn = removenumeric(column);

                                    if (value == 1)
                                    {
                                        // Column names must be public instance properties of
                                        // ImportTestScenarioWithOtherModel. For any other name
                                        // GetProperty returns null, reading PropertyType throws,
                                        // and the outer catch ends the whole import with status
                                        // error.
                                        var Param = testscenario.GetType().GetProperty(column, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                                        var paraValue = testscenario.GetType().GetProperty(column, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(testscenario, null);
                                        var ParaColumn = getcharcolumn;

                                        // The FullName test also matches bool?, because the
                                        // nullable type's full name contains System.Boolean.
                                        if (Param.PropertyType.FullName.IndexOf("System.Boolean") > (-1))
                                        {
                                            if (paraValue != null)
                                            {
                                                var Boolvalue = Convert.ToBoolean(paraValue);
                                                // Example: after one earlier scenario condition, the
                                                // text gains IsActive={1} and the value is added as
                                                // the string "True" or "False". Every parameter is
                                                // passed as text.
                                                query += ParaColumn + "={" + queryParameters.Count + "} and  ";
                                                queryParameters.Add(paraValue.ToString());

                                            }
                                            else
                                            {
                                                // A missing boolean matches rows where the column is
                                                // null or 0. The is_null marker is rewritten to is
                                                // null before the query runs.
                                                query += "(" + ParaColumn + " is_null  or " + ParaColumn + "=0 )  and  ";
                                            }


                                        }
                                        else if (Param.PropertyType.FullName.ToString().ToLower().IndexOf("system.datetime") > (-1))
                                        {
                                            // The lowercase check matches both DateTime and
                                            // DateTime?. Both sides are cast to date, so only the
                                            // calendar day is compared and the time of day is
                                            // ignored.
                                            if (paraValue != null)
                                            {
                                                query += "Cast(" + ParaColumn + "  as date)= Cast( {" + queryParameters.Count + "} as date) and  ";
                                                queryParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                // A missing date matches only rows where the column
                                                // is null.
                                                query += ParaColumn + " is_null  and  ";
                                            }


                                        }
                                        else
                                        {
                                            // Any other type is compared for equality with its
                                            // ToString text.
                                            if (paraValue != null) {
                                                query += ParaColumn + "={" + queryParameters.Count + "} and  ";
                                                queryParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                query += ParaColumn + " is_null  and  ";
                                            }
                                        }

                                        // Once a condition is added, the text so far runs at once,
                                        // so each column runs a query combining it with all
                                        // earlier columns of the same table for this row. Example:
                                        // with TestScenarioName then Description, the first query
                                        // checks the name alone and the second checks name and
                                        // description together.
                                        if (query.IndexOf("=") > (-1) || query.IndexOf("is_null") > (-1))
                                        {
                                            if (query.IndexOf("is_null") > (-1))
                                            {
                                                // Every is_null written so far becomes is null, so
                                                // the marker is never sent to the server.
                                                query = query.Replace("is_null", "is null");
                                            }
                                            if (query.LastIndexOf("and") > -1)
                                            {
                                                // Cutting at the last "and" removes the trailing
                                                // joiner: "... where TestScenarioName={0} and  "
                                                // becomes "... where TestScenarioName={0} ".
                                                query = query.Substring(0, query.LastIndexOf("and"));
                                            }

                                            try
                                            {
                                                 
                                                // Database.SqlQuery turns the {n} placeholders into
                                                // command parameters bound to the array values, and
                                                // FirstOrDefault reads the single COUNT(*) value.
                                                duplicatecount = dataContext.Database.SqlQuery<int>(query, queryParameters.ToArray()).FirstOrDefault();
                                            }
                                            catch (Exception e)
                                            {
                                                // A query that fails is treated as finding no
                                                // duplicates, so the row can still be imported.
                                                duplicatecount = 0;
                                            }
                                            // The cut "and" is put back, so the next column's
                                            // condition is joined to the ones before it.
                                            query += "and  ";

                                        }
                                    }

                                    // Case columns follow the same steps against TestCases, with
                                    // their own clause and parameter list.
                                    if (value == 2)
                                    {
                                        var Param = testscenario.GetType().GetProperty(column, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                                        var paraValue = testscenario.GetType().GetProperty(column, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(testscenario, null);
                                        var ParaColumn = getcharcolumn;



                                        if (Param.PropertyType.FullName.IndexOf("System.Boolean") > (-1))
                                        {
                                            if (paraValue != null)
                                            {

                                                var Boolvalue = Convert.ToBoolean(paraValue);
                                                queryCase += ParaColumn + "={" + queryCaseParameters.Count + "} and  ";
                                                queryCaseParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                queryCase += "(" + ParaColumn + " is_null  or " + ParaColumn + "=0 )  and  ";
                                            }
                                        }
                                        else if (Param.PropertyType.FullName.ToString().ToLower().IndexOf("system.datetime") > (-1))
                                        {
                                            if (paraValue != null)
                                            {
                                                queryCase += "Cast(" + ParaColumn + "  as date)= Cast( {" + queryCaseParameters.Count + "} as date) and  ";
                                                queryCaseParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                queryCase += ParaColumn + " is_null  and  ";
                                            }
                                        }
                                        else
                                        {
                                            if (paraValue != null)
                                            {
                                                queryCase += ParaColumn + "={" + queryCaseParameters.Count + "} and  ";
                                                queryCaseParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                queryCase += ParaColumn + " is_null  and  ";
                                            }
                                        }

                                        if (queryCase.IndexOf("=") > (-1) || queryCase.IndexOf("is_null") > (-1))
                                        {
                                            if (queryCase.IndexOf("is_null") > (-1))
                                            {
                                                queryCase = queryCase.Replace("is_null", "is null");
                                            }
                                            if (queryCase.LastIndexOf("and") > -1)
                                            {
                                                queryCase = queryCase.Substring(0, queryCase.LastIndexOf("and"));
                                            }

                                            try
                                            {
                                                // This count also lands in duplicatecount and
                                                // replaces any scenario count from an earlier
                                                // column.
                                                duplicatecount = dataContext.Database.SqlQuery<int>(queryCase, queryCaseParameters.ToArray()).FirstOrDefault();
                                            }
                                            catch (Exception e)
                                            {
                                                duplicatecount = 0;
                                            }
                                            queryCase += "and  ";

                                        }
                                    }

                                    // Action columns follow the same steps against TestActions.
                                    if (value == 3)
                                    {
                                        var Param = testscenario.GetType().GetProperty(column, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                                        var paraValue = testscenario.GetType().GetProperty(column, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(testscenario, null);
                                        var ParaColumn = getcharcolumn;
                                        


                                        if (Param.PropertyType.FullName.IndexOf("System.Boolean") > (-1))
                                        {
                                            if (paraValue != null)
                                            {
                                                var Boolvalue = Convert.ToBoolean(paraValue);
                                                queryAction += ParaColumn + "={" + queryActionParameters.Count + "} and  ";
                                                queryActionParameters.Add(paraValue.ToString());

                                            }
                                            else
                                            {
                                                queryAction += "(" + ParaColumn + " is_null  or " + ParaColumn + "=0 )  and  ";
                                            }



                                        }
                                        else if (Param.PropertyType.FullName.ToString().ToLower().IndexOf("system.datetime") > (-1))
                                        {
                                            if (paraValue != null)
                                            {

                                                queryAction += "Cast(" + ParaColumn + "  as date)= Cast( {" + queryActionParameters.Count + "} as date) and  ";
                                                queryActionParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                queryAction += ParaColumn + " is_null  and  ";
                                            }


                                        }
                                        else
                                        {
                                            if (paraValue != null)
                                            {
                                                queryAction += ParaColumn + "={" + queryActionParameters.Count + "} and  ";
                                                queryActionParameters.Add(paraValue.ToString());

                                            }
                                            else
                                            {
                                                queryAction += ParaColumn + " is_null  and  ";
                                            }

                                        }

                                        if (queryAction.IndexOf("=") > (-1) || queryAction.IndexOf("is_null") > (-1))
                                        {
                                            if (queryAction.IndexOf("is_null") > (-1))
                                            {
                                                queryAction = queryAction.Replace("is_null", "is null");
                                            }
                                            if (queryAction.LastIndexOf("and") > -1)
                                            {
                                                queryAction = queryAction.Substring(0, queryAction.LastIndexOf("and"));
                                            }

                                            try
                                            {
                                                duplicatecount = dataContext.Database.SqlQuery<int>(queryAction, queryActionParameters.ToArray()).FirstOrDefault();
                                            }
                                            catch (Exception e)
                                            {
                                                duplicatecount = 0;
                                            }
                                            queryAction += "and  ";

                                        }
                                    }

                                }

                                // Zero means the last query run found no match or failed; such
                                // rows are kept for import.
                                if (duplicatecount == 0)
                                {
                                    importwithoutmodel.Add(testscenario);
                                }
                                else
                                {
                                    Countofskippedtestscenarios++;

                                }
                            }

                            // This counts input rows kept, even though several rows may become one
                            // scenario after grouping.
                            CountOfAddedScenarios = importwithoutmodel.Count();

                            // Rows are grouped into scenario, case and action trees by name before
                            // saving.
                            importTestScenarioModel = ConvertToModel(importwithoutmodel);

                            if (CountOfAddedScenarios > 0)
                            {
                                // ImportTestCase logs its own exceptions and rethrows them, so a
                                // failed save here reaches the outer catch.
                                ImportTestCase(importTestScenarioModel);

                            }

                        }

                        // Override mode: rows with no match are imported as new. For matched rows,
                        // the records matched by the last column's table are queued for deletion
                        // and the row is imported again.
                        if (option == "Override")
                        {
                            // count1 holds the row count of the last query run for the current
                            // row. c holds the table code of the column being handled and, after
                            // the column loop, that of the last column.
                            int count1 = 0;
                            int c = 0;
                            foreach (ImportTestScenarioWithOtherModel testscenario in testscenariomodel)
                            {


                                count++;
                                // Reset for each row, so a row whose columns run no query counts
                                // as new.
                                count1 = 0;
                                // Override selects whole rows, because the IDs of matched records
                                // are needed for the deletes.
                                query = "select * from TestScenarios where "; //test scenaio building
                                queryCase = "select * from TestCases where "; //test scenaio building
                                queryAction = "select * from TestActions where "; //test scenaio building

                                deletetestscenario = "delete from TestScenarios where TestScenarioID =";
                                deletetestcase = "delete from TestCases where TestCaseID =";
                                deletetestactions = "delete from TestActions where TestActionID =";
                                List<object> queryParameters = new List<object>();
                                List<object> queryCaseParameters = new List<object>();
                                List<object> queryActionParameters = new List<object>();
                                foreach (string columnnames in columns)
                                {
                               
                                    c = CheckColumnSkipAndOverride(columnnames);
                                    string getcharcolumn = removenumeric(columnnames);

                                    // Cleared for every column, so after the loop they hold only
                                    // what the last column's query returned, or stay empty if the
                                    // last column ran none.
                                    testScenarioresultModel = new List<TestScenario>();
                                    testCaseresultCasesModel = new List<TestCase>();
                                    testActionresultActionsModel = new List<TestAction>();
                                    if (c == 1)
                                    {
                                        var Param = testscenario.GetType().GetProperty(columnnames, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                                        var paraValue = testscenario.GetType().GetProperty(columnnames, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(testscenario, null);
                                        var ParaColumn = getcharcolumn;
                                        if (Param.PropertyType.FullName.IndexOf("System.Boolean") > (-1))
                                        {

                                            if (paraValue != null)
                                            {
                                                var Boolvalue = Convert.ToBoolean(paraValue);
                                                query += ParaColumn + "={" + queryParameters.Count + "} and  ";
                                                queryParameters.Add(paraValue.ToString());

                                            }
                                            else
                                            {
                                                // Unlike Skip mode, a missing boolean here matches
                                                // only null, not 0.
                                                query += ParaColumn + " is_null  and  ";
                                            }

                                        }
                                        else if (Param.PropertyType.FullName.ToString().ToLower().IndexOf("system.datetime") > (-1))
                                        {

                                            if (paraValue != null)
                                            {
                                                query += "Cast(" + ParaColumn + "  as date)= Cast( {" + queryParameters.Count + "} as date) and  ";

                                                // The date text has its first two '-'-separated
                                                // parts swapped before it is bound: "24-12-2016"
                                                // becomes "12-24-2016". Text with fewer than two '-'
                                                // characters throws IndexOutOfRangeException, which
                                                // the outer catch turns into an error result for the
                                                // whole import.
                                                if (!string.IsNullOrEmpty(Convert.ToString(paraValue)))
                                                {
                                                    var arraydatevalue = paraValue.ToString().Split('-'); // 2016-12-24

                                                    paraValue = arraydatevalue[1] + "-" + arraydatevalue[0] + "-" + arraydatevalue[2];
                                                }
                                                queryParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                query += ParaColumn + " is_null  and  ";
                                            }
                                        }
                                        else
                                        {
                                            if (paraValue != null)
                                            {
                                                query += ParaColumn + "={" + queryParameters.Count + "} and  ";
                                                queryParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                query += ParaColumn + " is_null  and  ";
                                            }

                                        }
                                        if (query.IndexOf("=") > (-1) || query.IndexOf("is_null") > (-1))
                                        {
                                            if (query.IndexOf("is_null") > (-1))
                                            {
                                                query = query.Replace("is_null", "is null");
                                            }
                                            if (query.LastIndexOf("and") > -1)
                                            {
                                                query = query.Substring(0, query.LastIndexOf("and"));
                                            }
                                            // Trim drops the trailing spaces left by the cut.
                                            query = query.Trim();
                                            try
                                            {
                                                // SqlQuery<TestScenario> fills entity objects from
                                                // the columns returned by select *. The context does
                                                // not track these objects, and they serve only to
                                                // collect IDs for deletion.
                                                testScenarioresultModel = dataContext.Database.SqlQuery<TestScenario>(query, queryParameters.ToArray()).ToList();
                                                count1 = testScenarioresultModel.Count();
                                            }
                                            catch (Exception ex)
                                            {

                                                testScenarioresultModel = null;
                                                // A failed query leaves the list null and sets a
                                                // nonzero count. The row then skips the new-import
                                                // branch, and the null check below counts it as
                                                // failed.
                                                count1 = 23334;
                                            }
                                            // The joiner is put back for the next column's
                                            // condition.
                                            query += " and  ";
                                        }
                                    }

                                    // Case columns: same steps against TestCases, with matches
                                    // kept in testCaseresultCasesModel.
                                    if (c == 2)
                                    {
                                        var Param = testscenario.GetType().GetProperty(columnnames, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                                        var paraValue = testscenario.GetType().GetProperty(columnnames, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(testscenario, null);
                                        var ParaColumn = getcharcolumn;



                                        if (Param.PropertyType.FullName.IndexOf("System.Boolean") > (-1))
                                        {
                                            if (paraValue != null)
                                            {
                                                var Boolvalue = Convert.ToBoolean(paraValue);
                                                queryCase += ParaColumn + "={" + queryCaseParameters.Count + "} and  ";
                                                queryCaseParameters.Add(paraValue.ToString());

                                            }
                                            else
                                            {
                                                queryCase += ParaColumn + " is_null  and  ";
                                            }

                                        }
                                        else if (Param.PropertyType.FullName.ToString().ToLower().IndexOf("system.datetime") > (-1))
                                        {
                                            if (paraValue != null)
                                            {
                                                queryCase += "Cast(" + ParaColumn + "  as date)= Cast( {" + queryCaseParameters.Count + "} as date) and  ";
                                                // Case dates are bound as their ToString text,
                                                // without the part swap used in the scenario and
                                                // action branches.
                                                queryCaseParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                queryCase += ParaColumn + " is_null  and  ";
                                            }


                                        }
                                        else
                                        {
                                            if (paraValue != null)
                                            {
                                                queryCase += ParaColumn + "={" + queryCaseParameters.Count + "} and  ";
                                                queryCaseParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                queryCase += ParaColumn + " is_null  and  ";
                                            }

                                        }
                                        if (queryCase.IndexOf("=") > (-1) || queryCase.IndexOf("is_null") > (-1))
                                        {
                                            if (queryCase.IndexOf("is_null") > (-1))
                                            {
                                                queryCase = queryCase.Replace("is_null", "is null");
                                            }
                                            if (queryCase.LastIndexOf("and") > -1)
                                            {
                                                queryCase = queryCase.Substring(0, queryCase.LastIndexOf("and"));
                                            }
                                            queryCase = queryCase.Trim();
                                            try
                                            {
                                                testCaseresultCasesModel = dataContext.Database.SqlQuery<TestCase>(queryCase, queryCaseParameters.ToArray()).ToList();
                                                count1 = testCaseresultCasesModel.Count();
                                            }
                                            catch (Exception ex)
                                            {

                                                testCaseresultCasesModel = null;
                                                count1 = 23334;

                                            }
                                            queryCase += " and  ";
                                        }
                                    }

                                    // Action columns: same steps against TestActions, with matches
                                    // kept in testActionresultActionsModel.
                                    if (c == 3)
                                    {
                                        var Param = testscenario.GetType().GetProperty(columnnames, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                                        var paraValue = testscenario.GetType().GetProperty(columnnames, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(testscenario, null);
                                        var ParaColumn = getcharcolumn;



                                        if (Param.PropertyType.FullName.IndexOf("System.Boolean") > (-1))
                                        {


                                            if (paraValue != null)
                                            {
                                                var Boolvalue = Convert.ToBoolean(paraValue);
                                                queryAction += ParaColumn + "={" + queryActionParameters.Count + "} and  ";
                                                queryActionParameters.Add(paraValue.ToString());

                                            }
                                            else
                                            {
                                                queryAction += ParaColumn + " is_null  and  ";
                                            }



                                        }

                                        else if (Param.PropertyType.FullName.ToString().ToLower().IndexOf("system.datetime") > (-1))
                                        {

                                            if (paraValue != null)
                                            {

                                                queryAction += "Cast(" + ParaColumn + "  as date)= Cast( {" + queryActionParameters.Count + "} as date) and  ";
                                                if (!string.IsNullOrEmpty(Convert.ToString(paraValue)))
                                                {
                                                    var arraydatevalue = paraValue.ToString().Split('-'); // 2016-12-24

                                                    // Same swap as for scenario dates: the first two
                                                    // '-'-separated parts change places.
                                                    paraValue = arraydatevalue[1] + "-" + arraydatevalue[0] + "-" + arraydatevalue[2];
                                                }
                                                queryActionParameters.Add(paraValue.ToString());
                                            }
                                            else
                                            {
                                                queryAction += ParaColumn + " is_null  and  ";
                                            }


                                        }

                                        else
                                        {
                                            if (paraValue != null)
                                            {
                                                queryAction += ParaColumn + "={" + queryActionParameters.Count + "} and  ";
                                                queryActionParameters.Add(paraValue.ToString());

                                            }
                                            else
                                            {
                                                queryAction += ParaColumn + " is_null  and  ";
                                            }

                                        }
                                        if (queryAction.IndexOf("=") > (-1) || queryAction.IndexOf("is_null") > (-1))
                                        {
                                            if (queryAction.IndexOf("is_null") > (-1))
                                            {
                                                queryAction = queryAction.Replace("is_null", "is null");
                                            }
                                            if (queryAction.LastIndexOf("and") > -1)
                                            {
                                                queryAction = queryAction.Substring(0, queryAction.LastIndexOf("and"));
                                            }
                                            queryAction = queryAction.Trim();
                                            try
                                            {
                                                testActionresultActionsModel = dataContext.Database.SqlQuery<TestAction>(queryAction, queryActionParameters.ToArray()).ToList();
                                                count1 = testActionresultActionsModel.Count();
                                            }
                                            catch (Exception ex)
                                            {

                                                testActionresultActionsModel = null;
                                                count1 = 23334;
                                            }
                                            queryAction += " and  ";
                                        }
                                    }



                                }
                                // No match from the last query: the row is queued as a new import
                                // and counted as created.
                                if (count1 == 0)
                                {

                                    try
                                    {
                                        importto.Add(testscenario);
                                        CountOfAddedScenarios++;
                                        continue;
                                    }
                                    catch (Exception e)
                                    {
                                        countoffailedrecords++;
                                        continue;
                                    }


                                }

                                // All matches from the last query are queued for deletion, filed
                                // by the last column's table code. A matched case or action also
                                // queues the scenario that holds it, because the row is imported
                                // again as a whole scenario. A row whose last lookup failed is
                                // counted as failed and not imported.
                                if ((c == 1 && testScenarioresultModel == null) || (c == 2 && testCaseresultCasesModel == null) || (c == 3 && testActionresultActionsModel == null))
                                {
                                    countoffailedrecords++;
                                    continue;
                                }
                                // When the last column is unknown (code 0), none of these branches
                                // run, yet the row is still imported and counted as overwritten,
                                // with nothing queued for deletion.
                                if (c == 1)
                                {
                                    testScenariosresultModel.AddRange(testScenarioresultModel);
                                }
                                if (c == 2)
                                {
                                    testCasesresultCasesModel.AddRange(testCaseresultCasesModel);
                                    // Each matched case also pulls in every scenario that contains
                                    // it, one query per case. A scenario found through several
                                    // matches is queued more than once.
                                    foreach (TestCase matchedCase in testCaseresultCasesModel)
                                    {
                                        var matchedCaseId = matchedCase.TestCaseID;
                                        testScenariosresultModel.AddRange(dataContext.TestScenarios.Where(s => s.TestCase.Any(tc => tc.TestCaseID == matchedCaseId)).ToList());
                                    }
                                }
                                if (c == 3)
                                {
                                    testActionsresultActionsModel.AddRange(testActionresultActionsModel);
                                    // Each matched action pulls in every scenario holding a case
                                    // that holds it, again one query per match.
                                    foreach (TestAction matchedAction in testActionresultActionsModel)
                                    {
                                        var matchedActionId = matchedAction.TestActionID;
                                        testScenariosresultModel.AddRange(dataContext.TestScenarios.Where(s => s.TestCase.Any(tc => tc.TestAction.Any(ta => ta.TestActionID == matchedActionId))).ToList());
                                    }
                                }

                                // Matched rows are imported again in full after the deletes.
                                importto.Add(testscenario);
                                Countofaddedduplicates++;


                            }
                            // New and matched rows are grouped together, so a single save imports
                            // both.
                            ListImportTestScenarioModel = ConvertToModel(importto);
                        }

                        // Deletes run only after every row has been checked: scenarios first, then
                        // cases, then actions, each by its ID. A scenario ID queued twice simply
                        // deletes no row the second time.
                        foreach (TestScenario var in testScenariosresultModel)
                        {
                            string deletescenarioquery = deletetestscenario;
                            // The ID is bound through {0} as a command parameter rather than
                            // written into the SQL text.
                            deletescenarioquery += "{0}";

                            dataContext.Database.ExecuteSqlCommand(deletescenarioquery, var.TestScenarioID);

                        }
                        foreach (TestCase var in testCasesresultCasesModel)
                        {



                            string deletecasequery = deletetestcase;
                            deletecasequery += "{0}";

                            dataContext.Database.ExecuteSqlCommand(deletecasequery, var.TestCaseID);


                        }
                        foreach (TestAction var in testActionsresultActionsModel)
                        {

                            string deleteactionquery = deletetestactions;
                            deleteactionquery += "{0}";

                            dataContext.Database.ExecuteSqlCommand(deleteactionquery, var.TestActionID);
                            
                        }
                        // In Skip mode this list is still empty, so the call saves nothing; the
                        // Skip rows were saved earlier in the Skip branch.
                        ImportTestCase(ListImportTestScenarioModel);


                    }

                    else
                    {

                        // With no columns, every row is imported without any duplicate check.
                        count++;

                        try
                        {
                            var ImportTestScenarioModelDetails = ConvertToModel(testscenariomodel);
                            // The created count is set before the save, so it still shows the full
                            // row count if ImportTestCase throws. That failure adds one to the
                            // failed count for the whole batch and does not reach the outer catch.
                            CountOfAddedScenarios = testscenariomodel.Count();
                            ImportTestCase(ImportTestScenarioModelDetails);
                        }
                        catch (Exception e)
                        {
                            countoffailedrecords++;
                        }


                    }

                }
                else
                {
                    // No option, or no duplicate flag: the same unchecked import of every row.
                    count++;

                    try
                    {
                        var ImportTestScenarioModelDetails = ConvertToModel(testscenariomodel);
                        CountOfAddedScenarios = testscenariomodel.Count();
                        ImportTestCase(ImportTestScenarioModelDetails);
                    }
                    catch (Exception e)
                    {
                        countoffailedrecords++;
                    }

                }

                // Reached only when no exception escaped the branches above. The status "1" and
                // the counts are serialized as a JSON object of strings.
                result.status = "success";
                dictionary.Add("status", Convert.ToString(1));
                // Example: five rows in Skip mode with two matches give NoOfTotalRecords "5",
                // NoOfSkippedRecords "2" and NoOfCreatedRecords "3".
                dictionary.Add("NoOfTotalRecords", Convert.ToString(total));
                dictionary.Add("NoOfSkippedRecords", Convert.ToString(Countofskippedtestscenarios));
                dictionary.Add("NoOfCreatedRecords", Convert.ToString(CountOfAddedScenarios));
                dictionary.Add("NoOfFailedRecords", Convert.ToString(countoffailedrecords));
                dictionary.Add("NoOfOverWrittenRecords",Convert.ToString(Countofaddedduplicates));
                dictionary.Add("SuccessMessage", Convert.ToString(finalmessage));
               
                // result.result holds the JSON text and result.status the status word, so callers
                // need to read both.
                result.result = JsonConvert.SerializeObject(dictionary);
                return result;
            }
            catch (Exception ex)
            {
                // An exception reaching here ends the import. Sources include a bad column name, a
                // date split, the Override deletes or ImportTestCase in Skip or Override mode. One
                // more failure is counted, status "0" is reported with the counts so far, and the
                // error is logged with the result of CommanHelper.GetIPAddress instead of being
                // rethrown. Deletes already executed are not undone here.
                countoffailedrecords++;
                result.status = "error";

                dictionary.Add("status", Convert.ToString(0));
                dictionary.Add("NoOfTotalRecords", Convert.ToString(total));
                dictionary.Add("NoOfSkippedRecords", Convert.ToString(Countofskippedtestscenarios));
                dictionary.Add("NoOfCreatedRecords", Convert.ToString(CountOfAddedScenarios));
                dictionary.Add("NoOfFailedRecords", Convert.ToString(countoffailedrecords));
                dictionary.Add("NoOfOverWrittenRecords", Convert.ToString(Countofaddedduplicates));
                dictionary.Add("SuccessMessage", Convert.ToString(finalmessage));
              
                result.result = JsonConvert.SerializeObject(dictionary);
            
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/CalvoVio.Model/TestCaseRepository/InsertTestScenarioCsvData", ex.StackTrace.ToString(), ex.Message.ToString(), "InsertTestScenarioCsvData Method Error.");
            }
            // The error path returns here; the success path has already returned inside the try.
            return result;
        }





        /// <summary>
        /// Groups flat rows into a tree: one scenario per distinct TestScenarioName, one case per
        /// distinct TestCaseName within it, and one action per distinct TestActionName within that
        /// case. The first row for a name supplies the fields, and later rows repeating all three
        /// names add nothing. Example: rows (S1,C1,A1), (S1,C1,A2) and (S1,C2,A1) give S1, with C1
        /// holding A1 and A2 and C2 holding A1.
        /// </summary>
        public List<ImportTestScenarioModel> ConvertToModel(List<ImportTestScenarioWithOtherModel> testscenariomodel)
        {
            try
            {
                var importTestScenarioModel = new List<ImportTestScenarioModel>();
                foreach (var item in testscenariomodel)
                {

                    // Names are compared with ==, so matching is exact and case-sensitive.
                    if (!importTestScenarioModel.Any(i => i.TestScenarioName == item.TestScenarioName))
                    {
                        var importotherscenariomodel = new ImportTestScenarioModel();
                        importotherscenariomodel.TestScenarioName = item.TestScenarioName;
                        importotherscenariomodel.Description = item.Description;
                        importotherscenariomodel.ExternalReference = item.ExternalReference;
                        importotherscenariomodel.StartDate = item.StartDate;
                        importotherscenariomodel.EndDate = item.EndDate;
                        importotherscenariomodel.IsActive = item.IsActive;
                        // TestProjectID comes from the session, not from the row.
                        importotherscenariomodel.TestProjectID = SessionHelper.TestProjectID;


                        // The numbered properties carry the case and action fields that share a
                        // name with a scenario field. Description2 and ExternalReference3 belong
                        // to the case, and Description4, ExternalReference5 and StartDate6 to the
                        // action.
                        var importtestcasemodel = new ImportTestCaseModel();
                        importtestcasemodel.TestCaseName = item.TestCaseName;
                        importtestcasemodel.Description = item.Description2;
                        importtestcasemodel.ExternalReference = item.ExternalReference3;

                        var importtestactionsmodel = new ImportTestActionModel();
                        importtestactionsmodel.TestActionName = item.TestActionName;
                        importtestactionsmodel.ExpectedResult = item.ExpectedResult;
                        importtestactionsmodel.ExternalReference = item.ExternalReference5;
                        importtestactionsmodel.FlexField1 = item.FlexField1;
                        importtestactionsmodel.FlexField2 = item.FlexField2;
                        importtestactionsmodel.FlexField3 = item.FlexField3;
                        importtestactionsmodel.FlexField4 = item.FlexField4;
                        importtestactionsmodel.FlexField5 = item.FlexField5;
                        importtestactionsmodel.Notification = item.Notification;
                        importtestactionsmodel.ResponsibleReference = item.ResponsibleReference;
                        importtestactionsmodel.Sequence = item.Sequence;
                        importtestactionsmodel.StartDate = item.StartDate6;
                        importtestactionsmodel.Status = item.Status;
                        importtestactionsmodel.Comment = item.Comment;
                        importtestactionsmodel.DeadLine = item.DeadLine;
                        importtestactionsmodel.Description = item.Description4;

                        // The list is created here when the new model does not already have one.
                        if (importotherscenariomodel.TestCaseModel == null)
                        {
                            importotherscenariomodel.TestCaseModel = new List<ImportTestCaseModel>();

                        }
                        importotherscenariomodel.TestCaseModel.Add(importtestcasemodel);

                        if (importtestcasemodel.TestActionModel == null)
                        {
                            importtestcasemodel.TestActionModel = new List<ImportTestActionModel>();
                        }
                        importtestcasemodel.TestActionModel.Add(importtestactionsmodel);
                        importTestScenarioModel.Add(importotherscenariomodel);
                    }

                    else
                    {
                        // The scenario exists because the Any check above failed; the first one
                        // with this name is taken.
                        var testscenario = importTestScenarioModel.Where(i => i.TestScenarioName == item.TestScenarioName).Select(i => i).FirstOrDefault();
                        // Looping over a ToList copy lets the body add to TestCaseModel without
                        // the enumerator throwing. The body does not use testcase: the first pass
                        // adds the missing case or action, and later passes find it present and
                        // add nothing. The list always holds at least one case, so the body runs
                        // at least once.
                        foreach (var testcase in testscenario.TestCaseModel.ToList())
                        {
                            if (!testscenario.TestCaseModel.Any(i => i.TestCaseName == item.TestCaseName))
                            {
                                var importotherticasemodel = new ImportTestCaseModel();
                                importotherticasemodel.TestCaseName = item.TestCaseName;
                                importotherticasemodel.Description = item.Description2;
                                importotherticasemodel.ExternalReference = item.ExternalReference3;


                                var importtestactionsmodel = new ImportTestActionModel();
                                importtestactionsmodel.TestActionName = item.TestActionName;
                                importtestactionsmodel.ExpectedResult = item.ExpectedResult;
                                importtestactionsmodel.ExternalReference = item.ExternalReference5;
                                importtestactionsmodel.FlexField1 = item.FlexField1;
                                importtestactionsmodel.FlexField2 = item.FlexField2;
                                importtestactionsmodel.FlexField3 = item.FlexField3;
                                importtestactionsmodel.FlexField4 = item.FlexField4;
                                importtestactionsmodel.FlexField5 = item.FlexField5;
                                importtestactionsmodel.Notification = item.Notification;
                                importtestactionsmodel.ResponsibleReference = item.ResponsibleReference;
                                importtestactionsmodel.Sequence = item.Sequence;
                                importtestactionsmodel.StartDate = item.StartDate6;
                                importtestactionsmodel.Status = item.Status;
                                importtestactionsmodel.Comment = item.Comment;
                                importtestactionsmodel.DeadLine = item.DeadLine;
                                importtestactionsmodel.Description = item.Description4;



                                if (importotherticasemodel.TestActionModel == null)
                                {
                                    importotherticasemodel.TestActionModel = new List<ImportTestActionModel>();
                                }
                                importotherticasemodel.TestActionModel.Add(importtestactionsmodel);

                                if (testscenario.TestCaseModel == null)
                                {
                                    testscenario.TestCaseModel = new List<ImportTestCaseModel>();

                                }
                                testscenario.TestCaseModel.Add(importotherticasemodel);
                            }
                            else
                            {
                                // The case with this name in the scenario receives the row's
                                // action unless an action with the same name is already there.
                                var testcasemodels = testscenario.TestCaseModel.Where(i => i.TestCaseName == item.TestCaseName).Select(i => i).FirstOrDefault();
                                // Same copy-and-loop pattern as for cases; the first pass adds the
                                // action if its name is new.
                                foreach (var var in testcasemodels.TestActionModel.ToList())
                                {
                                    if (!testcasemodels.TestActionModel.Any(i => i.TestActionName == item.TestActionName))
                                    {
                                        var importtestactionsmodel = new ImportTestActionModel();
                                        importtestactionsmodel.TestActionName = item.TestActionName;
                                        importtestactionsmodel.ExpectedResult = item.ExpectedResult;
                                        importtestactionsmodel.ExternalReference = item.ExternalReference5;
                                        importtestactionsmodel.FlexField1 = item.FlexField1;
                                        importtestactionsmodel.FlexField2 = item.FlexField2;
                                        importtestactionsmodel.FlexField3 = item.FlexField3;
                                        importtestactionsmodel.FlexField4 = item.FlexField4;
                                        importtestactionsmodel.FlexField5 = item.FlexField5;
                                        importtestactionsmodel.Notification = item.Notification;
                                        importtestactionsmodel.ResponsibleReference = item.ResponsibleReference;
                                        importtestactionsmodel.Sequence = item.Sequence;
                                        importtestactionsmodel.StartDate = item.StartDate6;
                                        importtestactionsmodel.Status = item.Status;
                                        importtestactionsmodel.Comment = item.Comment;
                                        importtestactionsmodel.DeadLine = item.DeadLine;
                                        importtestactionsmodel.Description = item.Description4;
                                        if (testcasemodels.TestActionModel == null)
                                        {
                                            testcasemodels.TestActionModel = new List<ImportTestActionModel>();
                                        }
                                        testcasemodels.TestActionModel.Add(importtestactionsmodel);
                                    }
                                }
                            }
                        }

                    }
                }
                // Scenarios appear in the order their names first occur in the input.
                return importTestScenarioModel;
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }


        /// <summary>
        /// Returns the table a column name belongs to: 1 for TestScenarios, 2 for TestCases, 3 for
        /// TestActions and 0 for none. The lists are checked in that order, so a name in more than
        /// one list gets the lowest code. The lists are read from sys.columns on every call, with
        /// some entries removed by position. For cases and actions, shared names are replaced by
        /// their digit-suffixed forms to match the import model's properties.
        /// </summary>
        public int CheckColumnSkipAndOverride(string cml)
        {


            try
            {
                List<string> Options = new List<string>();
                // Reads the TestScenarios column names from the SQL Server catalog view.
                Options = dataContext.Database.SqlQuery<string>("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('TestScenarios');").ToList();

                // Four RemoveAt(6) calls remove the entries at original positions 6 to 9, since
                // each removal shifts the rest down. With fewer than ten names this throws
                // ArgumentOutOfRangeException, which the general catch rethrows and which ends
                // InsertTestScenarioCsvData with an error result.
                Options.RemoveAt(6);
                Options.RemoveAt(6);
                Options.RemoveAt(6);
                Options.RemoveAt(6);

                List<string> OptionTestCases = new List<string>();

                 List<string> seletcasemodel =   dataContext.Database.SqlQuery<string>("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('TestCases');").ToList();
                // Removes the entry at position 2, then four more at what were positions 5 to 8
                // before the first removal.
                seletcasemodel.RemoveAt(2);
                seletcasemodel.RemoveAt(4);
                seletcasemodel.RemoveAt(4);
                seletcasemodel.RemoveAt(4);
                seletcasemodel.RemoveAt(4);

                // Description and ExternalReference are left out and replaced by Description2 and
                // ExternalReference3 below, so a plain Description resolves to the scenario table.
                foreach (string name in seletcasemodel)
                {
                    if (name != "Description" && name != "ExternalReference")
                    {
                        OptionTestCases.Add(name);
                    }


                }

                // The suffixed names match the import model's properties, which removenumeric
                // later strips back to the real column names.
                OptionTestCases.Add("Description2");
                OptionTestCases.Add("ExternalReference3");




                var OptionTestActions = new List<string>();
                var seletticasemodel = dataContext.Database.SqlQuery<string>("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('TestActions');").ToList();
                // Removes position 2, then what were positions 17 to 20 of the original list.
                seletticasemodel.RemoveAt(2);
                seletticasemodel.RemoveAt(16);
                seletticasemodel.RemoveAt(16);
                seletticasemodel.RemoveAt(16);
                seletticasemodel.RemoveAt(16);
                
                foreach (string name in seletticasemodel)
                {
                    // Description, ExternalReference and StartDate are swapped for their suffixed
                    // forms, so those columns resolve to this table instead of TestScenarios.
                    if (name != "Description" && name != "ExternalReference" && name != "StartDate")
                    {
                        OptionTestActions.Add(name);
                    }

                }




                OptionTestActions.Add("Description4");
                OptionTestActions.Add("ExternalReference5");
                OptionTestActions.Add("StartDate6");


                // Membership is an exact string match; a count of zero sends the name on to the
                // next list.
                int value = Options.Where(c => c == cml).Count();
                if (value == 0)
                {
                    int value2 = OptionTestCases.Where(c => c == cml).Count();
                    if (value2 == 0)
                    {
                        int value3 = OptionTestActions.Where(c => c == cml).Count();
                        if (value3 == 0)
                        {
                            return 0;
                        }
                        else { return 3; }
                    }
                    else { return 2; }
                }
                else return 1;
            }

            catch (DbEntityValidationException DBEx)
            {
                string errorMessages = string.Empty;
                foreach (var validationErrors in DBEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",

                                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TestCaseRepository/CheckColumnSkipAndOverride", DBEx.StackTrace.ToString(), DBEx.Message.ToString(), errorMessages);

                // Only validation exceptions are logged here; other errors are rethrown as they
                // are, without logging.
                throw DBEx;
            }

            catch (Exception ex)
            {
                throw ex;
            }


        }


        #endregion
    }
}
