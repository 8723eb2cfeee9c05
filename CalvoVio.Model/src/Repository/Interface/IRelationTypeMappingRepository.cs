/*
 * Declares RelationTypeMappingModel access: single lookup and delete by mapping id, and lists
 * filtered by relation id or relation type id. The add returns an int, and a second delete targets
 * a relation id instead of a mapping id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IRelationTypeMappingRepository
    {
        RelationTypeMappingModel GetRelationTypeMappingByRelationTypeMappingID(int relationTypeMappingId);
        IList<RelationTypeMappingModel> GetAllRelationTypeMapping();
        IList<RelationTypeMappingModel> GetAllRelationTypeMappingByRelationId(int relationId);
        IList<RelationTypeMappingModel> GetAllRelationTypeMappingByRelationTypeId(int relationTypeId);
        int AddNewRelationTypeMapping(RelationTypeMappingModel relationTypeMappingModel);
        bool DeleteRelationTypeMapping(int relationTypeMappingId);
        bool DeleteRelationTypeMappingbyRelationId(int relationId);
    }
}
