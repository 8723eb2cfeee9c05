/*
 * Reads and writes workflow trigger rules through the data context, mapping WorkflowTrigger rows
 * to WorkflowTriggerModel objects. The list queries drop soft-deleted rows and sort by name, while
 * the single lookup also gathers the rule's lead settings from LeadWorkflowTriggerSettings as
 * distinct string arrays. Add and update first save the trigger row through the base repository
 * and then pass the same settings, joined into comma-separated strings, to the
 * InsertWorkFlowTriggerSettings stored procedure; the add path needs the new row's key before that
 * call. Two separate flags take a rule out of use: DeleteWorkflowTrigger clears IsActive and
 * UpdateIsDeletedWorkflowTrigger sets IsDeleted. Query and delete failures are logged and
 * rethrown; in add and update only validation errors are logged, and they come back as 0 or false.
 */
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.Entity.Validation;
using CalvoVio.ErrorHanddling;
using System;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The Repository Class that is concern with the handling of
    /// Repository Requests for WorkflowTrigger.
    /// </summary>
    public class WorkflowTriggerRepository : BaseRepository<WorkflowTrigger, CalvoVioDBContext>, IWorkflowTriggerRepository
    {
        #region Query         

        /// <summary>
        /// Handle the Get all WorkflowTriggers request.
        /// </summary>
        /// <returns>IList<WorkflowTriggerModel></returns>
        public IList<WorkflowTriggerModel> GetAllWorkflowTriggers()
        {
            try
            {
                List<WorkflowTriggerModel> workflowTriggerModelList = new List<WorkflowTriggerModel>();
               
                // The Select is translated to SQL, so nothing runs until ToList below.
                // WorkflowTriggerTypeName comes from a subquery on EventTypes matched by
                // EventTypeID, and stays null when no event type matches. Only IsDeleted is
                // filtered here, so a rule switched off by DeleteWorkflowTrigger, which only
                // clears IsActive, still appears in this list.
                IQueryable<WorkflowTriggerModel> workflowTriggers = dataContext.WorkflowTriggers.Where(workflowTrigger => workflowTrigger.IsDeleted == false).Select(workflowTrigger =>new WorkflowTriggerModel
                {
                        WorkflowTriggerID = workflowTrigger.WorkflowTriggerID,
                        WorkflowTriggerName = workflowTrigger.WorkflowTriggerName,                                             
                        IsInsert = workflowTrigger.IsInsert,
                        IsUpdate = workflowTrigger.IsUpdate,
                        SecurityKeyID = workflowTrigger.SecurityKeyID,
                        WorkflowTriggerTypeId = workflowTrigger.WorkflowTriggerTypeId,
                        WorkflowTriggerTypeName = (from wf in dataContext.EventTypes where wf.EventTypeID == workflowTrigger.WorkflowTriggerTypeId select wf.EventTypeName).FirstOrDefault(),

                        CreatedAt = workflowTrigger.CreatedAt,
                        CreatedUser = workflowTrigger.CreatedUser,
                        UpdatedAt = workflowTrigger.UpdatedAt,
                        UpdatedUser = workflowTrigger.UpdatedUser,
                        IsActive = workflowTrigger.IsActive,
                        IsDeleted = workflowTrigger.IsDeleted,                        
                     
                });

                // The ordering is part of the query that ToList executes, so rows come back
                // already sorted by name; a table with no matching rows gives an empty list, not
                // null.
                workflowTriggerModelList = workflowTriggers.OrderBy(b => b.WorkflowTriggerName).ToList();

                return workflowTriggerModelList;
            }
            catch (Exception ex)
            {

                // Any failure in the query is written to the error log with this method's path and
                // then thrown again, so callers still see the exception.
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "WorkflowTriggerRepository/GetAllWorkflowTriggers", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ALL WorkflowTriggers.");
                
                throw ex;
            }
            
        }

        /// <summary>
        /// Handle the Get all Active WorkflowTriggers request.
        /// </summary>
        /// <returns>IList<WorkflowTriggerModel></returns>
        public IList<WorkflowTriggerModel> GetAllActiveWorkflowTriggers()
        {
            try
            {
                List<WorkflowTriggerModel> workflowTriggerModelList = new List<WorkflowTriggerModel>();
               
                // This filters on IsActive and leaves out soft-deleted rows, so the result is a
                // subset of GetAllWorkflowTriggers.
                IQueryable<WorkflowTriggerModel> workflowTriggers = dataContext.WorkflowTriggers.Where(workflowTrigger => workflowTrigger.IsActive == true && workflowTrigger.IsDeleted == false).Select(workflowTrigger => new WorkflowTriggerModel
                {
                        WorkflowTriggerID = workflowTrigger.WorkflowTriggerID,
                        WorkflowTriggerName = workflowTrigger.WorkflowTriggerName,                      
                        IsInsert = workflowTrigger.IsInsert,
                        IsUpdate = workflowTrigger.IsUpdate,
                        SecurityKeyID = workflowTrigger.SecurityKeyID,
                        WorkflowTriggerTypeId = workflowTrigger.WorkflowTriggerTypeId,
                        WorkflowTriggerTypeName = (from wf in dataContext.EventTypes where wf.EventTypeID == workflowTrigger.WorkflowTriggerTypeId select wf.EventTypeName).FirstOrDefault(),

                        CreatedAt = workflowTrigger.CreatedAt,
                        CreatedUser = workflowTrigger.CreatedUser,
                        UpdatedAt = workflowTrigger.UpdatedAt,
                        UpdatedUser = workflowTrigger.UpdatedUser,
                        IsActive = workflowTrigger.IsActive,
                        IsDeleted = workflowTrigger.IsDeleted,                              
                    
                });

                // Same projection and name ordering as GetAllWorkflowTriggers; when a field is
                // added to the model, both projections need it.
                workflowTriggerModelList = workflowTriggers.OrderBy(b => b.WorkflowTriggerName).ToList();

                return workflowTriggerModelList;
            }
            catch (Exception ex) 
            {
                // Logged with this method's path, then rethrown to the caller.
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "WorkflowTriggerRepository/GetAllActiveWorkflowTriggers", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active WorkflowTriggers.");

                throw ex;
            }
            
        }

        /// <summary>
        /// Handle the Get WorkflowTrigger by WorkflowTriggerID request.
        /// </summary>
        /// <param name="workflowTriggerId">The WorkflowTriggerID of the WorkflowTrigger.</param>
        /// <returns>WorkflowTriggerModel</returns>
        public WorkflowTriggerModel GetWorkflowTriggerByWorkflowTriggerID(int workflowTriggerId)
        {
            try
            {
                // Unlike the list methods, this lookup does not filter on IsDeleted or IsActive,
                // so soft-deleted and inactive rules can be loaded, and WorkflowTriggerTypeName is
                // left unset. When no row has this ID, FirstOrDefault gives null and the first
                // property assignment below throws a NullReferenceException, which the catch logs
                // and rethrows.
                var result = dataContext.WorkflowTriggers.Where(workflowTrigger => workflowTrigger.WorkflowTriggerID == workflowTriggerId).Select(workflowTrigger => new WorkflowTriggerModel
                {
                    WorkflowTriggerID = workflowTrigger.WorkflowTriggerID,
                    WorkflowTriggerName = workflowTrigger.WorkflowTriggerName,                    
                    IsInsert = workflowTrigger.IsInsert,
                    IsUpdate = workflowTrigger.IsUpdate,
                    SecurityKeyID = workflowTrigger.SecurityKeyID,
                    WorkflowTriggerTypeId = workflowTrigger.WorkflowTriggerTypeId,
                    CreatedAt = workflowTrigger.CreatedAt,
                    CreatedUser = workflowTrigger.CreatedUser,
                    UpdatedAt = workflowTrigger.UpdatedAt,
                    UpdatedUser = workflowTrigger.UpdatedUser,
                    IsActive = workflowTrigger.IsActive,
                    IsDeleted = workflowTrigger.IsDeleted,                   
                }).FirstOrDefault();


                // Getting all Workflow Setting by workflowTirgger id
                var listOfLeadSourceActionResult = dataContext.LeadWorkflowTriggerSettings.Where(wft => wft.WorkflowTriggerID == workflowTriggerId).Select(wtf => wtf.LeadSourceActionID).Distinct().ToList();
                // Each settings column is read by its own query over this trigger's rows, reduced
                // to distinct values and turned into strings, e.g. LeadSourceActionID values 3, 3,
                // 5 give ["3", "5"]; the query fixes no order, and a trigger with no settings rows
                // gets empty arrays. These arrays have the shape that AddNewWorkflowTrigger and
                // UpdateWorkflowTrigger join back with commas.
                result.LeadSourceAction = listOfLeadSourceActionResult.Select(i => i.ToString()).ToArray();


                var listOfLeadSourceChannelResult = dataContext.LeadWorkflowTriggerSettings.Where(wft => wft.WorkflowTriggerID == workflowTriggerId).Select(wtf => wtf.LeadSourceChannelID).Distinct().ToList();
                result.LeadSourceChannel = listOfLeadSourceChannelResult.Select(i => i.ToString()).ToArray();


                var listOfLeadSourceOriginResult = dataContext.LeadWorkflowTriggerSettings.Where(wft => wft.WorkflowTriggerID == workflowTriggerId).Select(wtf => wtf.LeadSourceOriginID).Distinct().ToList();
                result.LeadSourceOrigin = listOfLeadSourceOriginResult.Select(i => i.ToString()).ToArray();


                var listOfLeadFStatusResult = dataContext.LeadWorkflowTriggerSettings.Where(wft => wft.WorkflowTriggerID == workflowTriggerId).Select(wtf => wtf.LeadStatus).Distinct().ToList();
                result.LeadStatus = listOfLeadFStatusResult.Select(i => i.ToString()).ToArray();


                var listOfLeadFlowResult = dataContext.LeadWorkflowTriggerSettings.Where(wft => wft.WorkflowTriggerID == workflowTriggerId).Select(wtf => wtf.LeadFlowID).Distinct().ToList();
                result.LeadFlow = listOfLeadFlowResult.Select(i => i.ToString()).ToArray();

                
                // Only one task ID is kept: if the settings rows carry several,
                // Distinct().FirstOrDefault() picks one without a fixed order, and with no rows
                // the property gets its type's default value.
                result.WorkflowTaskID = dataContext.LeadWorkflowTriggerSettings.Where(wft => wft.WorkflowTriggerID == workflowTriggerId).Select(wtf => wtf.WorkflowTaskID).Distinct().FirstOrDefault();
               
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "WorkflowTriggerRepository/GetWorkflowTriggerByWorkflowTriggerID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WorkflowTrigger By WorkflowTrigger ID");

                throw ex;
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Handle the Add new WorkflowTrigger request.
        /// </summary>
        /// <param name="workflowTriggerModel">The WorkflowTriggerModel that contains new data of WorkflowTrigger.</param>
        /// <returns>int</returns>
        public int AddNewWorkflowTrigger(WorkflowTriggerModel workflowTriggerModel)
        {
            try
            {
                // The entity is built only from the model's scalar fields: UpdatedAt and
                // UpdatedUser stay unset, CreatedAt takes local server time and IsDeleted always
                // starts false.
                WorkflowTrigger workflowTrigger = new WorkflowTrigger();

                workflowTrigger.WorkflowTriggerName = workflowTriggerModel.WorkflowTriggerName;            
                workflowTrigger.IsInsert = workflowTriggerModel.IsInsert;
                workflowTrigger.IsUpdate = workflowTriggerModel.IsUpdate;
                workflowTrigger.IsActive = workflowTriggerModel.IsActive;
                workflowTrigger.SecurityKeyID = workflowTriggerModel.SecurityKeyID;
                workflowTrigger.CreatedUser = workflowTriggerModel.CreatedUser;
                workflowTrigger.CreatedAt = System.DateTime.Now;
                workflowTrigger.IsDeleted = false;                
                workflowTrigger.WorkflowTriggerTypeId = workflowTriggerModel.WorkflowTriggerTypeId;

                // The procedure call below passes workflowTrigger.WorkflowTriggerID, so this call
                // has to leave the new key on the entity; the settings procedure is reached only
                // when AddNew returns without throwing.
                AddNew(workflowTrigger);

                // Handle Null
                string channel = null;
                string action = null;
                string origin = null;
                string status = null;
                string flow = null;

                // Each of the five lists must be non-null, since Length on a null array throws and
                // the general catch rethrows that without logging. A non-empty list becomes one
                // comma-separated string, e.g. ["4", "7"] gives "4,7"; an empty list is sent as
                // the fixed value "9998" instead of an empty string.
                if (workflowTriggerModel.LeadSourceChannel.Length > 0)
                {
                   channel = string.Join(",", workflowTriggerModel.LeadSourceChannel);
                }
                else
                {
                    channel = "9998";
                }

                if (workflowTriggerModel.LeadSourceAction.Length > 0)
                {
                    action = string.Join(",", workflowTriggerModel.LeadSourceAction);
                }
                else
                {
                    action = "9998";
                }

                if (workflowTriggerModel.LeadSourceOrigin.Length > 0)
                {
                    origin = string.Join(",", workflowTriggerModel.LeadSourceOrigin);
                }
                else
                {
                    origin = "9998";
                }

                if (workflowTriggerModel.LeadStatus.Length > 0)
                {
                    status = string.Join(",", workflowTriggerModel.LeadStatus);
                }
                else
                {
                    status = "9998";
                }

                if (workflowTriggerModel.LeadFlow.Length > 0)
                {
                    flow = string.Join(",", workflowTriggerModel.LeadFlow);
                }
                else
                {
                    flow = "9998";
                }

                // Insert in LeadWorkFlowTriggerSettings through sp
                dataContext.Database.SqlQuery<int>("exec dbo.InsertWorkFlowTriggerSettings @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10", channel, origin, action, status, flow, workflowTriggerModel.WorkflowTaskID, workflowTriggerModel.IsActive, workflowTriggerModel.IsInsert, workflowTriggerModel.IsUpdate, workflowTrigger.WorkflowTriggerID,workflowTriggerModel.WorkflowTriggerTypeId).FirstOrDefault();

                // The procedure's parameters are positional: @p0 channel, @p1 origin, @p2 action,
                // @p3 status, @p4 flow, then task ID, IsActive, IsInsert, IsUpdate, trigger ID and
                // type ID; origin goes before action, unlike the order the strings are built in.
                // The FirstOrDefault call is what runs the deferred SqlQuery, and its int result
                // is discarded.
                return workflowTrigger.WorkflowTriggerID;
            }

            catch (DbEntityValidationException e)
            {
                // Validation failures are logged and turned into a return value of 0 instead of an
                // exception, so callers must check for 0. errorMessage is reassigned for each
                // failing entity, so the logged text carries the header and property lines of the
                // last entity in the list only.
                string errorMessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "WorkflowTriggerRepository/AddNewWorkflowTrigger", e.StackTrace.ToString(), e.Message.ToString(), errorMessage);               

                return 0;
            }
            catch (Exception ex)
            {
               // Any other exception, including a null settings array, is rethrown without an
               // error-log entry, unlike the query methods.
               throw ex;
            }
        } 



        /// <summary>
        /// Handle the Update WorkflowTrigger request.
        /// </summary>
        /// <param name="workflowTriggerModel">The WorkflowTriggerModel that contains updated data of WorkflowTrigger.</param>
        /// <returns>bool</returns>
        public bool UpdateWorkflowTrigger(WorkflowTriggerModel workflowTriggerModel)
        {
            // When no row has the model's ID, FirstOrDefault returns null and the first assignment
            // throws; that goes to the general catch and is rethrown without logging.
            try
            {
                // Update WorkflowTrigger
                WorkflowTrigger workflowTrigger = dataContext.WorkflowTriggers.FirstOrDefault(workflowTriggerobj => workflowTriggerobj.WorkflowTriggerID == workflowTriggerModel.WorkflowTriggerID);

                // IsInsert and IsUpdate are taken from the model, as the procedure below gets
                // them. IsDeleted is forced back to false, so saving an edit also restores a
                // soft-deleted row.
                workflowTrigger.WorkflowTriggerID = workflowTriggerModel.WorkflowTriggerID;
                workflowTrigger.WorkflowTriggerName = workflowTriggerModel.WorkflowTriggerName;
                workflowTrigger.IsActive = workflowTriggerModel.IsActive;
                workflowTrigger.IsInsert = workflowTriggerModel.IsInsert;
                workflowTrigger.IsUpdate = workflowTriggerModel.IsUpdate;
                workflowTrigger.WorkflowTriggerTypeId = workflowTriggerModel.WorkflowTriggerTypeId;              
                workflowTrigger.UpdatedUser = workflowTriggerModel.UpdatedUser;
                workflowTrigger.SecurityKeyID = workflowTriggerModel.SecurityKeyID;
                // CreatedAt and CreatedUser are not touched, so an edit keeps the original
                // creation stamp; UpdatedAt takes local server time.
                workflowTrigger.UpdatedAt = System.DateTime.Now;
                workflowTrigger.IsDeleted = false;       

                // The settings procedure below runs only after Update returns without throwing.
                Update(workflowTrigger);

                // Handle Null
                string channel = null;
                string action = null;
                string origin = null;
                string status = null;
                string flow = null;

                // The list handling matches AddNewWorkflowTrigger: every array must be non-null,
                // non-empty arrays are comma-joined, and an empty one is sent as "9998".
                if (workflowTriggerModel.LeadSourceChannel.Length > 0)
                {
                    channel = string.Join(",", workflowTriggerModel.LeadSourceChannel);
                }
                else
                {
                    channel = "9998";
                }

                if (workflowTriggerModel.LeadSourceAction.Length > 0)
                {
                    action = string.Join(",", workflowTriggerModel.LeadSourceAction);
                }
                else
                {
                    action = "9998";
                }

                if (workflowTriggerModel.LeadSourceOrigin.Length > 0)
                {
                    origin = string.Join(",", workflowTriggerModel.LeadSourceOrigin);
                }
                else
                {
                    origin = "9998";
                }

                if (workflowTriggerModel.LeadStatus.Length > 0)
                {
                    status = string.Join(",", workflowTriggerModel.LeadStatus);
                }
                else
                {
                    status = "9998";
                }

                if (workflowTriggerModel.LeadFlow.Length > 0)
                {
                    flow = string.Join(",", workflowTriggerModel.LeadFlow);
                }
                else
                {
                    flow = "9998";
                }

                // Insert in LeadWorkFlowTriggerSettings through sp
                dataContext.Database.SqlQuery<int>("exec dbo.InsertWorkFlowTriggerSettings @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10", channel, origin, action, status, flow, workflowTriggerModel.WorkflowTaskID, workflowTriggerModel.IsActive, workflowTriggerModel.IsInsert, workflowTriggerModel.IsUpdate, workflowTriggerModel.WorkflowTriggerID, workflowTriggerModel.WorkflowTriggerTypeId).FirstOrDefault();

                // The same procedure as in AddNewWorkflowTrigger is called in the same positional
                // order, here with the trigger ID taken from the model; true means both steps ran,
                // while the procedure's own int result is not checked.
                return true;
            }
            catch (DbEntityValidationException e)
            {
                // As in AddNewWorkflowTrigger, validation errors are logged with the last failing
                // entity's messages and reported as false rather than thrown.
                string errorMessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "WorkflowTriggerRepository/UpdateWorkflowTrigger", e.StackTrace.ToString(), e.Message.ToString(), errorMessage);
              

                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions, including the missing-row case above, are rethrown without
                // logging.
                throw ex;
            }
        }

        /// <summary>
        /// Handle the Delete WorkflowTrigger request.
        /// </summary>
        /// <param name="workflowTriggerId">The Id of WorkflowTrigger</param>
        /// <returns>bool</returns>
        public bool DeleteWorkflowTrigger(int workflowTriggerId)
        {
            try
            {
                // Deleting here only clears IsActive and leaves IsDeleted as it was, so the rule
                // drops out of GetAllActiveWorkflowTriggers but still appears in
                // GetAllWorkflowTriggers and can be switched on again by UpdateWorkflowTrigger.
                WorkflowTrigger workflowTrigger = GetBy(cp => cp.WorkflowTriggerID == workflowTriggerId);

                if (workflowTrigger != null)
                {
                    workflowTrigger.IsActive = false;                    

                    Update(workflowTrigger);

                    return true;
                }
                // False means no row has this ID; it is not treated as an error and nothing is
                // logged.
                return false;

            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "WorkflowTriggerRepository/DeleteWorkflowTrigger", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WorkflowTrigger");
              
                throw ex;
            }
        }

        /// <summary>
        /// Handle the Is WorkflowTrigger Exists Or Not request.
        /// </summary>
        /// <param name="workflowTriggerId">The Id of WorkflowTrigger.</param>
        /// <param name="workflowTriggerName">The WorkflowTriggerName of WorkflowTrigger.</param>
        /// <returns>bool</returns>
        public bool IsWorkflowTriggerExists(int workflowTriggerId, string workflowTriggerName)
        {
            try
            {
                // The caller's own ID is excluded so that saving an existing rule under its
                // current name is not a clash; for a new rule pass an ID that matches no row.
                // Soft-deleted rows are ignored, but inactive ones still block the name. Example:
                // rows (1, "Welcome") and (2, "Welcome", deleted); checking (1, "Welcome") gives
                // false, checking (0, "Welcome") gives true.
                return GetifAny(f => f.WorkflowTriggerID != workflowTriggerId && f.WorkflowTriggerName == workflowTriggerName && f.IsDeleted == false);
            }
            catch (Exception ex)
            {
                // Logged with this method's path, then rethrown so the caller does not read a
                // failed check as false.
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "WorkflowTriggerRepository/IsWorkflowTriggerExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is WorkflowTrigger Exists Or Not");

               
                throw ex;
            }
        }

        /// <summary>
        /// Handle the Update Is Deleted WorkflowTrigger request.
        /// </summary>
        /// <param name="workflowTriggerId">The WorkflowTriggerID of WorkflowTrigger.</param>
        /// <returns>bool</returns>
        public bool UpdateIsDeletedWorkflowTrigger(int workflowTriggerId)
        {
            try
            {
                // This is the only method in this repository that sets IsDeleted to true, and
                // UpdateWorkflowTrigger sets it back to false when the rule is saved again.
                WorkflowTrigger workflowTrigger = dataContext.WorkflowTriggers.FirstOrDefault(l => l.WorkflowTriggerID == workflowTriggerId);

                if (workflowTrigger != null)
                {
                    // This soft-deletes the rule without changing IsActive; GetAllActiveWorkflowTriggers
                    // leaves deleted rules out.
                    workflowTrigger.IsDeleted = true;                   

                    Update(workflowTrigger);
                    return true;
                }
                // False when no row has this ID; nothing is changed or logged.
                return false;
            }
            catch (Exception ex)
            {
                // Logged with this method's path, then rethrown to the caller.
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "WorkflowTriggerRepository/UpdateIsDeletedWorkflowTrigger", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted WorkflowTrigger");

               
                throw ex;
            }
        }
        #endregion
    }
}
