/*
 * Maps FlexURL rows in dataContext to FlexURLModel objects and back, for reading, creating,
 * editing, soft-deleting and name-checking flex URLs. Reads use LINQ queries over
 * dataContext.FlexURLs, except the full list, which uses a raw SQL call whose rows also carry tab
 * and security key names. Writes build or load a FlexURL entity, copy model fields onto it and
 * hand it to the inherited AddNew or Update. Deletion only sets IsDeleted true and IsActive false,
 * so removed rows stay in the table. Most methods log failures through ErrorLogHandling and
 * rethrow them, while add and update turn entity validation failures into a 0 or false result.
 */
using CalvoVio.ErrorHanddling;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Contain methods for adding,saving,deleting and retriving
    /// </summary>
    /// <remarks></remarks>
    public class FlexURLRepository : BaseRepository<FlexURL, CalvoVioDBContext>, IFlexURLRepository
    {
        #region Public FlexURL Methods

        /// <summary>
        /// This method is used to get flex url by flex url id from database.
        /// </summary>
        /// <param name="flexURLID">contains flex url id.</param>
        /// <returns>flex url model.</returns>
        /// <remarks></remarks>
        public FlexURLModel GetFlexURLByFlexURLID(int flexURLID)
        {
            try
            {
                // Projects straight from the table, so TabName and SecurityKeyName stay unset on
                // the model. IsDeleted isn't filtered, so a soft-deleted row is still returned by
                // its ID.
                var flexURLModel = (from flexURL in dataContext.FlexURLs
                                    where flexURL.FlexURLID == flexURLID
                                      select new FlexURLModel
                                    {
                                        FlexURLID = flexURL.FlexURLID,
                                        FlexURLName = flexURL.FlexURLName,
                                        FlexURLLink = flexURL.FlexURLLink,
                                        TabID = flexURL.TabID,
                                        SecurityKeyID = flexURL.SecurityKeyID,
                                        IsActive = flexURL.IsActive,
                                        Description = flexURL.Description,
                                        IsDeleted = flexURL.IsDeleted,
                                        CreatedAt = flexURL.CreatedAt,
                                        CreatedUser = flexURL.CreatedUser,
                                        UpdatedAt = flexURL.UpdatedAt,
                                        UpdatedUser = flexURL.UpdatedUser,
                                        TargetURL = flexURL.TargetURL,
                                        QueryData = flexURL.QueryData,
                                        GetBackofficeLoginToken = flexURL.GetBackofficeLoginToken,
                                        Hidden = flexURL.Hidden
                                    }).FirstOrDefault();



                // This is null when no row has the given ID, so callers must check it before use.
                return flexURLModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logger = new ErrorLogHandling();
                // The first two arguments are fixed and the last is a fixed message per method;
                // only the method path, stack trace and message change between logs here.
                logger.SaveError("", "System", "FlexURLRepository/GetFlexURLByFlexURLID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Flex URL By FlexURLID");

                // The caller still gets the failure after it has been logged.
                throw ex;
            }

        }


        /// <summary>
        /// This method is used to get all flex url details from database.
        /// </summary>
        /// <param></param>
        /// <returns>list of all flex urls.</returns>
        /// <remarks></remarks>
        public IList<FlexURLModel> GetAllFlexURLs()
        {

            try
            {

                // SqlQuery runs the given text on the database and returns entities of the
                // FlexURLDataWithSecurityNames type; the Select and OrderBy that follow run in
                // memory on those results. The rows carry TabName and SecurityKeyName, which the
                // other read methods leave empty. No active or deleted filter is applied here
                // beyond whatever the SQL itself does.
                var flexURLList = dataContext.FlexURLDataWithSecurityNames.
                               SqlQuery("GetAllFlexURLDetails").
                               Select(flexURL => new FlexURLModel
                               {
                                   FlexURLID = flexURL.FlexURLID,
                                   FlexURLName = flexURL.FlexURLName,
                                   FlexURLLink = flexURL.FlexURLLink,
                                   TabID = flexURL.TabID,
                                   TabName = flexURL.TabName,
                                   SecurityKeyID = flexURL.SecurityKeyID,
                                   SecurityKeyName = flexURL.SecurityKeyName,
                                   IsActive = flexURL.IsActive,
                                   Description = flexURL.Description,
                                   IsDeleted = flexURL.IsDeleted,
                                   CreatedAt = flexURL.CreatedAt,
                                   CreatedUser = flexURL.CreatedUser,
                                   UpdatedAt = flexURL.UpdatedAt,
                                   UpdatedUser = flexURL.UpdatedUser,
                                   TargetURL = flexURL.TargetURL,
                                   QueryData = flexURL.QueryData,
                                   GetBackofficeLoginToken = flexURL.GetBackofficeLoginToken,
                                   Hidden = flexURL.Hidden
                               }).OrderBy(f => f.FlexURLName).ToList();

                // The list is sorted by FlexURLName and can be empty but not null.
                return flexURLList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logger = new ErrorLogHandling();
                logger.SaveError("", "System", "FlexURLRepository/GetAllFlexURLs",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex URLs");

                throw ex;
            }

        }

        /// <summary>
        /// This method is used to add new flex url to the database.
        /// </summary>
        /// <param name="flexURLModel">contains flex url model.</param>
        /// <returns>id of the added flex url, 0- error in save.</returns>
        /// <remarks></remarks>
        public int AddNewFlexURL(FlexURLModel flexURLModel)
        {
            try
            {
                // FlexURLID is not set here; the value returned at the end is whatever the entity
                // holds after AddNew.
                FlexURL flexURL = new FlexURL();
                flexURL.FlexURLName = flexURLModel.FlexURLName;
                flexURL.FlexURLLink = flexURLModel.FlexURLLink;
                flexURL.TabID = flexURLModel.TabID;
                flexURL.SecurityKeyID = flexURLModel.SecurityKeyID;
                flexURL.IsActive = flexURLModel.IsActive;
                flexURL.Description = flexURLModel.Description;
                flexURL.CreatedUser = flexURLModel.CreatedUser;
                flexURL.UpdatedUser = flexURLModel.UpdatedUser;
                // CreatedAt uses the server's local clock. UpdatedAt is left unset on insert,
                // though UpdatedUser is copied from the model.
                flexURL.CreatedAt = DateTime.Now;
                // New rows always start not deleted, whatever the model says.
                flexURL.IsDeleted = false;
                flexURL.QueryData = flexURLModel.QueryData;
                flexURL.TargetURL = flexURLModel.TargetURL;
                // A null flag from the model is stored as false, so GetAllFlexURLBySecurityKeyId,
                // which compares this flag to true or false, can still match the new row.
                if (flexURLModel.GetBackofficeLoginToken == null)
                {
                    flexURL.GetBackofficeLoginToken = false;
                }
                else
                {
                    flexURL.GetBackofficeLoginToken = flexURLModel.GetBackofficeLoginToken;
                }
               
                // Null becomes false so the new row passes the Hidden == false filter in
                // GetAllFlexURLByTabID and appears in its tab list.
                if (flexURLModel.Hidden == null)
                {
                    flexURL.Hidden = false;
                }
                else
                {
                    flexURL.Hidden = flexURLModel.Hidden;
                }
              
                AddNew(flexURL);

                // Callers use 0 as the failure signal (see the validation catch), so a saved row
                // is expected to have a non-zero ID.
                return flexURL.FlexURLID;
            }
            catch (DbEntityValidationException ex)
            {
                string errorMessages = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    // For one failing FlexURL, the text starts like: Entity of type "FlexURL" in
                    // state "Added" has the following validation errors:
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);

                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        // Each invalid property adds a new line such as: - Property:
                        // "FlexURLName", Error: "<validation message>".
                        errorMessages = errorMessages + Environment.NewLine +
                             string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling logger = new ErrorLogHandling();
                logger.SaveError("", "System", "FlexURLRepository/AddNewFlexURL",
                    ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // 0 tells the caller the add failed on validation; the details exist only in the
                // error log.
                return 0;
            }
            catch (Exception ex)
            {
                // Other failures are rethrown without being logged here, unlike the read methods.
                throw ex;
            }

        }

        /// <summary>
        /// This method is used to update a flex url in database.
        /// </summary>
        /// <param name="flexURLModel">contains flex url model.</param>
        /// <returns>True-updated successfully, false-update failed.</returns>
        /// <remarks></remarks>
        public bool UpdateFlexURL(FlexURLModel flexURLModel)
        {
            try
            {

                // The entity is loaded through the context by ID and changed in place. If no row
                // matches it is null, the next assignment throws, and the general catch rethrows
                // that rather than returning false.
                FlexURL flexURL = dataContext.FlexURLs.FirstOrDefault(flexurlobj => flexurlobj.FlexURLID == flexURLModel.FlexURLID);

                flexURL.FlexURLName = flexURLModel.FlexURLName;
                flexURL.FlexURLLink = flexURLModel.FlexURLLink;
                flexURL.TabID = flexURLModel.TabID;
                flexURL.SecurityKeyID = flexURLModel.SecurityKeyID;
                flexURL.IsActive = flexURLModel.IsActive;
                flexURL.Description = flexURLModel.Description;
                // CreatedUser and CreatedAt are not touched, so the original creation details
                // remain.
                flexURL.UpdatedUser = flexURLModel.UpdatedUser;
                // UpdatedAt is stamped on every update with the server's local time.
                flexURL.UpdatedAt = DateTime.Now;
                // Any update clears IsDeleted, so saving a soft-deleted row brings it back;
                // IsActive then comes from the model.
                flexURL.IsDeleted = false;
                flexURL.QueryData = flexURLModel.QueryData;
                flexURL.TargetURL = flexURLModel.TargetURL;
                // Same null-to-false rule as AddNewFlexURL, so edited rows stay matchable by the
                // flag filters in the read methods.
                if (flexURLModel.GetBackofficeLoginToken == null)
                {
                    flexURL.GetBackofficeLoginToken = false;
                }
                else
                {
                    flexURL.GetBackofficeLoginToken = flexURLModel.GetBackofficeLoginToken;
                }

                if (flexURLModel.Hidden == null)
                {
                    flexURL.Hidden = false;
                }
                else
                {
                    flexURL.Hidden = flexURLModel.Hidden;
                }

                // Changes reach the database only through the inherited Update.
                Update(flexURL);

                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string errorMessages = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);

                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                             string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling logger = new ErrorLogHandling();
                logger.SaveError("", "System", "FlexURLRepository/UpdateFlexURL",
                    ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // false means validation rejected the change; the row in the database is unchanged
                // by this call.
                return false;
            }
            catch (Exception ex)
            {
                // Non-validation failures, including a missing row, reach the caller unlogged.
                throw ex;
            }

        }

        /// <summary>
        /// This method is used to delete a flex url in database.
        /// </summary>
        /// <param name="flexURLID">contains flex url id.</param>
        /// <returns>True-deleted successfully, false-deletion failed.</returns>
        /// <remarks></remarks>
        public bool DeleteFlexURL(int flexURLID)
        {
            try
            {
                // GetBy is the inherited lookup; null means no FlexURL has this ID and the method
                // returns false.
                var flexURL = GetBy(fc => fc.FlexURLID == flexURLID);
                if (flexURL != null)
                {
                    // A second lookup through dataContext for the same ID; both lookups must find
                    // the row before it is marked.
                    var checkexsistingdata = dataContext.FlexURLs.Where(f => f.FlexURLID == flexURL.FlexURLID).FirstOrDefault();
                    if (checkexsistingdata != null)
                    {
                        // Soft delete: the row stays, but IsActive false drops it from the tab and
                        // security key lists, which require IsActive == true.
                        flexURL.IsDeleted = true;
                        flexURL.IsActive = false;
                        Update(flexURL);
                        return true;
                    }
                    else
                    {
                        // false only when the context lookup finds nothing after GetBy found the
                        // row.
                        return false;
                    }

                }
                else
                {
                    // An unknown ID returns false instead of throwing.
                    return false;
                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling logger = new ErrorLogHandling();
                logger.SaveError("", "System", "FlexURLRepository/DeleteFlexURL",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex URL");

                throw ex;
            }

        }

        /// <summary>
        /// This method is used to cheak the flex url is exists.
        /// </summary>
        /// <param name="flexURLID">contains flex url id.</param>
        /// <param name="flexURLName">contains flex url name.</param>
        /// <returns>True-exists, false-not exists.</returns>
        /// <remarks></remarks>
        public bool IsFlexURLExists(int flexURLID, string flexURLName)
        {
            try
            {
                // Rows with the same ID are skipped so an edited URL doesn't clash with itself.
                // Example: if row 5 is named "Reports", IsFlexURLExists(5, "Reports") is false and
                // IsFlexURLExists(7, "Reports") is true. IsDeleted isn't checked, so soft-deleted
                // rows still hold their names.
                return GetifAny(fc => fc.FlexURLID != flexURLID && fc.FlexURLName == flexURLName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling logger = new ErrorLogHandling();
                logger.SaveError("", "System", "FlexURLRepository/IsFlexURLExists",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Flex URL Exists");

                throw ex;
            }

        }

        /// <summary>
        /// This method is used to remove flex url from database by updating isdeleted column.
        /// </summary>
        /// <param name="flexURLID">contains flex url id.</param>
        /// <returns>True-updated successfully, false-update failed.</returns>
        /// <remarks></remarks>
        public bool UpdateIsDeletedFlexURL(int flexURLID)
        {

            try
            {
                // Same soft delete as DeleteFlexURL, but without a null check: an unknown ID
                // throws on the next line, is logged and rethrown instead of returning false.
                FlexURL flexURL = dataContext.FlexURLs.FirstOrDefault(l => l.FlexURLID == flexURLID);
                flexURL.IsDeleted = true;
                flexURL.IsActive = false;
                Update(flexURL);

                // true only means Update returned without throwing.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logger = new ErrorLogHandling();
                logger.SaveError("", "System", "FlexURLRepository/UpdateIsDeletedFlexURL",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted FlexURL");

                throw ex;
            }

        }

        /// <summary>
        /// This method is used to get all flex url details per one tab from database.
        /// </summary>
        /// <param name="tabID">contains tab id.</param>
        /// <returns>list of all flex urls per one tab.</returns>
        /// <remarks></remarks>
        public IList<FlexURLModel> GetAllFlexURLByTabID(int tabID)
        {
            try
            {
                // Keeps rows of this tab that are active and not hidden. IsDeleted isn't checked,
                // but both soft-delete methods clear IsActive, so deleted rows drop out through
                // that test.
                var flexURLList = (from flexURL in dataContext.FlexURLs
                                   where flexURL.TabID == tabID && (flexURL.IsActive == true && flexURL.Hidden == false)
                                   select new FlexURLModel
                                   {
                                       FlexURLID = flexURL.FlexURLID,
                                       FlexURLName = flexURL.FlexURLName,
                                       FlexURLLink = flexURL.FlexURLLink,
                                       TabID = flexURL.TabID,
                                       SecurityKeyID = flexURL.SecurityKeyID,
                                       IsActive = flexURL.IsActive,
                                       Description = flexURL.Description,
                                       IsDeleted = flexURL.IsDeleted,
                                       CreatedAt = flexURL.CreatedAt,
                                       CreatedUser = flexURL.CreatedUser,
                                       UpdatedAt = flexURL.UpdatedAt,
                                       UpdatedUser = flexURL.UpdatedUser,
                                       TargetURL = flexURL.TargetURL,
                                       QueryData = flexURL.QueryData,
                                       GetBackofficeLoginToken = flexURL.GetBackofficeLoginToken,
                                       Hidden = flexURL.Hidden
                                   });

                // The query runs on ToList, and sorting by FlexURLName then happens in memory; an
                // unknown tab gives an empty list.
                var FlexList = flexURLList.ToList().OrderBy(f => f.FlexURLName).ToList();
                return FlexList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logger = new ErrorLogHandling();
                logger.SaveError("", "System", "FlexURLRepository/GetAllFlexURLByTabID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex URL By Tab ID");

                throw ex;
            }

        }

        /// <summary>
        /// This method is used to get all flex url details per one Security key Id from database.
        /// </summary>
        /// <param name="securityKeyId">contains securityKeyId.</param>
        /// <param name="actionId">contains actionId.</param>
        /// <returns>list of all flex urls per one Security key Id.</returns>
        /// <remarks></remarks>
        public IList<FlexURLModel> GetAllFlexURLBySecurityKeyId(int securityKeyId,int actionId)
        {
            try
            {
                // actionId 1 selects rows whose GetBackofficeLoginToken is false and 2 selects
                // rows where it is true. Any other value keeps the default false, so it behaves
                // like 1.
                bool token = false;
                if(actionId == 1)
                {
                    token = false;
                }
                else if(actionId ==2)
                {
                    token = true;
                }

                // Unlike the tab query, Hidden is not filtered here, so hidden URLs are returned
                // when their key and token flag match. Example: securityKeyId 3 with actionId 2
                // returns active rows of key 3 whose token flag is true.
                var flexURLList = (from flexURL in dataContext.FlexURLs
                                   where (flexURL.SecurityKeyID == securityKeyId && flexURL.IsActive == true && flexURL.GetBackofficeLoginToken == token)
                                   select new FlexURLModel
                                   {
                                       FlexURLID = flexURL.FlexURLID,
                                       FlexURLName = flexURL.FlexURLName,
                                       FlexURLLink = flexURL.FlexURLLink,
                                       TabID = flexURL.TabID,
                                       SecurityKeyID = flexURL.SecurityKeyID,
                                       IsActive = flexURL.IsActive,
                                       Description = flexURL.Description,
                                       IsDeleted = flexURL.IsDeleted,
                                       CreatedAt = flexURL.CreatedAt,
                                       CreatedUser = flexURL.CreatedUser,
                                       UpdatedAt = flexURL.UpdatedAt,
                                       UpdatedUser = flexURL.UpdatedUser,
                                       TargetURL = flexURL.TargetURL,
                                       QueryData = flexURL.QueryData,
                                       GetBackofficeLoginToken = flexURL.GetBackofficeLoginToken,
                                       Hidden = flexURL.Hidden
                                   });

                // Ordering by FlexURLName happens in memory after the query runs.
                var FlexList = flexURLList.ToList().OrderBy(f => f.FlexURLName).ToList();
                return FlexList;
            }
            catch (Exception ex)
            {
                // Same log-then-rethrow handling as the other read methods.
                ErrorLogHandling logger = new ErrorLogHandling();
                logger.SaveError("", "System", "FlexURLRepository/GetAllFlexURLBySecurityKeyId",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllFlexURLBySecurityKeyId");

                throw ex;
            }
        }
        #endregion
    }
}
