/*
 * Reads and writes the rows that link a vendor to a package, converting between PackageVendor
 * entities from the shared database context and the PackageVendorModel objects callers use. The
 * two list queries filter by package, look up each vendor's relation name by matching VendorID
 * against Relations, and sort by reference. The single lookup, add, update, delete and existence
 * check each work on one row through inherited base-class helpers. Read, delete and
 * existence-check failures are logged through ErrorLogHandling and rethrown. Add and update log
 * only entity validation failures, answering 0 or false for them, and rethrow other errors without
 * logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using System.Data.Entity;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Gets dataContext and the AddNew, Update, Delete, GetBy and GetifAny helpers from
    /// BaseRepository, typed to PackageVendor rows in CalvoVioDBContext.
    /// </summary>
    public class PackageVendorRepository : BaseRepository<PackageVendor, CalvoVioDBContext>, IPackageVendorRepository
    {

        /// <summary>
        /// Returns every link for the package, active or not; an empty list means the package has
        /// no vendor rows.
        /// </summary>
        public IList<PackageVendorModel> GetAllPackageVendor(int packageId)
        {
            List<PackageVendorModel> packageVendors = new List<PackageVendorModel>();

            try
            {
                // The query stays an IQueryable until ToList, so the filter, the Relations
                // subquery and the ordering are all translated into one database query.
                // RelationName is null when no Relation has a RelationID equal to the VendorID.
                var _packagevendor = from packageVendor in dataContext.PackageVendors
                                     where packageVendor.PackageID == packageId
                                     select new PackageVendorModel
                                     {
                                         PackageVendorID = packageVendor.PackageVendorID,
                                         VendorID = packageVendor.VendorID,
                                         RelationName =dataContext.Relations.Where(r => r.RelationID == packageVendor.VendorID).Select(r => r.RelationName).FirstOrDefault(),
                                         PackageID = packageVendor.PackageID,
                                         PackageVendorReference = packageVendor.PackageVendorReference,
                                         CreatedAt = packageVendor.CreatedAt,
                                         CreatedUser = packageVendor.CreatedUser,
                                         UpdatedAt = packageVendor.UpdatedAt,
                                         UpdatedUser = packageVendor.UpdatedUser,
                                         IsActive = packageVendor.IsActive

                                     };
                // Sorting happens before materialising, e.g. references "B2" and "A1" come back as
                // A1 then B2.
                packageVendors = _packagevendor.OrderBy(b => b.PackageVendorReference).ToList();

                return packageVendors;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerror = new ErrorLogHandling();
                // The empty first argument and the "System" user are passed the same way by every
                // logging call in this class.
                objerror.SaveError("", "System", "PackageVendorRepository/GetAllPackageVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Package Vendor.");
                throw ex;
            }
        }

        /// <summary>
        /// Same projection and ordering as GetAllPackageVendor, but rows whose IsActive is false
        /// are left out.
        /// </summary>
        public IList<PackageVendorModel> GetAllActivePackageVendor(int packageId)
        {
            List<PackageVendorModel> packageVendors = new List<PackageVendorModel>();

            try
            {
                // IsActive == true is written explicitly, so the filter is the same whether the
                // column is bool or nullable bool.
                var _packagevendor = from packageVendor in dataContext.PackageVendors
                                     where packageVendor.IsActive == true && packageVendor.PackageID == packageId
                                     select new PackageVendorModel
                                     {
                                         PackageVendorID = packageVendor.PackageVendorID,
                                         VendorID = packageVendor.VendorID,
                                         RelationName = dataContext.Relations.Where(r => r.RelationID == packageVendor.VendorID).Select(r => r.RelationName).FirstOrDefault(),
                                         PackageID = packageVendor.PackageID,
                                         PackageVendorReference = packageVendor.PackageVendorReference,
                                         CreatedAt = packageVendor.CreatedAt,
                                         CreatedUser = packageVendor.CreatedUser,
                                         UpdatedAt = packageVendor.UpdatedAt,
                                         UpdatedUser = packageVendor.UpdatedUser,
                                         IsActive = packageVendor.IsActive

                                     };
                packageVendors = _packagevendor.OrderBy(b => b.PackageVendorReference).ToList();

                return packageVendors;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerror = new ErrorLogHandling();
                objerror.SaveError("", "System", "PackageVendorRepository/GetAllActivePackageVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Package Vendor.");
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the list methods, this lookup leaves RelationName unset.
        /// </summary>
        public PackageVendorModel GetPackageVendorByPackageVendorID(int packagevendorId)
        {
            PackageVendorModel packageVendor = new PackageVendorModel();

            try
            {
                // FirstOrDefault replaces the model created above, so the caller gets null rather
                // than an empty model when no row has that ID.
                packageVendor = (from packagevendor in dataContext.PackageVendors
                                 where packagevendor.PackageVendorID == packagevendorId
                                 select new PackageVendorModel
                                 {
                                     PackageVendorID = packagevendor.PackageVendorID,
                                     VendorID = packagevendor.VendorID,
                                     PackageID = packagevendor.PackageID,
                                     PackageVendorReference = packagevendor.PackageVendorReference,
                                     CreatedAt = packagevendor.CreatedAt,
                                     CreatedUser = packagevendor.CreatedUser,
                                     UpdatedAt = packagevendor.UpdatedAt,
                                     UpdatedUser = packagevendor.UpdatedUser,
                                     IsActive = packagevendor.IsActive

                                 }).FirstOrDefault();

                return packageVendor;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerror = new ErrorLogHandling();
                objerror.SaveError("", "System", "PackageVendorRepository/GetPackageVendorByPackageVendorID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Package Vendor By Package Vendor ID");
                throw ex;
            }
        }

        /// <summary>
        /// Builds a new entity from the model; PackageVendorID is left for the database to assign.
        /// </summary>
        public int AddNewPackageVendor(PackageVendorModel packagevendorModel)
        {
            try
            {
                PackageVendor packagevendor = new PackageVendor();

                packagevendor.VendorID = packagevendorModel.VendorID;
                packagevendor.PackageID = packagevendorModel.PackageID;
                packagevendor.PackageVendorReference = packagevendorModel.PackageVendorReference;
                packagevendor.IsActive = packagevendorModel.IsActive;
                packagevendor.CreatedUser = packagevendorModel.CreatedUser;
                packagevendor.UpdatedUser = packagevendorModel.UpdatedUser;
                // The creation time is taken from the server's local clock, not from the model.
                // UpdatedAt stays unset on a new row.
                packagevendor.CreatedAt = System.DateTime.Now;
                
                AddNew(packagevendor);
                // Returns the key of the new row; 0 is returned only on a validation failure.
                return packagevendor.PackageVendorID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Collects the entity name, its state and each failing property with its message
                // into one text for the error log.
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                   validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine +
                             string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objerror = new ErrorLogHandling();
                objerror.SaveError("", "System", "PackageVendorRepository/AddNewPackageVendor", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // Validation failures are logged and reported as 0 rather than thrown, so callers
                // must check for 0.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdatePackageVendor(PackageVendorModel packagevendorModel)
        {
            try
            {
                // Loads the tracked row by key. If no row has that ID, packagevendor is null, the
                // next assignment throws, and the general catch rethrows the error.
                PackageVendor packagevendor = dataContext.PackageVendors.FirstOrDefault(vobj => vobj.PackageVendorID == packagevendorModel.PackageVendorID);
                packagevendor.PackageVendorID = packagevendorModel.PackageVendorID;
                packagevendor.VendorID = packagevendorModel.VendorID;
                packagevendor.PackageID = packagevendorModel.PackageID;
                packagevendor.PackageVendorReference = packagevendorModel.PackageVendorReference;
                packagevendor.IsActive = packagevendorModel.IsActive;
                // CreatedUser is copied from the model too, so the caller must send back the
                // original creator or the stored value is overwritten. CreatedAt is not touched.
                packagevendor.CreatedUser = packagevendorModel.CreatedUser;
                packagevendor.UpdatedUser = packagevendorModel.UpdatedUser;
                // Only UpdatedAt is stamped with the current local time on an edit.
                packagevendor.UpdatedAt = System.DateTime.Now;
               
                // The row was loaded from dataContext, so Update works on the entity instance that
                // the context is already tracking.
                Update(packagevendor);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                   validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine +
                             string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objerror = new ErrorLogHandling();
                objerror.SaveError("", "System", "PackageVendorRepository/UpdatePackageVendor", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // Returns false for validation failures only; any other failure is rethrown from
                // the catch below.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true whether or not a matching row existed, so deleting an ID twice is not
        /// reported as an error.
        /// </summary>
        public bool DeletePackageVendor(int packagevendorId)
        {
            try
            {
                var record = GetBy(ev => ev.PackageVendorID == packagevendorId);
                if (record != null)
                {
                    Delete(record);
                }
                // A missing record is not treated as a failure.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerror = new ErrorLogHandling();
                objerror.SaveError("", "System", "PackageVendorRepository/DeletePackageVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Package Vendor in PackageVendorRepository");
                throw ex;
            }
        }

        /// <summary>
        /// Checks for a duplicate link: another row with the same vendor, package and reference.
        /// </summary>
        public bool IsPackageVendorExists(int packagevendorId, int vendorid, int packageid, string packagevendorreference)
        {
            try
            {
                // The row being edited is excluded by its own ID. Example: row 5 holds vendor 3,
                // package 7, reference "X". Checking ID 5 with those values returns false, so
                // saving row 5 unchanged passes, while checking ID 6 with the same values returns
                // true. The reference comparison is an exact match within the query.
                return GetifAny(f => f.PackageVendorID != packagevendorId
                        && f.VendorID == vendorid
                        && f.PackageID == packageid
                        && f.PackageVendorReference == packagevendorreference);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerror = new ErrorLogHandling();
                objerror.SaveError("", "System", "PackageVendorRepository/IsPackageVendorExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Package Vendor Exists in PackageVendorRepository");
                throw ex;
            }
        }
    }
}
