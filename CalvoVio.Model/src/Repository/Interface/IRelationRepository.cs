/*
 * Declares the relation contract. It covers CRUD by relation id, lists of relations filtered by
 * type or module, relation users, and external reference checks. It also has webservice add and
 * update returning response DTOs, creation from number ranges, and a paged module search.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IRelationRepository
    {
        RelationModel GetRelationByRelationID(int relationId);
        IList<RelationModel> GetAllRelation();
        int AddNewRelation(RelationModel relationModel);
        bool UpdateRelation(RelationModel relationModel);
        bool DeleteRelation(int relationId);
        bool IsRelationExists(int relationId, string relationName);
        IList<RelationTypeModel> GetAllRelationType(string flag);
        IList<RelationModel> GetAllRelationByRelationType();
        bool IsProjectExists(int relationId);
        IList<RelationModel> GetAllPortalRelationByRelationType();
        bool IsReportExists(int relationId);
        IList<RelationModel> GetAllQuestionnaireRelationByRelationType();
        IList<RelationModel> GetAllSalesRelationByRelationType();
        bool UpdateRelationForModule(RelationModel relationModel);
        RelationModel GetRelationManagementByRelationID(int relationId);
        int AddNewTestRelation(RelationModel relationModel);
        IList<RelationUserModel> GetUserByRelationId(int relationId);
        bool UpdateTestRelation(RelationModel relationModel);
        bool UpdateOtherRelation(RelationModel relationModel);
        IList<RelationUserModel> GetAllRelationUserByRelationId(int relationid);
        RelationUserModel GetRelationUserByUserId(int userId);
        /// <summary>
        /// This overload and the single-string overload below are picked by argument count: two
        /// arguments reach this one, and a lone string reaches the other.
        /// </summary>
        bool IsExternalReferenceExists(int relationId, string externalreference);
        IList<RelationModel> GetAllSynegyPortalRelationByRelationType();
        bool IsExternalReferenceExists(string ExternalReference);
        /// <summary>
        /// Takes int?, unlike the int ids elsewhere in this interface, so a null relation type id
        /// can be passed.
        /// </summary>
        bool IsRelationTypeExists(int? relationtypeid);
        ResponseRelationWebserviceModel AddNewRelationForWebservice(RequestRelationModel requestrelationModel,int userId);
        ResponseRelationWebserviceModel UpdateRelationForWebservice(RequestRelationModel requestrelationModel, int userId);
        IList<ExternalRelationModel> GetAllEmployee();
        IList<ExternalRelationModel> GetAllExternalRelationByRelationType(int relationTypeID);
        int AddNewRelationFromSynergyUser(string relationPrefix, string RangeFrom, string RangeTo, int userID, bool isRelation);
        /// <summary>
        /// This method and UpdateSynergyUserRelation take the relation id as a string, while the
        /// other methods here use int, so callers must convert it.
        /// </summary>
        int UpdateSynergyUserRelationExternalEntity(string relationId, int userId);
        int UpdateSynergyUserRelation(string relationId, int userId);
        IList<RelationModel> GetAllLeadRelationByRelationType();
        IList<ExternalRelationModel> GetAllQuoteEmployeeRelationByRelationType();
        IList<ExternalRelationModel> GetAllQuoteExternalRelationByRelationType();
        /// <summary>
        /// Every filter is a plain string apart from isActive, which is nullable so the caller can
        /// leave it unset. pageNumber and pageSize pick the page, and sortName with sortOrder give
        /// the ordering.
        /// </summary>
        IList<RelationModel> GetAllRelationByModule(string relationType, bool? isActive, string relationName, string emailAddress, bool sortOrder, string sortName, int pageNumber, int pageSize, string zipCode, string externalReference, string searchRelationType);
    }
}
