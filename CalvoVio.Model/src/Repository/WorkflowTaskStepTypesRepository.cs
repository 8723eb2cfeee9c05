/*
 * Reads workflow step types from the database context and maps them to models. One method returns
 * the whole set sorted by name; the other returns only the type with a given ID, or null if there
 * is none. In both methods the mapping is written inside the query, so it runs as part of it. Both
 * log any failure through ErrorLogHandling before rethrowing it, so callers still receive the
 * exception.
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
    public class WorkflowTaskStepTypesRepository : BaseRepository<WorkflowTaskStepType, CalvoVioDBContext>, IWorkflowTaskStepTypesRepository
    {
        public IList<WorkflowTaskStepTypesModel> GetAllWorkflowTaskStepTypes()
        {
            List<WorkflowTaskStepTypesModel> lstData = null;
            ErrorLogHandling oErrorLogHandling = null;
            try
            {
                // Nothing runs against the database until ToList. OrderBy sorts on the projected
                // Name. An empty table gives an empty list, not null.
                IList<WorkflowTaskStepTypesModel> returnList = dataContext.WorkflowTaskStepTypes.Select(form => new WorkflowTaskStepTypesModel
                {
                    WorkflowTaskStepTypesID = form.WorkflowTaskStepTypesID,
                    WorkflowTaskStepTypeDestinationID = form.WorkflowTaskStepTypeDestinationID,
                    Name = form.Name,
                    FixedFields = form.FixedFields,
                    CustomFieldsColumn = form.CustomFieldsColumn,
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

                // Logging comes before the rethrow so the failure is stored even if a caller
                // catches and handles the exception.
                oErrorLogHandling.SaveError("", "System", "WorkflowTaskTypesRepository/GetAllWorkflowTaskStepTypes",
                e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Workflow");
                throw e;
            }
        }

        /// <summary>
        /// Returns at most one model for the given ID, or null when no row has that ID.
        /// </summary>
        public WorkflowTaskStepTypesModel GetAllWorkflowTaskStepTypeByWorkflowTaskStepTypeID(int workflowtasksteptypeID)
        {
            WorkflowTaskStepTypesModel dataModel = null;
            ErrorLogHandling oErrorLogHandling = null;
            try
            {
                // This only builds the filter. The query runs at FirstOrDefault below, still
                // inside the try, so lookup failures reach the catch block.
                IQueryable<WorkflowTaskStepType> dataWorkflow = dataContext.WorkflowTaskStepTypes.
                        Where(form => form.WorkflowTaskStepTypesID == workflowtasksteptypeID);

                // FirstOrDefault gives null when no row has the requested ID. If several rows
                // matched, only one would come back, and no ordering is applied to choose it.
                dataModel = dataWorkflow.Select(form => new WorkflowTaskStepTypesModel
                {
                    WorkflowTaskStepTypesID = form.WorkflowTaskStepTypesID,
                    WorkflowTaskStepTypeDestinationID = form.WorkflowTaskStepTypeDestinationID,
                    Name = form.Name,
                    FixedFields = form.FixedFields,
                    CustomFieldsColumn = form.CustomFieldsColumn,
                    CreateUser = form.CreatedUser,
                    UpdateUser = form.UpdatedUser,
                    CreatedAt = form.CreatedAt,
                    UpdatedAt = form.UpdatedAt
                }).FirstOrDefault();
            }
            
            catch (Exception e)
            {
                oErrorLogHandling = new ErrorLogHandling();

                // The error is saved before the rethrow, so it is recorded even when the caller
                // handles the exception.
                oErrorLogHandling.SaveError("", "System", "WorkflowTaskTypesRepository/GetAllWorkflowTaskStepTypes",
                e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Workflow");
                throw e;
            }

            // This is reached only when no exception occurred. dataModel is still null here if no
            // row matched the ID.
            return dataModel;
        }
        

    }
}
