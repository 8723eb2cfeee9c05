/*
 * Maps web form section rows between the database and WebFormSectionModel objects, and offers
 * lookup, listing, add, update, delete and name-clash checks. Reads project entity columns
 * straight into the model inside the query, while writes copy model values onto a WebFormSection
 * entity and pass it to the base repository's AddNew, Update or Delete. Deleting a section first
 * removes the WebFormFieldSection rows that point to it. Each method records any exception through
 * ErrorLogHandling before rethrowing it, except that a validation failure during an update is
 * logged and reported as false.
 */
using System;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using System.Linq;
using System.Collections.Generic;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using System.Text;
using System.Data.Entity.Validation;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for WebFormSection entities; it uses the dataContext inherited from
    /// BaseRepository for direct queries and the base AddNew, Update, Delete, GetBy and GetifAny
    /// helpers for the rest.
    /// </summary>
    public class WebFormSectionRepository : BaseRepository<WebFormSection, CalvoVioDBContext>, IWebFormSectionRepository
    {
        /// <summary>
        /// Get WebForm Section By WebForm SectionId
        /// </summary>
        /// <param name="webFormSectionId"></param>
        /// <returns></returns>
        public WebFormSectionModel GetWebFormSectionByWebFormSectionID(int webFormSectionId)
        {
            WebFormSectionModel webFormSectionModel;
            ErrorLogHandling saveErrorLog;
            try
            {
                // The projection runs inside the query, so only the listed columns are read and no
                // tracked entity is returned; FirstOrDefault yields null when no row has the given
                // ID, and callers must handle that.
                webFormSectionModel = (from webFormSection in dataContext.WebFormSections
                                       where webFormSection.WebFormSectionID == webFormSectionId
                                       select new WebFormSectionModel
                                       {
                                           WebFormID = webFormSection.WebFormID,
                                           WebFormSectionID = webFormSection.WebFormSectionID,
                                           WebFormSectionName = webFormSection.WebFormSectionName,
                                           IsActive = webFormSection.IsActive,
                                           Xpath = webFormSection.Xpath,
                                           Description = webFormSection.Description,
                                           CreatedUser = webFormSection.CreatedUser,
                                           UpdatedUser = webFormSection.UpdatedUser,
                                           CreatedAt = webFormSection.CreatedAt,
                                           UpdatedAt = webFormSection.UpdatedAt,

                                       }).FirstOrDefault();
                return webFormSectionModel;
            }
            catch (Exception ex)
            {
                saveErrorLog = new ErrorLogHandling();
                // Logs the failure under this method's name with the stack trace and message, then
                // rethrows so the caller still sees the exception.
                saveErrorLog.SaveError(string.Empty, "System", "WebFormSectionRepository/GetWebFormSectionByWebFormSectionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WebFormSection By WebFormSectionID");
                throw ex;
            }
        }


        /// <summary>
        /// Get All WebForm Section List
        /// </summary>
        /// <returns></returns>
        public IList<WebFormSectionModel> GetAllWebFormSection()
        {
            List<WebFormSectionModel> webFormSectionModel;
            ErrorLogHandling saveErrorLog;
            try
            {
                // Same column mapping as the single-section lookup but with no filter; the
                // ordering by WebFormSectionName is applied to the projected query, and ToList
                // runs it, giving an empty list when the table has no rows.
                webFormSectionModel = (from webFormSection in dataContext.WebFormSections
                                       select new WebFormSectionModel
                                       {
                                           WebFormID = webFormSection.WebFormID,
                                           WebFormSectionID = webFormSection.WebFormSectionID,
                                           WebFormSectionName = webFormSection.WebFormSectionName,
                                           IsActive = webFormSection.IsActive,
                                           Xpath = webFormSection.Xpath,
                                           Description = webFormSection.Description,
                                           CreatedUser = webFormSection.CreatedUser,
                                           UpdatedUser = webFormSection.UpdatedUser,
                                           CreatedAt = webFormSection.CreatedAt,
                                           UpdatedAt = webFormSection.UpdatedAt,
                                       }).OrderBy(g => g.WebFormSectionName).ToList();
                return webFormSectionModel;
            }
            catch (Exception ex)
            {
                saveErrorLog = new ErrorLogHandling();
                saveErrorLog.SaveError(string.Empty, "System", "WebFormSectionRepository/GetAllWebFormSection", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllWebFormSection");
                throw ex;
            }
        }

        /// <summary>
        /// Add New WebForm Section
        /// </summary>
        /// <param name="webFormSectionModel"></param>
        /// <returns></returns>
        public int AddNewWebFormSection(WebFormSectionModel webFormSectionModel)
        {
            WebFormSection webFormSection;
            StringBuilder stringbuilder;
            ErrorLogHandling saveErrorLog;
            ErrorLogHandling errorLogHandling;
            try
            {
                // Builds a new entity from the model field by field; UpdatedAt is not set here, so
                // a new row carries only its creation timestamp.
                webFormSection = new WebFormSection();
                webFormSection.WebFormSectionID = webFormSectionModel.WebFormSectionID;
                webFormSection.WebFormID = webFormSectionModel.WebFormID;
                webFormSection.CreatedUser = webFormSectionModel.CreatedUser;
                webFormSection.UpdatedUser = webFormSectionModel.UpdatedUser;
                webFormSection.WebFormSectionName = webFormSectionModel.WebFormSectionName;
                // CreatedAt comes from the server clock in local time, not from the model, so any
                // CreatedAt value the caller sets is ignored.
                webFormSection.CreatedAt = DateTime.Now;
                webFormSection.Xpath = webFormSectionModel.Xpath;
                webFormSection.Description = webFormSectionModel.Description;
                webFormSection.IsActive = webFormSectionModel.IsActive;
                // The ID is read from the entity after AddNew returns, so any key value assigned
                // during that call is what the caller receives.
                AddNew(webFormSection);
                return webFormSection.WebFormSectionID;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds a readable message from the validation errors: a header naming the entity
                // type and its state, then one line for each failing property and its error
                // message.
                stringbuilder = new StringBuilder();
                foreach (DbEntityValidationResult item in ex.EntityValidationErrors)
                {
                    stringbuilder.Clear();
                    stringbuilder.AppendFormat("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        item.Entry.Entity.GetType().Name, item.Entry.State);

                    foreach (var ve in item.ValidationErrors)
                    {
                        stringbuilder.Append(Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage));
                    }
                }

                saveErrorLog = new ErrorLogHandling();
                // The assembled validation text goes into the description argument, giving the log
                // more detail than the generic message used in the other catch block.
                saveErrorLog.SaveError(string.Empty, "System", "WebFormSectionRepository/AddNewWebFormSection", ex.StackTrace.ToString(), ex.Message.ToString(), stringbuilder.ToString());
                throw ex;

            }
            catch (Exception ex)
            {
                errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(string.Empty, "System", "WebFormSectionRepository/AddNewWebFormSection", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewWebFormSection");
                throw ex;
            }
        }

        /// <summary>
        /// Update WebForm Section
        /// </summary>
        /// <param name="webFormSectionModel"></param>
        /// <returns></returns>
        public bool UpdateWebFormSection(WebFormSectionModel webFormSectionModel)
        {
            WebFormSection webFormSection;
            StringBuilder stringbuilder;
            ErrorLogHandling saveErrorLog;
            ErrorLogHandling errorLogHandling;
            try
            {
                // Loads the tracked entity for the model's section ID; if none exists,
                // FirstOrDefault returns null and the assignments below throw, which the general
                // catch logs and rethrows.
                webFormSection = (from webFormSectionObj in dataContext.WebFormSections
                                  where webFormSectionObj.WebFormSectionID == webFormSectionModel.WebFormSectionID
                                  select webFormSectionObj).FirstOrDefault();
                // Only the editable columns are overwritten; CreatedUser and CreatedAt keep their
                // stored values.
                webFormSection.WebFormID = webFormSectionModel.WebFormID;
                webFormSection.WebFormSectionName = webFormSectionModel.WebFormSectionName;
                webFormSection.WebFormSectionID = webFormSectionModel.WebFormSectionID;
                webFormSection.Xpath = webFormSectionModel.Xpath;
                webFormSection.Description = webFormSectionModel.Description;
                webFormSection.WebFormID = webFormSectionModel.WebFormID;
                webFormSection.UpdatedUser = webFormSectionModel.UpdatedUser;
                // UpdatedAt is stamped from the server clock at save time, whatever the model
                // holds.
                webFormSection.UpdatedAt = DateTime.Now;
                webFormSection.IsActive = webFormSectionModel.IsActive;
                // Success is reported as true once Update returns without throwing.
                Update(webFormSection);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // The validation details are formatted the same way as in AddNewWebFormSection.
                stringbuilder = new StringBuilder();
                foreach (DbEntityValidationResult item in ex.EntityValidationErrors)
                {
                    stringbuilder.Clear();
                    stringbuilder.AppendFormat("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        item.Entry.Entity.GetType().Name, item.Entry.State);

                    foreach (var ve in item.ValidationErrors)
                    {
                        stringbuilder.Append(Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage));
                    }
                }

                saveErrorLog = new ErrorLogHandling();
                saveErrorLog.SaveError(string.Empty, "System", "WebFormSectionRepository/UpdateWebFormSection", ex.StackTrace.ToString(), ex.Message.ToString(), stringbuilder.ToString());
                // Unlike the other methods, a validation failure here is not rethrown: the caller
                // gets false and the details exist only in the error log.
                return false;

            }
            catch (Exception ex)
            {
                // Any other failure, including the null reference from a missing section, is
                // logged and rethrown.
                errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(string.Empty, "System", "WebFormSectionRepository/UpdateWebFormSection", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateWebFormSection");
                throw ex;
            }
        }

        /// <summary>
        /// Delete WebForm Section
        /// </summary>
        /// <param name="webFormSectionId"></param>
        /// <returns></returns>
        public bool DeleteWebFormSection(int webFormSectionId)
        {
            bool isDelete;
            List<WebFormFieldSection> WebFormFieldSectionObj;
            ErrorLogHandling saveErrorLog;
            try
            {
                // Stays false when no section matches, so a missing ID returns false rather than
                // throwing.
                isDelete = false;
                WebFormSection webFormSection = GetBy(wf => wf.WebFormSectionID == webFormSectionId);
                if (webFormSection != null)
                {
                    // ToList loads all linked field-section rows before any are removed, so the
                    // loop does not enumerate a query while entities are being changed.
                    WebFormFieldSectionObj = dataContext.WebFormFieldSections.Where(w => w.WebFormSectionID == webFormSection.WebFormSectionID).ToList();
                    if (WebFormFieldSectionObj.Count > 0)
                    {
                        foreach (WebFormFieldSection webFormFieldObj in WebFormFieldSectionObj)
                        {
                            // Each linked row is marked Deleted and saved on its own; if a later
                            // save fails, the rows already removed stay removed while the section
                            // itself remains.
                            dataContext.Entry(webFormFieldObj).State = System.Data.Entity.EntityState.Deleted;
                            dataContext.SaveChanges();
                        }
                    }
                    // The section is removed only after its linked field-section rows, so those
                    // rows no longer reference it when it goes.
                    Delete(webFormSection);
                    isDelete = true;
                }
                return isDelete;
            }
            catch (Exception ex)
            {
                saveErrorLog = new ErrorLogHandling();
                saveErrorLog.SaveError(string.Empty, "System", "WebFormSectionRepository/DeleteWebFormSection", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteWebFormSection");
                throw ex;
            }
        }

        /// <summary>
        /// Check the WebForm Section Name Exists Or Not
        /// </summary>
        /// <param name="webFormSectionId"></param>
        /// <param name="webFormId"></param>
        /// <param name="webFormSectionName"></param>
        /// <returns></returns>
        public bool IsWebFormSectionNameExists(int webFormSectionId, int webFormId, string webFormSectionName)
        {
            ErrorLogHandling saveErrorLog;
            try
            {
                // The check is scoped to one web form and excludes the section's own ID, so
                // renaming a section to its current name is not a clash. Example: with ID 5, form
                // 2 and name "Header", a row with ID 5 named "Header" in form 2 is ignored, but a
                // row with ID 7 of the same name and form makes this return true.
                return GetifAny(s => s.WebFormID == webFormId && s.WebFormSectionID != webFormSectionId && s.WebFormSectionName == webFormSectionName);
            }
            catch (Exception ex)
            {
                saveErrorLog = new ErrorLogHandling();
                saveErrorLog.SaveError(string.Empty, "System", "WebFormSectionRepository/IsWebFormSectionNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is WebForm Section Name Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Get WebForm Section by WebForm Id
        /// </summary>
        /// <param name="webFormId"></param>
        /// <returns></returns>
        public IList<WebFormSectionModel> GetAllWebFromSectionByWebFormId(int webFormId)
        {
            List<WebFormSectionModel> webFormSectionModel;
            ErrorLogHandling saveErrorLog;
            try
            {
                // Uses the same mapping and name ordering as GetAllWebFormSection, restricted to
                // one web form; a form with no sections gives an empty list.
                webFormSectionModel = (from webFormSection in dataContext.WebFormSections
                                       where webFormSection.WebFormID == webFormId
                                       select new WebFormSectionModel
                                       {
                                           WebFormID = webFormSection.WebFormID,
                                           WebFormSectionID = webFormSection.WebFormSectionID,
                                           WebFormSectionName = webFormSection.WebFormSectionName,
                                           IsActive = webFormSection.IsActive,
                                           Xpath = webFormSection.Xpath,
                                           Description = webFormSection.Description,
                                           CreatedUser = webFormSection.CreatedUser,
                                           UpdatedUser = webFormSection.UpdatedUser,
                                           CreatedAt = webFormSection.CreatedAt,
                                           UpdatedAt = webFormSection.UpdatedAt,
                                       }).OrderBy(g => g.WebFormSectionName).ToList();
                return webFormSectionModel;
            }
            catch (Exception ex)
            {
                saveErrorLog = new ErrorLogHandling();
                saveErrorLog.SaveError(string.Empty, "System", "WebFormSectionRepository/GetAllWebFromSectionByWebFormId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllWebFromSectionByWebFormId");
                // The failure is logged under this method's name, then rethrown.
                throw ex;
            }
        }
    }
}
