/*
 * Reads, creates, renames, deletes and repoints package attachment rows through the shared
 * dataContext and helper methods inherited from BaseRepository, returning PackageAttachmentModel
 * DTOs to callers. Adding takes two saves: the row is first stored through AddNew, then its
 * package and attachment type names are looked up and its AttachmentName is rewritten from the new
 * key and those names. The video update swaps the stored path for a player address built from a
 * video ID. Failures are written to ErrorLogHandling before the exception is rethrown, except in
 * the video update, which logs and returns false only on validation errors and rethrows anything
 * else without logging.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Package Attachment Repository
    /// </summary>
    public class PackageAttachmentRepository : BaseRepository<PackageAttachment, CalvoVioDBContext>, IPackageAttachmentRepository
    {
        #region "Get"

        /// <summary>
        /// get package attachment  by PackageID id
        /// </summary>
        /// <param name="packageId">packageId</param>
        /// <returns>collection of package attachment</returns>
        public IList<PackageAttachmentModel> GetPackageAttachmentByPackageID(int packageId)
        {
            List<PackageAttachmentModel> packageAttachmentList;
            try
            {
                // The whole chain is one LINQ to Entities query, so nothing hits the database
                // until ToList runs; an unknown packageId gives an empty list, not null.
                packageAttachmentList = dataContext.PackageAttachments.Where(ia => ia.PackageID == packageId)
                                       .Select(ia => new PackageAttachmentModel()
                                       {
                                           PackageAttachmentID = ia.PackageAttachmentID,
                                           PackageID = ia.PackageID,                                           
                                           PackageAttachmentPath = ia.PackageAttachmentPath,
                                           AttachmentName = ia.AttachmentName,
                                           AttachmentTypeID = ia.AttachmentTypeID,
                                           AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == ia.AttachmentTypeID).Select(at => at.AttachmentTypeName).FirstOrDefault(),
                                           CreatedAt = ia.CreatedAt,
                                           CreatedUser = ia.CreatedUser,
                                           UpdatedAt = ia.UpdatedAt,
                                           UpdatedUser = ia.UpdatedUser
                                       }).OrderBy(p => p.AttachmentName).ToList();
            }
            catch (Exception ex)
            {
                var errLog = new ErrorLogHandling();
                // Logs the failure with a blank first argument and "System" as the user before the
                // exception is passed back up.
                errLog.SaveError("", "System", "ItemAttachmentRepository/GetItemAttachmentByItemID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Item Attachment By ItemID");
                throw ex;
            }
            return packageAttachmentList;
        }
        /// <summary>
        /// get package attachment List by  package attachment id
        /// </summary>
        /// <param name="packageAttachmentId">packageAttachmentId</param>
        /// <returns>package attachment</returns>
        public PackageAttachmentModel GetPackageAttachmentByPackageAttachmentID(int packageAttachmentId)
        {
            PackageAttachmentModel packageAttachmenModel;
            try
            {
                // FirstOrDefault returns null when no row has this ID, so callers must check;
                // unlike the list query, AttachmentTypeName is not filled here.
                packageAttachmenModel = dataContext.PackageAttachments.Where(ia => ia.PackageAttachmentID == packageAttachmentId)
                                      .Select(ia => new PackageAttachmentModel()
                                      {
                                          PackageAttachmentID = ia.PackageAttachmentID,
                                          PackageID = ia.PackageID,
                                          PackageAttachmentPath = ia.PackageAttachmentPath,
                                          AttachmentName = ia.AttachmentName,
                                          AttachmentTypeID = ia.AttachmentTypeID,
                                          CreatedAt = ia.CreatedAt,
                                          CreatedUser = ia.CreatedUser,
                                          UpdatedAt = ia.UpdatedAt,
                                          UpdatedUser = ia.UpdatedUser
                                      }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "PackageAttachmentRepository/GetPackageAttachmentByPackageAttachmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Package Attachment By Package Attachment ID");
                throw ex;
            }
            return packageAttachmenModel;
        }

        #endregion "Get"

        #region "Update Attachment"

        /// <summary>
        /// add new package attachment       
        /// </summary>
        /// <param name="packageAttachmentModel">package attachment model</param>
        /// <returns>added</returns>
        public int AddNewPackageAttachment(PackageAttachmentModel packageAttachmentModel)
        {
            try
            {
                // Only the key, foreign keys, path, name and user fields are copied from the
                // model; CreatedAt comes from the server clock below and UpdatedAt is left at its
                // default.
                var packageAttachmentData = new PackageAttachment();
                packageAttachmentData.PackageID = packageAttachmentModel.PackageID;
                packageAttachmentData.PackageAttachmentID = packageAttachmentModel.PackageAttachmentID;
                packageAttachmentData.AttachmentTypeID = packageAttachmentModel.AttachmentTypeID;
                packageAttachmentData.PackageAttachmentPath = packageAttachmentModel.PackageAttachmentPath;
                packageAttachmentData.AttachmentName = packageAttachmentModel.AttachmentName;

                packageAttachmentData.CreatedUser = packageAttachmentModel.CreatedUser;
                // DateTime.Now is the server's local time, not UTC.
                packageAttachmentData.CreatedAt = DateTime.Now;
                packageAttachmentData.UpdatedUser = packageAttachmentModel.UpdatedUser;

                //To Save Data
                AddNew(packageAttachmentData);

                // These lookups throw a NullReferenceException when the package or attachment type
                // does not exist; the general catch below logs and rethrows it, by which point
                // AddNew has already run.
                packageAttachmentModel.PackageName = dataContext.Packages.FirstOrDefault(i => i.PackageID == packageAttachmentData.PackageID).PackageName;
                packageAttachmentModel.AttachmentTypeName = dataContext.AttachmentTypes.FirstOrDefault(at => at.AttachmentTypeID == packageAttachmentData.AttachmentTypeID).AttachmentTypeName;

                //To Update Attachment Name Automatically
                var attachmentList = dataContext.PackageAttachments.FirstOrDefault(ia => ia.PackageAttachmentID == packageAttachmentData.PackageAttachmentID);
                var attachementName = "";
                var fileExtension = "";
                if (attachmentList != null)
                {
                    // The extension is whatever follows the last dot, so "plan.v2.pdf" gives
                    // "pdf", while a name with no dot yields the whole name as its own extension.
                    fileExtension = attachmentList.AttachmentName.Split('.').Last();
                    // Example: key 12, package "Spring", type "Brochure" and original name
                    // "plan.v2.pdf" give "12_Spring_Brochure.pdf".
                    attachementName = packageAttachmentData.PackageAttachmentID.ToString() + "_" + packageAttachmentModel.PackageName + "_" + packageAttachmentModel.AttachmentTypeName + "." + fileExtension;
                    attachmentList.AttachmentName = attachementName;
                    // Marking the entry Modified makes SaveChanges write it back, so the renamed
                    // AttachmentName is stored in a second save after the insert.
                    dataContext.Entry(attachmentList).State = System.Data.Entity.EntityState.Modified;
                    dataContext.SaveChanges();
                }
                


                // Callers get the key of the new row, which is also the prefix of its rewritten
                // name.
                return packageAttachmentData.PackageAttachmentID;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessages = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors
                )
                {
                    // Each entity with validation errors gets a header giving its type name and
                    // entry state, followed by one line per failing property.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:"
                        , validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors
                    )
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\""
                            , validationError.PropertyName, validationError.ErrorMessage);

                    }

                }
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "PackageAttachmentRepository/AddNewPackageAttachment", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);

                // The validation details go only to the error log; the exception rethrown to the
                // caller is the original one.
                throw dbEx;
            }
            catch (Exception ex)
            {
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "PackageAttachmentRepository/AddNewPackageAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Package Attachment");
                throw ex;
            }
        }

        /// <summary>
        ///  delete Package Attachment
        /// </summary>
        /// <param name="packageAttachmentId">packageAttachmentId</param>
        /// <returns>True or False</returns>
        public bool DeletePackageAttachment(int packageAttachmentId)
        {
            try
            {
                // GetBy comes from BaseRepository; the null check means an ID with no row is
                // skipped and nothing is deleted.
                var packageAttachmentList = GetBy(ia => ia.PackageAttachmentID == packageAttachmentId);
                if (packageAttachmentList != null)
                {
                    Delete(packageAttachmentList);
                }
                // Returns true whether or not a row matched, so true does not mean that a row was
                // removed.
                return true;
            }
            catch (Exception ex)
            {
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "PackageAttachmentRepository/DeletePackageAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Package Attachment");
                throw ex;
            }
        }

        #endregion "Update Attachment"

        #region Package Video

        /// <summary>
        /// Update Package Attachment File with video path
        /// </summary>
        /// <param name="FileId">Package Attachment ID</param>
        /// <param name="exportFilePath">Video ID</param>
        /// <returns>True or False</returns>
        public bool UpdatePackageAttachementFile(int FileId, string exportFilePath)
        {
            try
            {
                // The row is loaded from dataContext so its other columns stay as they are and
                // only the path changes.
                PackageAttachment packageAttachmentModel = dataContext.PackageAttachments.FirstOrDefault(q => q.PackageAttachmentID == FileId);
                packageAttachmentModel.PackageAttachmentID = FileId;
                // exportFilePath is expected to be just the video ID; a fixed player address
                // prefix is added so the stored path is a complete embed address.
                packageAttachmentModel.PackageAttachmentPath = "https://player.vimeo.com/video/" + exportFilePath;
                Update(packageAttachmentModel);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessages = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors
                )
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:"
                        , validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors
                    )
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\""
                            , validationError.PropertyName, validationError.ErrorMessage);

                    }

                }
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "PackageAttachmentRepository/UpdatePackageAttachementFile", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // Unlike the other methods, a validation failure here is logged and reported as
                // false instead of being rethrown.
                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions go back to the caller without an entry in the error log.
                throw ex;
            }
        }

        #endregion "Package Video"
    }
}
