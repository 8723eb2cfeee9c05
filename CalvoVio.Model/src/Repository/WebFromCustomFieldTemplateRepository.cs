/*
 * Moves web form custom field templates between the database and WebFromCustomFieldTemplateModel
 * objects. Reads use the inherited dataContext with a LINQ projection into models, while add and
 * update copy model fields onto an entity and hand it to the inherited AddNew or Update. Delete
 * and the name check go through the inherited GetBy and GetifAny helpers. Failures are recorded
 * through ErrorLogHandling.SaveError with a repository/method path and then rethrown, except the
 * generic catch in add and update, which rethrows without logging.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository over the WebFormCustomFieldTemplate entity, with dataContext and the AddNew,
    /// Update, Delete, GetBy and GetifAny helpers coming from BaseRepository, and exposed through
    /// IWebFromCustomFieldTemplateRepository.
    /// </summary>
    public class WebFromCustomFieldTemplateRepository : BaseRepository<WebFormCustomFieldTemplate, CalvoVioDBContext>, IWebFromCustomFieldTemplateRepository
    {
        /// <summary>
        /// Returns every template of one web form, sorted by name, and an unknown form ID gives an
        /// empty list rather than null.
        /// </summary>
        public IList<WebFromCustomFieldTemplateModel> GetAllWebFormCustomFieldTemplateByWebFormID(int webFromID)
        {
            List<WebFromCustomFieldTemplateModel> webFormCustomFieldTemplate;
            try
            {

                // The projection maps the entity's CreatedUser and UpdatedUser onto the model's
                // CreateUser and UpdateUser. Sorting runs after the projection, on the model's
                // name, and ToList runs the query here, so any database error is caught by this
                // try block.
                webFormCustomFieldTemplate = dataContext.WebFormCustomFieldTemplates
                 .Where(formFieldTemplate => formFieldTemplate.WebFormID == webFromID)
                 .Select(formFieldTemplate => new WebFromCustomFieldTemplateModel()
                 {
                     WebFormCustomFieldTemplateID=formFieldTemplate.WebFormCustomFieldTemplateID,
                     WebFormID=formFieldTemplate.WebFormID,
                     WebFormCustomFieldTemplateName=formFieldTemplate.WebFormCustomFieldTemplateName,
                     CreatedAt=formFieldTemplate.CreatedAt,
                     CreateUser=formFieldTemplate.CreatedUser,
                     UpdatedAt=formFieldTemplate.UpdatedAt,
                     UpdateUser=formFieldTemplate.UpdatedUser
                 }).OrderBy(t=>t.WebFormCustomFieldTemplateName).ToList();
                

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "WebFromCustomFieldTemplateRepository/GetAllWebFormCustomFieldTemplateByWebFormID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All WebForm Custom Field Template By Web Form ID");
                // Rethrown after logging so the caller still sees the failure.
                throw ex;
            }
            return webFormCustomFieldTemplate;
        }

        /// <summary>
        /// Looks up one template by its own ID. FirstOrDefault gives null when no row has that ID,
        /// so callers must check for null.
        /// </summary>
        public WebFromCustomFieldTemplateModel GetWebFormCustomFieldTemplateByTemplateID(int templateID)
        {
            WebFromCustomFieldTemplateModel webFormCustomFieldTemplate;
            try
            {

                // Same projection as the by-form query, so both methods return models filled in
                // the same way.
                webFormCustomFieldTemplate = dataContext.WebFormCustomFieldTemplates
                 .Where(formFieldTemplate => formFieldTemplate.WebFormCustomFieldTemplateID == templateID)
                 .Select(formFieldTemplate => new WebFromCustomFieldTemplateModel()
                 {
                     WebFormCustomFieldTemplateID = formFieldTemplate.WebFormCustomFieldTemplateID,
                     WebFormID = formFieldTemplate.WebFormID,
                     WebFormCustomFieldTemplateName = formFieldTemplate.WebFormCustomFieldTemplateName,
                     CreatedAt = formFieldTemplate.CreatedAt,
                     CreateUser = formFieldTemplate.CreatedUser,
                     UpdatedAt = formFieldTemplate.UpdatedAt,
                     UpdateUser = formFieldTemplate.UpdatedUser
                 }).FirstOrDefault();


            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "WebFromCustomFieldTemplateRepository/GetWebFormCustomFieldTemplateByTemplateID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Web Form Custom Field Template By Template ID");
                throw ex;
            }
            return webFormCustomFieldTemplate;
        }

        /// <summary>
        /// Builds a new entity from the model and returns its ID. The model's
        /// WebFormCustomFieldTemplateID and CreatedAt are not copied, and UpdatedAt is left unset
        /// here.
        /// </summary>
        public int AddNewWebFormCustomFieldTemplate(WebFromCustomFieldTemplateModel webFormCustomFieldTemplateModel)
        {
            try
            {
                WebFormCustomFieldTemplate webFormCustomFieldTemplate = new WebFormCustomFieldTemplate();
                webFormCustomFieldTemplate.WebFormID = webFormCustomFieldTemplateModel.WebFormID;
                webFormCustomFieldTemplate.WebFormCustomFieldTemplateName = webFormCustomFieldTemplateModel.WebFormCustomFieldTemplateName;
                // The creation time comes from the server's local clock, not from the model.
                webFormCustomFieldTemplate.CreatedAt = DateTime.Now;
                webFormCustomFieldTemplate.CreatedUser = webFormCustomFieldTemplateModel.CreateUser;
                webFormCustomFieldTemplate.UpdatedUser = webFormCustomFieldTemplateModel.UpdateUser;
                
                this.AddNew(webFormCustomFieldTemplate);

                // The ID is read from the entity instance after AddNew returns, so it holds
                // whatever key that call has written onto the object.
                return webFormCustomFieldTemplate.WebFormCustomFieldTemplateID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The message opens with the entity's type name and state, then adds one line per
                // invalid property. For example, one entity with two invalid properties gives a
                // header line followed by two "- Property" lines.
                string errorText = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorText = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorText = errorText + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "WebFromCustomFieldTemplateRepository/AddNewWebFormCustomFieldTemplate", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorText);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Loads the entity whose ID matches the model, overwrites its form ID, name, updater and
        /// update time, and saves it through the inherited Update. Returns true whenever no
        /// exception occurs, and the created time and creator are left as stored.
        /// </summary>
        public bool UpdateWebFormCustomFieldTemplate(WebFromCustomFieldTemplateModel webFormCustomFieldTemplateModel)
        {
            try
            {
                WebFormCustomFieldTemplate webFormCustomFieldTemplate = dataContext.WebFormCustomFieldTemplates.FirstOrDefault(webformcustomfieldobj => webformcustomfieldobj.WebFormCustomFieldTemplateID == webFormCustomFieldTemplateModel.WebFormCustomFieldTemplateID);
                // Assigns the same key value the lookup matched on, so the key itself does not
                // change.
                webFormCustomFieldTemplate.WebFormCustomFieldTemplateID = webFormCustomFieldTemplateModel.WebFormCustomFieldTemplateID;
                webFormCustomFieldTemplate.WebFormID = webFormCustomFieldTemplateModel.WebFormID;
                webFormCustomFieldTemplate.WebFormCustomFieldTemplateName = webFormCustomFieldTemplateModel.WebFormCustomFieldTemplateName;
                webFormCustomFieldTemplate.UpdatedUser = webFormCustomFieldTemplateModel.UpdateUser;
                // The update time is taken from the server's local clock, not from the model.
                webFormCustomFieldTemplate.UpdatedAt = DateTime.Now;
                this.Update(webFormCustomFieldTemplate);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string errorText = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorText = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorText = errorText + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "WebFromCustomFieldTemplateRepository/UpdateWebFormCustomFieldTemplate", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorText);
                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the template with the given ID if one exists. Returns true both when a row was
        /// removed and when none matched, so the result does not tell the caller whether anything
        /// was deleted.
        /// </summary>
        public bool DeleteWebFormCustomFieldTemplate(int templateID)
        {
            try
            {
                var webformCustomFieldTemplate = this.GetBy(wfct => wfct.WebFormCustomFieldTemplateID == templateID);
                // The null check makes a missing ID a no-op instead of passing null to Delete.
                if (webformCustomFieldTemplate != null)
                {
                    this.Delete(webformCustomFieldTemplate);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "WebFromCustomFieldTemplateRepository/DeleteWebFormCustomFieldTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WebForm Custom Field Template");
                throw ex;
            }
        }

        /// <summary>
        /// Reports whether a different template on the same web form already uses the given name.
        /// </summary>
        public bool IsWebFromCustomFieldTemplateNameExists(int templateId, int webfromId, string templateName)
        {
            try
            {
                // The template's own ID is excluded so an edit that keeps its name does not
                // collide with itself. For example, checking template 5 on form 2 with the name
                // "Main" returns false when only row 5 has that name, and true if template 7 on
                // form 2 is also named "Main". Templates on other forms never match.
                return this.GetifAny(wfct => (wfct.WebFormCustomFieldTemplateID != templateId) && (wfct.WebFormID == webfromId) && (wfct.WebFormCustomFieldTemplateName == templateName));
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "WebFromCustomFieldTemplateRepository/IsWebFromCustomFieldTemplateNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is  Web Form Custom Field Template Name Exists or Not");
                throw ex;
            }
        }
    }
}
