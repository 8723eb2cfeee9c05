/*
 * Reads and writes web form custom field records through the Entity Framework context inherited
 * from BaseRepository, converting between the WebFormCustomField entity and the
 * WebFormCustomFieldModel DTO. The two read methods build the DTO inside the LINQ query, so only
 * the listed columns travel back. The three write methods look up or create an entity, copy values
 * from the DTO, and hand it to the base AddNew, Update or Delete. Failures are written through
 * ErrorLogHandling.SaveError, with entity validation errors expanded into a readable text, and are
 * then passed on to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Entity.Validation;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Fields and helpers used below but not declared here, namely dataContext, AddNew, Update,
    /// Delete and GetBy, come from BaseRepository with WebFormCustomField as the entity and
    /// CalvoVioDBContext as the context.
    /// </summary>
    public class WebFormCustomFieldRepository : BaseRepository<WebFormCustomField, CalvoVioDBContext>, IWebFormCustomFieldRepository
    {
        /// <summary>
        /// Returns every field linked to one template, sorted by Delta ascending, or an empty list
        /// when none match. For example, fields with Delta 3, 1 and 2 come back in the order 1, 2,
        /// 3.
        /// </summary>
        public IList<WebFormCustomFieldModel> GetAllWebFormCustomFieldTemplateByTemplateID(int webformCustomFieldTemplateID)
        {
            IList<WebFormCustomFieldModel> webFormCustomFieldModelObj;
            ErrorLogHandling errorLogObj;
            try
            {
                // ToList makes the query run here, inside the try block, so a database failure
                // reaches the catch below rather than surfacing later when the caller enumerates
                // the list.
                webFormCustomFieldModelObj = dataContext.WebFormCustomFields.Where(formField => formField.WebFormCustomFieldTemplateID == webformCustomFieldTemplateID)
                                     .Select(formFields => new WebFormCustomFieldModel
                                     {
                                         WebFormCustomFieldID = formFields.WebFormCustomFieldID,
                                         WebFormID = formFields.WebFormID,
                                         WebFormCustomFieldTemplateID = formFields.WebFormCustomFieldTemplateID,
                                         Label = formFields.Label,
                                         Description = formFields.Description,
                                         Required = formFields.Required,
                                         Type = formFields.Type,
                                         Regexp = formFields.Regexp,
                                         ValidationCallback = formFields.ValidationCallback,
                                         Xpath = formFields.Xpath,
                                         Multiple = formFields.Multiple,
                                         Delta = formFields.Delta,
                                         Options = formFields.Options
                                     }).OrderBy(formFields => formFields.Delta).ToList();

            }
            catch (Exception ex)
            {

                // The error is logged under the fixed user "System" with its stack trace and
                // message, then thrown again, so callers still see the failure.
                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "WebFormCustomFieldRepository/GetAllWebFormCustomFieldByWebFormID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All WebForm Custom Field By Web Form ID");
                throw ex;
            }
            return webFormCustomFieldModelObj;

        }

        /// <summary>
        /// Returns the single field with the given ID as a DTO, or null when no row has that ID.
        /// </summary>
        public WebFormCustomFieldModel GetWebFormCustomFieldByWebFromCustomFieldID(int webFormCustomFieldID)
        {
            WebFormCustomFieldModel webFormCustomFieldObj;
            ErrorLogHandling errorLogObj;
            try
            {
                // FirstOrDefault both runs the query and supplies the null result, so callers must
                // check for null before using the model.
                webFormCustomFieldObj = dataContext.WebFormCustomFields.Where(formField => formField.WebFormCustomFieldID == webFormCustomFieldID)
                                     .Select(formFields => new WebFormCustomFieldModel
                                     {
                                         WebFormCustomFieldID = formFields.WebFormCustomFieldID,
                                         WebFormID = formFields.WebFormID,
                                         WebFormCustomFieldTemplateID = formFields.WebFormCustomFieldTemplateID,
                                         Label = formFields.Label,
                                         Description = formFields.Description,
                                         Required = formFields.Required,
                                         Type = formFields.Type,
                                         Regexp = formFields.Regexp,
                                         ValidationCallback = formFields.ValidationCallback,
                                         Xpath = formFields.Xpath,
                                         Multiple = formFields.Multiple,
                                         Delta = formFields.Delta,
                                         Options = formFields.Options
                                     })
                                     .FirstOrDefault();

            }
            catch (Exception ex)
            {

                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "WebFormCustomFieldRepository/GetWebFormCustomFieldByWebFromCustomFieldID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Web Form Custom Field By Web From Custom Field ID");
                throw ex;
            }
            return webFormCustomFieldObj;
        }


        /// <summary>
        /// Creates a new field row from the DTO and returns its ID. WebFormCustomFieldID is not
        /// copied from the model, and UpdatedAt is left unset while only CreatedAt is stamped.
        /// </summary>
        public int AddNewWebFormCustomFields(WebFormCustomFieldModel webFormCustomFieldModel)
        {
            WebFormCustomField webFormCustomField;
            string exceptionRecord;
            ErrorLogHandling errorLogObj;
            try
            {
                webFormCustomField = new WebFormCustomField();
                webFormCustomField.WebFormID = webFormCustomFieldModel.WebFormID;
                webFormCustomField.WebFormCustomFieldTemplateID = webFormCustomFieldModel.WebFormCustomFieldTemplateID;
                webFormCustomField.Label = webFormCustomFieldModel.Label;
                webFormCustomField.Description = webFormCustomFieldModel.Description;
                webFormCustomField.Required = webFormCustomFieldModel.Required;
                webFormCustomField.Type = webFormCustomFieldModel.Type;
                webFormCustomField.Regexp = webFormCustomFieldModel.Regexp;
                webFormCustomField.ValidationCallback = webFormCustomFieldModel.ValidationCallback;
                webFormCustomField.Xpath = webFormCustomFieldModel.Xpath;
                webFormCustomField.Multiple = webFormCustomFieldModel.Multiple;
                webFormCustomField.Delta = webFormCustomFieldModel.Delta;
                webFormCustomField.Options = webFormCustomFieldModel.Options;
                // The creation time is the server's local clock, not UTC.
                webFormCustomField.CreatedAt = DateTime.Now;
                // The model's CreateUser and UpdateUser both go onto the new row, so the
                // updated-by column is filled at creation time too.
                webFormCustomField.CreatedUser = webFormCustomFieldModel.CreateUser;
                webFormCustomField.UpdatedUser = webFormCustomFieldModel.UpdateUser;


                AddNew(webFormCustomField);
                // The ID is read from the entity after AddNew returns. It is the stored key only
                // if AddNew saved the row and the generated key was written back; otherwise it
                // keeps the default 0.
                return webFormCustomField.WebFormCustomFieldID;
            }
            catch (DbEntityValidationException dbex)
            {
                // Turns Entity Framework validation failures into text for the error log. The text
                // has a header naming the entity type and its state, and below it one line per
                // failing property, such as - Property: "Label", Error: followed by that
                // property's message.
                exceptionRecord = string.Empty;
                foreach (var validationErrors in dbex.EntityValidationErrors)
                {
                    exceptionRecord = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        exceptionRecord += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // The built validation text goes in as the detail argument in place of a fixed
                // description, and then the exception is thrown again.
                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "WebFormCustomFieldRepository/AddNewWebFormCustomFields", dbex.StackTrace.ToString(), dbex.Message.ToString(), exceptionRecord);
                throw dbex;
            }
            catch (Exception ex)
            {
                // Any other failure is thrown again without being logged in this method.
                throw ex;
            }


        }

        /// <summary>
        /// Overwrites an existing field with the DTO's values and returns true. A failure always
        /// comes back as an exception, never as false. CreatedAt and CreatedUser are not touched.
        /// </summary>
        public bool UpdateWebFormCustomFields(WebFormCustomFieldModel webFormCustomFieldModel)
        {
            WebFormCustomField webFormCustomFieldObj;
            string exceptionRecord;
            ErrorLogHandling errorLogObj;
            try
            {
                // The entity is loaded from the context so that Update works on the instance the
                // context is already tracking. If no row has the ID, this yields null, and the
                // next assignment throws a NullReferenceException, which the general catch passes
                // on.
                webFormCustomFieldObj = dataContext.WebFormCustomFields.FirstOrDefault(webformcustomfieldobj => webformcustomfieldobj.WebFormCustomFieldID == webFormCustomFieldModel.WebFormCustomFieldID);
                // The value assigned here equals the ID used in the lookup, so the key does not
                // change.
                webFormCustomFieldObj.WebFormCustomFieldID = webFormCustomFieldModel.WebFormCustomFieldID;
                webFormCustomFieldObj.WebFormID = webFormCustomFieldModel.WebFormID;
                webFormCustomFieldObj.WebFormCustomFieldTemplateID = webFormCustomFieldModel.WebFormCustomFieldTemplateID;
                webFormCustomFieldObj.Label = webFormCustomFieldModel.Label;
                webFormCustomFieldObj.Description = webFormCustomFieldModel.Description;
                webFormCustomFieldObj.Required = webFormCustomFieldModel.Required;
                webFormCustomFieldObj.Type = webFormCustomFieldModel.Type;
                webFormCustomFieldObj.Regexp = webFormCustomFieldModel.Regexp;
                webFormCustomFieldObj.ValidationCallback = webFormCustomFieldModel.ValidationCallback;
                webFormCustomFieldObj.Xpath = webFormCustomFieldModel.Xpath;
                webFormCustomFieldObj.Multiple = webFormCustomFieldModel.Multiple;
                webFormCustomFieldObj.Delta = webFormCustomFieldModel.Delta;
                webFormCustomFieldObj.Options = webFormCustomFieldModel.Options;
                webFormCustomFieldObj.UpdatedUser = webFormCustomFieldModel.UpdateUser;
                // As on insert, the timestamp is the server's local time.
                webFormCustomFieldObj.UpdatedAt = DateTime.Now;

                // The entity is handed to the base Update, and any save or validation failure
                // raised there reaches the catches below.
                Update(webFormCustomFieldObj);
                return true;
            }
            catch (DbEntityValidationException dbex)
            {
                exceptionRecord = string.Empty;
                foreach (var validationErrors in dbex.EntityValidationErrors)
                {
                    exceptionRecord = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        exceptionRecord += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // Logs the same validation text format as the insert path, under this method's
                // label, before throwing again.
                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "WebFormCustomFieldRepository/UpdateWebFormCustomFields", dbex.StackTrace.ToString(), dbex.Message.ToString(), exceptionRecord);
                throw dbex;
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// Deletes the field with the given ID if it exists. True is returned both when a row was
        /// found and passed to Delete and when no row matched, so the result does not tell these
        /// cases apart.
        /// </summary>
        public bool DeleteWebFormCustomFields(int webFormCustomFieldID)
        {
            WebFormCustomField webFormCustomField;
            ErrorLogHandling errorLogObj;
            try
            {
                // GetBy is given the condition as a lambda, and a null result means no row
                // matched, which is handled by skipping the delete.
                webFormCustomField = GetBy(wfc => wfc.WebFormCustomFieldID == webFormCustomFieldID);
                if (webFormCustomField != null)
                {
                    Delete(webFormCustomField);
                }
                return true;

            }
            catch (Exception ex)
            {

                // Lookup or delete failures are logged with a fixed description and then thrown
                // again to the caller.
                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "WebFormCustomFieldRepository/DeleteWebFormCustomFields", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Web Form Custom Fields");
                throw ex;
            }

        }



    }
}
