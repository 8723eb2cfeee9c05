/*
 * Reads, adds and checks mappings that bind a source record to a security key and a key field. The
 * list read runs the GetSourceRecordMappingListByKeyField procedure and sorts the projected rows
 * by ResponseCode in memory. The add and the existence check go through the AddNew and GetifAny
 * members of BaseRepository on the SourceRecordMapping entity. The read and the existence check
 * log and rethrow failures. The add logs validation errors and returns 0, and rethrows other
 * exceptions without logging them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    public class SourceRecordMappingRepository : BaseRepository<DAL.Entity.SourceRecordMapping, DAL.CalvoVioDBContext>, ISourceRecordMappingRepository
    {

        /// <summary>
        /// This method handles getting all the PrefilledForm Binding (Source Records)
        /// </summary>
        /// <returns>IList</returns> 
        public IList<SourceRecordMappingModel> GetSourceRecordMappingListByKeyFiled(int keyField, int securityKeyId)
        {
            try
            {
                // The arguments bind to @p0 and @p1 in order, key field first and then security
                // key id; rows are materialised before Select, so the ResponseCode sort runs in
                // memory and keeps procedure order for equal codes.
                List<SourceRecordMappingModel> lstSourceRecordMapping = dataContext.SourceRecordMappingDatas.SqlQuery("GetSourceRecordMappingListByKeyField @p0,@p1", keyField, securityKeyId).Select(sourceRecordMapping => new SourceRecordMappingModel
                {
                    SourceRecordBindingID = sourceRecordMapping.SourceRecordBindingID,
                    SecurityKeyID = sourceRecordMapping.SecurityKeyID,
                    KeyField = sourceRecordMapping.KeyField,
                    SourceRecordID = sourceRecordMapping.SourceRecordID,
                    ResponseCode = sourceRecordMapping.ResponseCode,
                    WebFormID = sourceRecordMapping.WebFormID,
                    Title = sourceRecordMapping.Title,
                    Status = sourceRecordMapping.Status,
                    Name = sourceRecordMapping.Name,
                    CreatedAt = sourceRecordMapping.CreatedAt,
                    UpdatedAt = sourceRecordMapping.UpdatedAt
                }).OrderBy(s => s.ResponseCode).ToList();

                return lstSourceRecordMapping;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SourceRecordMappingRepository/GetSourceRecordMappingListByKeyFiled", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetSourceRecordMappingListByKeyFiled");
                throw ex;
            }
        }

        /// <summary>
        /// Add New PreFilled Form Mapping Method
        /// </summary>
        /// <param name="sourcerecordmappingModel"></param>
        /// <returns></returns>
        public int AddNewPrefilledFormMapping(SourceRecordMappingModel sourcerecordmappingModel)
        {
            try
            {
                // Only KeyField, SecurityKeyID and SourceRecordID are copied from the model; its
                // other fields are not written to the new entity.
                var PrefilledFormMapping = new DAL.Entity.SourceRecordMapping();

                PrefilledFormMapping.KeyField = sourcerecordmappingModel.KeyField;
                PrefilledFormMapping.SecurityKeyID = sourcerecordmappingModel.SecurityKeyID;
                PrefilledFormMapping.SourceRecordID = sourcerecordmappingModel.SourceRecordID;

                AddNew(PrefilledFormMapping);

                // Returns whatever SourceRecordBindingID holds once AddNew has returned.
                return PrefilledFormMapping.SourceRecordBindingID;
            }

            catch (DbEntityValidationException e)
            {
                // Each entity's header restarts the text and its property errors are appended on
                // new lines, so the detail describes the last entity in the loop.
                string errormessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errormessage = errormessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SourceRecordMappingRepository/AddNewPrefilledFormMapping", e.StackTrace.ToString(), e.Message.ToString(), errormessage);
                // 0 tells the caller that the add failed validation.
                return 0;
            }
            catch (Exception ex)
            {
                // Failures other than validation propagate without a log entry, unlike the other
                // methods in this class.
                throw ex;
            }
        }

        /// <summary>
        /// Check if PrefilledForm Exist
        /// </summary>
        /// <param name="keyField"></param>
        /// <param name="securityKey"></param>
        /// <param name="sourceRecordId"></param>
        /// <returns></returns>
        public bool IsPrefillFormExists(int keyField, int securityKey, int sourceRecordId)
        {
            try
            {
                // Matches rows with the same security key and source record but a different key
                // field. For example, with keyField 5, securityKey 2 and sourceRecordId 9, a row
                // (7, 2, 9) matches and a row (5, 2, 9) does not, so a mapping that exists only
                // under the given key field does not count.
                return GetifAny(r => r.KeyField != keyField && r.SecurityKeyID == securityKey && r.SourceRecordID == sourceRecordId);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SourceRecordMappingRepository/IsPrefillFormExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsPrefillFormExists");
                throw ex;
            }
        }
    }
}
