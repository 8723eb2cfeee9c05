/*
 * Reads and writes custom page records, and the users, groups, roles and header templates tied to
 * them, through the Entity Framework context held in dataContext and the base repository helpers
 * AddNew, Update, GetBy and GetifAny. Read methods either project table rows into DTO models with
 * LINQ, or run a stored procedure through SqlQuery and shape its rows in memory. Each assigned and
 * not assigned pair of methods reads the permission or mapping rows for one page, then picks the
 * matching or non-matching users, groups, roles or header templates from the other table. Deletes
 * are soft: they set IsDeleted and keep the row. Most methods log failures through
 * ErrorLogHandling.SaveError and rethrow, while the add and update methods log entity validation
 * failures and report them through their return value instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// CustomPageRepository class is used to get and write data in database as per repository pattern
    /// by using CustomPageRepository table
    /// </summary>
    public class CustomPageRepository : BaseRepository<CustomPage, CalvoVioDBContext>,
        ICustomPageRepository
    {
        /// <summary>
        /// This function will get details of CustomPage by customPageID
        /// </summary>
        /// <param name="customPageID">int customPageID to be supplied</param>
        /// <returns>CustomPage</returns>
        /// <exception cref="System.Exception"
        public CustomPageModel GetCustomPageByCustomPageID(int customPageID)
        {
            // Holds the single projected page, or null when the query finds no row.
            CustomPageModel modelResult;
            try
            {
                // The Where, Select and FirstOrDefault are composed on the DbSet, so the
                // projection runs in the database as one query that returns at most one row. No
                // IsDeleted filter is applied, so a soft-deleted page is still returned by ID.
                // This is the only read here that fills the created and updated audit fields.
                var results = dataContext.CustomPages.Where(custompage => custompage.CustomPageID == customPageID).
                    Select(custompage => new CustomPageModel
                    {
                        CustomPageID = custompage.CustomPageID,
                        PageName = custompage.PageName,
                        IsActive = custompage.IsActive,
                        DisplayOrder = custompage.DisplayOrder,
                        SecurityKeyID = custompage.SecurityKeyID,
                        ShowInMenu = custompage.ShowInMenu,
                        CreatedAt = custompage.CreatedAt,
                        CreatedUser = custompage.CreatedUser,
                        UpdatedAt = custompage.UpdatedAt,
                        UpdatedUser = custompage.UpdatedUser,
                        CustomPageTemplate = custompage.CustomPageTemplate,
                        IsShowInLeadDetails = custompage.IsShowInLeadDetails,
                        IsShowInQuoteDetails = custompage.IsShowInQuoteDetails,
                        IsDeleted = custompage.IsDeleted,
                        IsShowAsExternalPage = custompage.IsShowAsExternalPage,
                        IsShowInQuoteWizard = custompage.IsShowInQuoteWizard,
                        IsFollowUpPage = custompage.IsFollowUpPage,
                        FollowUpPageSuccesful = custompage.FollowUpPageSuccesful,
                        FollowUpPageUnSuccesful = custompage.FollowUpPageUnSuccesful,
                        FollowUpPageSuccesfulWithExternalPage = custompage.FollowUpPageSuccesfulWithExternalPage,
                        FollowUpPageUnSuccesfulWithExternalPage = custompage.FollowUpPageUnSuccesfulWithExternalPage,
                        IsShowInPolicyDetails = custompage.IsShowInPolicyDetails,
                        IsShowInPolicyWizard = custompage.IsShowInPolicyWizard,
                        IsShowPolicyAsExternalPage = custompage.IsShowPolicyAsExternalPage,
                        IsFollowUpPageForPolicy = custompage.IsFollowUpPageForPolicy,
                        FollowUpPageSuccesfulForPolicy = custompage.FollowUpPageSuccesfulForPolicy,
                        FollowUpPageUnSuccesfulForPolicy = custompage.FollowUpPageUnSuccesfulForPolicy,
                        FollowUpPageSuccesfulWithExternalPageForPolicy = custompage.FollowUpPageSuccesfulWithExternalPageForPolicy,
                        FollowUpPageUnSuccesfulWithExternalPageForPolicy = custompage.FollowUpPageUnSuccesfulWithExternalPageForPolicy,
                        IsShowRoadMapFinalize = custompage.IsShowRoadMapFinalize,
                        IsDocumentSharing = custompage.IsDocumentSharing

                    }).FirstOrDefault();

                // FirstOrDefault gives null when no page has this ID, so callers must handle a
                // null result; GetAllCustomPageByAssignmentSetting adds such a null straight into
                // its list.
                return modelResult = results;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                // SaveError receives an empty first argument, the fixed user System, a location
                // string naming class and method, the stack trace, the message and a readable
                // summary; the other SaveError calls in this class use the same argument order.
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetCustomPageByCustomPageID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get CustomPage By CustomPage ID");

                // Rethrowing after logging means the caller still sees the failure, and a caller
                // that also logs will record it a second time.
                throw ex;
            }
        }

        /// <summary>
        /// This function will get details of CustomPage
        /// </summary>
        /// <returns>IList/CustomPage</returns>
        /// <exception cref="System.Exception"

        public IList<CustomPageModel> GetAllCustomPage()
        {
            // Stays unassigned until the whole chain below has run.
            List<CustomPageModel> modelResult;
            try
            {
                // SqlQuery on the CustomPageDataWithOtherDatas set runs the
                // GetAllCustomPageDetails procedure with no parameters and yields its rows as an
                // in-memory sequence, so the IsDeleted filter, the projection and the PageName
                // sort all run in memory after every row has been read. Soft-deleted pages are
                // dropped here, unlike the single-page lookup by ID.
                modelResult = dataContext.CustomPageDataWithOtherDatas.SqlQuery("GetAllCustomPageDetails").Where(custompage => custompage.IsDeleted == false)
                              .Select(custompage => new CustomPageModel
                    {
                        CustomPageID = custompage.CustomPageID,
                        PageName = custompage.PageName,
                        IsActive = custompage.IsActive,
                        DisplayOrder = custompage.DisplayOrder,
                        SecurityKeyID = custompage.SecurityKeyID,
                        ShowInMenu = custompage.ShowInMenu,
                        SecurityKeyName = custompage.SecurityKeyName,
                        CustomPageTemplate = custompage.CustomPageTemplate,
                        IsShowInLeadDetails = custompage.IsShowInLeadDetails,
                        IsShowInQuoteDetails = custompage.IsShowInQuoteDetails,
                        IsDeleted = custompage.IsDeleted,
                        IsShowInQuoteWizard = custompage.IsShowInQuoteWizard,
                        IsShowAsExternalPage = custompage.IsShowAsExternalPage,
                        IsFollowUpPage = custompage.IsFollowUpPage,
                        FollowUpPageSuccesful = custompage.FollowUpPageSuccesful,
                        FollowUpPageUnSuccesful = custompage.FollowUpPageUnSuccesful,
                        FollowUpPageSuccesfulWithExternalPage = custompage.FollowUpPageSuccesfulWithExternalPage,
                        FollowUpPageUnSuccesfulWithExternalPage = custompage.FollowUpPageUnSuccesfulWithExternalPage,
                        IsShowInPolicyDetails = custompage.IsShowInPolicyDetails,
                        IsShowInPolicyWizard = custompage.IsShowInPolicyWizard,
                        IsShowPolicyAsExternalPage = custompage.IsShowPolicyAsExternalPage,
                        IsFollowUpPageForPolicy = custompage.IsFollowUpPageForPolicy,
                        FollowUpPageSuccesfulForPolicy = custompage.FollowUpPageSuccesfulForPolicy,
                        FollowUpPageUnSuccesfulForPolicy = custompage.FollowUpPageUnSuccesfulForPolicy,
                        FollowUpPageSuccesfulWithExternalPageForPolicy = custompage.FollowUpPageSuccesfulWithExternalPageForPolicy,
                        FollowUpPageUnSuccesfulWithExternalPageForPolicy = custompage.FollowUpPageUnSuccesfulWithExternalPageForPolicy,
                        IsShowRoadMapFinalize = custompage.IsShowRoadMapFinalize,
                        IsDocumentSharing = custompage.IsDocumentSharing
                    }).OrderBy(f => f.PageName).ToList();
                    

                // The model carries SecurityKeyName from the procedure rows but none of the
                // created or updated audit fields. When no page qualifies the list is empty, never
                // null.
                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                // Logged under its own location string so the entry can be traced back to this
                // listing call.
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetAllCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All CustomPage");
                throw ex;
            }
        }

        /// <summary>
        /// This function will add new custom page
        /// </summary>
        /// <param name="customModel">CustomPageModel customModel to be supplied</param>
        /// <returns>int</returns>
        /// <exception cref="System.Exception"

        public int AddNewCustomPage(CustomPageModel customModel)
        {
            // Validation failures are caught and reported as a 0 result, while every other
            // exception is rethrown unlogged.
            try
            {
                // A fresh entity is filled field by field from the model, so any entity field not
                // set below keeps its default value on insert.
                var objCustompage = new CustomPage();

                objCustompage.PageName = customModel.PageName;
                objCustompage.IsActive = customModel.IsActive;
                objCustompage.DisplayOrder = customModel.DisplayOrder;
                objCustompage.SecurityKeyID = customModel.SecurityKeyID;
                objCustompage.ShowInMenu = customModel.ShowInMenu;
                // Both the creating and the updating user are copied from the model on insert, so
                // the caller sets each of them.
                objCustompage.CreatedUser = customModel.CreatedUser;
                objCustompage.UpdatedUser = customModel.UpdatedUser;
                // CreatedAt uses DateTime.Now, the server's local time, and UpdatedAt is left
                // unset when a page is first created.
                objCustompage.CreatedAt = DateTime.Now;
                // A new page always starts as not deleted, whatever IsDeleted value the model
                // carries.
                objCustompage.IsDeleted = false;
                objCustompage.CustomPageTemplate = customModel.CustomPageTemplate;
                objCustompage.IsShowInLeadDetails = customModel.IsShowInLeadDetails;
                objCustompage.IsShowInQuoteDetails = customModel.IsShowInQuoteDetails;
                objCustompage.IsFollowUpPage = customModel.IsFollowUpPage;
                objCustompage.FollowUpPageSuccesful = customModel.FollowUpPageSuccesful;
                objCustompage.FollowUpPageUnSuccesful = customModel.FollowUpPageUnSuccesful;
                objCustompage.FollowUpPageSuccesfulWithExternalPage = customModel.FollowUpPageSuccesfulWithExternalPage;
                objCustompage.FollowUpPageUnSuccesfulWithExternalPage = customModel.FollowUpPageUnSuccesfulWithExternalPage;
                objCustompage.IsShowInPolicyDetails = customModel.IsShowInPolicyDetails;
                objCustompage.IsFollowUpPageForPolicy = customModel.IsFollowUpPageForPolicy;
                objCustompage.FollowUpPageSuccesfulForPolicy = customModel.FollowUpPageSuccesfulForPolicy;
                objCustompage.FollowUpPageUnSuccesfulForPolicy = customModel.FollowUpPageUnSuccesfulForPolicy;
                objCustompage.FollowUpPageUnSuccesfulWithExternalPageForPolicy = customModel.FollowUpPageUnSuccesfulWithExternalPageForPolicy;
                // The four policy follow-up fields are copied in a different order from the quote
                // ones; the order of these assignments has no effect on the result.
                objCustompage.FollowUpPageSuccesfulWithExternalPageForPolicy = customModel.FollowUpPageSuccesfulWithExternalPageForPolicy;

                // Each of the next five optional flags is tested for null and stored as false when
                // missing, so a model that leaves a flag out still inserts an explicit false. For
                // example, a null IsShowInQuoteWizard becomes false, while true or false passes
                // through unchanged.
                if (customModel.IsShowInQuoteWizard == null)
                {
                    objCustompage.IsShowInQuoteWizard = false;
                }
                else
                {
                    objCustompage.IsShowInQuoteWizard = customModel.IsShowInQuoteWizard;
                }

                if (customModel.IsShowAsExternalPage == null)
                {
                    objCustompage.IsShowAsExternalPage = false;
                }
                else
                {
                    objCustompage.IsShowAsExternalPage = customModel.IsShowAsExternalPage;
                }


                if (customModel.IsShowInPolicyWizard == null)
                {
                    objCustompage.IsShowInPolicyWizard = false;
                }
                else
                {
                    objCustompage.IsShowInPolicyWizard = customModel.IsShowInPolicyWizard;
                }

                if (customModel.IsShowPolicyAsExternalPage == null)
                {
                    objCustompage.IsShowPolicyAsExternalPage = false;
                }
                else
                {
                    objCustompage.IsShowPolicyAsExternalPage = customModel.IsShowPolicyAsExternalPage;
                }

                if (customModel.IsDocumentSharing == null)
                {
                    objCustompage.IsDocumentSharing = false;
                }
                else
                {
                    objCustompage.IsDocumentSharing = customModel.IsDocumentSharing;
                }

                // Unlike the five flags above, IsShowRoadMapFinalize is copied as is, with no
                // null-to-false default.
                objCustompage.IsShowRoadMapFinalize = customModel.IsShowRoadMapFinalize;

                // AddNew is the base repository helper; a DbEntityValidationException thrown from
                // it lands in the first catch below rather than the general one.
                this.AddNew(objCustompage);

                // The ID is read from the entity after AddNew returns, so it is whatever key value
                // that call left on the entity.
                return objCustompage.CustomPageID;
            }
            catch (DbEntityValidationException exdb)
            {
                // Starts empty, so a validation exception that lists no entities is logged with an
                // empty detail text.
                string errMsg = string.Empty;
                // Each failing entity entry restarts errMsg with a header naming its type and
                // state, then appends one line per property error. For example, an Added
                // CustomPage with one error on PageName yields the header line followed by a line
                // giving the property PageName and its error message.
                foreach (var validationErrors in exdb.EntityValidationErrors)
                {
                    errMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    // Environment.NewLine separates the lines, so the logged detail text has one
                    // error per line.
                    foreach (var error in validationErrors.ValidationErrors)
                    {
                        errMsg = errMsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                            error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling log = new ErrorLogHandling();
                // The built errMsg goes in as the readable summary, in place of the fixed text the
                // other methods pass.
                log.SaveError(string.Empty, "System", "CustomPageRepository/AddNewCustomPage", exdb.StackTrace.ToString(), exdb.Message.ToString(), errMsg);

                // Returning 0 instead of throwing lets the caller tell a failed validation apart
                // from a created page by the result alone.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception leaves unlogged here, unlike the read and delete methods,
                // which log before rethrowing.
                throw ex;
            }
        }

        /// <summary>
        /// This function will update details of custom page
        /// </summary>
        /// <param name="customModel">CustomPageModel customModel to be supplied</param>
        /// <returns>bool</returns>
        /// <exception cref="System.Exception"
        public bool UpdateCustomPage(CustomPageModel customModel)
        {
            // Validation failures are reported as false, while every other exception is rethrown
            // unlogged.
            try
            {
                // The row is loaded through the context and changed in place. A CustomPageID with
                // no row leaves objCustompage null, so the next assignment throws and the
                // exception reaches the caller through the general catch.
                var objCustompage = dataContext.CustomPages.FirstOrDefault(custompageobj => custompageobj.CustomPageID == customModel.CustomPageID);
                // Writes back the same ID the row was just matched on, so the key does not change.
                objCustompage.CustomPageID = customModel.CustomPageID;
                objCustompage.PageName = customModel.PageName;
                objCustompage.IsActive = customModel.IsActive;
                objCustompage.DisplayOrder = customModel.DisplayOrder;
                objCustompage.SecurityKeyID = customModel.SecurityKeyID;
                objCustompage.ShowInMenu = customModel.ShowInMenu;
                // CreatedUser is overwritten from the model while CreatedAt is left alone, so the
                // caller has to send the creating user back or it will be replaced.
                objCustompage.CreatedUser = customModel.CreatedUser;
                objCustompage.UpdatedUser = customModel.UpdatedUser;
                // UpdatedAt takes DateTime.Now, the server's local time, on every update.
                objCustompage.UpdatedAt = DateTime.Now;
                objCustompage.CustomPageTemplate = customModel.CustomPageTemplate;
                // Every update clears IsDeleted, so saving a soft-deleted page makes it show in
                // GetAllCustomPage again.
                objCustompage.IsDeleted = false;
                objCustompage.IsShowInLeadDetails = customModel.IsShowInLeadDetails;
                objCustompage.IsShowInQuoteDetails = customModel.IsShowInQuoteDetails;
                // Unlike AddNewCustomPage, these optional flags are copied without a null-to-false
                // default, so a null in the model is written as it is.
                objCustompage.IsShowAsExternalPage = customModel.IsShowAsExternalPage;
                objCustompage.IsShowInQuoteWizard = customModel.IsShowInQuoteWizard;
                objCustompage.IsFollowUpPage = customModel.IsFollowUpPage;
                objCustompage.FollowUpPageSuccesful = customModel.FollowUpPageSuccesful;
                objCustompage.FollowUpPageUnSuccesful = customModel.FollowUpPageUnSuccesful;
                objCustompage.FollowUpPageSuccesfulWithExternalPage = customModel.FollowUpPageSuccesfulWithExternalPage;
                objCustompage.FollowUpPageUnSuccesfulWithExternalPage = customModel.FollowUpPageUnSuccesfulWithExternalPage;
                objCustompage.IsShowInPolicyDetails = customModel.IsShowInPolicyDetails;
                objCustompage.IsFollowUpPageForPolicy = customModel.IsFollowUpPageForPolicy;
                objCustompage.FollowUpPageSuccesfulForPolicy = customModel.FollowUpPageSuccesfulForPolicy;
                objCustompage.FollowUpPageUnSuccesfulForPolicy = customModel.FollowUpPageUnSuccesfulForPolicy;
                objCustompage.FollowUpPageUnSuccesfulWithExternalPageForPolicy = customModel.FollowUpPageUnSuccesfulWithExternalPageForPolicy;
                objCustompage.FollowUpPageSuccesfulWithExternalPageForPolicy = customModel.FollowUpPageSuccesfulWithExternalPageForPolicy;
                objCustompage.IsShowInPolicyWizard = customModel.IsShowInPolicyWizard;
                objCustompage.IsShowPolicyAsExternalPage = customModel.IsShowPolicyAsExternalPage;
                objCustompage.IsShowRoadMapFinalize = customModel.IsShowRoadMapFinalize;
                objCustompage.IsDocumentSharing = customModel.IsDocumentSharing;
                // Update is the base repository helper; entity validation failures it raises are
                // caught by the first catch below.
                this.Update(objCustompage);

                // true only means no exception was thrown; it does not confirm that any field
                // value changed.
                return true;
            }
            catch (DbEntityValidationException exdb)
            {
                // Builds the same per-entity, per-property error text as AddNewCustomPage, ending
                // with the last entity's errors.
                string errMsg = string.Empty;
                foreach (var validationErrors in exdb.EntityValidationErrors)
                {
                    errMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var error in validationErrors.ValidationErrors)
                    {
                        errMsg = errMsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                            error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling log = new ErrorLogHandling();
                // The detailed validation text is logged as the summary, while the stack trace and
                // message come from the exception.
                log.SaveError(string.Empty, "System", "CustomPageRepository/UpdateCustomPage", exdb.StackTrace.ToString(), exdb.Message.ToString(), errMsg);

                // false tells the caller that validation rejected the update; the cause is only in
                // the log.
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception, including the one from a missing row, is rethrown without
                // being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// This function will update "IsDeleted" value of custom page to true
        /// </summary>
        /// <param name="customPageID">int customPageID to be supplied</param>
        /// <returns>bool</returns>
        /// <exception cref="System.Exception"
        public bool DeleteCustomPage(int customPageID)
        {
            // Returns false when the page is blocked by a header template mapping, and true when
            // it was soft deleted or when no page has this ID.
            try
            {
                // GetBy from the base repository fetches the page by ID; when nothing matches,
                // none of the checks run and the method still returns true.
                CustomPage custompage = this.GetBy(cp => cp.CustomPageID == customPageID);
                if (custompage != null)
                {
                    // This looks up the same CustomPages row that GetBy just returned, matched on
                    // the same CustomPageID, so only the header template mapping below can stop
                    // the delete.
                    var recordExistInMapping = dataContext.CustomPages.Where(cp => cp.CustomPageID == custompage.CustomPageID).FirstOrDefault();
                    // Any HeaderTemplateToCustomPages row that points at this page blocks the
                    // delete; only whether a row exists matters, not how many.
                    var headerTemplateData = dataContext.HeaderTemplateToCustomPages.Where(t => t.CustomPageID == custompage.CustomPageID).FirstOrDefault();
                    if (recordExistInMapping != null)
                    {
                        if (headerTemplateData == null)
                        {
                            // A delete both flags the page as deleted and deactivates it, which
                            // drops it from GetAllCustomPage.
                            custompage.IsDeleted = true;
                            custompage.IsActive = false;
                            this.Update(custompage);
                        }
                        else
                        {
                            // false tells the caller the page is still mapped to a header template
                            // and was left unchanged.
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // Reached both after a completed soft delete and when no page had this ID, so the
                // caller cannot tell these two cases apart by the result.
                return true;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "CustomPageRepository/DeleteCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Custom Page");

                throw ex;
            }
        }

        /// <summary>
        /// This function will check if customPage exists or not
        /// </summary>
        /// <param name="customPageID">int customPageID to be supplied</param>
        /// <param name="PageName">string PageName to be supplied</param>
        /// <returns>Does custom page name exist or not?</returns>
        /// <exception cref="System.Exception"

        public bool IsCustomPageExists(int customPageID, string PageName)
        {
            // Lookup failures are logged and rethrown rather than reported as false.
            try
            {
                // The page's own ID is excluded, so renaming page 4 to Home only reports true when
                // another page is already called Home. For a new page, an ID that matches no row
                // makes every page with that name count. No IsDeleted filter applies, so
                // soft-deleted pages also hold their names.
                return this.GetifAny(f => f.CustomPageID != customPageID && f.PageName == PageName);
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "CustomPageRepository/IsCustomPageExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is CustomPage Exists Or Not");

                throw ex;
            }
        }

        /// <summary>
        /// This function will get all the main menu security keys a custom page can be placed under
        /// </summary>
        /// <returns>IList/SecurityKeyModel</returns>
        /// <exception cref="System.Exception"
        public IList<SecurityKeyModel> GetAllSecurityKeyForCustomPage()
        {
            // Filled only after the procedure rows have been filtered, projected and sorted.
            List<SecurityKeyModel> modelResult;
            try
            {
                // The dbo.GetAllMainSecurityKey procedure runs first and ToList reads all its rows
                // into memory, so the filters after it run in C#. Only keys with Menu equal to 1
                // are kept, and seven fixed key IDs are left out whatever their Menu value.
                modelResult = dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").ToList().Where(modules => modules.Menu == 1 && modules.SecurityKeyID != 1 && modules.SecurityKeyID != 2 && modules.SecurityKeyID != 7 && modules.SecurityKeyID != 12 && modules.SecurityKeyID != 71 && modules.SecurityKeyID != 127 && modules.SecurityKeyID != 197).Select(modules => new SecurityKeyModel
                {
                    SecurityKeyName = modules.SecurityKeyName,
                    SecurityKeyID = modules.SecurityKeyID,
                    SecurityKeyParentID = modules.SecurityKeyParentID == null ? 0 : modules.SecurityKeyParentID
                }).OrderBy(r => r.SecurityKeyName).ToList();

                // Sorted by SecurityKeyName; a key whose parent ID is null comes back with 0
                // instead, so callers never see a null parent.
                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                // Logged with its own location string before rethrowing.
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetAllSecurityKeyForCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Main Security Key");
                throw ex;
            }
        }

        /// <summary>
        /// This function will get list of users assigned to custom page
        /// </summary>
        /// <returns>IList</returns>
        /// <exception cref="System.Exception"

        public IList<UserModel> GetUserAssignToCustomPage(int customPageID)
        {
            // Set from the merged, sorted query; an empty list comes back when no user matches.
            List<UserModel> modelResult;
            try
            {
                // Left as an IQueryable rather than a list, so the Contains on the next line is
                // translated into a subquery and nothing runs until the ToList at the end.
                var customPagePermissions = dataContext.CustomPagePermissions.Where(customPagePermission => customPagePermission.CustomPageID == customPageID).Select(customPagePermission => customPagePermission.UserID);
                // Keeps users with at least one permission row for this page, whatever that row's
                // SecuritySettingID.
                var users = dataContext.Users.Where(users => customPagePermissions.Contains(users.UserID));
                // Projects only ID, user name and display name, so UserModel's other members stay
                // at their defaults.
                var user = users.Select(users => new UserModel
                {
                    UserID = users.UserID,
                    UserName = users.UserName,
                    DisplayName =  users.DisplayName
                });
                // This join matches permission rows with SecuritySettingID 2 on this page only.
                var ReportPermission = (from usr in dataContext.Users
                                        join fp in dataContext.CustomPagePermissions on usr.UserID equals fp.UserID
                                        where fp.SecuritySettingID == 2 && fp.CustomPageID == customPageID
                                        select new UserModel
                                        {
                                            UserID = usr.UserID,
                                            UserName = usr.UserName,
                                            DisplayName = usr.DisplayName
                                        }).AsQueryable();
               // Union removes duplicate rows, so a user who is both mapped to this page and
               // picked up by the second query appears only once.
               var reportPermissionData = user.Union(ReportPermission); 
                // The DisplayName sort is applied after the Union, so the merged list is sorted as
                // a whole; ToList here is the point where the combined SQL runs.
                modelResult = reportPermissionData.OrderBy(u => u.DisplayName).ToList();

                // Users come back in DisplayName order, each once.
                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetUserAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Custom Page");
                throw ex;
            }
        }

        /// <summary>
        /// This function will get list of users not assigned to custom page
        /// </summary>
        /// <returns>IList</returns>
        /// <exception cref="System.Exception"
        public IList<UserModel> GetUserNotAssignToCustomPage(int customPageID)
        {
            // Set from the merged, sorted query.
            List<UserModel> modelResult;
            try
            {
                // Same permission subquery as in GetUserAssignToCustomPage, kept unevaluated so it
                // runs inside the user query.
                var customPagePermissions = dataContext.CustomPagePermissions.Where(customPagePermission => customPagePermission.CustomPageID == customPageID).Select(customPagePermission => customPagePermission.UserID);
                // Negating Contains keeps users with no permission row of any kind for this page.
                var users = dataContext.Users.Where(users => !customPagePermissions.Contains(users.UserID));
                var user = users.Select(users => new UserModel
                {
                    UserID = users.UserID,
                    UserName = users.UserName,
                    DisplayName = users.DisplayName
                });

                // Joins users to permission rows with SecuritySettingID 2 on any page, then keeps
                // only users outside this page's permission list.
                var ReportPermission = (from usr in dataContext.Users
                                        join cp in dataContext.CustomPagePermissions on usr.UserID equals cp.UserID
                                        where cp.SecuritySettingID == 2 && !customPagePermissions.Contains(usr.UserID)
                                        select new UserModel
                                        {
                                            UserID = usr.UserID,
                                            UserName = usr.UserName,
                                            DisplayName = usr.DisplayName
                                        }).AsQueryable();
                // Union takes the users with no permission row for this page; the second query
                // adds only users without such a row, so no user is returned here and also by
                // GetUserAssignToCustomPage for the same page.
                var reportPermissionData = user.Union(ReportPermission);

                // The whole merged query runs here and comes back sorted by DisplayName.
                modelResult = reportPermissionData.OrderBy(u => u.DisplayName).ToList();

                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetUserNotAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Custom Page");
                throw ex;
            }
        }

        /// <summary>
        /// This function will get list of group assigned to custom page
        /// </summary>
        /// <returns>IList</returns>
        /// <exception cref="System.Exception"
        public IList<GroupModel> GetGroupAssignToCustomPage(int customPageID)
        {
            // Set from the merged, sorted group query.
            List<GroupModel> modelResult;
            try
            {
                // ToList runs the permission query at once and brings the GroupIDs into memory, so
                // the Contains below sends them to the database as a list of values, unlike the
                // user methods, which keep a subquery.
                var customPagePermissions = dataContext.CustomPagePermissions.Where(customPagePermission => customPagePermission.CustomPageID == customPageID).Select(customPagePermission => customPagePermission.GroupID).ToList();
                // Keeps groups whose ID appears among this page's permission rows.
                var groups = dataContext.Groups.Where(groups => customPagePermissions.Contains(groups.GroupID));
                var groupModel = groups.Select(groups => new GroupModel()
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName
                });

                // Joins groups to permission rows for this page whose SecuritySettingID is 2.
                var ReortPermissions = (from grp in dataContext.Groups
                                        join rp in dataContext.CustomPagePermissions on grp.GroupID equals rp.GroupID
                                        where rp.SecuritySettingID == 2 && rp.CustomPageID == customPageID
                                        select new GroupModel
                                        {
                                            GroupID = grp.GroupID,
                                            GroupName = grp.GroupName
                                        }).AsQueryable();

              // Union merges the groups mapped to this page with every group that has a
              // SecuritySettingID 2 row on this page, and removes duplicates.
              var reportPermissionData = groupModel.Union(ReortPermissions);
                // Sorted by GroupName after merging; an empty list comes back when no group is
                // mapped.
                modelResult = reportPermissionData.OrderBy(g => g.GroupName).ToList();

                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetGroupAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Assign To Custom Page");
                throw ex;
            }
        }

        /// <summary>
        /// This function will get list of group not assigned to custom page
        /// </summary>
        /// <returns>IList</returns>
        /// <exception cref="System.Exception"
        public IList<GroupModel> GetGroupNotAssignToCustomPage(int customPageID)
        {
            // Set from the merged, sorted group query.
            List<GroupModel> modelResult;
            try
            {
                // Unlike GetGroupAssignToCustomPage, the ID query is not materialized here, so it
                // runs as a subquery inside the groups query.
                var customPagePermissions = dataContext.CustomPagePermissions.Where(customPagePermission => customPagePermission.CustomPageID == customPageID).Select(customPagePermission => customPagePermission.GroupID);
                // Negating Contains keeps groups with no permission row for this page.
                var groups = dataContext.Groups.Where(groups => !customPagePermissions.Contains(groups.GroupID));
                var groupModel = groups.Select(groups => new GroupModel
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName
                });
                // Joins groups to permission rows with SecuritySettingID 2 on any page, then keeps
                // only groups outside this page's list.
                var ReortPermissions = (from grp in dataContext.Groups
                                        join rp in dataContext.CustomPagePermissions on grp.GroupID equals rp.GroupID
                                        where rp.SecuritySettingID == 2 && !customPagePermissions.Contains(grp.GroupID)
                                        select new GroupModel
                                        {
                                            GroupID = grp.GroupID,
                                            GroupName = grp.GroupName
                                        }).AsQueryable();

                // The result holds the groups that have no permission row for this page; the
                // second query adds no other group.
                var reportPermissionData = groupModel.Union(ReortPermissions);
                // The merged query runs here, sorted by GroupName.
                modelResult = reportPermissionData.OrderBy(g => g.GroupName).ToList();

                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetGroupNotAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Not Assign To Custom Page");
                throw ex;
            }
        }
        /// <summary>
        /// This function will get list of role assigned to custom page
        /// </summary>
        /// <returns>IList</returns>
        /// <exception cref="System.Exception"
        public IList<RoleModel> GetRoleAssignToCustomPage(int customPageID)
        {
            // Set from the merged, sorted role query.
            List<RoleModel> modelResult;
            try
            {
                // RoleIDs for this page are loaded into memory first, so the next query filters on
                // that fixed list of values.
                var customPagePermissions = dataContext.CustomPagePermissions.Where(customPagePermission => customPagePermission.CustomPageID == customPageID).Select(customPagePermission => customPagePermission.RoleID).ToList();
                // Keeps roles whose ID appears among this page's permission rows.
                var roles = dataContext.Roles.Where(role => customPagePermissions.Contains(role.RoleID));

                var roleModel = roles.Select(role => new RoleModel()
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName
                });

                // Joins roles to permission rows for this page whose SecuritySettingID is 2.
                var ReortPermissions = (from role in dataContext.Roles
                                        join rp in dataContext.CustomPagePermissions on role.RoleID equals rp.RoleID
                                        where rp.SecuritySettingID == 2 && rp.CustomPageID == customPageID
                                        select new RoleModel
                                        {
                                            RoleID = role.RoleID,
                                            RoleName = role.RoleName
                                        }).AsQueryable();

                // Union merges the roles mapped to this page with every role that has a
                // SecuritySettingID 2 row on this page, and removes duplicates.
                var reportPermissionData = roleModel.Union(ReortPermissions);

                // Sorted by RoleName after merging; ToList runs the combined query.
                modelResult = reportPermissionData.OrderBy(r => r.RoleName).ToList();

                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetRoleAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Assign To Custom Page");
                throw ex;
            }
        }


        /// <summary>
        /// This function will get list of role not assigned to custom page
        /// </summary>
        /// <returns>IList</returns>
        /// <exception cref="System.Exception"
        public IList<RoleModel> GetRoleNotAssignToCustomPage(int customPageID)
        {
            // Set from the merged, sorted role query.
            List<RoleModel> modelResult;
            try
            {
                // RoleIDs for this page are read into memory, as in GetRoleAssignToCustomPage.
                var customPagePermissions = dataContext.CustomPagePermissions.Where(customPagePermission => customPagePermission.CustomPageID == customPageID).Select(customPagePermission => customPagePermission.RoleID).ToList();
                // Negating Contains keeps roles with no permission row for this page.
                var roles = dataContext.Roles.Where(role => !customPagePermissions.Contains(role.RoleID));
                var roleModel = roles.Select(role => new RoleModel
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName
                });
                // Joins roles to permission rows with SecuritySettingID 2, keeping only roles
                // outside this page's list.
                var ReortPermissions = (from role in dataContext.Roles
                                        join rp in dataContext.CustomPagePermissions on role.RoleID equals rp.RoleID
                                        where rp.SecuritySettingID == 2 && !customPagePermissions.Contains(role.RoleID)
                                        select new RoleModel
                                        {
                                            RoleID = role.RoleID,
                                            RoleName = role.RoleName
                                        }).AsQueryable();

                // The result holds the roles that have no permission row for this page; the
                // second query adds no other role.
                var reportPermissionData = roleModel.Union(ReortPermissions);

                // The merged query runs here, sorted by RoleName.
                modelResult = reportPermissionData.OrderBy(r => r.RoleName).ToList();

                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetRoleNotAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To Custom Page");
                throw ex;
            }
        }
        /// <summary>
        /// This function will get all the CustomPage
        /// </summary>
        /// <returns>IList/CustomPage</returns>
        /// <exception cref="System.Exception"
        public IList<CustomPageModel> GetAllCustomPageBySecurityKeyID(int moduleId)
        {
            // Filled only after the procedure rows are filtered in memory.
            List<CustomPageModel> modelResult;
            try
            {
                // The GetAllCustomPageBySecurityKeyID procedure gets the UserID value from
                // SessionHelper as @p0 and moduleId as @p1, so the same moduleId can give
                // different pages for different session users. Rows with CustomPagePermissionId 2
                // or 5, and inactive pages, are then dropped in memory, and the rest are sorted by
                // DisplayOrder.
                modelResult = dataContext.GetCustomPagePermissions.SqlQuery("GetAllCustomPageBySecurityKeyID @p0,@p1", SessionHelper.UserID, moduleId).Where(custompage => custompage.CustomPagePermissionId != 2 && custompage.CustomPagePermissionId != 5 && custompage.IsActive == true)
                              .Select(custompage => new CustomPageModel
                {
                    CustomPageID = custompage.CustomPageID,
                    PageName = custompage.PageName,
                    SecurityKeyID = custompage.SecurityKeyID,
                    IsActive = custompage.IsActive,
                    DisplayOrder = custompage.DisplayOrder,
                    ShowInMenu = custompage.ShowInMenu,
                    IsShowInLeadDetails = custompage.IsShowInLeadDetails,
                    IsShowInQuoteDetails = custompage.IsShowInQuoteDetails,
                    IsDeleted = custompage.IsDeleted,
                    IsShowInQuoteWizard = custompage.IsShowInQuoteWizard,
                    IsShowAsExternalPage = custompage.IsShowAsExternalPage,
                    IsFollowUpPage = custompage.IsFollowUpPage,
                    FollowUpPageSuccesful = custompage.FollowUpPageSuccesful,
                    FollowUpPageUnSuccesful = custompage.FollowUpPageUnSuccesful,
                    FollowUpPageSuccesfulWithExternalPage = custompage.FollowUpPageSuccesfulWithExternalPage,
                    FollowUpPageUnSuccesfulWithExternalPage = custompage.FollowUpPageUnSuccesfulWithExternalPage,
                    IsShowInPolicyDetails = custompage.IsShowInPolicyDetails,
                    IsShowInPolicyWizard = custompage.IsShowInPolicyWizard,
                    IsShowPolicyAsExternalPage = custompage.IsShowPolicyAsExternalPage,
                    IsFollowUpPageForPolicy = custompage.IsFollowUpPageForPolicy,
                    FollowUpPageSuccesfulForPolicy = custompage.FollowUpPageSuccesfulForPolicy,
                    FollowUpPageUnSuccesfulForPolicy = custompage.FollowUpPageUnSuccesfulForPolicy,
                    FollowUpPageSuccesfulWithExternalPageForPolicy = custompage.FollowUpPageSuccesfulWithExternalPageForPolicy,
                    FollowUpPageUnSuccesfulWithExternalPageForPolicy = custompage.FollowUpPageUnSuccesfulWithExternalPageForPolicy,
                    IsShowRoadMapFinalize = custompage.IsShowRoadMapFinalize,
                    IsDocumentSharing = custompage.IsDocumentSharing
                }).OrderBy(fc => fc.DisplayOrder).ToList(); 

                // The models carry neither CustomPageTemplate nor the audit fields, since the
                // projection does not copy them.
                return modelResult;
            }
            catch (Exception ex)
            {
                // throw exception
                ErrorLogHandling log = new ErrorLogHandling();
                // Logged with its own location string before rethrowing.
                log.SaveError(string.Empty, "System", "CustomPageRepository/GetAllCustomPageBySecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Custom Page By Security Key ID");
                throw ex;
            }
        }

        /// <summary>
        /// Method to get header list mapped with custom page along with  header template name  according to security key
        /// </summary>
        /// <param name="customPageID"></param>
        /// <param name="securityKeyId"></param>
        /// <returns></returns>
         public IList<CustomPageHeaderTemplateModel> GetHeaderTemplateAssignToCustomPage(int customPageID,int securityKeyId)
         {
             // Set from the projected, name-sorted template query.
             List<CustomPageHeaderTemplateModel> modelResult;
             try
             {
                 // The header IDs mapped to this page are read into memory first, then used as a
                 // fixed list of values in the template query.
                 var headertemplatetocustomPages =  dataContext.HeaderTemplateToCustomPages.Where(headerTemplatecustomPage => headerTemplatecustomPage.CustomPageID == customPageID).Select(headerTemplatecustomPage => headerTemplatecustomPage.CustomPageHeaderID).ToList();
                 // A mapped template is listed only when its SecurityKeyID equals securityKeyId.
                 // For example, if page 4 maps to headers 10 and 12, and key 3 owns headers 10 and
                 // 11, the call with key 3 returns only header 10.
                 var headerTemplates = dataContext.CustomPageHeaderTemplates. Where(headertemplate => headertemplatetocustomPages.Contains(headertemplate.CustomPageHeaderID) && headertemplate.SecurityKeyID==securityKeyId);
                 var headerTemplateModel = headerTemplates.Select(headertemplate => new CustomPageHeaderTemplateModel()
                 {
                     CustomPageHeaderID = headertemplate.CustomPageHeaderID,
                     HeaderTemplateName = headertemplate.HeaderTemplateName,
                     HeaderTemplateQuery = headertemplate.HeaderTemplateQuery,
                     HeaderTemplateAliase = headertemplate.HeaderTemplateAliase,
                     SecurityKeyID = headertemplate.SecurityKeyID,
                     CreatedUser = headertemplate.CreatedUser,
                     UpdatedUser = headertemplate.UpdatedUser,
                     CreatedAt = headertemplate.CreatedAt,
                     UpdatedAt = headertemplate.UpdatedAt
                 });

                 // Sorted by HeaderTemplateName; ToList runs the query.
                 modelResult = headerTemplateModel.OrderBy(h => h.HeaderTemplateName).ToList();

                 return modelResult;
             }
             catch (Exception ex)
             {
                 // throw exception
                 ErrorLogHandling log = new ErrorLogHandling();
                 log.SaveError(string.Empty, "System", "CustomPageRepository/GetHeaderTemplateAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Header Template Assign To Custom Page");
                 throw ex;
             }

         }

         /// <summary>
         /// Method to get header list not mapped with custom page along with header template name according to security key
         /// </summary>
         /// <param name="customPageID"></param>
         /// <param name="securityKeyId"></param>
         /// <returns></returns>
         public IList<CustomPageHeaderTemplateModel> GetHeaderTemplateNotAssignToCustomPage(int customPageID, int securityKeyId)
         {
             // Set from the projected, name-sorted template query.
             List<CustomPageHeaderTemplateModel> modelResult;
             try
             {
                 // Same mapped-ID list as in GetHeaderTemplateAssignToCustomPage, read into
                 // memory.
                 var headertemplatetocustomPages = dataContext.HeaderTemplateToCustomPages.Where(headerTemplatecustomPage => headerTemplatecustomPage.CustomPageID == customPageID).Select(headerTemplatecustomPage => headerTemplatecustomPage.CustomPageHeaderID).ToList();
                 // Keeps templates of securityKeyId whose ID has no mapping row for this page;
                 // with the example above, key 3 gives header 11 here and header 10 in the
                 // assigned list. When the page has no mappings, every template of the key is
                 // returned.
                 var headerTemplates = dataContext.CustomPageHeaderTemplates.Where(headertemplate => !headertemplatetocustomPages.Contains(headertemplate.CustomPageHeaderID) && headertemplate.SecurityKeyID == securityKeyId);
                 var headerTemplateModel = headerTemplates.Select(headertemplate => new CustomPageHeaderTemplateModel()
                 {
                     CustomPageHeaderID = headertemplate.CustomPageHeaderID,
                     HeaderTemplateName = headertemplate.HeaderTemplateName,
                     HeaderTemplateQuery = headertemplate.HeaderTemplateQuery,
                     HeaderTemplateAliase = headertemplate.HeaderTemplateAliase,
                     SecurityKeyID = headertemplate.SecurityKeyID,
                     CreatedUser = headertemplate.CreatedUser,
                     UpdatedUser = headertemplate.UpdatedUser,
                     CreatedAt = headertemplate.CreatedAt,
                     UpdatedAt = headertemplate.UpdatedAt
                 });

                 // Sorted by HeaderTemplateName before returning.
                 modelResult = headerTemplateModel.OrderBy(h => h.HeaderTemplateName).ToList();

                 return modelResult;
             }
             catch (Exception ex)
             {
                 // throw exception
                 ErrorLogHandling log = new ErrorLogHandling();
                 log.SaveError(string.Empty, "System", "CustomPageRepository/GetHeaderTemplateNotAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Header Template Not Assign To Custom Page");
                 throw ex;
             }
         }

         /// <summary>
         /// This function will update IsDeleted of CustomPage
         /// </summary>
         /// <returns>bool</returns>
         /// <exception cref="System.Exception"
         public bool UpdateIsDeletedCustomPage(int customPageID)
         {
             // Failures, including a missing page, are logged and rethrown.
             try
             {
                 // Unlike DeleteCustomPage, this sets only IsDeleted: IsActive stays as it was and
                 // no header template mapping is checked. An unknown ID leaves objCustompage null,
                 // and the resulting exception is logged and rethrown.
                 var objCustompage = dataContext.CustomPages.FirstOrDefault(l => l.CustomPageID == customPageID);
                 objCustompage.IsDeleted = true;

                 // Update is the base repository helper that writes the changed flag.
                 this.Update(objCustompage);

                 // true only means no exception was thrown.
                 return true;
             }
             catch (Exception ex)
             {
                 // throw exception
                 ErrorLogHandling log = new ErrorLogHandling();
                 log.SaveError(string.Empty, "System", "CustomPageRepository/UpdateIsDeletedCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted CustomPage");
                 throw ex;
             }
         }
        /// <summary>
         /// This function will get all the CustomPage for Assignment Settings
         /// </summary>
         /// <returns>IList/CustomPageModel</returns>
         public IList<CustomPageModel> GetAllCustomPageByAssignmentSetting(string ids)
         {
             // Starts empty and collects one entry per ID, in input order.
             IList<CustomPageModel> modelResult = new List<CustomPageModel>();
             // A null or empty ids string returns null rather than an empty list, so callers must
             // check for null.
             if (ids != "" && ids != null)
             {
                 // A comma-separated string such as 3,7 gives two lookups in that order. A piece
                 // that is not a whole number makes Convert.ToInt32 throw, and with no catch in
                 // this method the exception goes straight to the caller.
                 string[] stringCollection = ids.Split(',');
                 foreach (string id in stringCollection)
                 {
                     int moduleId = Convert.ToInt32(id);
                     // Each ID costs one database query through GetCustomPageByCustomPageID. An ID
                     // with no page adds a null entry, and a repeated ID adds the same page twice.
                     CustomPageModel custompage = GetCustomPageByCustomPageID(moduleId);
                     modelResult.Add(custompage);
                 }
                 // The list has exactly as many entries as the string has comma-separated pieces,
                 // nulls included.
                 return modelResult;
             }
             else
             {
                 // Reached only for a null or empty ids value.
                 return null;    
             }
         }
    }
}
