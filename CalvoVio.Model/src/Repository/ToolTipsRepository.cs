namespace CalvoVio.Model.Repository
{
    #region using

    using System;
    using System.Data.Entity.Validation;
    using CalvoVio.Model.Repository.Interface;
    using CalvoVio.DAL.Entity;
    using CalvoVio.DAL;
    using CalvoVio.Model.DTO;
    using CalvoVio;
    using System.Linq;
    using CalvoVio.ErrorHanddling;
    using System.Collections.Generic;

    #endregion using

    /// <summary>
    /// Summary description for ToolTipsRepository
    /// This repository class is used to read and write the tooltip data that was requested.
    /// The class inherits the base repository class.
    /// The class inherits IToolTipsRepository interface to get the management contracts.
    /// </summary>
    public class ToolTipsRepository : BaseRepository<ToolTip, CalvoVioDBContext>, IToolTipsRepository
    {

        /// <summary>
        /// Get ToolTip By ToolTipID method.
        /// This method is used to retrive the ToolTip based on the ToolTipID .
        /// ToolTipID value is passed as the parameter and the return value will return.
        /// the entity of ToolTip  - (DTO) Object.
        /// </summary>
        /// <param name="toolTipId">Tool Tip ID parameter</param>
        /// <returns>ToolTip entity</returns>
        public ToolTipsModel GetToolTipByToolTipID(int toolTipId)
        {
            ToolTipsModel toolTip;
            ErrorLogHandling err;
            try
            {
                // Returns null when no tooltip has this ID. ToolTipDetail is not filled in here,
                // unlike in GetAllToolTip.
                toolTip = dataContext.ToolTips.Where(toolTrip => toolTrip.ToolTipID == toolTipId)
                .Select(toolTrip => new ToolTipsModel
                {
                    ToolTipID = toolTrip.ToolTipID,
                    PageName = toolTrip.PageName,
                    IsActive = toolTrip.IsActive,
                    ElementID = toolTrip.ElementID,
                    Description = toolTrip.Description,
                    CreatedUser = toolTrip.CreatedUser,
                    UpdatedUser = toolTrip.UpdatedUser,
                    CreatedAt = toolTrip.CreatedAt,
                    UpdatedAt = toolTrip.UpdatedAt,
                   
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                err = new ErrorLogHandling();
                // Every handler in this class logs the failure under the "System" user with this
                // class/method name, then rethrows. The "throw ex" form resets the exception's
                // stack trace, so the logged StackTrace is the one to rely on.
                err.SaveError("", "System", "ToolTipsRepository/GetToolTipByToolTipID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ToolTip By ToolTipID");
                throw ex;
            }

            return toolTip;
        }


        /// <summary>
        /// Get All Tool Tip method.
        /// This method is used to retrive all ToolTip .
        /// DTO Object of ToolTip is mapping with the entity of ToolTip object.
        /// </summary>
        /// <returns> IList of ToolTip entity</returns>
        public IList<ToolTipsModel> GetAllToolTip()
        {
            List<ToolTipsModel> toolTip;
            ErrorLogHandling err;
            try
            {
                // Every tooltip is returned, active or not, with no filter or paging.
                // ToolTipDetail carries an Edit link for the admin grid, and clicking it calls the
                // page's EditToolTip script with the row's ID. For example, ID 7 produces
                // onclick='javascript:return EditToolTip(7)'.
                toolTip = dataContext.ToolTips
                .Select(toolTrip => new ToolTipsModel
                {
                    ToolTipID = toolTrip.ToolTipID,
                    PageName = toolTrip.PageName,
                    IsActive = toolTrip.IsActive,
                    ElementID = toolTrip.ElementID,
                    Description = toolTrip.Description,
                    CreatedUser = toolTrip.CreatedUser,
                    UpdatedUser = toolTrip.UpdatedUser,
                    CreatedAt = toolTrip.CreatedAt,
                    UpdatedAt = toolTrip.UpdatedAt,
                    ToolTipDetail = "<a id='anchorWorkFlow' style='display:block; text-decoration:underline; color:#0000FF;' onclick='javascript:return EditToolTip(" + toolTrip.ToolTipID + ")'>Edit</a>"
                }).ToList();
            }
            catch (Exception ex)
            {
                err = new ErrorLogHandling();
                err.SaveError("", "System", "ToolTipsRepository/GetAllToolTip", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Tool Tip");
                throw ex;
            }
            return toolTip;
        }

        /// <summary>
        /// Add New ToolTip  method.
        /// This method is used to insert new ToolTip  method.
        /// The ToolTip  DTO object is passed to entity method to insert the tooltip
        /// </summary>
        /// <param name="toolTipModel">ToolTip  DTO</param>
        /// <returns>ToolTip Ref ID</returns>
        public int AddNewToolTip(ToolTipsModel toolTipModel)
        {
            ToolTip toolTip;
            string fullErrorMessage = string.Empty;
            ErrorLogHandling err;
            try
            {
                toolTip = new ToolTip();
                // ToolTipID is copied from the model. The value returned below is read after
                // AddNew, so it is whatever the ID holds once AddNew has run.
                toolTip.ToolTipID = toolTipModel.ToolTipID;
                toolTip.Description = toolTipModel.Description;
                toolTip.CreatedUser = toolTipModel.CreatedUser;
                toolTip.UpdatedUser = toolTipModel.UpdatedUser;
                toolTip.ElementID = toolTipModel.ElementID;
                // CreatedAt is set from the server clock, and UpdatedAt is not set on insert.
                toolTip.CreatedAt = DateTime.Now;
                toolTip.PageName = toolTipModel.PageName;
                toolTip.IsActive = toolTipModel.IsActive;
                //Insert new tooltip
                AddNew(toolTip);
                // This return is inside the try block, so any failure in AddNew reaches the
                // handlers below before anything is returned.
                return toolTip.ToolTipID;
            }
            catch (DbEntityValidationException ex)
            {
                fullErrorMessage = string.Empty;
                foreach (var errors in ex.EntityValidationErrors)
                {
                    // Each failing entity's header line replaces the text built so far, so with
                    // more than one failing entity only the last one's errors are logged. Its
                    // property errors are appended one per line.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", errors.Entry.Entity.GetType().Name, errors.Entry.State);
                    foreach (DbValidationError error in errors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                err = new ErrorLogHandling();
                err.SaveError("", "System", "ToolTipsRepository/AddNewToolTip", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);
                throw ex;
            }
            catch (Exception ex)
            {
                err = new ErrorLogHandling();
                err.SaveError("", "System", "ToolTipsRepository/AddNewToolTip", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New ToolTip");
                throw ex;
            }
        }

        
     

        /// <summary>
        /// Update ToolTip  method.
        /// This method is used to update the ToolTip .
        /// The ToolTip DTO object is passed to entity method to update the data.
        /// </summary>
        /// <param name="toolTipModel">ToolTip DTO object</param>
        /// <returns>bool</returns>
        public bool UpdateToolTip(ToolTipsModel toolTipModel)
        {
            ToolTip toolTip;
            string fullErrorMessage = string.Empty;
            ErrorLogHandling err;
            try
            {

                // If no row has this ID, FirstOrDefault returns null and the next line throws a
                // NullReferenceException. The general handler below logs that and rethrows it, so
                // a missing ID is not reported as false.
                toolTip = dataContext.ToolTips.FirstOrDefault(toolTipobj => toolTipobj.ToolTipID == toolTipModel.ToolTipID);
                toolTip.ToolTipID = toolTipModel.ToolTipID;
                toolTip.Description = toolTipModel.Description;
                toolTip.CreatedUser = toolTipModel.CreatedUser;
                toolTip.UpdatedUser = toolTipModel.UpdatedUser;
                toolTip.ElementID = toolTipModel.ElementID;
                // CreatedAt and CreatedUser are copied from the model, so the caller must send
                // back the original values or they are overwritten.
                toolTip.CreatedAt = toolTipModel.CreatedAt;
                toolTip.PageName = toolTipModel.PageName;
                toolTip.IsActive = toolTipModel.IsActive;
                // The update time is set here on the server, and any UpdatedAt sent in the model
                // is ignored.
                toolTip.UpdatedAt = DateTime.Now;
                Update(toolTip);

                return true;
            }
            catch (DbEntityValidationException ex)
            {
                fullErrorMessage = string.Empty;
                foreach (var errors in ex.EntityValidationErrors)
                {
                    // Each entity's header replaces the text built so far, so with more than one
                    // failing entity only the last one's errors reach the log. Its property errors
                    // are appended one per line.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", errors.Entry.Entity.GetType().Name, errors.Entry.State);
                    foreach (DbValidationError error in errors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                err = new ErrorLogHandling();
                err.SaveError("", "System", "ToolTipsRepository/UpdateToolTip", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);
                // Validation failures are logged and reported as false rather than thrown. Every
                // other failure is rethrown, so callers must handle both outcomes.
                return false;
            }
            catch (Exception ex)
            {
                err = new ErrorLogHandling();
                err.SaveError("", "System", "ToolTipsRepository/UpdateToolTip", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateToolTip");
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the ToolTip method.
        /// This method is used to Delete Tool Tip
        /// The ToolTip entity object is passed to entity method to delete the data.
        /// </summary>
        /// <param name="toolTipId">ToolTip ID</param>
        /// <returns>bool</returns>
        public bool DeleteToolTip(int toolTipId)
        {
            bool blnDeleted;
            ToolTip toolTip;
            ErrorLogHandling err;
            try
            {
                blnDeleted = false;
                // A missing ID is not an error. The method returns false and nothing is deleted.
                toolTip = GetBy(wf => wf.ToolTipID == toolTipId);
                if (toolTip != null)
                {
                    Delete(toolTip);
                    blnDeleted = true;
                }
                // True only when a matching row was found and passed to Delete.
                return blnDeleted;
            }
            catch (Exception ex)
            {
                err = new ErrorLogHandling();
                err.SaveError("", "System", "ToolTipsRepository/DeleteToolTip", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Tool Tip");
                throw ex;
            }
        }

        /// <summary>
        /// Check ToolTip  exists method.
        ///  This method is used to check ToolTip whether it is exists in database or not
        /// If the record does not exists then it will return false.
        /// </summary>       
        /// <param name="toolTipId">ToolTip ID</param>
        /// <param name="pageName">Page Name</param>
        /// <param name="elementName">elementName</param>
        /// <returns>bool</returns>
        public bool IsToolTipExists(int toolTipId, string pageName, string elementName)
        {
            ErrorLogHandling err;
            try
            {
                // Returns true when another tooltip (a different ToolTipID) already uses this page
                // and element pair. When adding a new tooltip, pass an ID that no row has, such as
                // 0 for an unsaved model, so that every match counts as a duplicate. When editing,
                // pass the tooltip's own ID so that its own row is not counted.
                return GetifAny(t => t.ToolTipID != toolTipId && t.PageName == pageName && t.ElementID == elementName);
            }

            catch (Exception ex)
            {
                err = new ErrorLogHandling();
                err.SaveError("", "System", "ToolTipsRepository/IsToolTipExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Tool Tip Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Tool Tip By Page Name method.
        /// This method is used to retrive all active ToolTip of a page.
        /// DTO Object of ToolTip is mapping with the entity of ToolTip object.
        /// </summary>
        /// <param name="pageName">Page Name</param>
        /// <returns> IList of ToolTip entity</returns>
        public IList<ToolTipsModel> GetAllToolTipByPageName(string pageName)
        {
            List<ToolTipsModel> toolTip;
            ErrorLogHandling err;
            try
            {
                // Only tooltips with IsActive set to true are returned, and the page name must
                // match exactly as the database compares it. An unknown page gives an empty list,
                // not null.
                toolTip = dataContext.ToolTips.Where(toolTrip => toolTrip.PageName == pageName && toolTrip.IsActive == true)
                .Select(toolTrip => new ToolTipsModel
                {
                    ToolTipID = toolTrip.ToolTipID,
                    PageName = toolTrip.PageName,
                    IsActive = toolTrip.IsActive,
                    ElementID = toolTrip.ElementID,
                    Description = toolTrip.Description,
                    CreatedUser = toolTrip.CreatedUser,
                    UpdatedUser = toolTrip.UpdatedUser,
                    CreatedAt = toolTrip.CreatedAt,
                    UpdatedAt = toolTrip.UpdatedAt,
                }).ToList<ToolTipsModel>();
            }
            catch (Exception ex)
            {
                err = new ErrorLogHandling();
                err.SaveError("", "System", "ToolTipsRepository/GetAllToolTipByPageName", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllToolTipByPageName");
                throw ex;
            }
            return toolTip;
        }
    }
}
