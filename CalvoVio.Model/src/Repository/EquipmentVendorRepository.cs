/*
 * Reads and maintains the links between equipment and vendors, turning stored EquipmentVendor rows
 * into EquipmentVendorModel objects and back. The list queries filter by equipment, look up each
 * vendor's RelationName from Relations, and sort by EquipmentVendorReference, while the single-row
 * lookup leaves that name out. Writes go through AddNew, Update, Delete and GetBy inherited from
 * BaseRepository, all working on the shared dataContext. IsEquipmentVendorExists lets a caller
 * detect a second link with the same vendor, equipment and reference before saving. Failures are
 * logged through ErrorLogHandling with an "EquipmentVendorRepository/Method" tag; validation
 * failures on add and update become 0 or false, and other errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// This class defines all the
    /// functions for EquipmentVendor.
    /// </summary>
    public class EquipmentVendorRepository : BaseRepository<EquipmentVendor, CalvoVioDBContext>, IEquipmentVendorRepository
    {
        /// <summary>
        /// This function is used
        /// to Get All EquipmentVendor .
        /// </summary>
        /// <returns>List of EquipmentVendor.</returns>
        public IList<EquipmentVendorModel> GetAllEquipmentVendor(int equipmentId)
        {
            // Any exception from building or running the query is logged with this method's tag
            // and then rethrown, so the caller still sees the failure.
            try
            {
                // The initial empty list is always replaced below; equipment with no vendor links
                // still yields an empty list, never null, because ToList returns one.
                IList<EquipmentVendorModel> lstEquipmentVendor = new List<EquipmentVendorModel>();

                // The query is only built here and runs when ToList is called below; it returns
                // inactive links too, unlike GetAllActiveEquipmentVendor.
                var data1 = from equipmentVendor in dataContext.EquipmentVendors where equipmentVendor.EquipmentID == equipmentId
                            select new EquipmentVendorModel
                            {
                                // RelationName comes from a nested lookup of Relations whose
                                // RelationID equals the link's VendorID; FirstOrDefault leaves it
                                // null when no such relation exists, so a link without a matching
                                // relation is still returned.
                                EquipmentVendorID = equipmentVendor.EquipmentVendorID,
                                VendorID = equipmentVendor.VendorID,
                                RelationName = dataContext.Relations.Where(r => r.RelationID == equipmentVendor.VendorID).Select(r => r.RelationName).FirstOrDefault(),
                                EquipmentID = equipmentVendor.EquipmentID,
                                EquipmentVendorReference = equipmentVendor.EquipmentVendorReference,
                                CreatedAt = equipmentVendor.CreatedAt,
                                CreatedUser = equipmentVendor.CreatedUser,
                                UpdatedAt = equipmentVendor.UpdatedAt,
                                UpdatedUser = equipmentVendor.UpdatedUser,
                                IsActive = equipmentVendor.IsActive
                            };

                // Sorting on EquipmentVendorReference happens in the query before materialising,
                // so references stored as "B", "A", "C" come back in the order A, B, C.
                lstEquipmentVendor = data1.OrderBy(b => b.EquipmentVendorReference).ToList();
                return lstEquipmentVendor;
            }
            catch (Exception ex)
            {
                // The log entry carries "System" as the second argument, the method tag, the stack
                // trace and message, and a fixed description of where the failure happened.
                var Lobj_GenericErrorLog = new ErrorLogHandling();
                Lobj_GenericErrorLog.SaveError("", "System", "EquipmentVendorRepository/GetAllEquipmentVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Equipment Vendor.");
                throw ex;
            }
        }

        /// <summary>
        /// This function is used
        /// to Get All Active EquipmentVendor 
        /// </summary>
        /// <returns>List of EquipmentVendor.</returns>
        public IList<EquipmentVendorModel> GetAllActiveEquipmentVendor(int equipmentId)
        {
            // Errors are handled as in GetAllEquipmentVendor: logged under this method's tag, then
            // rethrown.
            try
            {
                IList<EquipmentVendorModel> lstEquipmentVendor = new List<EquipmentVendorModel>();

                // Same projection as GetAllEquipmentVendor with an extra IsActive == true filter,
                // so a link switched off through UpdateEquipmentVendor drops out of this list but
                // stays in the full one.
                var data1 = from equipmentVendor in dataContext.EquipmentVendors where equipmentVendor.IsActive == true && equipmentVendor.EquipmentID == equipmentId
                            select new EquipmentVendorModel()
                            {
                                EquipmentVendorID = equipmentVendor.EquipmentVendorID,
                                VendorID = equipmentVendor.VendorID,
                                RelationName = dataContext.Relations.Where(r => r.RelationID == equipmentVendor.VendorID).Select(r => r.RelationName).FirstOrDefault(),
                                EquipmentID = equipmentVendor.EquipmentID,
                                EquipmentVendorReference = equipmentVendor.EquipmentVendorReference,
                                CreatedAt = equipmentVendor.CreatedAt,
                                CreatedUser = equipmentVendor.CreatedUser,
                                UpdatedAt = equipmentVendor.UpdatedAt,
                                UpdatedUser = equipmentVendor.UpdatedUser,
                                IsActive = equipmentVendor.IsActive
                            };

                // Ordering and materialisation work as in GetAllEquipmentVendor; equipment with no
                // active links gives an empty list.
                lstEquipmentVendor = data1.OrderBy(b => b.EquipmentVendorReference).ToList();
                return lstEquipmentVendor;
            }
            catch (Exception ex)
            {
                var Lobj_GenericErrorLog = new ErrorLogHandling();
                Lobj_GenericErrorLog.SaveError("", "System", "EquipmentVendorRepository/GetAllActiveEquipmentVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Equipment Vendor.");
                throw ex;
            }
        }
        /// <summary>
        /// This function is used to get all the equipment vendor by equipmentvendorId 
        /// </summary>
        /// <param name="equipmentvendorId">EquipmentVendorID is paased.</param>
        /// <returns>Equipment Vendor is returned</returns>
        public EquipmentVendorModel GetEquipmentVendorByEquipmentVendorID(int equipmentvendorId)
        {
            try
            {

                // Unlike the list queries, this projection does not set RelationName, so the
                // returned model keeps that property at its default.
                var data1 = from equipmentVendor in dataContext.EquipmentVendors where equipmentVendor.EquipmentVendorID == equipmentvendorId
                            select new EquipmentVendorModel()
                            {
                                EquipmentVendorID = equipmentVendor.EquipmentVendorID,
                                VendorID = equipmentVendor.VendorID,
                                EquipmentID = equipmentVendor.EquipmentID,
                                EquipmentVendorReference = equipmentVendor.EquipmentVendorReference,
                                CreatedAt = equipmentVendor.CreatedAt,
                                CreatedUser = equipmentVendor.CreatedUser,
                                UpdatedAt = equipmentVendor.UpdatedAt,
                                UpdatedUser = equipmentVendor.UpdatedUser,
                                IsActive = equipmentVendor.IsActive
                            };

                // FirstOrDefault returns null when no link has the given ID, so callers must be
                // ready for a null model.
                EquipmentVendorModel EquipmentVendor = data1.FirstOrDefault();

                return EquipmentVendor;
            }
            catch (Exception ex)
            {
                var Lobj_GenericErrorLog = new ErrorLogHandling();
                Lobj_GenericErrorLog.SaveError("", "System", "EquipmentVendorRepository/GetEquipmentVendorByEquipmentVendorID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Equipment Vendor By Equipment Vendor ID");
                throw ex;
            }
        }

        /// <summary>
        /// This function is used
        /// to Add New EquipmentVendor .
        /// </summary>
        /// <param name="equipmentvendorModel">equipmentvendor Object is passed.</param>
        /// <returns>EquipmentVendorID of the added EquipmentVendor, or 0 on validation errors.</returns>
        public int AddNewEquipmentVendor(EquipmentVendorModel equipmentvendorModel)
        {
            try
            {
                // The entity is built field by field; EquipmentVendorID is not copied from the
                // model, so any key the caller put there is ignored on insert.
                EquipmentVendor equipmentvendor = new EquipmentVendor();
                equipmentvendor.VendorID = equipmentvendorModel.VendorID;
                equipmentvendor.EquipmentID = equipmentvendorModel.EquipmentID;
                equipmentvendor.EquipmentVendorReference = equipmentvendorModel.EquipmentVendorReference;
                equipmentvendor.IsActive = equipmentvendorModel.IsActive;
                equipmentvendor.CreatedUser = equipmentvendorModel.CreatedUser;
                equipmentvendor.UpdatedUser = equipmentvendorModel.UpdatedUser;
                // CreatedAt is stamped with the server's local time, overriding whatever the model
                // holds, and UpdatedAt is left unset on creation.
                equipmentvendor.CreatedAt = DateTime.Now;
                AddNew(equipmentvendor);
                // The value returned is the key of the newly inserted link; 0 is
                // returned only when entity validation fails.
                return equipmentvendor.EquipmentVendorID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation errors are turned into readable text for the log: a header naming the
                // entity type and its state, then one line per failing property with its message.
                string errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // The validation failure is logged with the built text as its description and then
                // swallowed; the caller only sees the 0 return value.
                var Lobj_GenericErrorLog1 = new ErrorLogHandling();
                Lobj_GenericErrorLog1.SaveError("", "System", "EquipmentVendorRepository/AddNewEquipmentVendor", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                return 0;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown here without a log entry, unlike the read and
                // delete methods, which log before rethrowing.
                throw ex;
            }
        }

        /// <summary>
        /// This function is used
        /// to Update EquipmentVendor .
        /// </summary>
        /// <param name="equipmentvendorModel">equipmentvendor Object is passed.</param>
        /// <returns>Returns True or False.</returns>
        public bool UpdateEquipmentVendor(EquipmentVendorModel equipmentvendorModel)
        {
            try
            {
                // The stored entity is loaded by the model's EquipmentVendorID and its fields are
                // overwritten in place before it is handed to base.Update.
                EquipmentVendor equipmentvendor = dataContext.EquipmentVendors.FirstOrDefault(vobj => (vobj.EquipmentVendorID == equipmentvendorModel.EquipmentVendorID));
                equipmentvendor.EquipmentVendorID = equipmentvendorModel.EquipmentVendorID;
                equipmentvendor.VendorID = equipmentvendorModel.VendorID;
                equipmentvendor.EquipmentID = equipmentvendorModel.EquipmentID;
                equipmentvendor.EquipmentVendorReference = equipmentvendorModel.EquipmentVendorReference;
                equipmentvendor.IsActive = equipmentvendorModel.IsActive;
                // CreatedUser is also copied from the model, so a caller must send the original
                // creator to keep it; CreatedAt is not touched.
                equipmentvendor.CreatedUser = equipmentvendorModel.CreatedUser;
                equipmentvendor.UpdatedUser = equipmentvendorModel.UpdatedUser;
                // UpdatedAt is stamped with the server's local time, overriding any value the
                // model carries.
                equipmentvendor.UpdatedAt = DateTime.Now;
                base.Update(equipmentvendor);
                // True here only means base.Update returned without throwing.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds the same validation text as AddNewEquipmentVendor, logs it under this
                // method's tag, and returns false instead of throwing.
                string errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var Lobj_GenericErrorLog1 = new ErrorLogHandling();
                Lobj_GenericErrorLog1.SaveError("", "System", "EquipmentVendorRepository/UpdateEquipmentVendor", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                return false;
            }
            catch (Exception ex)
            {
                // Non-validation failures are rethrown without being logged in this method.
                throw ex;
            }
        }

        /// <summary>
        /// This function is used
        /// to Delete EquipmentVendor .
        /// </summary>
        /// <param name="equipmentvendorId">EquipmentVendorId is passed.</param>
        /// <returns>Returns True or False.</returns>
        public bool DeleteEquipmentVendor(int equipmentvendorId)
        {
            EquipmentVendor equipmentvendor;
            try
            {
                // GetBy is given a predicate on EquipmentVendorID to fetch the link to remove.
                equipmentvendor = GetBy(ev => ev.EquipmentVendorID == equipmentvendorId);
                // Delete runs only when a row was found; a missing ID still reaches the true
                // return, so deleting the same ID twice reports success both times.
                if (equipmentvendor != null)
                    base.Delete(equipmentvendor);
                return true;
            }
            catch (Exception ex)
            {
                // Failures in the lookup or the delete are logged under this method's tag and then
                // rethrown.
                var Lobj_GenericErrorLog = new ErrorLogHandling();
                Lobj_GenericErrorLog.SaveError("", "System", "EquipmentVendorRepository/DeleteEquipmentVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Equipment Vendor in EquipmentVendorRepository");
                throw ex;
            }

        }

        /// <summary>
        /// This function is used
        /// to check whether another EquipmentVendor already exists with the same vendor, equipment and reference.
        /// </summary>
        /// <param name="equipmentvendorId">EquipmentVendorId is passed.</param>
        /// <param name="vendorid">VendorId is passed.</param>
        /// <param name="equipmentid">EquipmentId is passed.</param>
        /// <param name="equipmentvendorreference">EquipmentVendor reference is passed.</param>
        /// <returns>Returns True or False.</returns>
        public bool IsEquipmentVendorExists(int equipmentvendorId, int vendorid, int equipmentid, string equipmentvendorreference)
        {
            // Errors are logged under this method's tag and rethrown, as in the read methods.
            try
            {
                // The first condition excludes the link being edited, so saving a link with its
                // own unchanged values is not counted as a duplicate; for a stored link 7 with
                // vendor 3, equipment 5 and reference "R1", checking (7, 3, 5, "R1") does not
                // match it, while checking (8, 3, 5, "R1") does.
                return GetifAny(f => (f.EquipmentVendorID != equipmentvendorId && f.VendorID == vendorid && f.EquipmentID == equipmentid && f.EquipmentVendorReference == equipmentvendorreference));
            }
            catch (Exception ex)
            {
                var Lobj_GenericErrorLog = new ErrorLogHandling();
                Lobj_GenericErrorLog.SaveError("", "System", "EquipmentVendorRepository/IsEquipmentVendorExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Equipment Vendor Exists in EquipmentVendorRepository");
                throw ex;
            }
        }
    }
}
