/*
 * Reads, adds, updates and deletes workflow task step records and returns them as
 * WorkflowTaskStepModel objects, and can also run a caller-supplied SQL text into a DataTable.
 * Reads query the inherited dataContext directly or through a stored procedure. Writes fill an
 * entity from the model and pass it to the inherited AddNew, Update, GetBy, Delete and GetifAny
 * helpers. On failure every method writes an entry through ErrorLogHandling: most then rethrow,
 * the add and update methods return 0 or false on entity validation errors, and GetQueryData
 * returns null for any error.
 */
namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Web;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.Helper;
    using System.Text;
    using Newtonsoft.Json;
    using System.Configuration;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    public class WorkflowTaskStepsRepository : BaseRepository<WorkflowTaskStep, CalvoVioDBContext>, IWorkflowTaskStepsRepository
    {
        /// <summary>
        /// Builds one model per step type, sorted by type name, and attaches that type's steps to
        /// it. It runs one query for the types and then one more per type, so 3 types cost 4 round
        /// trips. The nested steps carry only the step ID, type ID and label, and a type with no
        /// steps gets an empty list.
        /// </summary>
        public IList<WorkflowTaskStepModel> GetAllWorkFlowStepsByWorkFlowType()
        {
            try
            {
                var objList = new List<WorkflowTaskStepModel>();
                var workFlowTaskStepTypesList = from workFlowTaskTypes in dataContext.WorkflowTaskStepTypes
                                                select new WorkflowTaskStepModel
                                                {
                                                    WorkflowTaskStepTypeID = workFlowTaskTypes.WorkflowTaskStepTypesID,
                                                    WorkFlowTaskTypeName = workFlowTaskTypes.Name
                                                };

                // ToList runs the sorted type query now, so the loop below can fill
                // WorkFlowTaskSteps on the in-memory models.
                objList = workFlowTaskStepTypesList.OrderBy(w => w.WorkFlowTaskTypeName).ToList();
                foreach (WorkflowTaskStepModel typeList in objList)
                {
                    var tasktypes = from workFlowTaskSteps
                                    in dataContext.WorkflowTaskSteps
                                    where workFlowTaskSteps.WorkflowTaskStepTypeID == typeList.WorkflowTaskStepTypeID
                                    select new WorkflowTaskStepModel
                              {
                                  WorkflowTaskStepID = workFlowTaskSteps.WorkflowTaskStepID,
                                  WorkflowTaskStepTypeID = workFlowTaskSteps.WorkflowTaskStepTypeID,
                                  Label = workFlowTaskSteps.Label,
                              };
                    // Runs this type's step query immediately.
                    typeList.WorkFlowTaskSteps = tasktypes.ToList();
                }
                return objList;
            }
            catch (Exception err)
            {
                // The error is logged with an empty IP field and then rethrown, so callers still
                // see the failure.
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkflowTaskStepsRepository/GetAllWorkFlowStepsByWorkFlowType", err.StackTrace.ToString(),
                   err.Message.ToString(), "Error generating at Get All WorkFlowSteps By WorkFlowType");
                throw err;
            }
        }

        /// <summary>
        /// Returns every step with all stored columns, in a single query. The type name comes from
        /// a correlated subquery, and FirstOrDefault leaves it null when no type matches the step's
        /// type ID.
        /// </summary>
        public IList<WorkflowTaskStepModel> GetAllWorkflowTaskSteps()
        {
            try
            {

                var objList = from form in dataContext.WorkflowTaskSteps
                              select new WorkflowTaskStepModel
                              {
                                  WorkflowTaskStepID = form.WorkflowTaskStepID,
                                  WorkflowTaskStepTypeID = form.WorkflowTaskStepTypeID,
                                  WorkFlowTaskTypeName = dataContext.WorkflowTaskStepTypes.Where(wf => wf.WorkflowTaskStepTypesID == form.WorkflowTaskStepTypeID).Select(w => w.Name).FirstOrDefault(),
                                  Label = form.Label,
                                  SourceType = form.SourceType,
                                  DynamicFields = form.DynamicFields,
                                  XmlColumnName = form.XmlColumnName,
                                  SpecificationData = form.SpecificationData,
                                  CreatedAt = form.CreatedAt,
                                  UpdatedAt = form.UpdatedAt,
                                  CreatedUser = form.CreatedUser,
                                  UpdatedUser = form.UpdatedUser,
                              };
                return objList.ToList();
            }
            catch (Exception err)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkflowTaskStepsRepository/GetAllWorkflowTaskSteps", err.StackTrace.ToString(),
                   err.Message.ToString(), "Error generating at Get All Workflow");
                throw err;
            }
        }

        /// <summary>
        /// Loads one step through a stored procedure and returns the first row, or null when no row
        /// comes back. Unlike the other reads, this one also fills
        /// WorkflowTaskStepTypesDestinationID.
        /// </summary>
        public WorkflowTaskStepModel GetWorkFlowTaskStepsByWorkFlowTaskStepsID(int workFlowTaskStepsID)
        {
            try
            {

                // SqlQuery binds workFlowTaskStepsID as the positional parameter @p0. The
                // procedure runs when FirstOrDefault below enumerates the result, which is still
                // inside this try block.
                var objList = dataContext.WorkflowTaskStepDatas.SqlQuery("GetWorkFlowTaskStepsByWorkFlowTaskStepsID @p0", workFlowTaskStepsID);

                var workflowTask = objList.Select(
                 workflowtaskstep => new WorkflowTaskStepModel
                 {
                     DynamicFields = workflowtaskstep.DynamicFields,
                     WorkflowTaskStepID = workflowtaskstep.WorkflowTaskStepID,
                     WorkflowTaskStepTypeID = workflowtaskstep.WorkflowTaskStepTypeID,
                     Label = workflowtaskstep.Label,
                     SourceType = workflowtaskstep.SourceType,
                     XmlColumnName = workflowtaskstep.XmlColumnName,
                     SpecificationData = workflowtaskstep.SpecificationData,
                     CreatedAt = workflowtaskstep.CreatedAt,
                     UpdatedAt = workflowtaskstep.UpdatedAt,
                     CreatedUser = workflowtaskstep.CreatedUser,
                     UpdatedUser = workflowtaskstep.UpdatedUser,
                     WorkflowTaskStepTypesDestinationID = workflowtaskstep.WorkflowTaskStepTypesDestinationID
                 }).FirstOrDefault();


                return workflowTask;
            }
            catch (Exception err)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkflowTaskStepsRepository/GetWorkFlowTaskStepsByWorkFlowTaskStepsID", err.StackTrace.ToString(),
                   err.Message.ToString(), "Error generating at Get Work Flow Task Steps By Work Flow Task Steps ID");
                throw err;
            }
        }

        /// <summary>
        /// Copies the model onto a new entity, stamps CreatedAt with the server's local time and
        /// saves it through AddNew. It returns the entity's WorkflowTaskStepID as read after the
        /// save. UpdatedAt and UpdatedUser are left unset.
        /// </summary>
        public int AddWorkFlowTaskSteps(WorkflowTaskStepModel workFlowTaskStepsModel)
        {
            try
            {
                WorkflowTaskStep workFlowSteps = new WorkflowTaskStep();
                workFlowSteps.WorkflowTaskStepID = workFlowTaskStepsModel.WorkflowTaskStepID;
                workFlowSteps.WorkflowTaskStepTypeID = workFlowTaskStepsModel.WorkflowTaskStepTypeID;
                workFlowSteps.CreatedAt = DateTime.Now;
                workFlowSteps.CreatedUser = workFlowTaskStepsModel.CreatedUser;
                workFlowSteps.DynamicFields = workFlowTaskStepsModel.DynamicFields;
                workFlowSteps.Label = workFlowTaskStepsModel.Label;
                workFlowSteps.SourceType = workFlowTaskStepsModel.SourceType;
                // A null XmlColumnName is stored as an empty string. Any other value, including an
                // empty one, is copied unchanged.
                if (workFlowTaskStepsModel.XmlColumnName == null)
                {
                    workFlowSteps.XmlColumnName = "";
                }
                else
                {
                    workFlowSteps.XmlColumnName = workFlowTaskStepsModel.XmlColumnName;
                }
                workFlowSteps.SpecificationData = workFlowTaskStepsModel.SpecificationData;
                AddNew(workFlowSteps);
                return workFlowSteps.WorkflowTaskStepID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                // The message is rebuilt from scratch for each failing entity, so the logged text
                // lists the property errors of the last entity in the collection.
                string fullErrorMessage = string.Empty;
                foreach (var error in dbex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            error.Entry.Entity.GetType().Name, error.Entry.State);
                    foreach (var ve in error.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                    }

                }
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkflowTaskStepsRepository/AddWorkFlowTaskSteps", dbex.StackTrace.ToString(),
                   dbex.Message.ToString(), fullErrorMessage);
                // Validation failures are swallowed here, so a return of 0 is how callers learn
                // that nothing was saved.
                return 0;
            }
            catch (Exception err)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkflowTaskStepsRepository/AddWorkFlowTaskSteps", err.StackTrace.ToString(),
                   err.Message.ToString(), "Error generating at Add Work Flow Task Steps");
                throw err;
            }
        }

        /// <summary>
        /// Overwrites the stored step with the model's values, sets UpdatedAt to the server's local
        /// time and saves through Update. It returns true on success and false on a validation
        /// error.
        /// </summary>
        public bool UpdateWorkFlowTaskSteps(WorkflowTaskStepModel UpdateWorkFlowTaskSteps)
        {
            try
            {
                // When no step has this ID, the result is null and the next line throws a
                // NullReferenceException. The general catch logs it and rethrows.
                var workFlowTasksteps = (from taskobj in dataContext.WorkflowTaskSteps where taskobj.WorkflowTaskStepID == UpdateWorkFlowTaskSteps.WorkflowTaskStepID select taskobj).FirstOrDefault();
                workFlowTasksteps.WorkflowTaskStepID = UpdateWorkFlowTaskSteps.WorkflowTaskStepID;
                workFlowTasksteps.WorkflowTaskStepTypeID = UpdateWorkFlowTaskSteps.WorkflowTaskStepTypeID;
                // CreatedAt and CreatedUser are taken from the model, so the caller must send the
                // original values or the stored ones are replaced.
                workFlowTasksteps.CreatedAt = UpdateWorkFlowTaskSteps.CreatedAt;
                workFlowTasksteps.CreatedUser = UpdateWorkFlowTaskSteps.CreatedUser;
                workFlowTasksteps.DynamicFields = UpdateWorkFlowTaskSteps.DynamicFields;
                workFlowTasksteps.Label = UpdateWorkFlowTaskSteps.Label;
                workFlowTasksteps.SourceType = UpdateWorkFlowTaskSteps.SourceType;
                workFlowTasksteps.SpecificationData = UpdateWorkFlowTaskSteps.SpecificationData;
                // A null or empty XmlColumnName keeps the stored value, whereas
                // AddWorkFlowTaskSteps stores an empty string in that case.
                if (UpdateWorkFlowTaskSteps.XmlColumnName != null && UpdateWorkFlowTaskSteps.XmlColumnName!="")
                {
                    workFlowTasksteps.XmlColumnName = UpdateWorkFlowTaskSteps.XmlColumnName;
                }
                
                workFlowTasksteps.UpdatedUser =UpdateWorkFlowTaskSteps.UpdatedUser;
                workFlowTasksteps.UpdatedAt = DateTime.Now;
                Update(workFlowTasksteps);
                
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                string fullErrorMessage = string.Empty;
                foreach (var error in dbex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            error.Entry.Entity.GetType().Name, error.Entry.State);
                    foreach (var ve in error.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                    }

                }
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkflowTaskStepsRepository/UpdateWorkFlowTaskSteps", dbex.StackTrace.ToString(),
                   dbex.Message.ToString(), fullErrorMessage);
                return false;
            }
            catch (Exception err)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkflowTaskStepsRepository/UpdateWorkFlowTaskSteps", err.StackTrace.ToString(),
                   err.Message.ToString(), "Error generating at Update Work Flow Task Steps");
                throw err;
            }
        }

        /// <summary>
        /// Returns true whether or not a matching row existed. Deletion happens only when GetBy
        /// finds one.
        /// </summary>
        public bool DeleteWorkFlowTaskSteps(int workFlowTaskStepsID)
        {
            try
            {
                var workFlowTasksteps = base.GetBy(wf => wf.WorkflowTaskStepID == workFlowTaskStepsID);
                if (workFlowTasksteps != null)
                {
                    base.Delete(workFlowTasksteps);
                }
                return true;
            }
            catch (Exception err)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkflowTaskStepsRepository/DeleteWorkFlowTaskSteps", err.StackTrace.ToString(),
                   err.Message.ToString(), "Error generating at Delete Work Flow Task Steps");
                throw err;
            }
        }

        /// <summary>
        /// Reports whether some other step already uses this label. For example, renaming step 5 to
        /// "Review" while step 8 is labelled "Review" gives true, but step 5 keeping its own label
        /// "Review" gives false.
        /// </summary>
        public bool IsWorkFlowTaskStepExists(int workFlowTaskStepID, string label)
        {
            try
            {
                return base.GetifAny(r => r.WorkflowTaskStepID != workFlowTaskStepID && r.Label == label);
            }
            catch (Exception err)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, ErrorTypeList.System.ToString(), "WorkFlowTaskStepsRepository/IsWorkFlowTaskStepExists", err.StackTrace.ToString(),
                   err.Message.ToString(), "Error generating at Is W  WorkFlow Task Name Exists Or Not");
                throw err;
            }
        }

        /// <summary>
        /// Runs the given SQL text on the DefaultConnection database and loads the whole result
        /// into a DataTable. Named parameters come from ParameterAndData, written as "name:value"
        /// pairs separated by commas. Any failure, including a missing connection string, ends in a
        /// logged error and a null return.
        /// </summary>
        public DataTable GetQueryData(string QueryData, string ParameterAndData)
        {
            try
            {

                // For example, "id:5,name:abc" becomes @id = "5" and @name = "abc". Every value is
                // passed as a string.
                var splitparameters = new string[] { };
                if (ParameterAndData != null)
                {
                    splitparameters = ParameterAndData.Split(',');
                }

                string query = QueryData;
                String dataObjectConnection = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;

                // A null query and the literal text "undefined" are both treated as no query.
                if (query == null)
                {
                    query = string.Empty;
                }
                else if (query == "undefined")
                {
                    query = string.Empty;
                }

                StringBuilder json = new StringBuilder();
                StringWriter stringWriter = new StringWriter(json);
                JsonTextWriter jsonWriter = new JsonTextWriter(stringWriter);

                using (SqlConnection connection = new SqlConnection(dataObjectConnection))
                {

                    string updatedQueryData = null;
                    string sqlQuery = null;
                    var sqlParameters = new List<SqlParameter>();

                    connection.Open();
                    // With an empty query, sqlQuery stays null. ExecuteReader then throws, and the
                    // catch returns null.
                    if (!string.IsNullOrEmpty(query))
                    {
                        updatedQueryData = query;
                        foreach (string param in splitparameters)
                        {
                            if (param != "")
                            {

                                var arr = new string[] { };
                                // Entries without a colon are ignored. Only the first two
                                // colon-separated pieces are used, so "time:10:30" yields @time =
                                // "10".
                                if (param.Contains(':'))
                        {
                                    arr = param.Split(':');
                                    string parameterName = "@" + arr[0];
                                    string parameterValue = arr[1];
                                    // When a name repeats, the first value wins and later ones are
                                    // dropped.
                                    if (!sqlParameters.Any(sp => sp.ParameterName == parameterName))
                                    {
                                        sqlParameters.Add(new SqlParameter(parameterName, parameterValue));
                                    }
                        }

                    }
                        }
                        // Even with no arguments, String.Format still parses the text as a format
                        // string. A single { or } in the query therefore throws a FormatException,
                        // and literal braces must be doubled.
                        sqlQuery = String.Format(updatedQueryData);
                    }

                    SqlCommand command = new SqlCommand(sqlQuery, connection);
                    // The SQL text must refer to these parameters as @name, using the names from
                    // the pairs.
                    command.Parameters.AddRange(sqlParameters.ToArray());
                    var rows = new List<Dictionary<string, object>>();
                    var row = new Dictionary<string, object>();

                    DataTable table = new DataTable();
                    // Load reads every row before returning. The using block then closes the
                    // connection.
                    table.Load(command.ExecuteReader());
                    return table;
                }
            }
            catch (Exception err)
            {
                // Logs with the client IP from CommanHelper. Unlike the other methods, this one
                // does not rethrow, so callers must check for null.
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(CommanHelper.GetIPAddress(), ErrorTypeList.System.ToString(), "CalvoVio/PolicyVersionAPIController/GetSumPrice IHttpActionResult", err.StackTrace.ToString(),
                    err.Message.ToString(), "Error generating at Get Sum Price in Policy Version API Controller");
                return null;
            }
        }
    }
}
