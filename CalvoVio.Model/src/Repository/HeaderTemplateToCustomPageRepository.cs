/*
 * Stores and removes links between custom pages and header templates, and reads back the templates
 * linked to one page. Adding builds a new link entity from the model and hands it to the inherited
 * AddNew. Deleting finds the first link matching both IDs in the inherited dataContext and hands
 * it to the inherited Delete. Reading projects each link of a page into a model, fills alias and
 * query from CustomPageHeaderTemplates by header ID, and sorts by header ID. Validation failures
 * on add, and any failure on delete or read, are logged through ErrorLogHandling before the
 * exception is rethrown.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Validation;
using System.Linq.Expressions;

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;

#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Class for defining the methods in repository pattern for the HeaderTemplateToCustomPage
    /// </summary>
    public class HeaderTemplateToCustomPageRepository : BaseRepository<HeaderTemplateToCustomPage, CalvoVioDBContext>, IHeaderTemplateToCustomPageRepository
    {
        /// <summary>
        /// Add HeaderTemplateToCustomPage
        /// </summary>
        /// <param name="headertemplatetocustompageModel"></param>
        public bool AddHeaderTemplateToCustomPage(HeaderTemplateToCustomPageModel headertemplatetocustompageModel)
        {

            try
            {
                HeaderTemplateToCustomPage objHeaderHeaderToCustomPage = new HeaderTemplateToCustomPage();

                objHeaderHeaderToCustomPage.CustomPageID = headertemplatetocustompageModel.CustomPageID;
                objHeaderHeaderToCustomPage.CustomPageHeaderID = headertemplatetocustompageModel.CustomPageHeaderID;
                // CreatedAt and UpdatedAt each read DateTime.Now separately, so both hold local
                // time and can differ by a few ticks.
                objHeaderHeaderToCustomPage.CreatedAt = DateTime.Now;
                objHeaderHeaderToCustomPage.CreatedUser = headertemplatetocustompageModel.CreatedUser;
                objHeaderHeaderToCustomPage.UpdatedAt = DateTime.Now;

                AddNew(objHeaderHeaderToCustomPage);

                // The result is true whenever AddNew returns; a failure reaches the caller as an
                // exception, never as false.
                return true;
            }
            catch (DbEntityValidationException exception)
            {
                // Builds a readable text of the validation errors for the log: a heading line with
                // the entity's type name and state, then one line per failing property, such as -
                // Property: "CreatedUser", Error: "…".
                string details = string.Empty;
                foreach (var eve in exception.EntityValidationErrors)
                {
                    details = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        details = details + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                // The location string names the class and method, so the logged entry can be
                // traced to this add operation.
                objError.SaveError("", "System", "HeaderTemplateToCustomPageRepository/AddHeaderTemplateToCustomPage", exception.StackTrace.ToString(), exception.Message.ToString(), details);
                throw exception;
            }
            catch (Exception exception)
            {
                // Exceptions other than validation errors are rethrown here without being logged.
                throw exception;
            }
        }

        /// <summary>
        /// Delete Header Template CustomPage To HeaderTemplate
        /// </summary>
        /// <param name="customPageHeaderID"></param>
        /// <param name="custompageID"></param>
        public void DeleteHeaderTemplateCustomPageToHeaderTemplate(int customPageHeaderID, int custompageID)
        {
            try
            {
                // FirstOrDefault takes one row only, so if several links share the same header and
                // page IDs, each call removes just one of them; when none matches, the method does
                // nothing and gives the caller no sign of it.
                HeaderTemplateToCustomPage objHeaderTemplateCustomPageToHeaderTemplate = dataContext.HeaderTemplateToCustomPages.Where(rp => rp.CustomPageHeaderID == customPageHeaderID && rp.CustomPageID == custompageID).FirstOrDefault();
                if (objHeaderTemplateCustomPageToHeaderTemplate != null)
                {
                    Delete(objHeaderTemplateCustomPageToHeaderTemplate);
                }
            }
            catch (Exception exception)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "HeaderTemplateToCustomPageRepository/DeleteHeaderTemplateCustomPageToHeaderTemplate", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Delete Header Template Custom Page To Header Template");
                throw exception;
            }
        }
        /// <summary>
        /// Get All HeaderTemplate By CustomPageID
        /// </summary>
        /// <param name="custompageID"></param>
        /// <returns></returns>
        public IList<HeaderTemplateToCustomPageModel> GetAllHeaderTemplateByCustomPageID(int custompageID)
        {
            IList<HeaderTemplateToCustomPageModel> ienumHeaderTemplateByCustomPageID;
            try
            {

                // The query is only composed here; it runs when ToList is called below. The two
                // inner lookups become part of the same query, and when no template row has the
                // link's header ID, alias and query get their type's default value.
                var selectHeaderTemplate = dataContext.HeaderTemplateToCustomPages.Where(custompage => custompage.CustomPageID == custompageID).Select(custompage =>
                                            new HeaderTemplateToCustomPageModel
                                                   {
                                                       CustomPageID = custompage.CustomPageID,
                                                       CustomPageHeaderID = custompage.CustomPageHeaderID,
                                                       HeaderTemplateAliase = dataContext.CustomPageHeaderTemplates.Where(ch => ch.CustomPageHeaderID == custompage.CustomPageHeaderID).Select(c => c.HeaderTemplateAliase).FirstOrDefault(),
                                                       HeaderTemplateQuery = dataContext.CustomPageHeaderTemplates.Where(ht => ht.CustomPageHeaderID == custompage.CustomPageHeaderID).Select(hq => hq.HeaderTemplateQuery).FirstOrDefault(),
                                                   });
                List<HeaderTemplateToCustomPageModel> lstheaderTemplateByCustomPageID;
                // ToList executes the query, so database errors surface inside this try block and
                // get logged. The result is ordered by ascending CustomPageHeaderID, and a page
                // with no links gives an empty list rather than null.
                lstheaderTemplateByCustomPageID = (selectHeaderTemplate.OrderBy(h => h.CustomPageHeaderID).ToList());
                ienumHeaderTemplateByCustomPageID = lstheaderTemplateByCustomPageID;
            }
            catch (Exception exception)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "HeaderTemplateToCustomPageRepository/GetAllHeaderTemplateByCustomPageID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All HeaderTemplate By CustomPageID");
                throw exception;
            }

            return ienumHeaderTemplateByCustomPageID;
        }

    }
}
