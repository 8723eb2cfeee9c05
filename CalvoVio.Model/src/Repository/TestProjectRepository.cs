/*
 * Reads and writes test project records through the Entity Framework context inherited from
 * BaseRepository, mapping each TestProject entity to or from a TestProjectModel. The ID and list
 * queries do their mapping inside the database query, while the user lookup runs a stored
 * procedure and maps the rows in memory. Writes stamp CreatedAt or UpdatedAt with local time
 * before handing the entity to the base add or update. Deletion first detaches and deactivates the
 * project's scenarios, whose count comes from TestScenarioRepository, and then deletes the
 * project. Most failures are logged through ErrorLogHandling under the method's path and rethrown,
 * except for non-validation errors in AddNewTestProject, which are rethrown without logging, and
 * validation errors on update, which return false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Shares dataContext and the AddNew, Update, Delete, GetBy and GetifAny helpers with
    /// BaseRepository, typed to TestProject and CalvoVioDBContext.
    /// </summary>
    public class TestProjectRepository : BaseRepository<TestProject, CalvoVioDBContext>, ITestProjectRepository
    {
        public TestProjectModel GetTestProjectByTestProjectID(int testProjectId)
        {
            try
            {
                // The Select projection is part of the LINQ to Entities query, so only the mapped
                // columns are read and no entity is tracked; FirstOrDefault yields null when no
                // row has the ID.
                var testProject = dataContext.TestProjects.Where(testproject => testproject.TestProjectID == testProjectId)
                                    .Select(testproject => new TestProjectModel()
                                    {
                                        TestProjectID=testproject.TestProjectID,
                                        TestProjectName=testproject.TestProjectName,
                                        IsActive =testproject.IsActive,
                                        CreatedUser= testproject.CreatedUser,
                                        UpdatedUser=testproject.UpdatedUser,
                                        CreatedAt=testproject.CreatedAt,
                                        UpdatedAt=testproject.UpdatedAt
                                    }).FirstOrDefault();
                return testProject;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                // Records the stack trace and message under this method's path before the
                // exception goes back to the caller.
                obj.SaveError("", "System", "TestProjectRepository/GetTestProjectByTestProjectID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Project By Test Project ID");
                throw ex;
            }
        }

        public IList<TestProjectModel> GetAllTestProject()
        {
            try
            {
                // OrderBy on the projected name is still translated to SQL, so sorting happens in
                // the database; an empty table gives an empty list, not null.
                var testProjectList = dataContext.TestProjects.Select(testproject => new TestProjectModel()
                {
                    TestProjectID = testproject.TestProjectID,
                    TestProjectName = testproject.TestProjectName,
                    IsActive = testproject.IsActive,
                    CreatedUser = testproject.CreatedUser,
                    UpdatedUser = testproject.UpdatedUser,
                    CreatedAt = testproject.CreatedAt,
                    UpdatedAt = testproject.UpdatedAt
                }).OrderBy(tp=>tp.TestProjectName).ToList();
                return testProjectList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TestProjectRepository/GetAllTestProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Test Project");
                throw ex;
            }
        }

        public int AddNewTestProject(TestProjectModel testProjectModel)
        {
            try
            {
                TestProject testObj = new TestProject();
                // The caller's TestProjectID is copied onto the new entity, and the value returned
                // below is read back from the entity after AddNew, so the caller gets whatever key
                // the entity holds once the add completes.
                testObj.TestProjectID = testProjectModel.TestProjectID;
                testObj.TestProjectName = testProjectModel.TestProjectName;
                testObj.IsActive = testProjectModel.IsActive;
                testObj.CreatedUser = testProjectModel.CreatedUser;
                testObj.UpdatedUser = testProjectModel.UpdatedUser;
                // CreatedAt uses local server time and ignores the model's value; UpdatedAt is
                // left unset on creation.
                testObj.CreatedAt = DateTime.Now;
                AddNew(testObj);
                return testObj.TestProjectID;
            }
            catch (DbEntityValidationException ex)
            {
                string fullErrorMessage = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    // Builds a header naming the entity type and state, e.g. TestProject in state
                    // Added, and then appends one line per failing property with its name and
                    // error message.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TestProjectRepository/AddNewTestProject", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);
                throw ex;
            }
            catch (Exception ex)
            {
                // Other exceptions are passed on without being logged here.
                throw ex;
            }
        }

        public bool UpdateTestProject(TestProjectModel testProjectModel)
        {
            try
            {
                // Loads the tracked entity by ID so its fields can be overwritten in place before
                // Update.
                TestProject testObj = dataContext.TestProjects.FirstOrDefault(tp => tp.TestProjectID == testProjectModel.TestProjectID);
                testObj.TestProjectID = testProjectModel.TestProjectID;
                testObj.TestProjectName = testProjectModel.TestProjectName;
                testObj.IsActive = testProjectModel.IsActive;
                testObj.CreatedUser = testProjectModel.CreatedUser;
                testObj.UpdatedUser = testProjectModel.UpdatedUser;
                // CreatedAt is taken from the model, so the caller must send the original creation
                // time back or it is overwritten; UpdatedAt is always reset to local now.
                testObj.CreatedAt = testProjectModel.CreatedAt;
                testObj.UpdatedAt = DateTime.Now;
                Update(testObj);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string fullErrorMessage = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TestProjectRepository/UpdateTestProject", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);
                // Validation failures are logged and reported as false rather than thrown, so
                // callers must check the result; other exceptions still propagate.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteTestProject(int testProjectId)
        {
            try
            {
                TestProject testProject = GetBy(wf => wf.TestProjectID == testProjectId);
                // When no project matches the ID, nothing is changed and the method still returns
                // true.
                if (testProject != null)
                {
                    ITestScenarioRepository scenarioRepository = new TestScenarioRepository();
                    var testCaseScenarioList = new List<TestCaseScenarioModel>();
                    // The scenario list only sets how many times the loop below runs; its items
                    // are not read.
                    testCaseScenarioList = scenarioRepository.GetTestCaseAndScenariosForTestProject(testProjectId).ToList();
                    foreach (var testObj in testCaseScenarioList)
                    {
                        // Each pass fetches the first scenario still linked to this project;
                        // clearing its TestProjectID and saving at once stops it from matching on
                        // the next pass, so successive passes step through the linked scenarios.
                        var testScenario = dataContext.TestScenarios.FirstOrDefault(scenario => scenario.TestProjectID == testProjectId);
                        testScenario.TestProjectID = null;
                        testScenario.IsActive = false;
                        dataContext.Entry(testScenario).State = EntityState.Modified;
                        dataContext.SaveChanges();
                    }
                    // The project is deleted only after all loop passes have saved their scenario
                    // changes.
                    Delete(testProject);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TestProjectRepository/DeleteTestProject", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Test Project");
                throw ex;
            }
        }

        /// <summary>
        /// Check Test Project Exists Or Not By Name
        /// </summary>
        public bool IsTestProjectExists(int testProjectId, string testProjectName)
        {
            try
            {
                // Looks for another project with the same name, excluding the given ID so that a
                // project keeping its own name is not a clash; e.g. (7, "Alpha") returns true if
                // project 3 is named Alpha, and false if only project 7 is.
                return GetifAny(tp => (tp.TestProjectID != testProjectId && tp.TestProjectName == testProjectName));
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TestProjectRepository/IsTestProjectExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Test Project Exists Or Not");
                throw ex;
            }
        }

        public IList<TestProjectModel> GetTestProjectAndTestScenarioByUserId(int userId)
        {
            try
            {
                // SqlQuery runs the stored procedure with userId bound as @p0 and returns
                // TestProject entities; the Select and OrderBy that follow run in memory over the
                // procedure's full result, not in SQL.
                var testProjectList = dataContext.TestProjects.SqlQuery("dbo.GetTestProjectByScenarioAndUserID @p0", userId).Select(testproject => new TestProjectModel()
                {
                    TestProjectID = testproject.TestProjectID,
                    TestProjectName = testproject.TestProjectName,
                    IsActive = testproject.IsActive,
                    CreatedUser = testproject.CreatedUser,
                    UpdatedUser = testproject.UpdatedUser,
                    CreatedAt = testproject.CreatedAt,
                    UpdatedAt = testproject.UpdatedAt
                }).OrderBy(tp => tp.TestProjectName).ToList();
                return testProjectList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TestProjectRepository/GetTestProjectAndTestScenarioByUserId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Test Project And TestScenario By User Id");
                throw ex;
            }
        }
    }
}
