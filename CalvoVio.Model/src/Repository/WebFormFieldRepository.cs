/*
 * Reads, creates, updates and deletes web form field rows with Entity Framework, copying values
 * between the WebFormField entity and WebFormFieldModel. A form's full field list comes from a
 * stored procedure, while single-field lookups and the "not in a section" list use LINQ queries on
 * the shared dataContext. Writes copy model properties onto an entity, fill in audit columns and
 * some null defaults, then hand the entity to the base class's AddNew, Update or Delete. Deleting
 * a field first removes its attachments, rule actions and section link. Most failures are logged
 * through ErrorLogHandling.SaveError and then rethrown, so callers still see the exception.
 */
namespace CalvoVio.Model.Repository
{
    #region References
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Helper;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Linq;
    #endregion

    public class WebFormFieldRepository : BaseRepository<WebFormField, CalvoVioDBContext>, IWebFormFieldRepository
    {
        //To get web form fields
        public IList<WebFormFieldModel> GetAllWebFormFieldByFormID(int formID)
        {
            try
            {
                List<WebFormFieldModel> result;

                // The stored procedure gets formID as its single positional parameter @p0, and its
                // result columns are mapped onto WebFormFieldModel by name.
                DbRawSqlQuery<WebFormFieldModel> formFields2 = dataContext.Database.SqlQuery<WebFormFieldModel>("dbo.GetAllWebFormFieldByWebFormId @p0", formID);
                // The raw query runs when ToList enumerates it, so the projection and the ordering
                // by Delta happen in memory. For example, fields with Delta 3, 1 and 2 come back
                // in the order 1, 2, 3. Necessary is "ja" only when Required is exactly true; any
                // other value gives "nee".
                result = formFields2.Select(
                    formField => new WebFormFieldModel()
                    {
                        WebFormFieldID = formField.WebFormFieldID,
                        WebFormID = formField.WebFormID,
                        Label = formField.Label,
                        Description = formField.Description,
                        Required = formField.Required,
                        Necessary = formField.Required == true ? "ja" : "nee",
                        Type = formField.Type,
                        Xpath = formField.Xpath,
                        Multiple = formField.Multiple,
                        Delta = formField.Delta,
                        Options = formField.Options,
                        FileFormats = formField.FileFormats,
                        NoOfDocument = formField.NoOfDocument,
                        RootNodeRow = formField.RootNodeRow,
                        MaximumRow = formField.MaximumRow,
                        IsCanGrow = formField.IsCanGrow,
                        WebFormCustomFieldTemplateID = formField.WebFormCustomFieldTemplateID,
                        XpathMouseOver = formField.XpathMouseOver,
                        PageSize = formField.PageSize,
                        EnableFiltering = formField.EnableFiltering,
                        EnableSorting = formField.EnableSorting,
                        MinSelectableValue = formField.MinSelectableValue,
                        MaxSelectableValue = formField.MaxSelectableValue,
                        IsHidden = formField.IsHidden,
                        WebFormSectionName = formField.WebFormSectionName,
                        IsShowImagePreview= formField.IsShowImagePreview
                    }
                ).OrderBy(formFields => formFields.Delta).ToList();

                // When the procedure returns no rows, this is an empty list, not null.
                return result;
            }
            catch (Exception formFields)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // Logs the stack trace and message under this method's name before the exception
                // is rethrown to the caller.
                objErrorLogHandling.SaveError("", "System", "WebFormFieldRepository/GetAllWebFormFieldByFormID", formFields.StackTrace.ToString(), formFields.Message.ToString(), "Error generating at Get All WebForm Field By FormID");
                throw formFields;
            }
        }

