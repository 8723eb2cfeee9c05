/*
 * Reads, creates, updates and deletes prefilled form template rows through the repository's Entity
 * Framework context, turning each row into a PrefilledFromTemplateModel. Each read looks up the
 * status name and the email template name by ID inside the same query. The read, delete and
 * existence-check methods log any exception through ErrorLogHandling and then rethrow it. The add
 * and update methods log only entity validation failures and let other exceptions pass through
 * unlogged. IsPrefilledFromTemplateExists tests the same form and status pair that
 * GetAllPrefilledFromTemplateByWebformIDAndStatus reads by.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Works on PrefilledFormTemplate entities through the inherited dataContext and the base
    /// class's AddNew, Update, Delete and GetBy helpers, and returns PrefilledFromTemplateModel
    /// objects to callers.
    /// </summary>
    public class PrefilledFromTemplateRepository : BaseRepository<PrefilledFormTemplate, CalvoVioDBContext>, IPrefilledFromTemplateRepository
    {
        /// <summary>
        /// Get All Prefilled From Template
        /// </summary>
        /// <param name="formId"></param>
        /// <returns></returns>
        public IList<PrefilledFromTemplateModel> GetAllPrefilledFromTemplateByFormID(int formId)
        {
            
            try
            {
                // The whole projection, including both lookups, is built as one LINQ to Entities
                // query and runs when ToList is called. StatusName or EmailTemplateName comes back
                // null when no Status or EmailTemplate row has the matching ID.
                var result = dataContext.PrefilledFormTemplates.Where(prefilledFromTemplate => prefilledFromTemplate.WebFormID == formId)
                    .Select(prefilledFromTemplate => new PrefilledFromTemplateModel()
                            {
                                PrefilledFormTemplateID = prefilledFromTemplate.PrefilledFormTemplateID,
                                WebFormID = prefilledFromTemplate.WebFormID,
                                Status = prefilledFromTemplate.Status,

                                StatusName = dataContext.Status.Where(s => s.Id == prefilledFromTemplate.Status).Select(s => s.Name).FirstOrDefault(),

                                IsActive = prefilledFromTemplate.IsActive,
                                Template = prefilledFromTemplate.Template,

                                EmailTemplateName = dataContext.EmailTemplates.Where(s => s.EmailTemplateID == prefilledFromTemplate.Template).Select(s => s.EmailTemplateName).FirstOrDefault()
                            }).ToList();

                // ToList never yields null, so the list is returned as is. A form with no
                // templates gives an empty list, not null.
                return (IList<PrefilledFromTemplateModel>)(result == null ? null : result);
            }
            catch (Exception ex)
            {
                // The error is saved with a fixed "System" user and the method path, then rethrown
                // so callers still see the failure.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PrefilledFromTemplateRepository/GetAllPrefilledFromTemplateByFormID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Web Form Button By FormID");
                throw (ex);
            }
        }

        /// <summary>
        /// Gives one template for a form and status pair, mapped the same way as the list query, or
        /// null when no row matches both values.
        /// </summary>
        public PrefilledFromTemplateModel GetAllPrefilledFromTemplateByWebformIDAndStatus(int formId, int status)
        {

            try
            {
                // FirstOrDefault stops at the first matching row, so only one template is returned
                // even if several rows share this form and status.
                var result = dataContext.PrefilledFormTemplates.Where(prefilledFromTemplate => prefilledFromTemplate.WebFormID == formId && prefilledFromTemplate.Status==status)
                    .Select(prefilledFromTemplate => new PrefilledFromTemplateModel()
                    {
                        PrefilledFormTemplateID = prefilledFromTemplate.PrefilledFormTemplateID,
                        WebFormID = prefilledFromTemplate.WebFormID,
                        Status = prefilledFromTemplate.Status,

                        StatusName = dataContext.Status.Where(s => s.Id == prefilledFromTemplate.Status).Select(s => s.Name).FirstOrDefault(),

                        IsActive = prefilledFromTemplate.IsActive,
                        Template = prefilledFromTemplate.Template,

                        EmailTemplateName = dataContext.EmailTemplates.Where(s => s.EmailTemplateID == prefilledFromTemplate.Template).Select(s => s.EmailTemplateName).FirstOrDefault()
                    }).FirstOrDefault();

                return (PrefilledFromTemplateModel)(result == null ? null : result);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PrefilledFromTemplateRepository/GetAllPrefilledFromTemplateByFormID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Web Form Button By FormID");
                throw (ex);
            }
        }
        /// <summary>
        /// Get Prefilled From Template By PrefilledFromTemplateID
        /// </summary>
        /// <param name="prefilledFromTemplateID"></param>
        /// <returns></returns>
        public PrefilledFromTemplateModel GetPrefilledFromTemplateByPrefilledFromTemplateID(int prefilledFromTemplateID)
        {
            
            try
            {
                // Filters on the primary key, so at most one row is expected. The lookups fill
                // StatusName and EmailTemplateName as in the other reads.
                var result = dataContext.PrefilledFormTemplates.Where(prefilledFromTemplate => prefilledFromTemplate.PrefilledFormTemplateID == prefilledFromTemplateID).Select(prefilledFromTemplate => new PrefilledFromTemplateModel()
                            {
                                PrefilledFormTemplateID = prefilledFromTemplate.PrefilledFormTemplateID,
                                WebFormID = prefilledFromTemplate.WebFormID,
                                Status = prefilledFromTemplate.Status,
                                StatusName = dataContext.Status.Where(s => s.Id == prefilledFromTemplate.Status).Select(s => s.Name).FirstOrDefault(),

                                IsActive = prefilledFromTemplate.IsActive,
                                Template = prefilledFromTemplate.Template,
                                EmailTemplateName = dataContext.EmailTemplates.Where(s => s.EmailTemplateID == prefilledFromTemplate.Template).Select(s => s.EmailTemplateName).FirstOrDefault()
                            }).FirstOrDefault();

                // Null here means no template has that ID, and callers must handle it.
                return (PrefilledFromTemplateModel)(result == null ? null : result);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PrefilledFromTemplateRepository/GetPrefilledFromTemplateByPrefilledFromTemplateID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetPrefilledFromTemplateByPrefilledFromTemplateID");
                throw (ex);
            }
        }
        /// <summary>
        /// Save
        /// </summary>
        /// <param name="prefilledFromTemplateModel"></param>
        /// <returns></returns>
        public int AddNewPrefilledFromTemplates(PrefilledFromTemplateModel prefilledFromTemplateModel)
        {
            PrefilledFormTemplate PrefilledFormTemplate;
            try
            {

                // Builds a new entity field by field from the model. CreatedAt and CreatedUser are
                // set here, not taken from the model.
                PrefilledFormTemplate = new PrefilledFormTemplate();
                PrefilledFormTemplate.PrefilledFormTemplateID = prefilledFromTemplateModel.PrefilledFormTemplateID;

                PrefilledFormTemplate.Status = prefilledFromTemplateModel.Status;
                PrefilledFormTemplate.IsActive = prefilledFromTemplateModel.IsActive;
                PrefilledFormTemplate.Template = prefilledFromTemplateModel.Template;
                
                PrefilledFormTemplate.WebFormID = prefilledFromTemplateModel.WebFormID;


                PrefilledFormTemplate.CreatedAt = DateTime.Now;
                // The creator is taken from the current session's user ID, not from the model.
                PrefilledFormTemplate.CreatedUser = SessionHelper.UserID;
                // The base class's AddNew receives the entity. The ID returned below is read from
                // the entity afterwards, so it is whatever value AddNew leaves on it.
                AddNew(PrefilledFormTemplate);
                return PrefilledFormTemplate.PrefilledFormTemplateID;
            }
            catch (DbEntityValidationException exception)
            {
                // A validation failure lists the properties that broke the rules, and these are
                // flattened into one text for the log.
                string errorMessages = String.Empty;
                foreach (DbEntityValidationResult result in exception.EntityValidationErrors)
                {
                    // The header is reassigned for each entity result, naming the entity type and
                    // its state, for example Added.
                    errorMessages = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (DbValidationError error in result.ValidationErrors)
                    {
                        // Each property error adds one line, for example - Property: "Template",
                        // Error: "...".
                        errorMessages += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PrefilledFromTemplateRepository/AddNewPrefilledFromTemplates", exception.StackTrace.ToString(), exception.Message.ToString(), errorMessages);
                throw (exception);
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown here without an error log
                // entry.
                throw (ex);
            }


        }
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="prefilledFromTemplateModel"></param>
        /// <returns></returns>
        public bool UpdatePrefilledFromTemplates(PrefilledFromTemplateModel prefilledFromTemplateModel)
        {
            PrefilledFormTemplate PrefilledFormTemplate;
            try
            {
                 // Loads the stored row by its ID through the context. It must exist before any
                 // field is changed.
                 PrefilledFormTemplate = dataContext.PrefilledFormTemplates.FirstOrDefault(prefilledFormTemplateobj => prefilledFormTemplateobj.PrefilledFormTemplateID == prefilledFromTemplateModel.PrefilledFormTemplateID);
                 if(PrefilledFormTemplate!=null)
                 {
                     // Only Status, IsActive, Template and the creation fields are copied.
                     // WebFormID keeps its stored value, so an update never moves a template to
                     // another form.
                     PrefilledFormTemplate.PrefilledFormTemplateID = prefilledFromTemplateModel.PrefilledFormTemplateID;

                     PrefilledFormTemplate.Status = prefilledFromTemplateModel.Status;
                     PrefilledFormTemplate.IsActive = prefilledFromTemplateModel.IsActive;
                     PrefilledFormTemplate.Template = prefilledFromTemplateModel.Template;

                     // CreatedAt and CreatedUser are overwritten from the model's CreatedAt and
                     // UpdatedUser, so the caller must fill both values.
                     PrefilledFormTemplate.CreatedAt = prefilledFromTemplateModel.CreatedAt;
                     PrefilledFormTemplate.CreatedUser = prefilledFromTemplateModel.UpdatedUser;
                     // The changed tracked entity goes to the base class's Update, and true
                     // reports that a row was found.
                     Update(PrefilledFormTemplate);
                     return true;
                 }
                 // False means no row had the given ID and nothing was changed.
                 return false;

            }
            catch (DbEntityValidationException exception)
            {
                string errorMessages = String.Empty;
                foreach (DbEntityValidationResult result in exception.EntityValidationErrors)
                {
                    errorMessages = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (DbValidationError error in result.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PrefilledFromTemplateRepository/UpdatePrefilledFromTemplates", exception.StackTrace.ToString(), exception.Message.ToString(), errorMessages);
                throw (exception);
            }
            catch (Exception ex)
            {
                throw (ex);
            }


        }
        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="prefilledFromTemplateID"></param>
        /// <returns></returns>
        public bool DeletePrefilledFromTemplates(int prefilledFromTemplateID)
        {
            PrefilledFormTemplate PrefilledFormTemplate;
            try
            {
                // Finds the row through the base class's GetBy with a predicate on the primary
                // key.
                PrefilledFormTemplate = GetBy(cp => cp.PrefilledFormTemplateID == prefilledFromTemplateID);
                if(PrefilledFormTemplate!=null)
                {
                    // Delete runs only when a row was found, so a missing ID returns false instead
                    // of throwing.
                    Delete(PrefilledFormTemplate);
                    return true;
                }
                return false;
                
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PrefilledFromTemplateRepository/DeletePrefilledFromTemplates", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Web Form Buttons");
                throw (ex);
            }
        }
        /// <summary>
        /// Check whether a template with the same status exists for the form.
        /// </summary>
        /// <param name="webFormID"></param>
        /// <param name="preFilledFormModel"></param>
        /// <returns></returns>
        public bool IsPrefilledFromTemplateExists(int webFormID, PrefilledFromTemplateModel  preFilledFormModel)
        {
            PrefilledFormTemplate prefilledFormModelResults;
            try
            {
                // Looks for any row with the model's status on the given form. The form ID comes
                // from the separate webFormID argument, not from the model's WebFormID.
                prefilledFormModelResults = dataContext.PrefilledFormTemplates.Where(sr => sr.Status==preFilledFormModel.Status && sr.WebFormID==webFormID).FirstOrDefault();
                if (prefilledFormModelResults!= null)
                {
                    // Because the query already filtered on webFormID, a found row has the same
                    // form ID, so this branch gives true for any match.
                    if (prefilledFormModelResults.WebFormID == webFormID)
                    {
                         return true;
                    } 
                    else
                    {
                        return false;
                    }
                }
                // No row with that form and status was found, so no template with that status
                // exists for the form yet.
                return false;
            }
            catch (Exception ex)
            {
                // As in the reads, the error is logged with the method path and then rethrown.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PrefilledFromTemplateRepository/IsPrefilledFromTemplateExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Prefilled From Template Exists");
                throw (ex);
            }
        }
    }
}
