/*
 * Declares removal of one relation user by a relation id and user id pair, and a list of relation
 * users by user id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IRelationUserRepository
    {
        bool DeleteRelationUser(int relationId, int userId);
        IList<RelationUserModel> GetAllRelationUserListByUserID(int UserId);
    }
}
