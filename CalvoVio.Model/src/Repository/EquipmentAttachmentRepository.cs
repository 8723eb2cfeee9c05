/*
 * Reads, adds, deletes and updates equipment attachment rows through the data context and the base
 * repository, mapping rows to attachment models for callers. Adding an attachment saves the row
 * first, then renames it from its new ID, the equipment code and the attachment type name, keeping
 * the original file extension. The get, add and delete methods log any exception through the error
 * log handler and rethrow it. The path update logs and returns false only on validation failures,
 * and rethrows other exceptions without logging them.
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
using System.Web;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for the EquipmentAttachment entity, using the base repository's helpers (AddNew,
    /// GetBy, Delete, Update) alongside direct queries on the shared data context.
    /// </summary>
    public class EquipmentAttachmentRepository : BaseRepository<EquipmentAttachment, CalvoVioDBContext>, IEquipmentAttachmentRepository
    {
        #region Get Equipment Attachment By Equipment ID
        /// <summary>
        /// Returns every attachment of one equipment item sorted by AttachmentName, or an empty
        /// list when it has none.
        /// </summary>
        public IList<EquipmentAttachmentModel> GetEquipmentAttachmentByEquipmentID(int equipmentId)
        {
            try
            {
                // The type name is filled by a per-row subquery on AttachmentTypes, so it comes
                // back null when no type row matches.
                return (from ea in dataContext.EquipmentAttachments
                        where ea.EquipmentID == equipmentId
                        select new EquipmentAttachmentModel
                        {
                            EquipmentsAttachmentID = ea.EquipmentsAttachmentID,
                            EquipmentAttachmentPath = ea.EquipmentAttachmentPath,
                            EquipmentID = ea.EquipmentID,
                            AttachmentName = ea.AttachmentName,
                            AttachmentTypeID = ea.AttachmentTypeID,
                            AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == ea.AttachmentTypeID).Select(at => at.AttachmentTypeName).FirstOrDefault(),

                            CreatedAt = ea.CreatedAt,
                            CreatedUser = ea.CreatedUser,
                            UpdatedAt = ea.UpdatedAt,
                            UpdatedUser = ea.UpdatedUser,
                        }).OrderBy(e => e.AttachmentName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "EquipmentAttachmentRepository/GetEquipmentAttachmentByEquipmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Equipment Attachment By Equipment ID");
                throw ex;
            }
        }
        #endregion

        #region Get Equipment Attachment By Equipment Attachment ID
        /// <summary>
        /// Returns the single attachment with this ID, or null when none exists; unlike the list
        /// query, AttachmentTypeName is left unset here.
        /// </summary>
        public EquipmentAttachmentModel GetEquipmentAttachmentByEquipmentAttachmentID(int equipmentAttachmentId)
        {
            try
            {
                return (from ea in dataContext.EquipmentAttachments
                        where ea.EquipmentsAttachmentID == equipmentAttachmentId
                        select new EquipmentAttachmentModel
                        {
                            EquipmentsAttachmentID = ea.EquipmentsAttachmentID,
                            EquipmentAttachmentPath = ea.EquipmentAttachmentPath,
                            EquipmentID = ea.EquipmentID,
                            AttachmentName = ea.AttachmentName,
                            AttachmentTypeID = ea.AttachmentTypeID,
                            CreatedAt = ea.CreatedAt,
                            CreatedUser = ea.CreatedUser,
                            UpdatedAt = ea.UpdatedAt,
                            UpdatedUser = ea.UpdatedUser,
                        }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "EquipmentAttachmentRepository/GetEquipmentAttachmentByEquipmentAttachmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Equipment Attachment By Equipment Attachment ID");
                throw ex;
            }
        }
        #endregion

        #region Add New Equipment Attachment
        /// <summary>
        /// Saves a new attachment, renames it to a standard pattern, and returns its ID as an int;
        /// the caller's model also gets EquipmentCode and AttachmentTypeName filled in as a side
        /// effect.
        /// </summary>
        public int AddNewEquipmentAttachment(EquipmentAttachmentModel equipmentAttachmentModel)
        {
            try
            {
                EquipmentAttachment equipmentAttachmentData = new EquipmentAttachment();
                equipmentAttachmentData.EquipmentID = equipmentAttachmentModel.EquipmentID;
                equipmentAttachmentData.EquipmentsAttachmentID = equipmentAttachmentModel.EquipmentsAttachmentID;
                equipmentAttachmentData.AttachmentTypeID = equipmentAttachmentModel.AttachmentTypeID;
                equipmentAttachmentData.EquipmentAttachmentPath = equipmentAttachmentModel.EquipmentAttachmentPath;
                equipmentAttachmentData.AttachmentName = equipmentAttachmentModel.AttachmentName;
                equipmentAttachmentData.CreatedUser = equipmentAttachmentModel.CreatedUser;
                // CreatedAt is stamped from the server's local clock rather than taken from the
                // model.
                equipmentAttachmentData.CreatedAt = DateTime.Now;
                equipmentAttachmentData.UpdatedUser = equipmentAttachmentModel.UpdatedUser;

                // After this save, the equipment code and type name are looked up by the entity's
                // IDs; both rows must exist, or reading the property off a null result throws and
                // the general catch logs and rethrows.
                AddNew(equipmentAttachmentData);
             
                //update Equipment Attachment name

                // get equipment code
                equipmentAttachmentModel.EquipmentCode = dataContext.Equipments.Where(e => e.EquipmentID == equipmentAttachmentData.EquipmentID).FirstOrDefault().EquipmentCode;
                // get attachment type name
                equipmentAttachmentModel.AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == equipmentAttachmentData.AttachmentTypeID).FirstOrDefault().AttachmentTypeName;

                // Re-reads the stored row by the ID the entity holds after AddNew; if no row is
                // found, the name stays as the caller supplied it.
                var obj = dataContext.EquipmentAttachments.Where(ea => ea.EquipmentsAttachmentID == equipmentAttachmentData.EquipmentsAttachmentID).FirstOrDefault();

                var attachementname = "";
                var fileExtension = "";

                if (obj != null)
                {

                    // The extension is the text after the last dot, e.g. "spec.v2.pdf" gives
                    // "pdf", and with ID 42, code "EQ-7" and type "Manual" the name becomes
                    // "42_EQ-7_Manual.pdf"; a name without a dot yields the whole name as the
                    // extension.
                    fileExtension = obj.AttachmentName.Split('.').Last();

                    // final attachment name
                    attachementname = equipmentAttachmentData.EquipmentsAttachmentID + "_" + equipmentAttachmentModel.EquipmentCode + "_" + equipmentAttachmentModel.AttachmentTypeName + "." + fileExtension;

                    obj.AttachmentName = attachementname;
                    // Marking the entry Modified makes SaveChanges write the new name in a second
                    // database round trip.
                    dataContext.Entry(obj).State = System.Data.Entity.EntityState.Modified;
                    dataContext.SaveChanges();
                }

                long equipmentAttachmentId = equipmentAttachmentData.EquipmentsAttachmentID;
                // The ID is held as a long and narrowed here; a value beyond the int range throws
                // OverflowException, which the general catch logs.
                return Convert.ToInt32(equipmentAttachmentId);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds a readable validation report; val is reset for each entity, so the logged
                // text describes the last entity in the list, one line per failing property.
                string val = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    val= string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        val+=(Environment.NewLine) + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errObj1 = new ErrorLogHandling();
                errObj1.SaveError("", "System", "EquipmentAttachmentRepository/AddNewEquipmentAttachment", ex.StackTrace.ToString(), ex.Message.ToString(),val);
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "EquipmentAttachmentRepository/AddNewEquipmentAttachment", ex.StackTrace.ToString(), ex.Message.ToString(),"Error generating at Add New Equipment Attachment");
                throw ex;
            }
        }
        #endregion

        #region Delete Equipment Attachment
        /// <summary>
        /// Deletes the attachment with this ID if it exists; returns true both when a row was
        /// removed and when none matched.
        /// </summary>
        public bool DeleteEquipmentAttachment(int equipmentAttachmentId)
        {
            try
            {
                // GetBy gives null when nothing matches, which the check below uses to skip the
                // delete.
                var attachmentObj = GetBy(ea => ea.EquipmentsAttachmentID == equipmentAttachmentId);
                if (attachmentObj != null)
                {
                    Delete(attachmentObj);
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "EquipmentAttachmentRepository/DeleteEquipmentAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Equipment Attachment");
                throw ex;
            }
        }
        #endregion

        #region Update EquipmentAttachment
        /// <summary>
        /// Points an existing attachment's path at a video player address built from the given ID;
        /// returns true on success and false on validation failure.
        /// </summary>
        public bool UpdateEquipmentAttachment(int FileId, string exportFilePath)
        {
            try
            {
                // A missing row leaves obj null, so the next line throws and the exception is
                // rethrown rather than returned as false.
                var obj = dataContext.EquipmentAttachments.FirstOrDefault(q => q.EquipmentsAttachmentID == FileId);
                obj.EquipmentsAttachmentID = FileId;
                // The stored path is a fixed player URL prefix followed by exportFilePath
                // unchanged, so callers pass only the video identifier.
                obj.EquipmentAttachmentPath = "https://player.vimeo.com/video/"+exportFilePath;
                Update(obj);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string val = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    val = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        val += (Environment.NewLine) + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errObj1 = new ErrorLogHandling();
                errObj1.SaveError("", "System", "EquipmentAttachmentRepository/UpdateEquipmentAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), val);
                // Validation failures are logged and reported as false, so callers must check the
                // result instead of expecting an exception.
                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions pass to the caller without being logged here.
                throw ex;
            }
        }
        #endregion
    }
}
