/*
 * Reads and writes web form records, converting between the DAL WebForm entity and the
 * WebFormModel DTO through the inherited data context. The list reads leave out soft-deleted rows
 * and return results sorted by Title. The add and update methods copy model fields onto an entity,
 * stamp times from the local clock, and turn some null flags into false. Delete is soft: it sets
 * flags and keeps the row. Two lookups call stored procedures, and most methods log failures
 * through ErrorLogHandling before rethrowing them to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// All database access goes through the inherited dataContext and the base AddNew, Update and
    /// GetBy helpers, so any save or tracking behaviour comes from the base class rather than from
    /// this one.
    /// </summary>
    public class WebFormRepository : BaseRepository<DAL.Entity.WebForm, CalvoVioDBContext>, IWebFormRepository
    {
        /// <summary>
        /// Returns every form whose IsDeleted is false, inactive ones included, as fully populated
        /// models sorted by Title; an empty table gives an empty list.
        /// </summary>
        public IList<WebFormModel> GetAllWebForm()
        {
            List<WebFormModel> list;
            ErrorLogHandling errObjLog;
            IList<WebFormModel> responseData;
            try
            {
                // The query is only composed here and does not run until ToList below, so database
                // errors surface inside the same try block; a null Active or UseDefaultStyling
                // column comes back as false in the model.
                var responseQuery = from form in dataContext.WebForms
                                    where form.IsDeleted == false
                                    select new WebFormModel
                                    {
                                        WebFormID = form.WebFormID,
                                        Title = form.Title,
                                        UseDefaultStyling = form.UseDefaultStyling ?? false,
                                        Intro = form.Intro,
                                        Active = form.Active ?? false,
                                        CreateUser = form.CreatedUser,
                                        UpdateUser = form.UpdatedUser,
                                        CreatedAt = form.CreatedAt,
                                        UpdatedAt = form.UpdatedAt,
                                        FooterText = form.FooterText,
                                        WebFormLogoPath = form.WebFormLogoPath,
                                        TitleBarColor = form.TitleBarColor,
                                        TitleBarTextColor = form.TitleBarTextColor,
                                        LayoutBackgroundColor = form.LayoutBackgroundColor,
                                        FooterBackgroundColor = form.FooterBackgroundColor,
                                        FooterForColor = form.FooterForColor,
                                        IsDeleted = form.IsDeleted,
                                        IsResponsive = form.IsResponsive,
                                        WebFormWidth = form.WebFormWidth,
                                        DefaultKeyField = form.DefaultKeyField,
                                        DefaultStatusID = form.DefaultStatusID,
                                        WebFormTypeID = form.WebFormTypeID,
                                        IsLogo =form.IsLogo

                                    };
                // The sort is part of the query, so the database orders the rows before they are
                // materialised into the list.
                list = responseQuery.OrderBy(w => w.Title).ToList();
                responseData = list;
            }
            catch (Exception ex)
            {
                errObjLog = new ErrorLogHandling();
                // The error is logged with the method path and stack trace and then thrown again,
                // so the caller still sees the failure after the log entry is written.
                errObjLog.SaveError("", "System", "WebFormRepository/GetAllWebForm", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All WebForm");
                throw ex;
            }
            return responseData;
        }
        /// <summary>
        /// Looks up one form by key without checking IsDeleted, so a soft-deleted form is still
        /// returned here; a missing ID gives null, not an exception.
        /// </summary>
        public WebFormModel GetWebFormdByWebFormID(int webFormID)
        {
            WebFormModel webFormdata;
            ErrorLogHandling errObjLog;
            WebFormModel responseData;
            try
            {
                var responseQuery = from form in dataContext.WebForms
                                    where form.WebFormID == webFormID
                                    select new WebFormModel
                                    {
                                        WebFormID = form.WebFormID,
                                        Title = form.Title,
                                        UseDefaultStyling = form.UseDefaultStyling ?? false,
                                        Intro = form.Intro,
                                        Active = form.Active ?? false,
                                        CreateUser = form.CreatedUser,
                                        UpdateUser = form.UpdatedUser,
                                        CreatedAt = form.CreatedAt,
                                        UpdatedAt = form.UpdatedAt,
                                        FooterText = form.FooterText,
                                        WebFormLogoPath = form.WebFormLogoPath,
                                        TitleBarColor = form.TitleBarColor,
                                        TitleBarTextColor = form.TitleBarTextColor,
                                        LayoutBackgroundColor = form.LayoutBackgroundColor,
                                        FooterBackgroundColor = form.FooterBackgroundColor,
                                        FooterForColor = form.FooterForColor,
                                        IsDeleted = form.IsDeleted,
                                        IsResponsive = form.IsResponsive,
                                        WebFormWidth = form.WebFormWidth,
                                        DefaultKeyField = form.DefaultKeyField,
                                        DefaultStatusID = form.DefaultStatusID,
                                        WebFormTypeID = form.WebFormTypeID,
                                        IsLogo=form.IsLogo

                                    };
                // FirstOrDefault runs the query and yields null when no row matches webFormID.
                webFormdata = responseQuery.FirstOrDefault();
                responseData = webFormdata;
            }
            catch (Exception ex)
            {
                errObjLog = new ErrorLogHandling();
                errObjLog.SaveError("", "System", "WebFormRepository/GetWebFormdByWebFormID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WebFormd By WebFormID");
                throw ex;
            }
            return responseData;
        }
        /// <summary>
        /// Builds a new entity from the model, hands it to AddNew and returns the WebFormID the
        /// entity holds afterwards; the model's WebFormID, CreatedAt and UpdatedAt are not copied.
        /// </summary>
        public int AddNewWebForms(WebFormModel webFormModel)
        {
            DAL.Entity.WebForm webformObj;
            string errmsg;
            ErrorLogHandling errObjLog;
            int responseData;
            try
            {
                webformObj = new DAL.Entity.WebForm();
                webformObj.Title = webFormModel.Title;
                webformObj.UseDefaultStyling = webFormModel.UseDefaultStyling;
                webformObj.Intro = webFormModel.Intro;
                webformObj.Active = webFormModel.Active;
                // CreatedAt and UpdatedAt both come from DateTime.Now, so a new row's two
                // timestamps are local time and differ by at most the moment between the two
                // calls.
                webformObj.CreatedAt = DateTime.Now;
                webformObj.CreatedUser = webFormModel.CreateUser;
                webformObj.UpdatedAt = DateTime.Now;
                webformObj.UpdatedUser = webFormModel.UpdateUser;
                webformObj.WebFormLogoPath = webFormModel.WebFormLogoPath;
                webformObj.FooterText = webFormModel.FooterText;
                webformObj.TitleBarColor = webFormModel.TitleBarColor;
                webformObj.TitleBarTextColor = webFormModel.TitleBarTextColor;
                webformObj.LayoutBackgroundColor = webFormModel.LayoutBackgroundColor;
                webformObj.FooterBackgroundColor = webFormModel.FooterBackgroundColor;
                webformObj.FooterForColor = webFormModel.FooterForColor;
                webformObj.WebFormWidth = webFormModel.WebFormWidth;
                // When the model leaves IsDeleted null the row is stored as not deleted, so a new
                // form appears in GetAllWebForm by default.
                if (webFormModel.IsDeleted == null)
                {
                    webformObj.IsDeleted = false;
                }
                else
                {
                    webformObj.IsDeleted = webFormModel.IsDeleted;
                }

                // A null IsResponsive is stored as false rather than null.
                if (webFormModel.IsResponsive == null)
                {
                    webformObj.IsResponsive = false;
                }
                else
                {
                    webformObj.IsResponsive = webFormModel.IsResponsive;
                }
                webformObj.DefaultKeyField = webFormModel.DefaultKeyField;
                webformObj.DefaultStatusID = webFormModel.DefaultStatusID;
                webformObj.WebFormTypeID = webFormModel.WebFormTypeID;
                

                // A null IsLogo is stored as false here, while UpdateWebForms copies IsLogo
                // unchanged.
                if (webFormModel.IsLogo == null)
                {
                    webformObj.IsLogo = false;
                }
                else
                {
                    webformObj.IsLogo = webFormModel.IsLogo;
                }

                AddNew(webformObj);
                // The ID is read from the entity only after AddNew has run, so it is whatever
                // value AddNew leaves in WebFormID.
                responseData = webformObj.WebFormID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable description of the Entity Framework validation failure for the
                // error log, then rethrows the original exception.
                errmsg = string.Empty;
                foreach (var errors in dbEx.EntityValidationErrors)
                {
                    // Each failing entity replaces the text built so far, so when several entities
                    // fail only the last one's header and property lines reach the log.
                    errmsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", errors.Entry.Entity.GetType().Name, errors.Entry.State);
                    foreach (var validationError in errors.ValidationErrors)
                    {
                        // For one entity with two bad properties the text becomes the header line,
                        // then a newline and the line for the first property, then a newline and
                        // the line for the second, each in the form - Property: "Name", Error:
                        // "Message".
                        errmsg = errmsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                errObjLog = new ErrorLogHandling();
                errObjLog.SaveError("", "System", "WebFormRepository/AddNewWebForms", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errmsg);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown here without being logged by this method.
                throw ex;
            }
            return responseData;
        }
        /// <summary>
        /// Overwrites an existing form's editable fields from the model and returns true, or
        /// returns false when no row has the model's WebFormID.
        /// </summary>
        public bool UpdateWebForms(WebFormModel webFormModel)
        {
            DAL.Entity.WebForm webformObj;
            string errmsg;
            ErrorLogHandling errObjLog;
            bool responseData;
            try
            {
                // Loads the entity through the context so that its changed properties can be
                // passed to Update below.
                webformObj = dataContext.WebForms.FirstOrDefault(webformobj => webformobj.WebFormID == webFormModel.WebFormID);
                if (webformObj != null)
                {
                    // WebFormID is set to the value it was just matched on, so the key does not
                    // change.
                    webformObj.WebFormID = webFormModel.WebFormID;
                    webformObj.Title = webFormModel.Title;
                    webformObj.Active = webFormModel.Active;
                    webformObj.Intro = webFormModel.Intro;
                    // CreatedAt and CreatedUser are not touched, so only the update stamp and user
                    // move on edit.
                    webformObj.UpdatedAt = DateTime.Now;
                    webformObj.UpdatedUser = webFormModel.UpdateUser;
                    webformObj.UseDefaultStyling = webFormModel.UseDefaultStyling;
                    webformObj.WebFormLogoPath = webFormModel.WebFormLogoPath;
                    webformObj.FooterText = webFormModel.FooterText;
                    webformObj.TitleBarColor = webFormModel.TitleBarColor;
                    webformObj.TitleBarTextColor = webFormModel.TitleBarTextColor;
                    webformObj.LayoutBackgroundColor = webFormModel.LayoutBackgroundColor;
                    webformObj.FooterBackgroundColor = webFormModel.FooterBackgroundColor;
                    webformObj.FooterForColor = webFormModel.FooterForColor;
                    webformObj.WebFormWidth = webFormModel.WebFormWidth;
                    // A model with IsDeleted left null writes false, so updating a soft-deleted
                    // form this way makes it visible again in the list reads.
                    if (webFormModel.IsDeleted == null)
                    {
                        webformObj.IsDeleted = false;
                    }
                    else
                    {
                        webformObj.IsDeleted = webFormModel.IsDeleted;
                    }

                    if (webFormModel.IsResponsive == null)
                    {
                        webformObj.IsResponsive = false;
                    }
                    else
                    {
                        webformObj.IsResponsive = webFormModel.IsResponsive;
                    }
                    // IsLogo is copied as given, so a null in the model stays null on the entity,
                    // unlike in AddNewWebForms.
                    webformObj.IsLogo = webFormModel.IsLogo;
                    webformObj.DefaultKeyField = webFormModel.DefaultKeyField;
                    webformObj.DefaultStatusID = webFormModel.DefaultStatusID;
                    webformObj.WebFormTypeID = webFormModel.WebFormTypeID;
                    Update(webformObj);
                    responseData = true;
                }
                else
                {
                    // A missing form is reported through the return value and not as an exception,
                    // so callers must check the bool.
                    responseData = false;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                errmsg = string.Empty;
                foreach (var errors in dbEx.EntityValidationErrors)
                {
                    errmsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", errors.Entry.Entity.GetType().Name, errors.Entry.State);
                    foreach (var validationError in errors.ValidationErrors)
                    {
                        errmsg = errmsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                errObjLog = new ErrorLogHandling();
                errObjLog.SaveError("", "System", "WebFormRepository/UpdateWebForms", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errmsg);
                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return responseData;
        }
        /// <summary>
        /// Soft-deletes a form by ID and returns true, or returns false when GetBy finds no
        /// matching row.
        /// </summary>
        public bool DeleteWebForm(int webFormID)
        {
            bool isSuccess;
            DAL.Entity.WebForm webformObj;
            ErrorLogHandling errObjLog;
            try
            {
                isSuccess = false;
                webformObj = this.GetBy(wf => wf.WebFormID == webFormID);
                if (webformObj != null)
                {
                    // Setting both flags drops the form from GetAllWebForm and
                    // GetAllActiveWebForm, while GetWebFormdByWebFormID can still load it.
                    webformObj.IsDeleted = true;
                    webformObj.Active = false;
                    Update(webformObj);
                    isSuccess = true;
                }
                return isSuccess;
            }
            catch (Exception ex)
            {
                errObjLog = new ErrorLogHandling();
                errObjLog.SaveError("", "System", "WebFormRepository/DeleteWebForm", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WebForm");
                throw ex;
            }
        }

        /// <summary>
        /// Check Web Form Detail is Exist for Web form ID
        /// </summary>
        public bool IsWebformDetailExist(int webFormID)
        {
            int isSuccess;
            ErrorLogHandling errObjLog;
            try
            {
                // Runs the GetWebFormDetailByFormID procedure with webFormID as @p0 and reads the
                // first integer it returns; no rows gives 0 from FirstOrDefault, so only a
                // positive result such as 3 counts as existing, and 0 or a negative value gives
                // false.
                isSuccess = this.dataContext.Database.SqlQuery<int>("exec dbo.GetWebFormDetailByFormID @p0", webFormID).FirstOrDefault();
                if (isSuccess > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                errObjLog = new ErrorLogHandling();
                errObjLog.SaveError("", "System", "WebFormRepository/DeleteWebForm", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WebForm");
                throw ex;
            }
        }

        /// <summary>
        /// Like GetAllWebForm but also requires Active, giving the not deleted and active forms
        /// sorted by Title.
        /// </summary>
        public IList<WebFormModel> GetAllActiveWebForm()
        {
            List<WebFormModel> list;
            ErrorLogHandling errObjLog;
            IList<WebFormModel> responseData;
            try
            {
                // Rows whose Active column is null fail the Active == true test, so they are left
                // out even though the model would show them as false.
                var responseQuery = from form in dataContext.WebForms
                                    where form.IsDeleted == false && form.Active == true
                                    select new WebFormModel
                                    {
                                        WebFormID = form.WebFormID,
                                        Title = form.Title,
                                        UseDefaultStyling = form.UseDefaultStyling ?? false,
                                        Intro = form.Intro,
                                        Active = form.Active ?? false,
                                        CreateUser = form.CreatedUser,
                                        UpdateUser = form.UpdatedUser,
                                        CreatedAt = form.CreatedAt,
                                        UpdatedAt = form.UpdatedAt,
                                        FooterText = form.FooterText,
                                        WebFormLogoPath = form.WebFormLogoPath,
                                        TitleBarColor = form.TitleBarColor,
                                        TitleBarTextColor = form.TitleBarTextColor,
                                        LayoutBackgroundColor = form.LayoutBackgroundColor,
                                        FooterBackgroundColor = form.FooterBackgroundColor,
                                        FooterForColor = form.FooterForColor,
                                        IsDeleted = form.IsDeleted,
                                        IsResponsive = form.IsResponsive,
                                        WebFormWidth = form.WebFormWidth,
                                        DefaultKeyField = form.DefaultKeyField,
                                        DefaultStatusID = form.DefaultStatusID,
                                        WebFormTypeID = form.WebFormTypeID,
                                        IsLogo=form.IsLogo

                                    };
                list = responseQuery.OrderBy(w => w.Title).ToList();
                responseData = list;
            }
            catch (Exception ex)
            {
                errObjLog = new ErrorLogHandling();
                errObjLog.SaveError("", "System", "WebFormRepository/GetAllActiveWebForm", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active WebForm");
                throw ex;
            }
            return responseData;
        }

        
        /// <summary>
        /// Returns the not deleted and active forms of one WebFormTypeID, sorted by Title, each
        /// with only six fields set.
        /// </summary>
        public IList<WebFormModel> GetAllActiveWebFormByWebFormTypeId(int webFormTypeId)
        {
            List<WebFormModel> list;
            ErrorLogHandling errObjLog;
            IList<WebFormModel> responseData;
            try
            {
                var responseQuery = from form in dataContext.WebForms
                                    where form.IsDeleted == false && form.Active == true && form.WebFormTypeID == webFormTypeId
                                    select new WebFormModel
                                    {
                                        // Only these six properties are projected; every other
                                        // model property keeps its default value, so callers
                                        // needing styling or flags must use
                                        // GetWebFormdByWebFormID.
                                        WebFormID = form.WebFormID,
                                        Title = form.Title,
                                        DefaultStatusID = form.DefaultStatusID,
                                        WebFormTypeID = form.WebFormTypeID,
                                        DefaultKeyField = form.DefaultKeyField,
                                        CreateUser = form.CreatedUser
                                     
                                    };
                list = responseQuery.OrderBy(w => w.Title).ToList();
                responseData = list;
            }
            catch (Exception ex)
            {
                errObjLog = new ErrorLogHandling();
                errObjLog.SaveError("", "System", "WebFormRepository/GetAllActiveWebFormByWebFormTypeId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveWebFormByWebFormTypeId");
                throw ex;
            }
            return responseData;
        }
        /// <summary>
        /// Returns the forms that the GetALLLeadSourceWebformsByLeadSourceId procedure yields for
        /// leadSourceId, with the same six fields as the type lookup, sorted by Title.
        /// </summary>
        public IList<WebFormModel> GetAllWebFormByLeadSourceId(int leadSourceId)
        {
            
            List<WebFormModel> lstWebforms;
            ErrorLogHandling errObjLog;
            try
            {
                // DbSet.SqlQuery maps each result row onto WebForm entities, so the procedure must
                // return columns matching the entity's properties.
                var cmdashboard = dataContext.WebForms.SqlQuery("GetALLLeadSourceWebformsByLeadSourceId @p0", leadSourceId);
                // Projection and sorting run in memory over the procedure's results, so Title
                // order follows .NET's default string comparison rather than the database
                // collation.
                lstWebforms = cmdashboard.Select(form => new WebFormModel
                {
                    WebFormID = form.WebFormID,
                    Title = form.Title,
                    DefaultStatusID = form.DefaultStatusID,
                    WebFormTypeID = form.WebFormTypeID,
                    DefaultKeyField = form.DefaultKeyField,
                    CreateUser = form.CreatedUser
                }).OrderBy(w => w.Title).ToList();
                // The list is returned from inside the try, so any exception raised while the
                // procedure results are read is caught and logged below.
                return lstWebforms;

            }
          
            catch (Exception ex)
            {
                // The failure is logged and then thrown again to the caller.
                errObjLog = new ErrorLogHandling();
                errObjLog.SaveError("", "System", "WebFormRepository/GetAllActiveWebFormByWebFormTypeId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveWebFormByWebFormTypeId");
                throw ex;
            }
        }
    }
}
