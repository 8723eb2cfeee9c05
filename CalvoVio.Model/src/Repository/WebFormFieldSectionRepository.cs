/*
 * Replaces and reads the links between web form fields and form sections. The update method
 * removes every row for one section, then adds one row per given model, and reports any failure as
 * false after logging it. The read method runs a stored procedure with a section id and a form id
 * and maps each result row to a model, logging and rethrowing on failure.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class WebFormFieldSectionRepository : BaseRepository<WebFormFieldSection, CalvoVioDBContext>, IWebFormFieldSectionRepository
    {
        public bool UpdateWebFormFieldSectionData(int webFormSectionId, List<WebFormFieldSectionModel> webFormFieldSectionModel)
        {
            try
            {
                // The ToList snapshot lets the loop below delete rows without iterating the query
                // itself.
                List<WebFormFieldSection> wformcoll = dataContext.WebFormFieldSections.Where(c => c.WebFormSectionID == webFormSectionId).ToList();
                foreach (WebFormFieldSection field in wformcoll)
                {
                    this.Delete(field);
                }

                WebFormFieldSection webformfieldsection;
                // An empty list leaves the section with no rows and still returns true. Each new
                // row takes WebFormSectionID from its model, not from webFormSectionId.
                foreach (WebFormFieldSectionModel field in webFormFieldSectionModel)
                {
                    webformfieldsection = new WebFormFieldSection();
                    webformfieldsection.WebFormFieldID = field.WebFormFieldID;
                    webformfieldsection.WebFormFieldSectionID = field.WebFormFieldSectionID;
                    webformfieldsection.WebFormID = field.WebFormID;
                    webformfieldsection.WebFormSectionID = field.WebFormSectionID;
                    webformfieldsection.Type = field.Type;
                    this.AddNew(webformfieldsection);
                }

                return true;
            }

            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                // A failure here turns into false, but rows already passed to Delete or AddNew are
                // not reverted in this method.
                errorlog.SaveError("", "System", "WebFormFieldSectionRepository/UpdateWebFormFieldSectionData", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is UpdateWebFormFieldSectionData");
                return false;
            }
        }


        public IList<GetAssignWebFormFieldSectionModel> GetAllAssignWebFormFieldByWebFormSectionIDAndWebFormId(Int32 webFormSectionId,int webFormId)
        {
            try
            {
                // @p0 and @p1 bind by position to webFormSectionId and webFormId, and the rows are
                // loaded before being projected into models.
                var sortedcollection = dataContext.GetAssignWebFormFieldSections.SqlQuery("dbo.GetAllAssignWebFormFieldByWebFormSectionIdAndWebFormId @p0,@p1", webFormSectionId, webFormId).ToList<GetAssignWebFormFieldSection>().Select(wfs => new GetAssignWebFormFieldSectionModel()
                {

                    WebFormFieldID = wfs.WebFormFieldID,
                    WebFormFieldSectionID = wfs.WebFormFieldSectionID,
                    WebFormID = wfs.WebFormID,
                    WebFormSectionID = wfs.WebFormSectionID,
                    Label = wfs.Label,
                    Type = wfs.Type
                }).ToList();

                return sortedcollection;
            }

            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WebFormFieldSectionRepository/GetAllAssignWebFormFieldByWebFormSectionIDAndWebFormId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllAssignWebFormFieldByWebFormSectionIDAndWebFormId");
                // Unlike the update method, read failures reach the caller after logging.
                throw ex;
            }
        }
    }
}
