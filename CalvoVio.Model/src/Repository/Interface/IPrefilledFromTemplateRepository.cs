/*
 * Declares storage operations for prefilled-from-template records. Records are read by form ID or
 * by their own ID, then added, updated, deleted or checked for existence. The interface keeps no
 * state and needs no call order.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IPrefilledFromTemplateRepository
    {
        IList<PrefilledFromTemplateModel> GetAllPrefilledFromTemplateByFormID(int formId);
        PrefilledFromTemplateModel GetPrefilledFromTemplateByPrefilledFromTemplateID(int prefilledFromTemplateID);
        int AddNewPrefilledFromTemplates(PrefilledFromTemplateModel prefilledFromTemplateModel);
        bool UpdatePrefilledFromTemplates(PrefilledFromTemplateModel prefilledFromTemplateModel);
        bool DeletePrefilledFromTemplates(int prefilledFromTemplateID);
        /// <summary>
        /// The existence check takes a web form ID and a whole model rather than a single key.
        /// </summary>
        bool IsPrefilledFromTemplateExists(int webFormID, PrefilledFromTemplateModel preFilledFormModel);
        PrefilledFromTemplateModel GetAllPrefilledFromTemplateByWebformIDAndStatus(int formId, int status);
    }
}