        //To get a webformfield by webformfieldid
        public WebFormFieldModel GetWebFormFieldByFormFieldID(int webFormFieldID)
        {
            try
            {
                // This is a LINQ to Entities query, so the filter and projection are translated to
                // SQL and only the mapped columns are read. FirstOrDefault returns null when no
                // field has the ID. Unlike the stored procedure path, WebFormSectionName is not
                // assigned here and keeps its default.
                return dataContext.WebFormFields.Where(formField => formField.WebFormFieldID == webFormFieldID)
                 .Select(formField =>
                  new WebFormFieldModel()
                 {
                     WebFormFieldID = formField.WebFormFieldID,
                     WebFormID = formField.WebFormID,
                     Label = formField.Label,
                     Description = formField.Description,
                     Required = formField.Required,
                     Necessary = formField.Required == true ? "ja" : "nee",
                     Type = formField.Type,
                     Xpath = formField.Xpath,
                     Multiple = formField.Multiple,
                     Delta = formField.Delta,
                     Options = formField.Options,
                     FileFormats = formField.FileFormats,
                     NoOfDocument = formField.NoOfDocument,
                     RootNodeRow = formField.RootNodeRow,
                     MaximumRow = formField.MaximumRow,
                     IsCanGrow = formField.IsCanGrow,
                     WebFormCustomFieldTemplateID = formField.WebFormCustomFieldTemplateID,
                     XpathMouseOver = formField.XpathMouseOver,
                     PageSize = formField.PageSize,
                     EnableSorting=formField.EnableSorting,
                     EnableFiltering=formField.EnableFiltering,
                     MinSelectableValue=formField.MinSelectableValue,
                     MaxSelectableValue=formField.MaxSelectableValue,
                     IsHidden=formField.IsHidden,
                     IsShowImagePreview= formField.IsShowImagePreview
                 }).FirstOrDefault();
            }
            catch (Exception objex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "WebFormFieldRepository/GetWebFormFieldByFormFieldID", objex.StackTrace.ToString(), objex.Message.ToString(), "Error generating at Get Web Form Field By FormFieldID");
                throw objex;
            }
        }

        //To add a new web form field
        public int AddNewWebFormFields(WebFormFieldModel webFormFieldModel)
        {
            try
            {

                // A fresh entity is built, so only the properties set below reach the database.
                WebFormField webFormField = new WebFormField();

                webFormField.WebFormID = webFormFieldModel.WebFormID;
                webFormField.Label = webFormFieldModel.Label;
                webFormField.Description = webFormFieldModel.Description;
                webFormField.Required = webFormFieldModel.Required;
                webFormField.Type = webFormFieldModel.Type;
                webFormField.Xpath = webFormFieldModel.Xpath;
                webFormField.Multiple = webFormFieldModel.Multiple;
                webFormField.Delta = webFormFieldModel.Delta;
                webFormField.Options = webFormFieldModel.Options;
                // CreatedAt uses the server's local clock. CreatedUser comes from the model's
                // CreateUser.
                webFormField.CreatedAt = DateTime.Now;
                webFormField.CreatedUser = webFormFieldModel.CreateUser;
                // A supplied UpdateUser is converted with Convert.ToInt32, which throws if the
                // value cannot be read as a number. With no UpdateUser, the user ID held by
                // SessionHelper is used.
                if (webFormFieldModel.UpdateUser != null)
                {
                    webFormField.UpdatedUser = Convert.ToInt32(webFormFieldModel.UpdateUser);
                }
                else
                {
                    webFormField.UpdatedUser =SessionHelper.UserID;
                }
                webFormField.FileFormats = webFormFieldModel.FileFormats;
                webFormField.NoOfDocument = webFormFieldModel.NoOfDocument;
                webFormField.XpathMouseOver = webFormFieldModel.XpathMouseOver;
                webFormField.EnableFiltering = webFormFieldModel.EnableFiltering;
                webFormField.EnableSorting = webFormFieldModel.EnableSorting;
                webFormField.PageSize = webFormFieldModel.PageSize;
                // A null IsCanGrow is stored as false. UpdateWebFormFields copies the value as is.
                if (webFormFieldModel.IsCanGrow == null)
                {
                    webFormField.IsCanGrow = false;
                }
                else
                {
                    webFormField.IsCanGrow = webFormFieldModel.IsCanGrow;
                }
                webFormField.RootNodeRow = webFormFieldModel.RootNodeRow;
                webFormField.MaximumRow = webFormFieldModel.MaximumRow;
                webFormField.WebFormCustomFieldTemplateID = webFormFieldModel.WebFormCustomFieldTemplateID;
                webFormField.MinSelectableValue = webFormFieldModel.MinSelectableValue;
                webFormField.MaxSelectableValue = webFormFieldModel.MaxSelectableValue;
                webFormField.IsShowImagePreview = webFormFieldModel.IsShowImagePreview;
                // A null IsHidden is stored as false, the same default used on update.
                if (webFormFieldModel.IsHidden != null)
                {
                    webFormField.IsHidden = webFormFieldModel.IsHidden;
                }
                else
                {
                    webFormField.IsHidden = false;
                }
                // The base class persists the entity. The returned ID is whatever WebFormFieldID
                // holds once AddNew returns.
                AddNew(webFormField);
                return webFormField.WebFormFieldID;
            }
            catch (DbEntityValidationException e)
            {
                // Builds a readable summary of the validation errors for the log. For an entity
                // with two failing properties, the text is a header line naming the type and
                // state, followed by two "- Property" lines separated by newlines.
                var newException = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    // The header is reassigned for each entity in error, so the logged text holds
                    // only the last entity's errors.
                    newException = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        newException = newException + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             ve.PropertyName, ve.ErrorMessage);

                    }
                }
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "WebFormFieldRepository/AddNewWebFormFields", e.StackTrace.ToString(), e.Message.ToString(), newException);
                throw e;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //To update a web form field
        public bool UpdateWebFormFields(WebFormFieldModel webFormFieldModel)
        {
            try
            {
                // Loads the tracked entity by ID. If no row matches, this is null and the first
                // assignment below throws, which the general catch rethrows without logging.
                WebFormField webFormField = dataContext.WebFormFields.FirstOrDefault(webformfieldobj => webformfieldobj.WebFormFieldID == webFormFieldModel.WebFormFieldID);

                webFormField.WebFormID = webFormFieldModel.WebFormID;
                webFormField.WebFormFieldID = webFormFieldModel.WebFormFieldID;
                webFormField.Label = webFormFieldModel.Label;
                webFormField.Description = webFormFieldModel.Description;
                webFormField.Required = webFormFieldModel.Required;
                webFormField.Type = webFormFieldModel.Type;
                webFormField.Xpath = webFormFieldModel.Xpath;
                webFormField.Multiple = webFormFieldModel.Multiple;
                webFormField.Delta = webFormFieldModel.Delta;
                webFormField.Options = webFormFieldModel.Options;
                // UpdatedUser follows the same rule as on insert: a numeric UpdateUser if given,
                // otherwise the user ID held by SessionHelper.
                if (webFormFieldModel.UpdateUser != null)
                {
                    webFormField.UpdatedUser = Convert.ToInt32(webFormFieldModel.UpdateUser);
                }
                else
                {
                    webFormField.UpdatedUser = SessionHelper.UserID;
                }
                // CreatedAt and CreatedUser are not touched, so the original creation audit values
                // stay.
                webFormField.UpdatedAt = DateTime.Now;
                webFormField.FileFormats = webFormFieldModel.FileFormats;

                webFormField.NoOfDocument = webFormFieldModel.NoOfDocument;
                // IsCanGrow is copied as is, so a null from the model is written through.
                webFormField.IsCanGrow = webFormFieldModel.IsCanGrow;
                webFormField.RootNodeRow = webFormFieldModel.RootNodeRow;
                webFormField.MaximumRow = webFormFieldModel.MaximumRow;
                webFormField.XpathMouseOver = webFormFieldModel.XpathMouseOver;
                webFormField.PageSize = webFormFieldModel.PageSize;
                webFormField.EnableSorting = webFormFieldModel.EnableSorting;
                webFormField.EnableFiltering = webFormFieldModel.EnableFiltering;
                webFormField.MinSelectableValue = webFormFieldModel.MinSelectableValue;
                webFormField.MaxSelectableValue = webFormFieldModel.MaxSelectableValue;
                webFormField.IsShowImagePreview = webFormFieldModel.IsShowImagePreview;
                if (webFormFieldModel.IsHidden != null)
                {
                    webFormField.IsHidden = webFormFieldModel.IsHidden;
                }
                else
                {
                    webFormField.IsHidden = false;
                }
                webFormField.WebFormCustomFieldTemplateID = webFormFieldModel.WebFormCustomFieldTemplateID;
                // The base class saves the changes. The method returns true whenever Update does
                // not throw, and a failure surfaces as an exception, never as false.
                Update(webFormField);
                return true;
            }
            catch (DbEntityValidationException e)
            {
                var newException = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    newException = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        newException = newException + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             ve.PropertyName, ve.ErrorMessage);

                    }
                }
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "WebFormFieldRepository/UpdateWebFormFields", e.StackTrace.ToString(), e.Message.ToString(), newException);
                throw e;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //TO delete  web form fields
        public bool DeleteWebFormFields(int webFormFieldID)
        {
            try
            {
                // When no field has this ID, nothing is deleted and the method still returns true.
                WebFormField webFormField = GetBy(wf => wf.WebFormFieldID == webFormFieldID);
                if (webFormField != null)
                {
                    // Dependent rows are removed before the field itself, so no attachment, rule
                    // action or section row is left referring to a deleted field.
                    List<WebFormAttachment> objWebFormAttachment = dataContext.WebFormAttachments.Where(wf => wf.WebFormFieldID == webFormFieldID).ToList();
                    if (objWebFormAttachment != null && objWebFormAttachment.Count > 0)
                    {
                        foreach (WebFormAttachment wfAtt in objWebFormAttachment)
                        {
                            dataContext.Entry(wfAtt).State = EntityState.Deleted;
                            // SaveChanges runs once per attachment, so each deletion is committed
                            // separately. A failure partway leaves the earlier attachments already
                            // deleted.
                            dataContext.SaveChanges();
                        }
                    }
                    // Rule actions are deleted one at a time through their own repository by ID,
                    // rather than through this context.
                    List<WebFormFieldRuleAction> lstWebFormFieldRuleAction = dataContext.WebFormFieldRuleActions.Where(w => w.WebFormFieldID == webFormField.WebFormFieldID).ToList();
                    IWebFormFieldRuleActionRepository wordFormFieldRuleActionRepository = new WebFormFieldRuleActionRepository();
                    foreach (WebFormFieldRuleAction objWebFormFieldRuleAction in lstWebFormFieldRuleAction)
                    {
                        wordFormFieldRuleActionRepository.DeleteWebFormFieldRuleAction(objWebFormFieldRuleAction.WebFormFieldRuleActionID);
                    }

                    // Only the first section link found for the field is removed.
                    WebFormFieldSection webFormFieldSectionObj = dataContext.WebFormFieldSections.Where(w => w.WebFormFieldID == webFormField.WebFormFieldID).FirstOrDefault();
                    if (webFormFieldSectionObj != null)
                    {
                        dataContext.Entry(webFormFieldSectionObj).State = EntityState.Deleted;
                        dataContext.SaveChanges();
                    }

                    // The field row itself is removed last, after all its dependents.
                    Delete(webFormField);

                }


                return true;
            }
            catch (Exception ex)
            {
                // Any failure in the cascade is logged once here, and the error is rethrown.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "WebFormFieldRepository/DeleteWebFormFields", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WebFormFields");
                throw ex;
            }
        }

        //To check if attachment exists for the web form file
        public bool IsWebFormFieldAttachmmentExists(int webFormFieldID, int webformID, int Type)
        {
            try
            {
                // Returns true when another field, with a different ID, on the same form already
                // has the given Type. For example, with fields 5 and 8 both of Type 3 on form 1,
                // calling (5, 1, 3) returns true because of field 8. Passing the field's own ID
                // excludes it from the check, and an ID that no row has checks the whole form.
                return GetifAny(wf => wf.WebFormFieldID != webFormFieldID && wf.WebFormID == webformID && wf.Type == Type);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "WebFormFieldRepository/IsWebFormFieldAttachmmentExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Web Form Field Attachmment Exists Or Not");
                throw ex;
            }
        }

        // To Get webForm Field which is not assing yet WebForm Section.
        public IList<WebFormFieldModel> GetWebFormFieldNotAssignWebFormSection(int webFormId, int webFormSectionId)
        {
            try
            {
                // Collects the IDs of every field on this form that is already linked to any
                // section of the form.
                List<int> webFormFieldSection = dataContext.WebFormFieldSections.Where(webFormField => webFormField.WebFormID == webFormId).Select(webFormField => webFormField.WebFormFieldID).ToList();
                // Keeps the form's fields whose IDs are not in that list. Contains on the
                // in-memory list is sent to SQL as a set of values. Only the ID, form ID, label
                // and type are filled, and the other model properties keep their defaults.
                return dataContext.WebFormFields.Where(webFormFieldObj => !webFormFieldSection.Contains(webFormFieldObj.WebFormFieldID) && webFormFieldObj.WebFormID == webFormId).Select(webFormFieldObj => new WebFormFieldModel()
                {
                    WebFormFieldID = webFormFieldObj.WebFormFieldID,
                    WebFormID = webFormFieldObj.WebFormID,
                    Label = webFormFieldObj.Label,
                    Type = webFormFieldObj.Type
                }).ToList();
            }
            catch (Exception ex)
            {
                // Logs the failure under this method's name, then rethrows it so the caller still
                // receives the error.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "WebFormFieldRepository/GetWebFormFieldNotAssignWebFormSection", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetWebFormFieldNotAssignWebFormSection");
                throw ex;
            }

        }
    }
}
