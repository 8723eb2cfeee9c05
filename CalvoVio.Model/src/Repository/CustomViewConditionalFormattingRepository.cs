/*
 * Reads and writes the conditional-formatting rules of a custom view, converting between the
 * CustomViewConditionalFormatting entity and CustomViewConditionalFormattingModel. The two read
 * methods query dataContext directly and project rows into models inside the query. Adds, updates
 * and deletes go through the inherited AddNew, Update, GetBy and Delete. Each method records a
 * failure through ErrorLogHandling.SaveError, tagged with a "class/method" location string, and
 * then rethrows it. The one exception is a validation failure during update, which is logged and
 * reported to the caller as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Newtonsoft.Json;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System.Data.SqlClient;
using System.Xml;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for CustomViewConditionalFormatting rows, built on the shared BaseRepository for
    /// the generic persistence calls and exposing model-based methods through
    /// ICustomViewConditionalFormattingRepository.
    /// </summary>
    public class CustomViewConditionalFormattingRepository : BaseRepository<CustomViewConditionalFormatting, CalvoVio.DAL.CalvoVioDBContext>, ICustomViewConditionalFormattingRepository
    {
        /// <summary>
        /// Returns every formatting rule of one custom view as models, sorted by OrderIndex
        /// ascending; a view with no rules yields an empty list, not null.
        /// </summary>
        public List<CustomViewConditionalFormattingModel> GetCustomViewConditionalFormattingByCustomViewID(int customviewId)
        {
            List<CustomViewConditionalFormattingModel> getCustomCondtional = null;
            try
            {
                // The query is deferred, so nothing runs against the database until ToList below;
                // that call sits inside the try, so query failures reach the logging catch.
                var custCondDetails = dataContext.CustomViewConditionalFormattings.Where(customConditional => customConditional.CustomViewID == customviewId).Select(customConditional =>
                      new CustomViewConditionalFormattingModel
                      {                          
                          ConditionalFormattingID = customConditional.ConditionalFormattingID,
                          CustomViewID = customConditional.CustomViewID,
                          ModuleColumnID = customConditional.ModuleColumnID,
                          ModuleColumnName = dataContext.ModuleColumns.Where(mc => mc.ModuleColumnID == customConditional.ModuleColumnID).Select(m => m.ColumnName).FirstOrDefault(),
                          Condition = customConditional.Condition,
                          ConditionType = customConditional.ConditionType,
                          ConditionValue = customConditional.ConditionValue,
                          ConditionValueTo = customConditional.ConditionValueTo,
                          FormattingValue = customConditional.FormattingValue,
                          OrderIndex = customConditional.OrderIndex,
                          ForColor = customConditional.ForColor,
                          CreatedUser = customConditional.CreatedUser,
                          UpdatedUser = customConditional.UpdatedUser,
                          CreatedAt = customConditional.CreatedAt,
                          UpdatedAt = customConditional.UpdatedAt
                      });
                // Sorting is applied to the projected OrderIndex and translated into the query, so
                // rows come back already in display order; ToList executes it.
                getCustomCondtional = custCondDetails.OrderBy(customConditionals => customConditionals.OrderIndex).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLogObj = new ErrorLogHandling();
                // The arguments are an empty first value, the "System" actor, the location path,
                // the stack trace, the message and a fixed description, matching the pattern used
                // by every catch in this class.
                errLogObj.SaveError("", "System", "CustomViewConditionalFormattingRepository/GetCustomViewConditionalFormattingByCustomViewID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get CustomView Conditional Formatting By CustomViewID");

                throw ex;
            }

            return getCustomCondtional;
        }
        /// <summary>
        /// Builds a new entity from the model and persists it through the inherited AddNew.
        /// ConditionalFormattingID, UpdatedUser and UpdatedAt are not copied, so the new row starts
        /// with only creation audit data.
        /// </summary>
        public void AddNewCustomViewConditionalFormatting(CustomViewConditionalFormattingModel customViewConditionalFormattingModel)
        {
            try
            {
                CustomViewConditionalFormatting newCustomViewConditionalFormatting = new CustomViewConditionalFormatting();
                newCustomViewConditionalFormatting.CustomViewID = customViewConditionalFormattingModel.CustomViewID;
                newCustomViewConditionalFormatting.ModuleColumnID = customViewConditionalFormattingModel.ModuleColumnID;
                newCustomViewConditionalFormatting.Condition = customViewConditionalFormattingModel.Condition;
                newCustomViewConditionalFormatting.ConditionType = customViewConditionalFormattingModel.ConditionType;
                newCustomViewConditionalFormatting.ConditionValue = customViewConditionalFormattingModel.ConditionValue;
                newCustomViewConditionalFormatting.ConditionValueTo = customViewConditionalFormattingModel.ConditionValueTo;
                newCustomViewConditionalFormatting.OrderIndex = customViewConditionalFormattingModel.OrderIndex;
                newCustomViewConditionalFormatting.ForColor = customViewConditionalFormattingModel.ForColor;
                newCustomViewConditionalFormatting.FormattingValue = customViewConditionalFormattingModel.FormattingValue;
                newCustomViewConditionalFormatting.CreatedUser = customViewConditionalFormattingModel.CreatedUser;
                // The creation time comes from the server's local clock, not from the model, so
                // any CreatedAt the caller supplies is ignored.
                newCustomViewConditionalFormatting.CreatedAt = DateTime.Now;
                base.AddNew(newCustomViewConditionalFormatting);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Entity Framework validation errors carry per-property details that the exception
                // message lacks, so they are flattened into text. Each line reads like "-
                // Property: "Condition", Error: "...".
                string errorMessages = string.Empty;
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
                var errLogObj = new ErrorLogHandling();
                // The flattened validation text goes into the description argument so the log
                // holds the property-level causes, and the exception is then rethrown to the
                // caller.
                errLogObj.SaveError("", "System", "CustomViewConditionalFormattingRepository/AddNewCustomViewConditionalFormatting", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLogObj = new ErrorLogHandling();
                errLogObj.SaveError("", "System", "CustomViewConditionalFormattingRepository/AddNewCustomViewConditionalFormatting", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }
        /// <summary>
        /// Overwrites an existing rule, located by ConditionalFormattingID, with the model's values
        /// and returns true. It returns false only when Entity Framework validation rejects the
        /// entity; other errors are logged and rethrown.
        /// </summary>
        public bool UpdateCustomViewConditionalFormatting(CustomViewConditionalFormattingModel customViewConditionalFormattingModel)
        {
            try
            {
                // The entity is loaded through the same context that Update uses, so it is tracked
                // there. If the ID matches no row, the variable is null and the next line throws,
                // which the general catch logs and rethrows.
                CustomViewConditionalFormatting updateCustomConditional = dataContext.CustomViewConditionalFormattings.FirstOrDefault(conditional => conditional.ConditionalFormattingID == customViewConditionalFormattingModel.ConditionalFormattingID);
                updateCustomConditional.CustomViewID = customViewConditionalFormattingModel.CustomViewID;
                updateCustomConditional.ModuleColumnID = customViewConditionalFormattingModel.ModuleColumnID;
                updateCustomConditional.Condition = customViewConditionalFormattingModel.Condition;
                updateCustomConditional.ConditionType = customViewConditionalFormattingModel.ConditionType;
                updateCustomConditional.OrderIndex = customViewConditionalFormattingModel.OrderIndex;
                updateCustomConditional.ForColor = customViewConditionalFormattingModel.ForColor;
                updateCustomConditional.ConditionValue = customViewConditionalFormattingModel.ConditionValue;
                updateCustomConditional.ConditionValueTo = customViewConditionalFormattingModel.ConditionValueTo;
                updateCustomConditional.FormattingValue = customViewConditionalFormattingModel.FormattingValue;
                // CreatedUser and CreatedAt are left untouched so the original creation audit
                // survives; only the update pair is stamped, using the local clock.
                updateCustomConditional.UpdatedUser = customViewConditionalFormattingModel.UpdatedUser;
                updateCustomConditional.UpdatedAt = DateTime.Now;
                base.Update(updateCustomConditional);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string errorMessages = string.Empty;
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
                var errLogObj = new ErrorLogHandling();
                errLogObj.SaveError("", "System", "CustomViewConditionalFormattingRepository/UpdateCustomViewConditionalFormatting", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // Unlike the add path, a validation failure here is swallowed after logging, so
                // callers must check the returned flag.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLogObj = new ErrorLogHandling();
                errLogObj.SaveError("", "System", "CustomViewConditionalFormattingRepository/UpdateCustomViewConditionalFormatting", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }
        /// <summary>
        /// Removes the rule with the given ID and returns true whether or not such a row existed;
        /// only an exception from lookup or deletion is logged and rethrown.
        /// </summary>
        public bool DeleteCustomViewConditionalFormatting(int conditionalFormattingID)
        {
            try
            {
                var customViewToDelete = GetBy(cv => cv.ConditionalFormattingID == conditionalFormattingID);

                // A missing row is treated as already deleted, so repeating a delete with the same
                // ID still returns true.
                if (customViewToDelete != null)
                {
                    Delete(customViewToDelete);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLogObj = new ErrorLogHandling();
                errLogObj.SaveError("", "System", "CustomViewConditionalFormattingRepository/DeleteCustomViewConditionalFormatting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete CustomView Conditional Formatting");
                throw ex;
            }
        }

        /// <summary>
        /// Fetches one rule by its ConditionalFormattingID and returns null when no row has that
        /// ID.
        /// </summary>
        public CustomViewConditionalFormattingModel GetCustomViewConditionalFormattingByFormattingID(int formattingID)
        {
            CustomViewConditionalFormattingModel getCustomCondtional = null;
            try
            {
                // Unlike the per-view read, this projection does not look up ModuleColumnName, so
                // that property keeps its default on the returned model.
                var custCondDetails = dataContext.CustomViewConditionalFormattings.Where(customeformatting => customeformatting.ConditionalFormattingID == formattingID).Select(customeformatting =>
                      new CustomViewConditionalFormattingModel
                      {
                          ConditionalFormattingID = customeformatting.ConditionalFormattingID,
                          CustomViewID = customeformatting.CustomViewID,
                          ModuleColumnID = customeformatting.ModuleColumnID,
                          Condition = customeformatting.Condition,
                          ConditionType = customeformatting.ConditionType,
                          ConditionValue = customeformatting.ConditionValue,
                          ConditionValueTo = customeformatting.ConditionValueTo,
                          FormattingValue = customeformatting.FormattingValue,
                          OrderIndex = customeformatting.OrderIndex,
                          ForColor = customeformatting.ForColor,
                          CreatedUser = customeformatting.CreatedUser,
                          UpdatedUser = customeformatting.UpdatedUser,
                          CreatedAt = customeformatting.CreatedAt,
                          UpdatedAt = customeformatting.UpdatedAt
                      });
                // FirstOrDefault runs the query and takes at most one row, so an unknown ID
                // produces null instead of an exception.
                getCustomCondtional = custCondDetails.FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLogObj = new ErrorLogHandling();
                errLogObj.SaveError("", "System", "CustomViewConditionalFormattingRepository/GetCustomViewConditionalFormattingByFormattingID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Custom View Conditional Formatting By Formatting ID");

                throw ex;
            }

            return getCustomCondtional;
        }
    }
}
