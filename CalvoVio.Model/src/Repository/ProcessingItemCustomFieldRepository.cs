/*
 * Reads, creates, changes and deletes the custom field definitions attached to processing item
 * types, and lists the custom field types with names in the current culture. Each method works on
 * the data context and the AddNew, Update, Delete, GetBy and GetifAny helpers inherited from
 * BaseRepository, mapping between the ProcessingItemCustomField entity and
 * ProcessingItemCustomFieldModel. Most failures are written to the error log through
 * ErrorLogHandling and then rethrown. The update method is the exception to this: on an entity
 * validation failure it logs and returns false. The add and update methods rethrow other errors
 * without logging them.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// This Class Defines the methods for the Processing Item Custom Field CRUD Operation
    /// </summary>
    public class ProcessingItemCustomFieldRepository : BaseRepository<ProcessingItemCustomField, CalvoVioDBContext>, IProcessingItemCustomFieldRepository
    {
        /// <summary>
        /// Method to View All Processing Item Custom Field Details From Database
        /// </summary>
        /// <returns>List of retreived Processing Item Custom Field is returned</returns>
        public IList<ProcessingItemCustomFieldModel> GetAllProcessingItemCustomField()
        {
            try
            {
                IList<ProcessingItemCustomFieldModel> processingitemcustomfieldlist = new List<ProcessingItemCustomFieldModel>();

                // Both joins are inner joins, so a custom field whose ProcessingItemTypeID or
                // CustomFieldTypeId has no matching row in the type tables is left out of the
                // list. The joins fill the two display names that the single-record read does not
                // provide.
                processingitemcustomfieldlist = (from cf in dataContext.ProcessingItemCustomFields
                                                 join pit in dataContext.ProcessingItemTypes on cf.ProcessingItemTypeID equals pit.Id
                                                 join cft in dataContext.CustomFieldTypes on cf.CustomFieldTypeId equals cft.CustomFieldTypeID
                                                 select new ProcessingItemCustomFieldModel
                                                 {
                                                     // The query is composed before ToList, so the
                                                     // projection and the sort by type name are part of
                                                     // one query. The rows come back grouped by custom
                                                     // field type name in ascending order.
                                                     ProcessingItemCustomFieldId = cf.ProcessingItemCustomFieldId,
                                                     ProcessingItemTypeID = cf.ProcessingItemTypeID,
                                                     ProcessingItemTypeName = pit.Name,
                                                     CustomFieldTypeId = cf.CustomFieldTypeId,
                                                     CustomFieldTypeName = cft.CustomFieldTypeName,
                                                     Regexp = cf.Regexp,
                                                     Required = cf.Required,
                                                     Label = cf.Label,
                                                     Description = cf.Description,
                                                     ValidationMessage = cf.ValidationMessage,
                                                     Multiple = cf.Multiple,
                                                     Options = cf.Options,
                                                     Xpath = cf.Xpath
                                                 }).OrderBy(p=>p.CustomFieldTypeName).ToList();

                return processingitemcustomfieldlist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The first two arguments are always an empty string and "System", so a log entry
                // does not identify the calling user. The method path and the fixed message tell
                // which query failed.
                objErrorLogHandling.SaveError("", "System", "ProcessingItemCustomFieldRepository/GetAllProcessingItemCustomField", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Processing Item Custom Field");
                throw ex;
            }


        }

        /// <summary>
        /// Method to Get Processing Item Custom Field Detail by Processing Item Custom FieldId
        /// </summary>
        /// <param name="customfieldId">Entering a Processing Item Custom FieldID to View the Deatils</param>
        /// <returns>Returns the retreived Processing Item Custom Field</returns>
        public ProcessingItemCustomFieldModel GetProcessingItemCustomFieldByProcessingItemCustomFieldId(int customfieldId)
        {
            try
            {
                // Returns null when no row has the given id, so callers must check the result.
                // ProcessingItemTypeName and CustomFieldTypeName are not set here and stay at
                // their defaults, unlike in the list query.
                ProcessingItemCustomFieldModel processingitemcustomfieldmodel = dataContext.ProcessingItemCustomFields.Where(log => log.ProcessingItemCustomFieldId == customfieldId).Select(log => new ProcessingItemCustomFieldModel
                {
                    ProcessingItemCustomFieldId = log.ProcessingItemCustomFieldId,
                    ProcessingItemTypeID=log.ProcessingItemTypeID,
                    CustomFieldTypeId =log.CustomFieldTypeId,
                    Regexp = log.Regexp,
                    Required = log.Required,
                    Label = log.Label,
                    Description = log.Description,
                    ValidationMessage = log.ValidationMessage,
                    Multiple = log.Multiple,
                    Options = log.Options,
                    Xpath = log.Xpath
                }).FirstOrDefault();

                return processingitemcustomfieldmodel;

            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingItemCustomFieldRepository/GetProcessingItemCustomFieldByProcessingItemCustomFieldId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Processing Item CustomField By Processing Item CustomFieldId");
                throw ex;
            }
        }

        /// <summary>
        /// Method to Save The New  Processing Item Custom Field in the database
        /// </summary>
        /// <param name="processingitemcustomfieldmodel">Entering the Processing Item Custom Field details to Save in the Database</param>
        /// <returns>Returns the Id of the saved Processing Item Custom Field</returns>
        public int AddNewProcessingItemCustomField(ProcessingItemCustomFieldModel processingitemcustomfieldmodel)
        {
            try
            {
                // A fresh entity is built from the model field by field. Any model property not
                // copied here, such as UpdatedAt, keeps the entity's default value.
                ProcessingItemCustomField procitmcustfld = new ProcessingItemCustomField();

                // The model's id is copied onto the new entity as given. Whether the store keeps
                // it or assigns its own depends on the entity mapping and on AddNew.
                procitmcustfld.ProcessingItemCustomFieldId = processingitemcustomfieldmodel.ProcessingItemCustomFieldId;
                procitmcustfld.ProcessingItemTypeID = processingitemcustomfieldmodel.ProcessingItemTypeID;
                procitmcustfld.Label = processingitemcustomfieldmodel.Label;
                procitmcustfld.Description = processingitemcustomfieldmodel.Description;
                procitmcustfld.Required = processingitemcustomfieldmodel.Required;
                procitmcustfld.CustomFieldTypeId = processingitemcustomfieldmodel.CustomFieldTypeId;
                procitmcustfld.Regexp = processingitemcustomfieldmodel.Regexp;
                procitmcustfld.Xpath = processingitemcustomfieldmodel.Xpath;
                procitmcustfld.ValidationMessage = processingitemcustomfieldmodel.ValidationMessage;
                procitmcustfld.Multiple = processingitemcustomfieldmodel.Multiple;
                procitmcustfld.Options = processingitemcustomfieldmodel.Options;
                // Both CreatedUser and UpdatedUser come from the model. A caller creating a record
                // must fill both if both are wanted.
                procitmcustfld.CreatedUser = processingitemcustomfieldmodel.CreatedUser;
                procitmcustfld.UpdatedUser = processingitemcustomfieldmodel.UpdatedUser;
                // The creation time is taken from the server clock in local time, not from the
                // model. Any CreatedAt value sent by the caller is ignored.
                procitmcustfld.CreatedAt = DateTime.Now;

                // The entity is handed to the inherited AddNew. Validation failures raised by the
                // save surface as DbEntityValidationException and are caught below.
                AddNew(procitmcustfld);

                // The id is read from the entity after AddNew, so a key assigned during the save
                // is the value the caller gets.
                return procitmcustfld.ProcessingItemCustomFieldId;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable summary of the validation failures for the log. An example
                // entry is the line Entity of type "ProcessingItemCustomField" in state "Added"
                // followed by one "- Property:" line per failed property.
                string sErrorInfo = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // The header is assigned, not appended, for each entity. When several entities
                    // fail, the logged text holds only the last entity's header and errors.
                    sErrorInfo = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sErrorInfo = sErrorInfo + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingItemCustomFieldRepository/AddNewProcessingItemCustomField", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sErrorInfo);
                // After logging, the validation exception is passed back to the caller, so a
                // failed insert never returns an id.
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Errors other than validation errors reach the caller without an entry in the
                // error log.
                throw ex;
            }
        }

        /// <summary>
        /// Method to Update Existing Processing Item Custom Field Details
        /// </summary>
        /// <param name="processingitemcustomfieldmodel">Entering the Processing Item Custom Field Deatils to Update in the Database</param>
        /// <returns>Returns True if Processing Item Custom Field Updated elese False</returns>
        public bool UpdateProcessingItemCustomField(ProcessingItemCustomFieldModel processingitemcustomfieldmodel)
        {

            try
            {
                // The id must match an existing row. FirstOrDefault returns null otherwise, and
                // the first assignment below then throws. That exception goes to the general catch
                // and is rethrown unlogged.
                ProcessingItemCustomField procitmcustfld = dataContext.ProcessingItemCustomFields.FirstOrDefault(cfobj => cfobj.ProcessingItemCustomFieldId == processingitemcustomfieldmodel.ProcessingItemCustomFieldId);

                // Writing the key back with the same value it was looked up by leaves the row's
                // identity unchanged.
                procitmcustfld.ProcessingItemCustomFieldId = processingitemcustomfieldmodel.ProcessingItemCustomFieldId;
                procitmcustfld.ProcessingItemTypeID = processingitemcustomfieldmodel.ProcessingItemTypeID;
                procitmcustfld.Label = processingitemcustomfieldmodel.Label;
                procitmcustfld.Description = processingitemcustomfieldmodel.Description;
                procitmcustfld.Required = processingitemcustomfieldmodel.Required;
                procitmcustfld.CustomFieldTypeId = processingitemcustomfieldmodel.CustomFieldTypeId;
                procitmcustfld.Regexp = processingitemcustomfieldmodel.Regexp;
                procitmcustfld.Xpath = processingitemcustomfieldmodel.Xpath;
                procitmcustfld.ValidationMessage = processingitemcustomfieldmodel.ValidationMessage;
                procitmcustfld.Multiple = processingitemcustomfieldmodel.Multiple;
                procitmcustfld.Options = processingitemcustomfieldmodel.Options;
                // CreatedUser and CreatedAt are not touched, so the original creation data
                // survives an update. Only the updater and UpdatedAt change.
                procitmcustfld.UpdatedUser = processingitemcustomfieldmodel.UpdatedUser;
                procitmcustfld.UpdatedAt = DateTime.Now;

                // The tracked entity is passed to the inherited Update, which is expected to
                // persist it. True is returned only when that call completes without throwing.
                Update(procitmcustfld);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds the same validation summary as the add method, with the same replacement
                // of the text per entity.
                string sErrorInfo = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sErrorInfo = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sErrorInfo = sErrorInfo + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingItemCustomFieldRepository/UpdateProcessingItemCustomField", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sErrorInfo);
                // Unlike the add method, a validation failure here is reported as a false return
                // instead of an exception. Callers must check the result to notice a rejected
                // update.
                return false;
            }
            catch (Exception ex)
            {
                // Any other error during lookup, mapping or saving is rethrown without logging.
                throw ex;
            }
        }

        /// <summary>
        /// Method to Delete Existing Processing Item Custom Field Details from the database
        /// </summary>
        /// <param name="customfieldId">Entering a Valid Processing Item Custom Field Id to Delete in the Date base</param>
        /// <returns>Returns True if Processing Item Custom Field Deleted else False</returns>
        public bool DeleteProcessingItemCustomField(int customfieldId)
        {
            try
            {
                // GetBy is given the key filter and is expected to return null when nothing
                // matches, which the next check relies on.
                ProcessingItemCustomField procitmcustfld = GetBy(cfobj => cfobj.ProcessingItemCustomFieldId == customfieldId);

                // A missing record is skipped instead of treated as an error, so deleting an id
                // that is already gone is harmless.
                if (procitmcustfld != null)
                {
                    Delete(procitmcustfld);
                }

                // True comes back whether a row was deleted or none existed. For example, deleting
                // id 42 twice returns true both times, so the result does not confirm that
                // anything was removed.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingItemCustomFieldRepository/DeleteProcessingItemCustomField", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteProcessingItemCustomField");
                throw ex;
            }
        }

        /// <summary>
        /// Method to Verify Duplicate Proessing Item Custom Field
        /// </summary>
        /// <param name="customfieldId">Entering a Processing Item Custom Field Id</param>
        /// <param name="labelName">Entering a Processing Item Custom Field Name</param>
        /// <returns>Returns True if another Proessing Item Custom Field has the same label else False</returns>
        public bool IsProcessingItemCustomFieldLabelExists(int customfieldId, string labelName)
        {
            try
            {
                // Looks for a row with the same label under any other id, which lets an edited
                // field keep its own label. For example, with id 5 and label "Name", the result is
                // true only if a row other than 5 is labelled "Name". The match is an equality
                // comparison through the data context, so case handling follows the database.
                return GetifAny(cf => cf.ProcessingItemCustomFieldId != customfieldId && cf.Label == labelName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingItemCustomFieldRepository/IsProcessingItemCustomFieldLabelExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Processing Item Custom Field Label Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Method to View All Custom Field Type Details
        /// </summary>
        /// <returns>Returns the list of all Retreived Custom Field type</returns>
        public IList<CustomFieldTypeModel> GetAllCustomFieldType()
        {
            try
            {
                IList<CustomFieldTypeModel> custfldtypelist = new List<CustomFieldTypeModel>();

                // The culture is read from the session helper on every call. Only the exact value
                // "nl" selects the Dutch names, and every other culture gets the default name
                // column.
                if (SessionHelper.CurrentCulture == "nl")
                {
                    // The Dutch name is put into CustomFieldTypeName, so callers read the same
                    // property whatever the culture. The sort uses the localized name, so the
                    // order can differ between cultures.
                    custfldtypelist = (from log in dataContext.CustomFieldTypes
                                       select new CustomFieldTypeModel
                                       {
                                           CustomFieldTypeID = log.CustomFieldTypeID,
                                           CustomFieldTypeName = log.CustomFieldTypeNameNL
                                       }).OrderBy(cft => cft.CustomFieldTypeName).ToList();
                }
                else
                {
                    // Mirrors the branch above but projects the default name column. The result is
                    // sorted by that name.
                    custfldtypelist = (from log in dataContext.CustomFieldTypes
                                       select new CustomFieldTypeModel
                                       {
                                           CustomFieldTypeID = log.CustomFieldTypeID,
                                           CustomFieldTypeName = log.CustomFieldTypeName
                                       }).OrderBy(cft => cft.CustomFieldTypeName).ToList();
                }
                // The initial empty list is always replaced by one of the two query results before
                // it is returned.
                return custfldtypelist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingItemCustomFieldRepository/GetAllCustomFieldType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Custom Field Type");
                throw ex;
            }
        }
    }
}
