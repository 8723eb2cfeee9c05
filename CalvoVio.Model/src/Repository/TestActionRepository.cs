/*
 * Reads and writes test actions for a test case through the inherited dataContext and the base
 * class helpers GetBy, AddNew, Update and Delete. The readers project TestAction rows into
 * TestActionModel, looking up IsFinal from the Status table and the responsible person's name from
 * Relations. The two case-level readers also load the owning test case and its scenario and wrap
 * everything in a TestActionWithScenarioModel. Writers copy every model field onto the entity and
 * stamp CreatedAt on insert or UpdatedAt on update with the local clock. Most failures are logged
 * through ErrorLogHandling and rethrown, while validation failures in the two update methods are
 * logged and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.Model.Helper;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Generic arguments bind the base repository to the TestAction entity and CalvoVioDBContext;
    /// dataContext is not declared in this class, so every query here runs on the context the base
    /// class holds.
    /// </summary>
    public class TestActionRepository : BaseRepository<TestAction, CalvoVioDBContext>,
        ITestActionRepository
    {
        /// <summary>
        /// Returns the names and descriptions of one test case and its scenario together with the
        /// case's actions. When isFinalStatus is true, only actions whose status is final are kept.
        /// For example, a case with actions in statuses 1, 2 and 3 where only status 3 is final
        /// yields one action. If no case has this id, an empty wrapper comes back with its names
        /// and TestActions left unassigned.
        /// </summary>
        public TestActionWithScenarioModel GetAllTestActionByTestCaseID(int testCaseId, bool isFinalStatus)
        {
            try
            {
                var testCaseWithScenarioObj = new TestActionWithScenarioModel();

                // FirstOrDefault yields null when the id matches no case, and that null is what
                // sends control to the empty return below.
                var testCase = dataContext.TestCases.Where(ts => ts.TestCaseID == testCaseId).FirstOrDefault();
                if (testCase != null)
                {
                    // The scenario is found through the case's TestScenarioID. The projection that
                    // follows is translated to SQL and runs at ToList, with IsFinal and
                    // ResponsibleName as per-row subqueries, so ResponsibleName is null when no
                    // relation carries the action's ResponsibleReference.
                    var testScenario = dataContext.TestScenarios.Where(tc => tc.TestScenarioID == testCase.TestScenarioID).FirstOrDefault();


                    // IsFinal is true here when the action's status row exists and its IsFinal
                    // flag is true. The other readers copy the flag directly.
                    var test1 = dataContext.TestActions.Where(testAction => testAction.TestCaseID == testCaseId).Select(testAction => new TestActionModel
                    {
                        TestActionID = testAction.TestActionID,
                        TestActionName = testAction.TestActionName,
                        TestCaseID = testAction.TestCaseID,
                        Description = testAction.Description,
                        DeadLine = testAction.DeadLine,
                        StartDate = testAction.StartDate,
                        ExpectedResult = testAction.ExpectedResult,
                        ExternalReference = testAction.ExternalReference,
                        ResponsibleReference = testAction.ResponsibleReference,
                        Status = testAction.Status,
                        IsFinal = dataContext.Status.Any(s => s.Id == testAction.Status && s.IsFinal == true),
                        Comment = testAction.Comment,
                        Sequence = testAction.Sequence,
                        Notification = testAction.Notification,
                        FlexField1 = testAction.FlexField1,
                        FlexField3 = testAction.FlexField3,
                        FlexField2 = testAction.FlexField2,
                        FlexField4 = testAction.FlexField4,
                        FlexField5 = testAction.FlexField5,
                        CreatedAt = testAction.CreatedAt,
                        CreatedUser = testAction.CreatedUser,
                        UpdatedAt = testAction.UpdatedAt,
                        UpdatedUser = testAction.UpdatedUser,
                        ResponsibleName = dataContext.Relations.Where(r => r.ExternalReference == testAction.ResponsibleReference).Select(r => r.RelationName).FirstOrDefault(),

                    }).ToList();

                    // Filtering happens in memory after the query, so the database still returns
                    // every action of the case and only the list shrinks.
                    if (isFinalStatus)
                    {
                        test1 = test1.Where(s => s.IsFinal == true).ToList();
                    }

                    // The wrapper is filled only after the action list is final, so TestActions
                    // holds exactly the filtered rows.
                    testCaseWithScenarioObj.TestCaseName = testCase.TestCaseName;
                    testCaseWithScenarioObj.TestCaseDescription = testCase.Description;
                    testCaseWithScenarioObj.TestScenarioName = testScenario.TestScenarioName;
                    testCaseWithScenarioObj.TestScenarioDescription = testScenario.Description;
                    testCaseWithScenarioObj.TestActions = test1;

                    return testCaseWithScenarioObj;

                }

                // Reached only when no case matched; the caller receives the freshly built model
                // with nothing set on it.
                return testCaseWithScenarioObj;
            }
            catch (Exception ex)
            {
                // A new logger is created per failure and the error is recorded under the "System"
                // user with the stack trace and message before the exception propagates to the
                // caller.
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "TestActionRepository/GetAllTestActionByTestScenarioID",
                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All TestAction By TestScenarioID");
                throw ex;
            }

        }

        /// <summary>
        /// Per-user variant of the case reader: the action rows come from a stored procedure that
        /// is given the case id and user id, and that procedure also supplies IsResponsible and
        /// ResponsibleName. Unlike the reader above, nothing here guards against a missing case, so
        /// an unknown id ends in the catch block and is rethrown.
        /// </summary>
        public TestActionWithScenarioModel GetAllTestActionByTestCaseIDAndUserID(int testCaseId, int userID, bool isFinalStatus)
        {
            try
            {
                var testCaseWithScenarioObj = new TestActionWithScenarioModel();

                // Case and scenario are loaded first so their text can be copied into the wrapper
                // once the actions are built.
                var testCase = dataContext.TestCases.Where(ts => ts.TestCaseID == testCaseId).FirstOrDefault();
                var testScenario = dataContext.TestScenarios.Where(tc => tc.TestScenarioID == testCase.TestScenarioID).FirstOrDefault();

                // Database.SqlQuery binds the two values as the parameters @p0 and @p1 in order
                // and maps the result columns to TestActionData properties by name; ToList runs
                // the procedure once and keeps the rows in memory.
                var testactiondata = dataContext.Database.SqlQuery<TestActionData>("dbo.GetTestActionByTestScenarioAndUserID @p0, @p1", testCaseId, userID).ToList();

                // This projection runs over the in-memory list, so each row's IsFinal lookup is a
                // separate query against Status; with 20 rows that is 20 lookups. FirstOrDefault
                // on the selected flag gives false when no status row matches.
                var test1 = ( from testAction in testactiondata
                             select new TestActionModel
                            {
                                TestActionID = testAction.TestActionID,
                                TestActionName = testAction.TestActionName,
                                TestCaseID = testAction.TestCaseID,
                                Description = testAction.Description,
                                DeadLine = testAction.DeadLine ,
                                StartDate = testAction.StartDate,
                                ExpectedResult = testAction.ExpectedResult,
                                ExternalReference = testAction.ExternalReference,
                                ResponsibleReference = testAction.ResponsibleReference,
                                Status = testAction.Status,
                                IsFinal = dataContext.Status.Where(s => s.Id == testAction.Status).Select(s => s.IsFinal).FirstOrDefault(),
                                Comment = testAction.Comment,
                                Sequence = testAction.Sequence,
                                Notification = testAction.Notification,
                                FlexField1 = testAction.FlexField1,
                                FlexField3 = testAction.FlexField3,
                                FlexField2 = testAction.FlexField2,
                                FlexField4 = testAction.FlexField4,
                                FlexField5 = testAction.FlexField5,
                                CreatedAt = testAction.CreatedAt,
                                CreatedUser = testAction.CreatedUser,
                                UpdatedAt = testAction.UpdatedAt,
                                UpdatedUser = testAction.UpdatedUser,
                                IsResponsible = testAction.IsResponsible,
                                ResponsibleName = testAction.ResponsibleName,
                                
                            }).ToList();

                // Same in-memory final-status filter as the case reader, applied after all rows
                // and their status lookups are built.
                if(isFinalStatus)
                {
                    test1 = test1.Where(s => s.IsFinal == true).ToList();
                }

                // Case and scenario fields are copied here; the action list assigned after them is
                // the filtered one.
                testCaseWithScenarioObj.TestCaseName = testCase.TestCaseName;
                testCaseWithScenarioObj.TestCaseDescription = testCase.Description;
                testCaseWithScenarioObj.TestScenarioName = testScenario.TestScenarioName;
                testCaseWithScenarioObj.TestScenarioDescription = testScenario.Description;
                testCaseWithScenarioObj.TestActions = test1;

                return testCaseWithScenarioObj;
            }
            catch (Exception ex)
            {
                // Logs the failure under "System" with its stack trace and message, then rethrows
                // so the caller still sees the exception.
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "TestActionRepository/GetAllTestActionByTestScenarioID",
                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All TestAction By TestScenarioID");
                throw ex;
            }

        }

      
        /// <summary>
        /// Returns every test action across all cases as models, sorted by TestActionName in the
        /// database before ToList. ResponsibleName comes from the first relation whose
        /// ExternalReference equals the action's ResponsibleReference. IsFinal and IsResponsible
        /// are not set here, so they keep whatever TestActionModel gives them.
        /// </summary>
        public IList<TestActionModel> GetAllTestAction()
        {
            try
            {
                var test = dataContext.TestActions.Select(testAction => new TestActionModel
                {
                    TestActionID = testAction.TestActionID,
                    TestActionName = testAction.TestActionName,
                    TestCaseID = testAction.TestCaseID,
                    Description = testAction.Description,
                    DeadLine = testAction.DeadLine,
                    StartDate = testAction.StartDate,
                    ExpectedResult = testAction.ExpectedResult,
                    ExternalReference = testAction.ExternalReference,
                    ResponsibleReference = testAction.ResponsibleReference,
                    Status = testAction.Status,
                    Comment = testAction.Comment,
                    Sequence = testAction.Sequence,
                    Notification = testAction.Notification,
                    FlexField1 = testAction.FlexField1,
                    FlexField3 = testAction.FlexField3,
                    FlexField2 = testAction.FlexField2,
                    FlexField4 = testAction.FlexField4,
                    FlexField5 = testAction.FlexField5,
                    CreatedAt = testAction.CreatedAt,
                    CreatedUser = testAction.CreatedUser,
                    UpdatedAt = testAction.UpdatedAt,
                    UpdatedUser = testAction.UpdatedUser,
                    ResponsibleName = dataContext.Relations.Where(r => r.ExternalReference == testAction.ResponsibleReference).Select(r => r.RelationName).FirstOrDefault(),

                }).OrderBy(t => t.TestActionName).ToList();

                return test;

            }
            catch (Exception ex)
            {
                // Records the failure with its stack trace and message under the "System" user,
                // then rethrows it to the caller.
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "TestActionRepository/GetAllTestAction",
                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All TestAction");
                throw ex;
            }

        }

        /// <summary>
        /// Loads one action by id, or returns null when no row has that id. IsFinal is the flag of
        /// the action's Status row, or false when none matches. IsResponsible is true when any
        /// relation with the action's ResponsibleReference belongs to the user held in
        /// SessionHelper.UserID, cast to int? for the comparison. ResponsibleName is not filled by
        /// this reader.
        /// </summary>
        public TestActionModel GetTestActionByTestActionID(int testActionID)
        {
            try
            {
                var test1 = dataContext.TestActions.Where(testAction => testAction.TestActionID == testActionID)
                            .Select(testAction => new TestActionModel {
                                TestActionID = testAction.TestActionID,
                                TestActionName = testAction.TestActionName,
                                TestCaseID = testAction.TestCaseID,
                                Description = testAction.Description,
                                DeadLine = testAction.DeadLine,
                                StartDate = testAction.StartDate,
                                ExpectedResult = testAction.ExpectedResult,
                                ExternalReference = testAction.ExternalReference,
                                ResponsibleReference = testAction.ResponsibleReference,
                                Status = testAction.Status,
                                IsFinal = dataContext.Status.Where(s => s.Id == testAction.Status).Select(s => s.IsFinal).FirstOrDefault(),
                                Comment = testAction.Comment,
                                Sequence = testAction.Sequence,
                                Notification = testAction.Notification,
                                FlexField1 = testAction.FlexField1,
                                FlexField3 = testAction.FlexField3,
                                FlexField2 = testAction.FlexField2,
                                FlexField4 = testAction.FlexField4,
                                FlexField5 = testAction.FlexField5,
                                CreatedAt = testAction.CreatedAt,
                                CreatedUser = testAction.CreatedUser,
                                UpdatedAt = testAction.UpdatedAt,
                                UpdatedUser = testAction.UpdatedUser,
                                IsResponsible = dataContext.Relations
                                .Any(r => r.ExternalReference == testAction.ResponsibleReference
                                 && r.UserID == (int?)SessionHelper.UserID)
                            }).FirstOrDefault();
                
                return test1;

            }
            catch (Exception ex)
            {
                // Logs the failure under "System" with its stack trace and message and rethrows
                // it.
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "TestActionRepository/GetTestActionByTestActionID",
                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Action By TestActionID");
                throw ex;
            }

        }

        /// <summary>
        /// Builds a new TestAction from the model and passes it to AddNew, then returns
        /// TestActionID as it stands on the entity afterwards, so any key assigned during AddNew is
        /// what the caller gets back. CreatedAt is set from the clock and ignores the model's
        /// value, while UpdatedAt and UpdatedUser are copied as given.
        /// </summary>
        public int AddNewTestAction(TestActionModel testActionModel)
        {
            try
            {
                TestAction testAction = new TestAction();
                testAction.TestActionID = testActionModel.TestActionID;
                testAction.TestActionName = testActionModel.TestActionName;
                testAction.TestCaseID = testActionModel.TestCaseID;
                testAction.DeadLine = testActionModel.DeadLine;
                testAction.StartDate = testActionModel.StartDate;
                testAction.Description = testActionModel.Description;
                testAction.ExternalReference = testActionModel.ExternalReference;
                testAction.ResponsibleReference = testActionModel.ResponsibleReference;
                testAction.ExpectedResult = testActionModel.ExpectedResult;
                testAction.Status = testActionModel.Status;
                testAction.Comment = testActionModel.Comment;
                testAction.Sequence = testActionModel.Sequence;
                testAction.Notification = testActionModel.Notification;
                testAction.FlexField1 = testActionModel.FlexField1;
                testAction.FlexField2 = testActionModel.FlexField2;
                testAction.FlexField3 = testActionModel.FlexField3;
                testAction.FlexField4 = testActionModel.FlexField4;
                testAction.FlexField5 = testActionModel.FlexField5;
                // DateTime.Now is local server time, and it replaces whatever CreatedAt the caller
                // put on the model.
                testAction.CreatedAt = DateTime.Now;
                testAction.CreatedUser = testActionModel.CreatedUser;
                testAction.UpdatedAt = testActionModel.UpdatedAt;
                testAction.UpdatedUser = testActionModel.UpdatedUser;

                AddNew(testAction);

                return testAction.TestActionID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // For each failing entity entry, the message is set to a header with the entity
                // type and state and then gains one line per property error. For example, a
                // TestAction in state Added with two errors gives the header plus two "- Property"
                // lines.
                var exceptionMessage = string.Empty;
                foreach (var validationError in dbEx.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                          validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (var error in validationError.ValidationErrors)
                    {
                        exceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }

                // The built message goes into the log beside the exception's own stack trace and
                // message, and the validation exception is then rethrown.
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "TestActionRepository/AddNewTestAction",
                           dbEx.StackTrace.ToString(), dbEx.Message.ToString(), exceptionMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown from here without being
                // logged.
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of an existing action with the model's values, including
        /// CreatedAt and CreatedUser, so callers must send the original creation data back.
        /// UpdatedAt is set from the clock. The action must exist: with no match, the first
        /// assignment throws, and the general catch rethrows it. Validation failures are logged and
        /// reported as false instead.
        /// </summary>
        public bool UpdateTestAction(TestActionModel testActionModel)
        {
            try
            {
                // The entity is loaded through the context rather than created, so Update receives
                // the instance the context already knows.
                TestAction testAction = dataContext.TestActions.Where(actionobj => actionobj.TestActionID == testActionModel.TestActionID).FirstOrDefault();
                testAction.TestActionID = testActionModel.TestActionID;
                testAction.TestActionName = testActionModel.TestActionName;
                testAction.TestCaseID = testActionModel.TestCaseID;
                testAction.DeadLine = testActionModel.DeadLine;
                testAction.StartDate = testActionModel.StartDate;
                testAction.Description = testActionModel.Description;
                testAction.ExternalReference = testActionModel.ExternalReference;
                testAction.ResponsibleReference = testActionModel.ResponsibleReference;
                testAction.ExpectedResult = testActionModel.ExpectedResult;
                testAction.Status = testActionModel.Status;
                testAction.Comment = testActionModel.Comment;
                testAction.Sequence = testActionModel.Sequence;
                testAction.Notification = testActionModel.Notification;
                testAction.FlexField1 = testActionModel.FlexField1;
                testAction.FlexField2 = testActionModel.FlexField2;
                testAction.FlexField3 = testActionModel.FlexField3;
                testAction.FlexField4 = testActionModel.FlexField4;
                testAction.FlexField5 = testActionModel.FlexField5;
                testAction.CreatedAt = testActionModel.CreatedAt;
                testAction.CreatedUser = testActionModel.CreatedUser;
                // UpdatedAt comes from the local clock regardless of the model, while UpdatedUser
                // still comes from the caller.
                testAction.UpdatedAt = DateTime.Now;
                testAction.UpdatedUser = testActionModel.UpdatedUser;

                Update(testAction);
                return true;          

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds the same per-entry header and property-error lines as the insert path,
                // for logging only.
                var exceptionMessage = string.Empty;
                foreach (var validationError in dbEx.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                          validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (var error in validationError.ValidationErrors)
                    {
                        exceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "TestActionRepository/UpdateTestAction",
                           dbEx.StackTrace.ToString(), dbEx.Message.ToString(), exceptionMessage);
                // Returning false instead of rethrowing lets callers treat a validation failure as
                // an ordinary unsuccessful update.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Changes only the Status of the loaded action and leaves its other fields as they were
        /// read. The same rules apply as for the full update: the id must exist, and validation
        /// failures are logged and return false.
        /// </summary>
        public bool UpdateTestActionStatus(TestActionModel testActionModel)
        {
            try
            {
                TestAction testAction = dataContext.TestActions.Where(actionobj => actionobj.TestActionID == testActionModel.TestActionID).FirstOrDefault();               
                testAction.Status = testActionModel.Status; 

                Update(testAction);
                return true; 
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Collects the entity type, state and property errors for the log entry written
                // below.
                var exceptionMessage = string.Empty;
                foreach (var validationError in dbEx.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                          validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (var error in validationError.ValidationErrors)
                    {
                        exceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "TestActionRepository/UpdateTestActionStatus",
                           dbEx.StackTrace.ToString(), dbEx.Message.ToString(), exceptionMessage);
                // Validation failures are reported as false, and other exceptions reach the caller
                // through the general catch.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Deletes the action with the given id if one exists. The method returns true both when a
        /// row was passed to Delete and when no row matched.
        /// </summary>
        public bool DeleteTestAction(int testActionId)
        {
            try
            {
                // GetBy is the base class lookup by predicate; the null check below is what makes
                // an unknown id a silent no-op.
                TestAction testAction = GetBy(ta => ta.TestActionID == testActionId);
                if(testAction != null)
                {
                    Delete(testAction);
                }
               
                return true;
            }
            catch (Exception ex)
            {
                // Logs the failure under "System" with its stack trace and message, then rethrows
                // so the caller does not get a success result.
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "TestActionRepository/DeleteTestAction",
                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete TestAction");
                throw ex;
            }
        }
    }
}
