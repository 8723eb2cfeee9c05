/*
 * Declares a bulk update of the fields placed in one section, taking the section id and a concrete
 * List, and a read of assigned fields by section and form.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormFieldSectionRepository
    {
        bool UpdateWebFormFieldSectionData(int webFormSectionId, List<WebFormFieldSectionModel> webFormFieldSectionModel);
        IList<GetAssignWebFormFieldSectionModel> GetAllAssignWebFormFieldByWebFormSectionIDAndWebFormId(int webFormSectionId, int webFormId);
    }
}
