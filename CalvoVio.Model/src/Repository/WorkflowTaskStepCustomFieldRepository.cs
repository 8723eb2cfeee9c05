/*
 * Reads and writes the custom field definitions attached to workflow task step types, and lists
 * the custom field types those fields can use. Query methods run LINQ to Entities against the
 * inherited dataContext and project rows into WorkflowTaskStepCustomFieldModel or
 * CustomFieldTypeModel. ToList or FirstOrDefault materialises each query, so the database is hit
 * only at that point. Add, update and delete copy model values onto entity objects and hand them
 * to the base repository's AddNew, Update, GetBy and Delete, while the label check uses GetifAny.
 * Failures are written to ErrorLogHandling and rethrown, except non-validation errors in add and
 * update, which are rethrown without a log entry.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using System.Data.Entity;

namespace CalvoVio.Model.Repository
{
  /// <summary>
  /// Repository for WorkflowTaskStepCustomField entities on CalvoVioDBContext; it keeps no state of
  /// its own and works only through the base class members and dataContext.
  /// </summary>
  public  class WorkflowTaskStepCustomFieldRepository : BaseRepository<WorkflowTaskStepCustomField, CalvoVioDBContext>, IWorkflowTaskStepCustomFieldRepository
    {
        /// <summary>
        /// To Get All Workflow task step custom field  
        /// </summary>
        /// <returns>List of workflow task step custom field</returns>
        public IList<WorkflowTaskStepCustomFieldModel> GetAllWorkflowTaskStepCustomField()
        {
            // Stays null only if the query throws, and then the exception propagates, so a caller
            // gets either a list (possibly empty) or an exception.
            IList<WorkflowTaskStepCustomFieldModel> workflowtaskcustomfields = null;
            try
            {
                // Inner join, so a custom field whose WorkflowTaskStepTypesID has no matching step
                // type row is left out of the result.
                var workflowTaskStepCustomFi = (from wfcf in dataContext.WorkflowTaskStepCustomFields
                                               join wfst in dataContext.WorkflowTaskStepTypes
                                                 on wfcf.WorkflowTaskStepTypesID equals wfst.WorkflowTaskStepTypesID
                                               select new
                                               {
                                                   wfcf,
                                                   wfst,                                                                                         
                                               });

                // A second inner join on CustomFieldTypeID means a field is listed only when both
                // its step type and its custom field type exist. The whole expression is still one
                // deferred query, and nothing runs until ToList below.
                var workflowTaskStepCustomFie = from u in workflowTaskStepCustomFi                                              
                                                join cft in dataContext.CustomFieldTypes
                                                  on u.wfcf.CustomFieldTypeID equals cft.CustomFieldTypeID
                                                select new WorkflowTaskStepCustomFieldModel
                                                {
                                                    // The two name properties are filled by correlated
                                                    // subqueries on the IDs rather than from the joined
                                                    // rows; FirstOrDefault takes one name and would give
                                                    // null if no row matched.
                                                    WorkflowTaskStepCustomFieldID = u.wfcf.WorkflowTaskStepCustomFieldID,
                                                    WorkFlowTaskStepTypeName = dataContext.WorkflowTaskStepTypes.Where(wctst => wctst.WorkflowTaskStepTypesID == u.wfcf.WorkflowTaskStepTypesID).Select(v => v.Name).FirstOrDefault(),
                                                    WorkflowTaskStepTypesID = u.wfcf.WorkflowTaskStepTypesID,
                                                    CustomFieldTypeID = u.wfcf.CustomFieldTypeID,
                                                    CustomFieldTypeName = dataContext.CustomFieldTypes.Where(cf => cf.CustomFieldTypeID == u.wfcf.CustomFieldTypeID).Select(v => v.CustomFieldTypeName).FirstOrDefault(),
                                                    Regexp = u.wfcf.Regexp,
                                                    Required = u.wfcf.Required,
                                                    Label = u.wfcf.Label,
                                                    Description = u.wfcf.Description,
                                                    ValidationMessage = u.wfcf.ValidationMessage,
                                                    Multiple = u.wfcf.Multiple,
                                                    Options = u.wfcf.Options,
    
                                                }; 
                // Sorting is done in the query, by Label only, so fields with equal labels come
                // back in no guaranteed order. ToList executes the query here, inside the try, so
                // database errors reach the logging below.
                workflowtaskcustomfields = workflowTaskStepCustomFie.OrderBy(w => w.Label).ToList();
            }catch(Exception ex)
            {
                // Logs the failure under this method's path with its stack trace and message, then
                // rethrows so the caller still sees the failure.
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WorkflowTaskStepCustomFieldRepository/GetAllWorkflowTaskStepCustomField", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Processing Item Custom Field");
                throw ex;
            }
            return workflowtaskcustomfields;
        }

        /// <summary>
        /// To Get All Workflow Task Step Custom Field by customfieldId
        /// </summary>
        /// <param name="customfieldId"></param>
        /// <returns>workflow task step custom field</returns>
        public WorkflowTaskStepCustomFieldModel GetAllWorkflowTaskStepCustomFieldByCustomFieldId(int customfieldId)
        {
            WorkflowTaskStepCustomFieldModel worktaskcustomidscusmodel = null;
            try
            {
                // Filters on the field's own WorkflowTaskStepCustomFieldID, not on
                // CustomFieldTypeID: passing 7 returns the field whose
                // WorkflowTaskStepCustomFieldID is 7.
                var wotaskcustomids = dataContext.WorkflowTaskStepCustomFields.Where(wfcf => wfcf.WorkflowTaskStepCustomFieldID == customfieldId);

                // No joins are made here, so WorkFlowTaskStepTypeName and CustomFieldTypeName keep
                // their default values in the returned model, and only the columns of the field
                // row are copied.
                var wotaskcustomidsma = from wf in wotaskcustomids
                                        select new WorkflowTaskStepCustomFieldModel
                                        {
                                            WorkflowTaskStepCustomFieldID = wf.WorkflowTaskStepCustomFieldID,
                                            WorkflowTaskStepTypesID = wf.WorkflowTaskStepTypesID,
                                            CustomFieldTypeID =wf.CustomFieldTypeID,
                                            Regexp = wf.Regexp,
                                            Required = wf.Required,
                                            Label = wf.Label,
                                            Description = wf.Description,
                                            ValidationMessage = wf.ValidationMessage,
                                            Multiple = wf.Multiple,
                                            Options = wf.Options,
                                            
                                        };
                // Returns the single match, or null when no field has that ID, so callers must
                // check for null.
                worktaskcustomidscusmodel = wotaskcustomidsma.FirstOrDefault();

            }
            catch(Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WorkflowTaskStepCustomFieldRepository/GetAllWorkflowTaskStepCustomFieldByCustomFieldId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Processing Item Custom Field");
                throw ex;
            }
            return worktaskcustomidscusmodel;
        }

        /// <summary>
        /// To get workflow task step custom field by workflow task step type id
        /// </summary>
        /// <param name="workflowtasksteptypeID"></param>
        /// <returns>list of workflow task step custom field</returns>
        public List<WorkflowTaskStepCustomFieldModel> GetWorkflowTaskStepCustomFieldByWorkflowTaskStepTypeID(int workflowtasksteptypeID)
        {
            List<WorkflowTaskStepCustomFieldModel> worktaskcustomidscusmodel = null;
            try
            {
                // Selects every field defined for one step type; an unknown type ID gives an empty
                // list, not null.
                var wotaskcustomids = dataContext.WorkflowTaskStepCustomFields.Where(wfcf => wfcf.WorkflowTaskStepTypesID == workflowtasksteptypeID);

                // Uses the same column copy as the single-item lookup, so the two name properties
                // are left unset here too.
                var wotaskcustomidsma = from wf in wotaskcustomids
                                        select new WorkflowTaskStepCustomFieldModel
                                        {
                                            WorkflowTaskStepCustomFieldID = wf.WorkflowTaskStepCustomFieldID,
                                            WorkflowTaskStepTypesID = wf.WorkflowTaskStepTypesID,
                                            CustomFieldTypeID = wf.CustomFieldTypeID,
                                            Regexp = wf.Regexp,
                                            Required = wf.Required,
                                            Label = wf.Label,
                                            Description = wf.Description,
                                            ValidationMessage = wf.ValidationMessage,
                                            Multiple = wf.Multiple,
                                            Options = wf.Options,

                                        };
                // Ordered by Label; ToList runs the query and yields an empty list when nothing
                // matches.
                worktaskcustomidscusmodel = wotaskcustomidsma.OrderBy(w => w.Label).ToList();

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WorkflowTaskStepCustomFieldRepository/GetAllWorkflowTaskStepCustomFieldByCustomFieldId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Processing Item Custom Field");
                throw ex;
            }
            return worktaskcustomidscusmodel;
            
        }
        /// <summary>
        /// save a new workflow task step custom field 
        /// </summary>
        /// <param name="workflowTaskStepCustomFieldModel"></param>
        /// <returns>WorkflowTaskStepCustomFieldID</returns>
        public int AddNewWorkflowTaskStepCustomField(WorkflowTaskStepCustomFieldModel workflowTaskStepCustomFieldModel)
        {

            WorkflowTaskStepCustomField workflowTaskStepCustomField;

            try
            {

                workflowTaskStepCustomField = new WorkflowTaskStepCustomField();
                // The model's ID is copied as well, and the same property is read back after
                // AddNew to form the return value.
                workflowTaskStepCustomField.WorkflowTaskStepCustomFieldID = workflowTaskStepCustomFieldModel.WorkflowTaskStepCustomFieldID;
                workflowTaskStepCustomField.WorkflowTaskStepTypesID = workflowTaskStepCustomFieldModel.WorkflowTaskStepTypesID;
                workflowTaskStepCustomField.Label = workflowTaskStepCustomFieldModel.Label;
                workflowTaskStepCustomField.Description = workflowTaskStepCustomFieldModel.Description;
                workflowTaskStepCustomField.Required = workflowTaskStepCustomFieldModel.Required;
                workflowTaskStepCustomField.CustomFieldTypeID = workflowTaskStepCustomFieldModel.CustomFieldTypeID;
                workflowTaskStepCustomField.Regexp = workflowTaskStepCustomFieldModel.Regexp;
                workflowTaskStepCustomField.ValidationMessage = workflowTaskStepCustomFieldModel.ValidationMessage;
                workflowTaskStepCustomField.Multiple = workflowTaskStepCustomFieldModel.Multiple;
                workflowTaskStepCustomField.Options = workflowTaskStepCustomFieldModel.Options;
                workflowTaskStepCustomField.CreatedUser = workflowTaskStepCustomFieldModel.CreateUser;
                // CreatedAt uses the server's local clock (DateTime.Now), not UTC, and CreatedUser
                // comes from the model's CreateUser.
                workflowTaskStepCustomField.CreatedAt = DateTime.Now;
                // Once AddNew returns, the method reports success by returning the entity's ID;
                // any failure inside AddNew surfaces as one of the exceptions caught below.
                AddNew(workflowTaskStepCustomField);

                return workflowTaskStepCustomField.WorkflowTaskStepCustomFieldID;
            }
            catch (DbEntityValidationException exc)
            {
                // Entity Framework throws DbEntityValidationException when an entity breaks its
                // validation rules. The text built here names the entity type, its change state
                // and each failing property with its message.
                string errorMessages = string.Empty;
                foreach (var error in exc.EntityValidationErrors)
                {
                    // The header line names the entity's CLR type and its change state, followed
                    // by a colon, before the property lines are appended.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", error.Entry.Entity.GetType().Name, error.Entry.State
                        );
                    foreach (var eve in error.ValidationErrors)
                    {
                        // Each property error is appended on its own line in the form - Property:
                        // "Label", Error: followed by the validator's message in quotes.
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            eve.PropertyName, eve.ErrorMessage
                            );
                    }
                }

                // The built text goes into the log's detail argument, and then the original
                // exception is rethrown.
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WorkflowTaskStepCustomFieldRepository/AddNewWorkflowTaskStepCustomField", exc.StackTrace.ToString(), exc.Message.ToString(), errorMessages);
                throw exc;

            }
            catch (Exception ex)
            {
                // Any other exception is rethrown as it is, with no log entry.
                throw ex;
            }
        }
        /// <summary>
        /// Update the existing Workflow Task Step Custom Field
        /// </summary>
        /// <param name="workflowTaskStepCustomFieldModel"></param>
        /// <returns> True if update is success</returns>
        public bool UpdateWorkflowTaskStepCustomField(WorkflowTaskStepCustomFieldModel workflowTaskStepCustomFieldModel)
        {
            WorkflowTaskStepCustomField workflowTaskStepCustomField1;
            try
            {
                // Builds a fresh entity from the model instead of loading the stored row, so the
                // values sent are exactly those in the model. The model must carry the existing
                // WorkflowTaskStepCustomFieldID, since that is the only key set.
                workflowTaskStepCustomField1 = new WorkflowTaskStepCustomField();
                workflowTaskStepCustomField1.WorkflowTaskStepCustomFieldID = workflowTaskStepCustomFieldModel.WorkflowTaskStepCustomFieldID;
                workflowTaskStepCustomField1.WorkflowTaskStepTypesID = workflowTaskStepCustomFieldModel.WorkflowTaskStepTypesID;
                workflowTaskStepCustomField1.Label = workflowTaskStepCustomFieldModel.Label;
                workflowTaskStepCustomField1.Description = workflowTaskStepCustomFieldModel.Description;
                workflowTaskStepCustomField1.Required = workflowTaskStepCustomFieldModel.Required;
                workflowTaskStepCustomField1.CustomFieldTypeID = workflowTaskStepCustomFieldModel.CustomFieldTypeID;
                workflowTaskStepCustomField1.Regexp = workflowTaskStepCustomFieldModel.Regexp;
                workflowTaskStepCustomField1.ValidationMessage = workflowTaskStepCustomFieldModel.ValidationMessage;
                workflowTaskStepCustomField1.Multiple = workflowTaskStepCustomFieldModel.Multiple;
                workflowTaskStepCustomField1.Options = workflowTaskStepCustomFieldModel.Options;
                // Only the Updated audit columns are set here; CreatedUser and CreatedAt are not
                // assigned on this object.
                workflowTaskStepCustomField1.UpdatedUser = workflowTaskStepCustomFieldModel.UpdateUser;
                workflowTaskStepCustomField1.UpdatedAt = DateTime.Now;
                // Update receives the entity built above; how it is matched to the stored row and
                // saved is left to the base repository.
                Update(workflowTaskStepCustomField1);
                // Returns true whenever Update does not throw; failures reach the caller as
                // exceptions, and this method never returns false.
                return true;
            }
            catch (DbEntityValidationException exc)
            {
                string errorMessages = string.Empty;
                foreach (var error in exc.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", error.Entry.Entity.GetType().Name, error.Entry.State
                        );
                    foreach (var eve in error.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            eve.PropertyName, eve.ErrorMessage
                            );
                    }
                }

                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WorkflowTaskStepCustomFieldRepository/UpdateWorkflowTaskStepCustomField", exc.StackTrace.ToString(), exc.Message.ToString(), errorMessages);
                throw exc;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
                /// <summary>
        /// Delete a Workflow Task Step Custom Field
        /// </summary>
        /// <param name="customfieldId"></param>
        /// <returns>True if delete success else False</returns>
        public bool DeleteWorkflowTaskStepCustomField(int customfieldId)
        {
            WorkflowTaskStepCustomField workflowtaskstepcustomfield;
            try
            {
                // Finds the field by its own ID through the base GetBy; the null check below
                // covers the case where no row is found.
                workflowtaskstepcustomfield = GetBy(wftsobj => wftsobj.WorkflowTaskStepCustomFieldID == customfieldId);
                if (workflowtaskstepcustomfield != null)
                    Delete(workflowtaskstepcustomfield);

                // Returns true both when a row was deleted and when none matched; for example,
                // deleting ID 999 when no such field exists still returns true.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WorkflowTaskStepCustomFieldRepository/DeleteWorkflowTaskStepCustomField", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteProcessingItemCustomField");
                throw ex;
            }

        }
        /// <summary>
        /// To Get All Custom Field Type
        /// </summary>
        /// <returns>List of CustomFieldType</returns>
        public IList<CustomFieldTypeModel> GetAllCustomFieldType()
        {
            IList<CustomFieldTypeModel> customFieldTypeModels;
            try
            {
                // The empty list assigned here is replaced in both branches below, so it is never
                // returned.
                customFieldTypeModels = new List<CustomFieldTypeModel>();

                // The display name depends on the session culture: exactly "nl" selects the
                // CustomFieldTypeNameNL column, and any other value, such as "nl-NL" or "en",
                // selects CustomFieldTypeName.
                if (Helper.SessionHelper.CurrentCulture == "nl")
                {
                    var customfieTyobjnl = (from log in dataContext.CustomFieldTypes
                                          select new CustomFieldTypeModel
                                          {
                                              CustomFieldTypeID = log.CustomFieldTypeID,
                                              CustomFieldTypeName = log.CustomFieldTypeNameNL
                                          });
                    // Sorting is on the chosen name, so the order of types can differ between the
                    // Dutch list and the default list.
                    customFieldTypeModels =
                    customfieTyobjnl.OrderBy(cft => cft.CustomFieldTypeName).ToList();
                }
                else {
                    // Same projection as the Dutch branch, differing only in which name column is
                    // read and sorted.
                    var customfieTyobjen = (from log in dataContext.CustomFieldTypes
                                            select new CustomFieldTypeModel
                                            {
                                                CustomFieldTypeID = log.CustomFieldTypeID,
                                                CustomFieldTypeName = log.CustomFieldTypeName
                                            });
                    customFieldTypeModels =
                    customfieTyobjen.OrderBy(cft => cft.CustomFieldTypeName).ToList();
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WorkflowTaskStepCustomFieldRepository/GetAllCustomFieldType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Custom Field Type");

                throw ex;
            }

            return customFieldTypeModels;
        }

                /// <summary>
        /// To Check If Workflow Task Step Custom Field Label Already Exists Or Not
        /// </summary>
        /// <param name="customfieldId"></param>
        /// <param name="labelName"></param>
        /// <returns>True or False </returns>
        public bool IsWorkflowTaskStepCustomFieldLabelExists(int customfieldId, string labelName)
        {
            bool result;
            try
            {
                // True when any field other than customfieldId already uses this label, across all
                // step types. For example, if field 5 is labelled "Name", calling with (5, "Name")
                // returns false because the field's own row is excluded, while (6, "Name") returns
                // true. This lets an edit keep its own label without being flagged as a duplicate.
                result = this.GetifAny(wftsobj => (wftsobj.WorkflowTaskStepCustomFieldID != customfieldId) && (wftsobj.Label == labelName));
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WorkflowTaskStepCustomFieldRepository/IsWorkflowTaskStepCustomFieldLabelExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Processing Item Custom Field Label Exists Or Not");

                throw ex;
            }
            return result;
        }
    }
}
