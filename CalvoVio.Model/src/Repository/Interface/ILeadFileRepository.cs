/*
 * Declares the contract for lead files: reads by file or lead, add, delete, document batch add,
 * and path or name checks. It also has web service adds returning response models and lookups that
 * resolve external reference, external id, object id or relation id to a lead id.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface ILeadFileRepository
    {
        LeadFileModel GetFileByLeadFileID(int leadfileId);
        IList<LeadFileModel> GetAllFileByLeadId(int leadId);
        int AddNewLeadFile(LeadFileModel leadfileModel);
        bool DeleteLeadFile(int leadfileId);
        /// <summary>
        /// Takes a whole IList of DocumentModel and returns one bool for the batch.
        /// </summary>
        bool addLeadDcoument(IList<DocumentModel> documentModel);
        ResponseLeadFileWebserviceModel AddNewLeadFileForWebservice(RequestLeadFileModel requestleadfileModel, int UserId);
        /// <summary>
        /// Despite the Is prefix, returns an int rather than a bool, as do the three
        /// IsExistLeadIdBy lookups below.
        /// </summary>
        int IsLeadIdExists(string externalreference);
        bool IsLeadIdDataExists(int leadid);
        /// <summary>
        /// Returns a string for a lead id, unlike the other Is checks here, which return bool or
        /// int.
        /// </summary>
        string IsExternalReferenceDataExists(int leadid);
        bool IsExternalReferenceExists(string ExternalReference);
        /// <summary>
        /// Has the same signature as AddNewLeadFileForWebservice; callers must pick the intended
        /// one by name.
        /// </summary>
        ResponseLeadFileWebserviceModel AddLeadFileWebservice(RequestLeadFileModel requestleadfileModel, int UserId);
        bool IsExportFilePathExists(string exportfilePath);
        bool IsDocumentFileNameExists(string documentfileName);
        bool UpdateLeadFile(int leadFileId, string exportFilePath);
        /// <summary>
        /// Uses the general RequestFileModel and ResponseFileWebserviceModel types instead of the
        /// lead file request and response types.
        /// </summary>
        ResponseFileWebserviceModel AddNewFileForWebserviceByLead(RequestFileModel requestfileModel, int UserId);
        int IsExistLeadIdByExternalId(string externalId);
        int IsExistLeadIdByObjectId(string objectId);
        int IsExistLeadIdByRelationId(string relationId);
    }
}
