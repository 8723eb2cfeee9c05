/*
 * Reads and writes workflow task rows through the data context inherited from BaseRepository,
 * which also supplies the AddNew, Update, Delete, GetBy and GetifAny helpers used here. The read
 * methods project each row into WorkFlowTaskModel inside the query and look up the workflow name
 * and event type name with correlated subqueries, so the database does the work. The write methods
 * copy fields from a model onto an entity before handing it to a base helper. Every method logs
 * exceptions through ErrorLogHandling.SaveError and rethrows them, except entity validation
 * failures, which add and update turn into a 0 or false result.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public class WorkFlowTaskRepository : BaseRepository<WorkflowTask, DAL.CalvoVioDBContext>,
         IWorkFlowTaskRepository
    {
        /// <summary>
        /// Returns the single task with this ID, or null when FirstOrDefault finds no row.
        /// WorkFlowName and EventTypeName come from subqueries, so a missing workflow or event type
        /// gives a null name rather than dropping the task. The EventTypeID key is cast to int? so
        /// it can be compared with the task's nullable EventTypeID. A task with no event type
        /// matches no row and gets a null EventTypeName.
        /// </summary>
        public WorkFlowTaskModel GetWorkFlowTaskByWorkFlowTaskID(int workFlowTaskID)
        {
            try
            {
                var modelObj = dataContext.WorkflowTasks.Where(workFlowTask => workFlowTask.WorkFlowTaskID == workFlowTaskID).
                Select(workFlowTask => new WorkFlowTaskModel()
                {
                    WorkFlowTaskID = workFlowTask.WorkFlowTaskID,
                    WorkFlowID = workFlowTask.WorkFlowID,
                    WorkFlowName = dataContext.Workflows.Where(wf => wf.WorkFlowID == workFlowTask.WorkFlowID).Select(v => v.Name).FirstOrDefault(),
                    Name = workFlowTask.Name,
                    Description = workFlowTask.Description,
                    IsActive = workFlowTask.IsActive,
                    Schedule = workFlowTask.Schedule,
                    CreatedUser = workFlowTask.CreatedUser,
                    UpdatedUser = workFlowTask.UpdatedUser,
                    CreatedAt = workFlowTask.CreatedAt,
                    UpdatedAt = workFlowTask.UpdatedAt,
                    EventTypeID = workFlowTask.EventTypeID,
                    EventTypeName = dataContext.EventTypes.Where(wf => (int?)wf.EventTypeID == workFlowTask.EventTypeID).Select(v => v.EventTypeName).FirstOrDefault()
                }).FirstOrDefault();
                return modelObj;
            }
            catch (Exception ex)
            {
                // The log entry records the method path, stack trace and message, and then the
                // exception goes on to the caller.
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/GetWorkFlowTaskByWorkFlowTaskID",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WorkFlowTask By WorkFlowTaskID");
                throw ex;
            }
        }

        /// <summary>
        /// Returns only active tasks, and fills in only WorkFlowTaskID and Name. Every other model
        /// property keeps its default value, so callers that need workflow or event details must
        /// use the fuller queries below.
        /// </summary>
        public IList<WorkFlowTaskModel> GetWorkFlowTasks()
        {
            try
            {
                var modelObj = dataContext.WorkflowTasks.Where(workFlowTask => workFlowTask.IsActive == true).
                Select(workFlowTask => new WorkFlowTaskModel()
                {
                    WorkFlowTaskID = workFlowTask.WorkFlowTaskID,
                    Name = workFlowTask.Name
                });
                // OrderBy runs on the IQueryable before ToList, so the database sorts by name and
                // its collation sets the order.
                return modelObj.OrderBy(w => w.Name).ToList();
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/GetWorkFlowTaskByWorkFlowTaskID",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WorkFlowTask By WorkFlowTaskID");
                throw ex;
            }
        }

        /// <summary>
        /// Returns every task, active or not, with the same full projection as the single-task
        /// lookup, sorted by name.
        /// </summary>
        public IList<WorkFlowTaskModel> GetAllWorkFlowTasks()
        {
            try
            {
                var modelObj = dataContext.WorkflowTasks.
                   Select(workFlowTask => new WorkFlowTaskModel()
                   {
                       WorkFlowTaskID = workFlowTask.WorkFlowTaskID,
                       WorkFlowID = workFlowTask.WorkFlowID,
                       WorkFlowName = dataContext.Workflows.Where(wf => wf.WorkFlowID == workFlowTask.WorkFlowID).Select(v => v.Name).FirstOrDefault(),
                       Name = workFlowTask.Name,
                       Description = workFlowTask.Description,
                       IsActive = workFlowTask.IsActive,
                       Schedule = workFlowTask.Schedule,
                       CreatedUser = workFlowTask.CreatedUser,
                       UpdatedUser = workFlowTask.UpdatedUser,
                       CreatedAt = workFlowTask.CreatedAt,
                       UpdatedAt = workFlowTask.UpdatedAt,
                       EventTypeID = workFlowTask.EventTypeID,
                       EventTypeName = dataContext.EventTypes.Where(wf => (int?)wf.EventTypeID == workFlowTask.EventTypeID).Select(v => v.EventTypeName).FirstOrDefault()
                   });
                return modelObj.OrderBy(w => w.Name).ToList();

            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/GetAllWorkFlowTasks",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All WorkFlow Tasks");
                throw ex;
            }
        }

        /// <summary>
        /// Creates a task from the model and returns its new ID. It returns 0 when entity
        /// validation fails, and any other exception is logged and rethrown.
        /// </summary>
        public int AddWorkFlowTask(WorkFlowTaskModel workFlowTaskModel)
        {
            try
            {
                // WorkFlowTaskID is never set here, so the value returned below is whatever the
                // entity holds after AddNew. Before that call it is the int default of 0.
                var workflowTaskObj = new WorkflowTask();
                workflowTaskObj.WorkFlowID = workFlowTaskModel.WorkFlowID;
                workflowTaskObj.Name = workFlowTaskModel.Name;
                workflowTaskObj.Description = workFlowTaskModel.Description;
                workflowTaskObj.EventTypeID = workFlowTaskModel.EventTypeID;
                workflowTaskObj.IsActive = workFlowTaskModel.IsActive;
                // Schedule takes the current local time and ignores any Schedule on the model.
                // UpdatedUser and UpdatedAt are left unset on creation.
                workflowTaskObj.Schedule = DateTime.Now;
                workflowTaskObj.CreatedUser = workFlowTaskModel.CreatedUser;
                workflowTaskObj.CreatedAt = DateTime.Now;
                AddNew(workflowTaskObj);
                return workflowTaskObj.WorkFlowTaskID;
            }
            catch (DbEntityValidationException dex)
            {
                // The text starts with a header naming the entity type and its state, for example
                // "WorkflowTask" in state "Added". Each property error is then added on its own
                // line as Property and Error.
                string errormessages = string.Empty;
                foreach (var validationResults in dex.EntityValidationErrors)
                {
                    errormessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         validationResults.Entry.Entity.GetType().Name,
                         validationResults.Entry.State);
                    foreach (var validationResult in validationResults.ValidationErrors)
                    {
                        errormessages = errormessages + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                              validationResult.PropertyName,
                              validationResult.ErrorMessage);
                    }
                }
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/AddWorkFlowTask", dex.StackTrace.ToString(), dex.Message.ToString(), errormessages);
                // Returns 0 here, which is the same as the unset key, so callers cannot tell this
                // failure apart from a task that received no ID.
                return 0;
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/AddWorkFlowTask", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Work Flow Task");
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites the editable fields of the stored task and stamps UpdatedUser and UpdatedAt.
        /// Schedule, CreatedUser and CreatedAt are not touched, so they keep their stored values.
        /// </summary>
        public bool UpdateWorkFlowTask(WorkFlowTaskModel workFlowTaskModel)
        {
            try
            {
                // If no row has this ID, taskObj is null and the next assignment throws a
                // NullReferenceException. The general catch below logs it and rethrows it; the
                // method does not return false in that case.
                var taskObj = dataContext.WorkflowTasks.Where(taskobj => taskobj.WorkFlowTaskID == workFlowTaskModel.WorkFlowTaskID).FirstOrDefault();
                // This writes back the same ID used in the lookup, so the key value does not
                // change.
                taskObj.WorkFlowTaskID = workFlowTaskModel.WorkFlowTaskID;
                taskObj.WorkFlowID = workFlowTaskModel.WorkFlowID;
                taskObj.Name = workFlowTaskModel.Name;
                taskObj.Description = workFlowTaskModel.Description;
                taskObj.EventTypeID = workFlowTaskModel.EventTypeID;
                taskObj.IsActive = workFlowTaskModel.IsActive;
                taskObj.UpdatedUser = workFlowTaskModel.UpdatedUser;
                taskObj.UpdatedAt = DateTime.Now;
                Update(taskObj);
                return true;
            }
            catch (DbEntityValidationException dex)
            {
                string errormessages = string.Empty;
                foreach (var validationResults in dex.EntityValidationErrors)
                {
                    errormessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         validationResults.Entry.Entity.GetType().Name,
                         validationResults.Entry.State);
                    foreach (var validationResult in validationResults.ValidationErrors)
                    {
                        errormessages = errormessages + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                              validationResult.PropertyName,
                              validationResult.ErrorMessage);
                    }
                }
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/UpdateWorkFlowTask", dex.StackTrace.ToString(), dex.Message.ToString(), errormessages);
                // Validation failures give false after logging, while all other errors are
                // rethrown. A false result therefore means only that validation was rejected.
                return false;
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/UpdateWorkFlowTask", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Work Flow Task");
                throw ex;
            }
        }

        /// <summary>
        /// Returns false when no task has this ID and true after Delete is called on the one found.
        /// Exceptions from the lookup or the delete are logged and rethrown.
        /// </summary>
        public bool DeleteWorkFlowTask(int workFlowTaskID)
        {
            try
            {
                var workflowTaskObj = GetBy(wf => wf.WorkFlowTaskID == workFlowTaskID);

                if (workflowTaskObj != null)
                {
                    Delete(workflowTaskObj);
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/DeleteWorkFlowTask",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WorkFlow Task");
                throw ex;
            }
        }

        /// <summary>
        /// Reports whether a different task already uses this name. Leaving out the given ID lets a
        /// task keep its own name when it is edited. For example, if task 5 is named "Nightly",
        /// passing (5, "Nightly") gives false and passing (0, "Nightly") gives true.
        /// </summary>
        public bool IsWorkFlowTaskExists(int workFlowTaskID, string name)
        {
            try
            {
                return GetifAny(r => r.WorkFlowTaskID != workFlowTaskID && r.Name == name);
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/IsWorkFlowTaskExists",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is W  WorkFlow Task Name Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Same full projection and name sort as GetAllWorkFlowTasks, but limited to tasks with
        /// IsActive true.
        /// </summary>
        public IList<WorkFlowTaskModel> GetAllActiveWorkFlowTaskList()
        {
            try
            {
                
                var modelObj = dataContext.WorkflowTasks.Where(workFlowTask => workFlowTask.IsActive == true)
               .Select(workFlowTask => new WorkFlowTaskModel()
               {
                   WorkFlowTaskID = workFlowTask.WorkFlowTaskID,
                   WorkFlowID = workFlowTask.WorkFlowID,
                   WorkFlowName = dataContext.Workflows.Where(wf => wf.WorkFlowID == workFlowTask.WorkFlowID).Select(v => v.Name).FirstOrDefault(),
                   Name = workFlowTask.Name,
                   Description = workFlowTask.Description,
                   IsActive = workFlowTask.IsActive,
                   Schedule = workFlowTask.Schedule,
                   CreatedUser = workFlowTask.CreatedUser,
                   UpdatedUser = workFlowTask.UpdatedUser,
                   CreatedAt = workFlowTask.CreatedAt,
                   UpdatedAt = workFlowTask.UpdatedAt,
                   EventTypeID = workFlowTask.EventTypeID,
                   EventTypeName = dataContext.EventTypes.Where(wf => (int?)wf.EventTypeID == workFlowTask.EventTypeID).Select(v => v.EventTypeName).FirstOrDefault()
               });
                return modelObj.OrderBy(w => w.Name).ToList();
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "PlanRepository/GetAllActiveWorkFlowTaskList",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAll Active Work Flow Task");
                throw ex;
            }
        }

        /// <summary>
        /// Returns all event types as ID and name pairs, sorted by name in the database. Unlike the
        /// task queries, nothing is filtered out.
        /// </summary>
        public IList<EventTypeModel> getAllEventType()
        {
            try
            {
                var eventTypeWorkflow = dataContext.EventTypes.Select(workevent => new EventTypeModel()
                {
                    EventTypeID = workevent.EventTypeID,
                    EventTypeName = workevent.EventTypeName
                });
                return eventTypeWorkflow.OrderBy(w => w.EventTypeName).ToList();
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "WorkFlowTaskRepository/getAllEventType",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at getAllEventType");
                throw ex;
            }
        }
    }
}
