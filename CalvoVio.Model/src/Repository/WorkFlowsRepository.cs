/*
 * Maps workflow records between the data context's Workflows set and WorkflowsModel objects,
 * offering listing, lookup by ID, add, update, delete and a duplicate name check. Reads project
 * entity rows straight into models inside the query. Writes copy model fields onto a Workflow
 * entity and pass it to the inherited AddNew, Update or Delete. Most failures are logged through
 * ErrorLogHandling.SaveError and rethrown; entity validation failures on add and update are first
 * expanded into a per-property message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Relies on the dataContext and the AddNew, Update, Delete, GetBy and GetifAny helpers
    /// inherited from BaseRepository, and exposes the results through IWorkFlowRepository.
    /// </summary>
    public class WorkFlowsRepository : BaseRepository<Workflow, CalvoVioDBContext>, IWorkFlowRepository
    {
        /// <summary>
        /// Get All WorkFlows
        /// </summary>
        public IList<WorkflowsModel>
 GetAllWorkflows()
        {
            try
            {
                // The projection to WorkflowsModel is part of the query, so entities are never
                // materialized here, and the ordering is applied to the model's Name; ToList runs
                // the query inside the try so database errors are caught and logged.
                var results = dataContext.Workflows.Select(form => new WorkflowsModel
                {
                    WorkFlowID = form.WorkFlowID,
                    Name = form.Name,
                    Description = form.Description,
                    IsActive = form.IsActive,
                    ExternalReference = form.ExternalReference,
                    CreatedUser = form.CreatedUser,
                    UpdatedUser = form.UpdatedUser,
                    CreatedAt = form.CreatedAt,
                    UpdatedAt = form.UpdatedAt
                }).OrderBy(w => w.Name).ToList();

                return results;
            }
            catch (Exception ex)
            {
                var objError = new ErrorLogHandling();
                // The failure is recorded with the "System" value and this method's path, then
                // rethrown so callers still receive the exception.
                objError.SaveError("", "System", "WorkFlowsRepository/GetAllWorkflows", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Workflow");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Active WorkFlows
        /// </summary>
        public IList<WorkflowsModel> GetAllActiveWorkflows()
        {
            try
            {
                // Same projection and Name ordering as GetAllWorkflows, but rows whose IsActive is
                // not true are filtered out before projecting.
                var results = dataContext.Workflows.Where(form => form.IsActive == true).Select(form => new WorkflowsModel
                {
                    WorkFlowID = form.WorkFlowID,
                    Name = form.Name,
                    Description = form.Description,
                    IsActive = form.IsActive,
                    ExternalReference = form.ExternalReference,
                    CreatedUser = form.CreatedUser,
                    UpdatedUser = form.UpdatedUser,
                    CreatedAt = form.CreatedAt,
                    UpdatedAt = form.UpdatedAt
                }).OrderBy(w => w.Name).ToList();

                return results;
            }
            catch (Exception ex)
            {
                var objError = new ErrorLogHandling();
                objError.SaveError("", "System", "WorkFlowsRepository/GetAllActiveWorkflows", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Workflow");
                throw ex;
            }
        }

        /// <summary>
        /// Get WorkFlow By WorkFlowID
        /// </summary>
        public WorkflowsModel GetWorkflowByWorkflowID(int workflowID)
        {
            try
            {
                // FirstOrDefault yields null when no workflow has this ID, so callers get a null
                // model rather than an exception for a missing record.
                var result = dataContext.Workflows.Where(form => form.WorkFlowID == workflowID).Select(form => new WorkflowsModel
                {
                    WorkFlowID = form.WorkFlowID,
                    Name = form.Name,
                    Description = form.Description,
                    IsActive = form.IsActive,
                    ExternalReference = form.ExternalReference,
                    CreatedUser = form.CreatedUser,
                    UpdatedUser = form.UpdatedUser,
                    CreatedAt = form.CreatedAt,
                    UpdatedAt = form.UpdatedAt
                }).FirstOrDefault();

                return result;
            }
            catch (Exception ex)
            {
                var objError = new ErrorLogHandling();
                objError.SaveError("", "System", "WorkFlowsRepository/GetAllWorkflows", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WorkFlow by ID");
                throw ex;
            }
        }

        /// <summary>
        /// Add New WorkFlow
        /// </summary>
        public int AddNewWorkflow(WorkflowsModel workflowModel)
        {
            try
            {
                var workflowObj = new Workflow();

                workflowObj.Name = workflowModel.Name;
                workflowObj.Description = workflowModel.Description;
                workflowObj.IsActive = workflowModel.IsActive;
                workflowObj.ExternalReference = workflowModel.ExternalReference;
                // CreatedAt and UpdatedAt come from two separate DateTime.Now calls in local time,
                // so they can differ by a few ticks; any timestamps on the incoming model are
                // ignored.
                workflowObj.CreatedAt = DateTime.Now;
                workflowObj.CreatedUser = workflowModel.CreatedUser;
                workflowObj.UpdatedAt = DateTime.Now;
                workflowObj.UpdatedUser = workflowModel.UpdatedUser;

                AddNew(workflowObj);
                // The ID is read from the entity after AddNew returns, so the caller gets whatever
                // key value AddNew leaves set on it.
                return workflowObj.WorkFlowID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                // Builds a readable message from the validation results: a header naming the
                // entity type and its state, then one line per failed property, for example a
                // header followed by a line such as - Property: "Name", Error: "...".
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                var objError = new ErrorLogHandling();
                objError.SaveError("", "System", "WorkFlowsRepository/AddNewWorkflow", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown here without being
                // logged, unlike the other methods in this class.
                throw ex;
            }
        }

        /// <summary>
        /// Update WorkFlow Details
        /// </summary>
        public bool UpdateWorkflow(WorkflowsModel workflowModel)
        {
            // This lookup runs before the try, and a missing row is not checked: if no workflow
            // has the model's ID, updateobj is null and the first assignment below throws a
            // NullReferenceException, which the general catch rethrows unlogged.
            var updateobj = dataContext.Workflows.FirstOrDefault(worklowobj => worklowobj.WorkFlowID == workflowModel.WorkFlowID);
            try
            {
                updateobj.Name = workflowModel.Name;
                updateobj.Description = workflowModel.Description;
                updateobj.IsActive = workflowModel.IsActive;
                // CreatedAt keeps its stored value, and CreatedUser is taken from the incoming
                // model, so callers must send the original creator if it is to be kept.
                updateobj.CreatedUser = workflowModel.CreatedUser;
                updateobj.ExternalReference = workflowModel.ExternalReference;
                // UpdatedAt is always reset to the current local time, whatever value the model
                // carries.
                updateobj.UpdatedAt = DateTime.Now;
                updateobj.UpdatedUser = workflowModel.UpdatedUser;

                Update(updateobj);
                // True is returned once Update completes; failures surface as exceptions, so this
                // method never returns false.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                var objError = new ErrorLogHandling();
                objError.SaveError("", "System", "WorkFlowsRepository/UpdateWorkflow", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Delete WorkFlow Details
        /// </summary>
        public bool DeleteWorkflow(int workflowID)
        {
            try
            {
                // A missing workflow makes GetBy return null and the method return false, so the
                // result tells the caller whether anything was deleted.
                var deleteObj = this.GetBy(wf => wf.WorkFlowID == workflowID);
                if (deleteObj != null)
                {
                    Delete(deleteObj);
                    return true;
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                var objError = new ErrorLogHandling();
                objError.SaveError("", "System", "WorkFlowsRepository/DeleteWorkflow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete workflow");
                throw ex;
            }
        }

        /// <summary>
        /// Check Is Workflows Exist Or Not
        /// </summary>
        public bool IsWorkflowsExist(int wId, string workflowName)
        {
            try
            {
                // The row with ID wId is excluded, so an edit does not clash with its own name.
                // For example, if workflow 5 is named "A", the call (5, "A") returns false unless
                // another row is also named "A", while (7, "A") returns true.
                return GetifAny(wf => (wf.Name == workflowName && wf.WorkFlowID != wId));
            }
            catch (Exception ex)
            {
                // The failure is logged with this method's path and then rethrown to the caller.
                var objError = new ErrorLogHandling();
                objError.SaveError("", "System", "WorkFlowsRepository/IsWorkflowsExist", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Workflow Exists Or Not");
                throw ex;
            }
        }
    }
}
