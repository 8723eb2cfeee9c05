/*
 * Reads and writes web form button rows through an Entity Framework context. Reads project rows
 * into WebformButtonModel objects, and writes copy model fields onto entities. Reads query
 * dataContext directly, while writes and some lookups go through the inherited AddNew, Update,
 * GetBy and GetifAny. Deletion is soft: rows are flagged IsDeleted rather than removed, and only
 * the per-form listing filters those flags out. Failures are logged through ErrorLogHandling with
 * a location string naming the method and then rethrown, except in the general catch of the add
 * and update methods, which rethrows without logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using System.Data;
using System.Data.Entity.Validation;
using System.Transactions;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The base class fixes the entity type to WebformButton and the context to CalvoVioDBContext,
    /// and supplies dataContext and the helper methods used below.
    /// </summary>
    public class WebFormButtonRepository : BaseRepository<DAL.Entity.WebformButton, CalvoVioDBContext>, IWebFormButtonRepository
    {
        /// <summary>
        /// Returns every non-deleted button of one form, sorted alphabetically by Label rather than
        /// by Sequence. A form id with no buttons gives an empty list, not null.
        /// </summary>
        public IList<WebformButtonModel> GetAllWebFormButtonByFormID(int formId)
        {
            List<WebformButtonModel> allWebFormButtons = null;
            ErrorLogHandling errorHandler;
            try
            {
                // The Status fields come from three correlated subqueries on the same StatusID
                // inside one projection, so the whole result is built by a single query. A button
                // whose StatusID matches no Status row gets a null StatusName.
                var query = dataContext.WebformButtons.Where(webformButton => webformButton.WebFormID == formId && webformButton.IsDeleted == false)
                    .Select(webformButton => new WebformButtonModel()
                    {
                        WebformButtonID = webformButton.WebformButtonID,
                        WebFormID = webformButton.WebFormID,
                        Sequence = webformButton.Sequence,
                        Label = webformButton.Label,
                        Message = webformButton.Message,
                        StatusID = webformButton.StatusID,
                        StatusName = dataContext.Status.Where(s => s.Id == webformButton.StatusID).Select(s => s.Name).FirstOrDefault(),
                        IsActive = webformButton.IsActive,
                        IsDeleted = webformButton.IsDeleted,
                        IsFinal = dataContext.Status.Where(s => s.Id == webformButton.StatusID).Select(s => s.IsFinal).FirstOrDefault(),
                        IsSuccesful = (Boolean?)dataContext.Status.Where(s => s.Id == webformButton.StatusID).Select(s => s.IsSuccesful).FirstOrDefault()

                    });
                // ToList is what actually runs the deferred query, and it runs here inside the
                // try, so database errors reach the logging catch.
                allWebFormButtons = query.OrderBy(w => w.Label).ToList();
            }
            catch (Exception e)
            {
                errorHandler = new ErrorLogHandling();
                errorHandler.SaveError(string.Empty, "System", "WebFormButtonRepository/GetAllWebFormButtonByFormID", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Web Form Button By FormID");
                throw e;
            }
            return allWebFormButtons;
        }

        /// <summary>
        /// Looks up one button by id without checking IsDeleted, so soft-deleted buttons are still
        /// returned. The Status name and flags are left unset here, unlike in the per-form listing.
        /// </summary>
        public WebformButtonModel GetWebFormButtonByButtonID(int webformbuttonId)
        {
            WebformButtonModel webformbuttonModelList = null;
            ErrorLogHandling errorHandler;
            try
            {
                var query = dataContext.WebformButtons.Where(webformButton => webformButton.WebformButtonID == webformbuttonId)
                    .Select(webformButton => new WebformButtonModel()
                    {
                        WebformButtonID = webformButton.WebformButtonID,
                        WebFormID = webformButton.WebFormID,
                        Sequence = webformButton.Sequence,
                        Label = webformButton.Label,
                        StatusID = webformButton.StatusID,
                        IsActive = webformButton.IsActive,
                        IsDeleted = webformButton.IsDeleted,
                        Message = webformButton.Message,
                    });
                // FirstOrDefault both executes the query and turns "no row with this id" into a
                // null return.
                webformbuttonModelList = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                errorHandler = new ErrorLogHandling();
                errorHandler.SaveError(string.Empty, "System", "WebFormButtonRepository/GetWebFormButtonByButtonID", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get Web Form Button By Button ID");
                throw e;
            }
            return webformbuttonModelList;
        }


        /// <summary>
        /// Builds a new entity from the model, ignoring the model's WebformButtonID and IsDeleted.
        /// A new row always starts not deleted and is stamped with the local time and the session
        /// user. The returned id is read from the entity after AddNew, so it is whatever key the
        /// entity holds at that point.
        /// </summary>
        public int AddNewWebFormButtons(WebformButtonModel webformbuttonModel)
        {
            try
            {
                var webFormButtonByID = new WebformButton();

                webFormButtonByID.WebFormID = webformbuttonModel.WebFormID;
                webFormButtonByID.Sequence = webformbuttonModel.Sequence;
                webFormButtonByID.Label = webformbuttonModel.Label;
                webFormButtonByID.StatusID = webformbuttonModel.StatusID;
                webFormButtonByID.IsActive = webformbuttonModel.IsActive;
                webFormButtonByID.Message = webformbuttonModel.Message;
                webFormButtonByID.IsDeleted = false;
                webFormButtonByID.CreatedAt = System.DateTime.Now;
           
                // The creating user comes from session state, not from the model.
                webFormButtonByID.CreatedUser = SessionHelper.UserID;

                AddNew(webFormButtonByID);


                return webFormButtonByID.WebformButtonID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Validation failures are flattened into one text for the log. It has a header
                // naming the entity type and its tracking state, then one line per failing
                // property, for example - Property: "Label", Error: "...".
                string errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errorHandler = new ErrorLogHandling();
                errorHandler.SaveError(string.Empty, "System", "WebFormButtonRepository/AddNewWebFormButtons", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
               
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown here without being
                // logged.
                throw ex;
            }
        }







        /// <summary>
        /// Finds the row by the model's WebformButtonID and overwrites every editable field from
        /// the model. It returns false, changing nothing, when no row has that id. Because
        /// IsDeleted is forced to false, updating a soft-deleted button restores it. CreatedAt and
        /// CreatedUser keep their values; only the Updated audit fields change.
        /// </summary>
        public bool UpdateWebFormButtons(WebformButtonModel webformbuttonModel)
        {
            try
            {

                // The entity comes straight from dataContext, so the field changes below are made
                // on the instance the context loaded before it is handed to Update.
                var webFormButtomByID = dataContext.WebformButtons.FirstOrDefault(webFormButtonobj => webFormButtonobj.WebformButtonID == webformbuttonModel.WebformButtonID);
                if (webFormButtomByID != null)
                {
                    webFormButtomByID.WebFormID = webformbuttonModel.WebFormID;
                    webFormButtomByID.Sequence = webformbuttonModel.Sequence;
                    webFormButtomByID.Label = webformbuttonModel.Label;
                    webFormButtomByID.StatusID = webformbuttonModel.StatusID;
                    webFormButtomByID.IsActive = webformbuttonModel.IsActive;
                    webFormButtomByID.Message = webformbuttonModel.Message;
                    webFormButtomByID.IsDeleted = false;
                    webFormButtomByID.UpdatedAt = System.DateTime.Now;
                    webFormButtomByID.UpdatedUser = SessionHelper.UserID;

                    Update(webFormButtomByID);
                    return true;
                }
                else return false;
            }

            catch (DbEntityValidationException dbEx)
            {
                string errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errorHandler = new ErrorLogHandling();
                errorHandler.SaveError(string.Empty, "System", "WebFormButtonRepository/UpdateWebFormButtons", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
            
                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the button twice, once through GetBy and once straight from the context. It only
        /// marks the row deleted and inactive when both lookups find it; every other case returns
        /// false.
        /// </summary>
        public bool DeleteWebFormButtons(int webformbuttonId)
        {
            ErrorLogHandling errorHandler;
            try
            {
                var webformbuttonModel = GetBy(cp => cp.WebformButtonID == webformbuttonId);
                if (webformbuttonModel != null)
                {
                    var webformbuttonbyID = dataContext.WebformButtons.Where(cp => cp.WebformButtonID == webformbuttonId).FirstOrDefault();
                    if (webformbuttonbyID != null)
                    {
                        // The flags are set on the instance returned by GetBy, not on the one
                        // loaded just above, which only decides whether to proceed. UpdatedAt and
                        // UpdatedUser are not stamped here.
                        webformbuttonModel.IsDeleted = true;
                        webformbuttonModel.IsActive = false;

                        Update(webformbuttonModel);
                        return true;
                    }
                    else
                        return false;

                }
                else
                    return false;
            }
            catch (Exception e)
            {
                errorHandler = new ErrorLogHandling();
                errorHandler.SaveError(string.Empty, "System", "WebFormButtonRepository/DeleteWebFormButtons", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Delete Web Form Buttons");
                throw e;
            }
        }

        /// <summary>
        /// Soft-deletes by setting IsDeleted alone. IsActive and the Updated audit fields stay as
        /// they were, whereas DeleteWebFormButtons also clears IsActive. It returns false when no
        /// row has the id, and it returns true again if called a second time on a button that is
        /// already deleted.
        /// </summary>
        public bool UpdateIsDeletedWebFormButtons(int webformbuttonId)
        {
            ErrorLogHandling errorHandler;
            try
            {
                var webFormButtomByID = dataContext.WebformButtons.FirstOrDefault(l => l.WebformButtonID == webformbuttonId);
                if (webFormButtomByID != null)
                {

                    webFormButtomByID.IsDeleted = true;
                    Update(webFormButtomByID);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                errorHandler = new ErrorLogHandling();
                errorHandler.SaveError(string.Empty, "System", "WebFormButtonRepository/UpdateIsDeletedWebFormButtons", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Update Is Deleted Web Form Buttons");
                throw e;
            }
        }

        /// <summary>
        /// Returns true when another button already uses this label. The button's own row is
        /// excluded through its id, so an edit that keeps the same label is not a clash. The check
        /// spans every form and includes soft-deleted rows, so a label used by a deleted button on
        /// a different form still counts. For a new button, passing an id that no row has makes
        /// every row eligible for the match.
        /// </summary>
        public bool IsWebFormButtonLabelExists(int webformbuttonId, string label)
        {
            ErrorLogHandling errorHandler;
            try
            {
                return this.GetifAny(webformbuttons => webformbuttons.WebformButtonID != webformbuttonId && webformbuttons.Label == label);
            }
            catch (Exception e)
            {
                errorHandler = new ErrorLogHandling();
                errorHandler.SaveError(string.Empty, "System", "WebFormButtonRepository/IsWebFormButtonLabelExists", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Is Web Form Button Label Exists");
                throw e;
            }
        }
    }
}
