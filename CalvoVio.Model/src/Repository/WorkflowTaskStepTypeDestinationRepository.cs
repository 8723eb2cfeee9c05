/*
 * Reads every step-type destination row from the database context, maps each row to a model and
 * returns the models sorted by name. Any failure is recorded through ErrorLogHandling and then
 * rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public class WorkflowTaskStepTypeDestinationRepository : BaseRepository<WorkflowTaskStepTypeDestinationRepository, CalvoVioDBContext>, IWorkflowTaskStepTypeDestinationRepository
    {
        public IList<WorkflowTaskStepTypeDestinationModel> GetAllWorkflowTaskStepTypeDestination()
        {
            List<WorkflowTaskStepTypeDestinationModel> lstData = null;
            ErrorLogHandling oErrorLogHandling = null;
            try
            {
                // The projection and OrderBy form a single query that runs only at ToList, so
                // database errors are raised inside the try. An empty table gives an empty list,
                // not null. The entity's CreatedUser and UpdatedUser fill the model's CreateUser
                // and UpdateUser.
                IList<WorkflowTaskStepTypeDestinationModel> returnList = dataContext.WorkflowTaskStepTypeDestinations.Select(form => new WorkflowTaskStepTypeDestinationModel
                {
                    WorkflowTaskStepTypesDestinationID = form.WorkflowTaskStepTypesDestinationID,
                    Name = form.Name,
                    OutputTable = form.OutputTable,
                    CreateUser = form.CreatedUser,
                    UpdateUser = form.UpdatedUser,
                    CreatedAt = form.CreatedAt,
                    UpdatedAt = form.UpdatedAt
                }).OrderBy(w => w.Name).ToList();

                return returnList;
            }
            catch (Exception e)
            {
                oErrorLogHandling = new ErrorLogHandling();

                // The error is saved before the rethrow, so it is recorded even though the caller
                // still receives the exception.
                oErrorLogHandling.SaveError("", "System", "WorkflowTaskTypesRepository/GetAllWorkflowTaskStepTypes",
                e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Workflow");
                throw e;
            }
        }
    }
}
