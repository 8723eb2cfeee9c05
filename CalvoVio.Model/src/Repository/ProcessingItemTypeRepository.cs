/*
 * Repository for processing item types that reads, adds, updates and deletes type rows and also
 * serves the custom fields attached to a type. Type rows are projected into
 * ProcessingItemTypeModel; custom fields are read as ProcessingItemCustomFieldModel and filled
 * from a processing item's OutputXML, which UpdateProcessingItemCustomFieldValue rewrites. Direct
 * reads and writes go through the inherited dataContext, while add, update, delete and existence
 * checks go through the base repository helpers. Most methods log failures with ErrorLogHandling
 * and rethrow; the three write methods that catch DbEntityValidationException log it and return 0
 * or false instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class ProcessingItemTypeRepository : BaseRepository<ProcessingItemType, CalvoVioDBContext>, IProcessingItemTypeRepository
    {
        /// <summary>
        /// Returns every processing item type as an Id and Name pair, sorted by Name; an empty
        /// table gives an empty list, not null.
        /// </summary>
        public IList<ProcessingItemTypeModel> GetAllProcessingItemType()
        {
            try
            {
                // The projection and OrderBy are built on the query and ToList runs it, so the
                // sort happens before the rows are materialised.
                var allProcessingItemType = (from log in dataContext.ProcessingItemTypes
                                  select new ProcessingItemTypeModel()
                                  {
                                      Id = log.Id,
                                      Name = log.Name
                                  }).OrderBy(pit => pit.Name).ToList();

                return allProcessingItemType;
            }
            catch (Exception ex)
            {
                // Logs the failure under this method's path and then rethrows, so callers still
                // see the exception.
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "ProcessingItemTypeRepository/GetAllProcessingItemType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Processing Item Type");
                throw ex;
            }
        }
        /// <summary>
        /// Despite the "GetAll" name, this returns a single model for the given Id, or null when no
        /// row matches.
        /// </summary>
        public ProcessingItemTypeModel GetAllProcessingItemTypeByProcessingItemTypeId(int processingItemTypeId)
        {
            try
            {
                // FirstOrDefault yields null for an unknown Id, so callers must check the result
                // before using it.
                var processingItemTypeById = (from log in dataContext.ProcessingItemTypes
                                              where log.Id == processingItemTypeId
                                              select new ProcessingItemTypeModel()
                                               {
                                                   Id = log.Id,
                                                   Name = log.Name
                                               }).FirstOrDefault();

                return processingItemTypeById;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "ProcessingItemTypeRepository/GetAllProcessingItemTypeByProcessingItemTypeId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Processing Item Type By Processing Item Type Id");
                throw ex;
            }
        }
        /// <summary>
        /// Copies Id and Name from the model into a new entity and hands it to the base AddNew,
        /// then returns the entity's Id as it stands after that call.
        /// </summary>
        public int AddNewProcessingItemType(ProcessingItemTypeModel processingItemTypeModel)
        {
            try
            {
                ProcessingItemType objprocessingItemType = new ProcessingItemType();
                objprocessingItemType.Id = processingItemTypeModel.Id;
                objprocessingItemType.Name = processingItemTypeModel.Name;

                AddNew(objprocessingItemType);
                return objprocessingItemType.Id;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {

                    // Builds the log detail as a header naming the entity type and its tracking
                    // state, followed by one line per failing property.
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "ProcessingItemTypeRepository/AddNewProcessingItemType", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return 0;
        }

        /// <summary>
        /// Builds a fresh entity holding only Id and Name from the model and passes it to the base
        /// Update; returns true when that call completes.
        /// </summary>
        public bool UpdateProcessingItemType(ProcessingItemTypeModel processingItemTypeModel)
        {
            try
            {
                ProcessingItemType objProcessingItemType = new ProcessingItemType();
                objProcessingItemType.Id = processingItemTypeModel.Id;
                objProcessingItemType.Name = processingItemTypeModel.Name;

                Update(objProcessingItemType);

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {

                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "ProcessingItemTypeRepository/UpdateProcessingItemType", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        /// <summary>
        /// Looks the row up through the base GetBy and deletes it only if found, so an unknown Id
        /// still returns true.
        /// </summary>
        public bool DeleteProcessingItemType(int processingItemTypeId)
        {
            try
            {
                var objProcessingItemType = GetBy(pty => pty.Id == processingItemTypeId);
                if (objProcessingItemType != null)
                {
                    Delete(objProcessingItemType);
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "ProcessingItemTypeRepository/DeleteProcessingItemType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Processing Item Type");
                throw ex;
            }
        }

        /// <summary>
        /// Answers through the base GetifAny with a match on Id; errors are logged and rethrown.
        /// </summary>
        public bool ProcessingItemTypeExists(int id)
        {
            try
            {
                return GetifAny(pt => pt.Id == id);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "ProcessingItemTypeRepository/ProcessingItemTypeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Processing Item Type Exists or Not");
                throw ex;
            }
        }


        /// <summary>
        /// Returns the custom fields defined for processingItemTypeId, each carrying the value read
        /// from the given processing item's OutputXML. The item's own type is not compared with
        /// processingItemTypeId, so the field list always follows the parameter.
        /// </summary>
        public IList<ProcessingItemCustomFieldModel> GetAllProcessingItemCustomFieldByProcessingItemTypeId(int processingItemTypeId, int processingItemId)
        {
            try
            {
                var FinalProcessingItemCollection = new List<ProcessingItemCustomFieldModel>();
                // Loads the processing item first; if it does not exist the method returns an
                // empty list without querying custom fields.
                var objProcessingItem = (from PI in dataContext.ProcessingItems
                                    where PI.Id == processingItemId
                                    select PI).FirstOrDefault();

                if (objProcessingItem != null)
                {
                    // Field definitions are copied one to one into the model, leaving
                    // CustomFieldFilledValue empty until the loop below fills it.
                    var objProcessingItemCustomFields = (from cf in dataContext.ProcessingItemCustomFields
                                                         where cf.ProcessingItemTypeID == processingItemTypeId
                                                         select new ProcessingItemCustomFieldModel()
                                                         {
                                                             ProcessingItemCustomFieldId = cf.ProcessingItemCustomFieldId,
                                                             ProcessingItemTypeID = cf.ProcessingItemTypeID,
                                                             Label = cf.Label,
                                                             Regexp = cf.Regexp,
                                                             Xpath = cf.Xpath,
                                                             Required = cf.Required,
                                                             Description = cf.Description,
                                                             ValidationMessage = cf.ValidationMessage,
                                                             Options = cf.Options,
                                                             Multiple = cf.Multiple,
                                                             CustomFieldTypeId = cf.CustomFieldTypeId,
                                                             CreatedUser = cf.CreatedUser,
                                                             UpdatedUser = cf.UpdatedUser,
                                                             CreatedAt = cf.CreatedAt,
                                                             UpdatedAt = cf.UpdatedAt
                                                         }).ToList();

                     FinalProcessingItemCollection = objProcessingItemCustomFields;
                     foreach (var objPICF in FinalProcessingItemCollection)
                     {
                         // When the item has no OutputXML, every field keeps an empty filled
                         // value. Otherwise each field's Xpath must be non-null, because ToUpper
                         // is called on it.
                         if (objProcessingItem.OutputXML != null)
                         {
                             // The Xpath is upper-cased before it is passed to
                             // SiteHelper.GetXMLValues, and the result goes through
                             // Convert.ToString, which turns a null result into an empty string.
                             objPICF.CustomFieldFilledValue = Convert.ToString(SiteHelper.GetXMLValues(objProcessingItem.OutputXML, objPICF.Xpath.ToUpper()));
                         }
                     }
                }

                return FinalProcessingItemCollection;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "ProcessingItemTypeRepository/GetAllProcessingItemCustomFieldByProcessingItemId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All ProcessingItem CustomField By Processing Item Type Id");
                throw ex;
            }
        }

        /// <summary>
        /// Serialises the given field list into XML through
        /// CommanMethods.ConvertCustomFieldsToStringXML, stores it as the item's OutputXML and
        /// saves. The item must exist: with an unknown Id the assignment below throws, and the
        /// general catch rethrows it.
        /// </summary>
        public bool UpdateProcessingItemCustomFieldValue(List<ProcessingItemCustomFieldModel> objProcessingItemCustomField, int processingItemID)
        {
            try
            {
                var objProcessingItem = (from PI in dataContext.ProcessingItems
                                        where PI.Id == processingItemID
                                        select PI).FirstOrDefault();

                // The whole OutputXML is replaced, so a field omitted from the list is no longer
                // present in the stored XML.
                objProcessingItem.OutputXML = CommanMethods.ConvertCustomFieldsToStringXML(objProcessingItemCustomField);
                objProcessingItem.UpdatedAt = DateTime.Now;

                // Marks the entry as Modified before SaveChanges so the context writes the item
                // with its new XML and UpdatedAt.
                dataContext.Entry(objProcessingItem).State = System.Data.Entity.EntityState.Modified;
                dataContext.SaveChanges();

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {

                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "ProcessingItemTypeRepository/UpdateProcessingItemCustomFieldValue", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Reached only after a logged validation failure, since success returns true and any
            // other exception is rethrown.
            return false;
        }
    }
}
