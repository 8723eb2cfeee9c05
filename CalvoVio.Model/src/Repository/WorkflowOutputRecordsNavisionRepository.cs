/*
 * Reads and inserts ERP output records, exposed as WorkflowOutputRecordsNavisionModel, for the
 * WorkflowOutputRecordsERP entity on CalvoVioDBContext. The read method queries the entity set
 * directly with LINQ, so Entity Framework translates the projection and the KeyValue ordering into
 * SQL. The insert goes through a stored procedure with positional parameters, followed by
 * SaveChanges. Failures are logged through ErrorLogHandling before being rethrown, except that a
 * validation failure returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity.Validation;
using System.Data.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Repository;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL.Entity;
using CalvoVio.Model;

namespace CalvoVio.Model.Repository
{
    public class WorkflowOutputRecordsNavisionRepository : BaseRepository<WorkflowOutputRecordsERP, CalvoVioDBContext>, IWorkflowOutputRecordsNavisionRepository
    {
        /// <summary>
        /// Get All WorkflowOutput Records Navisions 
        /// </summary>
        /// <returns></returns>
        public IList<WorkflowOutputRecordsNavisionModel> GetAllWorkflowOutputRecordsNavisions()
        {

            try
            {
                List<WorkflowOutputRecordsNavisionModel> model;
                {
                    // Unlike the Flowmailer reads, this queries the table through LINQ to Entities
                    // with no filter, so every row in the set is returned, sorted by KeyValue in
                    // the database. Only nine fields are copied, and other model properties keep
                    // their defaults.
                    model = dataContext.WorkflowOutputRecordsERPs.Select(form => new WorkflowOutputRecordsNavisionModel
                    {
                        WorkflowOutputRecordERPID = form.WorkflowOutputRecordERPID,
                        WorkflowTaskStepType = form.WorkflowTaskStepType,
                        KeyField = form.KeyField,
                        KeyValue = form.KeyValue,
                        ContentData = form.ContentData,
                        CreatedUser = form.CreatedUser,
                        UpdatedUser= form.UpdatedUser,
                        CreatedAt = form.CreatedAt,
                        UpdatedAt = form.UpdatedAt,
                    }).OrderBy(w => w.KeyValue).ToList();
                }
                return model;

            }
            catch (Exception ex)
            {
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "WorkflowOutputRecordsNavisionRepository/GetAllWorkflowOutputRecordsNavisions", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Get All WorkflowOutput Records Navisions");
                throw ex;
            }
        }

        /// <summary>
        /// Add New WorkflowOutput Records Navision
        /// </summary>
        /// <param name="workflowOutputRecordsNavisionModel"></param>
        /// <returns></returns>
        public bool ADDWorkflowOutputRecordERP(WorkflowOutputRecordsNavisionModel workflowOutputRecordsNavisionModel)
        {
            try
            {
                // Eight values are bound by position: step type, ContentData, KeyField and
                // KeyValue as @p0 to @p3, the current local time of this process as @p4, an empty
                // string as @p5, CreatedUser as @p6 and another empty string as @p7. Reordering
                // these arguments shifts values into the wrong procedure parameters.
                dataContext.Database.ExecuteSqlCommand("dbo.AddWorkflowOutputRecordERP @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7", 
                    workflowOutputRecordsNavisionModel.WorkflowTaskStepType, workflowOutputRecordsNavisionModel.ContentData, workflowOutputRecordsNavisionModel.KeyField, 
                    workflowOutputRecordsNavisionModel.KeyValue,
                   System.DateTime.Now, "", workflowOutputRecordsNavisionModel.CreatedUser, "");
                // The insert has already run. SaveChanges writes only entities the context is
                // tracking and is where validation exceptions would surface.
                dataContext.SaveChanges();

                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string error = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "WorkflowOutputRecordsNavisionRepository/ADDWorkflowOutputRecordERP", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), error);
                // Validation failures are logged and reported as false, so callers must check the
                // return value.
                return false;
            }
            
            catch (Exception ex)
            {
                ErrorLogHandling eh = new ErrorLogHandling();
                // Other errors are logged with an empty detail string and then rethrown.
                eh.SaveError("", "System", "WorkflowOutputRecordsNavisionRepository/ADDWorkflowOutputRecordERP", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }
    }
}
