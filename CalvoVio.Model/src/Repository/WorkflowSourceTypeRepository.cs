/*
 * Reads every workflow source type from the data context, maps each to a WorkflowSourceTypeModel
 * carrying only its ID and name, and returns them sorted by name. If the query fails, the error is
 * logged and the exception is thrown again to the caller.
 */
namespace CalvoVio.Model.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    /// <summary>
    /// This class implements a method to get all WorkFlow Source Types
    /// </summary>
    public class WorkflowSourceTypeRepository : BaseRepository<WorkflowSourceType, CalvoVioDBContext>, IWorkflowSourceTypeRepository
    {
        /// <summary>
        /// This method gets all WorkFlow Source Types
        /// </summary>
        /// <returns>Returns a list of WorkFlow Source Types</returns>
        public IList<WorkflowSourceTypeModel> getAllWorkflowSourceType()
        {
            try
            {
                // ToList runs the query inside the try, so database errors surface here and reach
                // the catch. Without it, a deferred query would fail later in the caller, outside
                // this handler.
                var res = dataContext.WorkflowSourceTypes.Select(workflowsourcetype => new WorkflowSourceTypeModel
                {
                    WorkflowSourceTypeID = workflowsourcetype.WorkflowSourceTypeID,
                    SourceTypeName = workflowsourcetype.SourceTypeName
                }).OrderBy(s => s.SourceTypeName).ToList();

                return res;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The record is saved with an empty first argument and "System" as the user, plus
                // the method path, the stack trace and the message.
                objErrorLogHandling.SaveError(string.Empty, "System", "WorkflowSourceTypeRepository/getAllWorkflowSourceType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All WorkFlow Tasks");
                // Rethrowing after logging keeps the failure visible to the caller rather than
                // returning an empty list.
                throw ex;
            }
        }
    }
}
