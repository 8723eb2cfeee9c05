/*
 * Reads, creates, updates, deletes and name-checks custom page row templates, mapping between the
 * CustomPageRowTemplate entity and CustomPageRowTemplateModel. Reads project the entity's columns
 * into models. Writes copy model fields onto an entity and pass it to the inherited AddNew, Update
 * or Delete. Most failures are logged through ErrorLogHandling with the method's path and then
 * rethrown. Validation failures on add and update are logged and returned as 0 or false instead.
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
    /// dataContext, AddNew, Update, Delete, GetBy and GetifAny are not declared here and come from
    /// BaseRepository, which is bound to this entity and CalvoVioDBContext.
    /// </summary>
    public class CustomPageRowTemplateRepository : BaseRepository<CustomPageRowTemplate, CalvoVioDBContext>, ICustomPageRowTemplateRepository
    {
        /// <summary>
        /// Get CustomPageRowTemplate By ID
        /// </summary>
        /// <param name="customPageRowID"></param>
        /// <returns></returns>
        public CustomPageRowTemplateModel GetCustomPageRowTemplateByCustomPageRowID(int customPageRowID)
        {
            // Stays unassigned on the error path, but that path always rethrows, so the return
            // below only runs after a successful query.
            CustomPageRowTemplateModel CustomPageRowTemplateModel;

            try
            {
                // The projection is part of the query, so only the listed columns are read.
                // FirstOrDefault yields null when no row has this ID, and callers get that null.
                // SecurityKeyName is not filled by this read.
                var query = dataContext.CustomPageRowTemplates
                                       .Where(custompagerowtemplate => custompagerowtemplate.CustomPageRowID == customPageRowID)
                                       .Select(custompagerowtemplate => new CustomPageRowTemplateModel
                                       {
                                           CustomPageRowID = custompagerowtemplate.CustomPageRowID,
                                           RowTemplateBody = custompagerowtemplate.RowTemplateBody,
                                           RowTemplateName = custompagerowtemplate.RowTemplateName,
                                           RowTemplateQuery = custompagerowtemplate.RowTemplateQuery,
                                           SecurityKeyID = custompagerowtemplate.SecurityKeyID,
                                           IsActive = custompagerowtemplate.IsActive,
                                           CreatedAt = custompagerowtemplate.CreatedAt,
                                           CreatedUser = custompagerowtemplate.CreatedUser,
                                           UpdatedAt = custompagerowtemplate.UpdatedAt,
                                           UpdatedUser = custompagerowtemplate.UpdatedUser
                                       }).FirstOrDefault();

                CustomPageRowTemplateModel = query;
            }
            catch (Exception ex)
            {
                // Logs the exception with this method's path and a fixed description, then
                // rethrows so the caller still sees the failure; the same pattern repeats in the
                // other read, delete and check methods.
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "CustomPageRowTemplateRepository/GetCustomPageRowTemplateByCustomPageRowID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Custom Page Row Template By Custom Page Row ID");

                throw ex;
            }
            return CustomPageRowTemplateModel;
        }/// <summary>
         /// Get All CustomPageRowTemplate
         /// </summary>
         /// <returns></returns>
        public IList<CustomPageRowTemplateModel> GetAllCustomPageRowTemplate()
        {
            // Only assigned inside the return below; it holds nothing beyond the returned list.
            List<CustomPageRowTemplateModel> CustomPageRowTemplateModelList;
            try
            {
                // The procedure name is sent as raw SQL against the
                // CustomPageRowTemplateWithOtherDatas set. This is the only read that fills
                // SecurityKeyName, and it leaves the audit fields at their defaults. SqlQuery
                // returns an enumerable rather than a queryable, so Select and OrderBy run in
                // memory once the rows load. For example, names "Footer" and "Banner" come back as
                // Banner, Footer.
                var query = dataContext.CustomPageRowTemplateWithOtherDatas.SqlQuery("GetAllCustomPageRowTemplate")
                                    .Select(custompagerowtemplate => new CustomPageRowTemplateModel
                                    {
                                        CustomPageRowID = custompagerowtemplate.CustomPageRowID,
                                        RowTemplateBody = custompagerowtemplate.RowTemplateBody,
                                        RowTemplateName = custompagerowtemplate.RowTemplateName,
                                        RowTemplateQuery = custompagerowtemplate.RowTemplateQuery,
                                        SecurityKeyID = custompagerowtemplate.SecurityKeyID,
                                        IsActive = custompagerowtemplate.IsActive,
                                        SecurityKeyName = custompagerowtemplate.SecurityKeyName
                                    }).OrderBy(cpr => cpr.RowTemplateName).ToList();
                return CustomPageRowTemplateModelList = query;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "CustomPageRowTemplateRepository/GetAllCustomPageRowTemplate",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Custom Page Row Template");

                throw ex;
            }
        }
        /// <summary>
        /// Add New CustomPageRowTemplate
        /// </summary>
        /// <param name="custompagerowtemplateModel"></param>
        /// <returns></returns>
        public int AddNewCustomPageRowTemplate(CustomPageRowTemplateModel custompagerowtemplateModel)
        {
            try
            {
                // CustomPageRowID is left unset here; the model's ID is ignored on insert.
                CustomPageRowTemplate custompagerowtemplateobj = new CustomPageRowTemplate();

                custompagerowtemplateobj.RowTemplateBody = custompagerowtemplateModel.RowTemplateBody;
                custompagerowtemplateobj.RowTemplateName = custompagerowtemplateModel.RowTemplateName;
                custompagerowtemplateobj.RowTemplateQuery = custompagerowtemplateModel.RowTemplateQuery;
                custompagerowtemplateobj.SecurityKeyID = custompagerowtemplateModel.SecurityKeyID;
                custompagerowtemplateobj.IsActive = custompagerowtemplateModel.IsActive;
                custompagerowtemplateobj.CreatedUser = custompagerowtemplateModel.CreatedUser;
                custompagerowtemplateobj.UpdatedUser = custompagerowtemplateModel.UpdatedUser;
                // CreatedAt is stamped with the server's local time rather than taken from the
                // model. UpdatedAt stays unset on creation, although UpdatedUser is copied.
                custompagerowtemplateobj.CreatedAt = DateTime.Now;
                
                AddNew(custompagerowtemplateobj);

                // Returns the entity's ID as it stands after AddNew, which callers use as the new
                // row's ID. 0 is also what the validation-failure path returns.
                return custompagerowtemplateobj.CustomPageRowID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The message is built with plain assignment for each failed entity. Each entity's
                // header replaces the text so far, so the logged text holds the last entity's
                // header and its property errors. For example, one entity with two bad properties
                // gives a header line followed by two "- Property" lines.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "CustomPageRowTemplateRepository/AddNewCustomPageRowTemplate",
                    dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                // Validation failure is reported by returning 0 instead of throwing, so callers
                // must check for 0.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other failure on insert is rethrown without being logged here.
                throw ex;
            }
        }
        /// <summary>
        /// Update CustomPageRowTemplate
        /// </summary>
        /// <param name="custompagerowtemplateModel"></param>
        /// <returns></returns>
        public bool UpdateCustomPageRowTemplate(CustomPageRowTemplateModel custompagerowtemplateModel)
        {
            try
            {
                // The ID must belong to an existing row. If nothing matches, the lookup gives null
                // and the first assignment throws; the general catch rethrows that without
                // logging.
                CustomPageRowTemplate custompagerowtemplateobj = dataContext.CustomPageRowTemplates.FirstOrDefault(custompagerowobj => custompagerowobj.CustomPageRowID == custompagerowtemplateModel.CustomPageRowID);

                // Writes back the same ID the row was found by, so it does not change the key.
                custompagerowtemplateobj.CustomPageRowID = custompagerowtemplateModel.CustomPageRowID;
                custompagerowtemplateobj.RowTemplateBody = custompagerowtemplateModel.RowTemplateBody;
                custompagerowtemplateobj.RowTemplateName = custompagerowtemplateModel.RowTemplateName;
                custompagerowtemplateobj.RowTemplateQuery = custompagerowtemplateModel.RowTemplateQuery;
                custompagerowtemplateobj.SecurityKeyID = custompagerowtemplateModel.SecurityKeyID;
                custompagerowtemplateobj.IsActive = custompagerowtemplateModel.IsActive;
                // CreatedUser is overwritten from the model while CreatedAt keeps its stored
                // value, so the model must carry the original creator.
                custompagerowtemplateobj.CreatedUser = custompagerowtemplateModel.CreatedUser;
                custompagerowtemplateobj.UpdatedUser = custompagerowtemplateModel.UpdatedUser;
                // Only UpdatedAt is stamped here, again with local server time.
                custompagerowtemplateobj.UpdatedAt = DateTime.Now;
                
                Update(custompagerowtemplateobj);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "CustomPageRowTemplateRepository/UpdateCustomPageRowTemplate",
                    dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);

                // Validation failure is reported as false rather than an exception; the message is
                // built the same way as in the add method.
                return false;
            }

            catch (Exception ex)
            {
                // Other update failures, including the missing-row case, are rethrown without
                // logging.
                throw ex;
            }
        }/// <summary>
         /// Delete CustomPageRowTemplate
         /// </summary>
         /// <param name="customPageRowID"></param>
         /// <returns></returns>
        public bool DeleteCustomPageRowTemplate(int customPageRowID)
        {
            try
            {
                // A missing row is not an error. Nothing is deleted, and true is still returned,
                // so true means only that no exception occurred.
                CustomPageRowTemplate custompagerowtemplate = GetBy(cpr => cpr.CustomPageRowID == customPageRowID);
                if (custompagerowtemplate != null)
                {
                    Delete(custompagerowtemplate);
                }
                return true;
            }
            catch (Exception ex)
            {

                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "CustomPageRowTemplateRepository/DeleteCustomPageRowTemplate",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Custom Page Row Template");
                throw ex;

            }
        }

        /// <summary>
        /// Is CustomPageRowTemplateName Exists Or Not
        /// </summary>
        /// <param name="customPageRowID"></param>
        /// <param name="rowtemplateName"></param>
        /// <returns></returns>
        public bool IsCustomPageRowTemplateNameExists(int customPageRowID, string rowtemplateName)
        {
            try
            {
                // Excludes the row's own ID so that saving a row under its current name is not
                // reported as a clash. For example, if row 5 is named "Header", checking (5,
                // "Header") gives false and checking (7, "Header") gives true.
                return GetifAny(cpr => cpr.CustomPageRowID != customPageRowID && cpr.RowTemplateName == rowtemplateName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "CustomPageRowTemplateRepository/IsCustomPageRowTemplateNameExists",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Custom Page Row Template Name Exists Or Not");

                throw ex;
            }
        }

        /// <summary>
        /// Get All CustomPageRowTemplate By SecurityID
        /// </summary>
        /// <param name="securitykeyID"></param>
        /// <returns></returns> 
        public IList<CustomPageRowTemplateModel> GetAllCustomPageRowTemplateBySecurityID(int securitykeyID)
        {
            List<CustomPageRowTemplateModel> CustomPageRowTemplateModelList;
            try
            {
                // Filters only on the security key, so inactive rows are included. Because this
                // stays a database query until ToList, the filter and name ordering run in the
                // database. An unknown key gives an empty list, not null.
                var query = dataContext.CustomPageRowTemplates
                                       .Where(custompagerowtemplate => custompagerowtemplate.SecurityKeyID == securitykeyID)
                                       .Select(custompagerowtemplate => new CustomPageRowTemplateModel
                                       {
                                           CustomPageRowID = custompagerowtemplate.CustomPageRowID,
                                           RowTemplateBody = custompagerowtemplate.RowTemplateBody,
                                           RowTemplateName = custompagerowtemplate.RowTemplateName,
                                           RowTemplateQuery = custompagerowtemplate.RowTemplateQuery,
                                           SecurityKeyID = custompagerowtemplate.SecurityKeyID,
                                           IsActive = custompagerowtemplate.IsActive,
                                           CreatedAt = custompagerowtemplate.CreatedAt,
                                           CreatedUser = custompagerowtemplate.CreatedUser,
                                           UpdatedAt = custompagerowtemplate.UpdatedAt,
                                           UpdatedUser = custompagerowtemplate.UpdatedUser
                                       }).OrderBy(cpr => cpr.RowTemplateName).ToList();
                // Returns the same sorted list. SecurityKeyName is not filled here, unlike the
                // all-rows read.
                return CustomPageRowTemplateModelList = query;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "CustomPageRowTemplateRepository/GetAllCustomPageRowTemplateBySecurityID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Custom Page Row Template By SecurityID");
                throw ex;
            }
        }
    }
}
