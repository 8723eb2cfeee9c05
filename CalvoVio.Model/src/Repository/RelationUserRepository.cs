/*
 * Manages the links between users and relations: it deletes one user's link to a relation and
 * lists a user's relations with their names and types. The list is read through a stored procedure
 * into RelationUserWithRelationDatas, then shaped and sorted in memory. Both methods log failures
 * through ErrorLogHandling and rethrow.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class RelationUserRepository : BaseRepository<RelationUser, CalvoVioDBContext>, IRelationUserRepository
    {
        /// <summary>
        /// Finds the single link that matches both relationId and userId. The result is true
        /// whether or not a link existed, so unlike DeleteRelationTypeMapping, this method never
        /// uses false to signal a missing row.
        /// </summary>
        public bool DeleteRelationUser(int relationId, int userId)
        {
            try
            {
                var deleteRelationUser = GetBy(lf => lf.RelationID == relationId
                                                    && lf.UserID == userId);
                if (deleteRelationUser != null)
                {
                    Delete(deleteRelationUser);
                }

                return true;
            }
            catch (Exception ex)
            {
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationUserRepository/DeleteRelationUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Relation User");
                throw ex;
            }
        }

        public IList<RelationUserModel> GetAllRelationUserListByUserID(int UserId)
        {
            try
            {
                // SqlQuery binds UserId to the @p0 placeholder as a parameter instead of splicing
                // it into the SQL text. Its result is a plain enumerable, so the projection and
                // the OrderBy on RelationName run in memory after the procedure returns, not in
                // the database.
                var getlist = dataContext.RelationUserWithRelationDatas.SqlQuery("dbo.GetRelationUserListByUserID @p0", UserId).Select(ru => new RelationUserModel
                                                  {
                                                      RelationUserID = ru.RelationUserID,
                                                      RelationID = ru.RelationID,
                                                      UserID = ru.UserID,
                                                      RelationName = ru.RelationName,
                                                      RelationTypeName = ru.RelationTypeName,
                                                      IsActive = ru.IsActive
                                                  })
                                                  .OrderBy(r=> r.RelationName)
                                                  .ToList();

                return getlist;

            }
            catch (Exception ex)
            {
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationUserRepository/GetAllRelationUserList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Relation User List");
                throw ex;
            }
        }
    }
}
