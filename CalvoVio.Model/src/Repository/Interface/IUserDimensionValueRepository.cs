/*
 * Declares the contract for linking users to dimension values: bulk add from a list, delete by
 * user and value ids, and two reads.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IUserDimensionValueRepository
    {
        /// <summary>
        /// The isCopyDimension flag comes with the whole list, so one value covers every item in
        /// the call.
        /// </summary>
        bool addUserDimensionValue(IList<UserDimensionValueModel> userdimensionvalueModel,bool isCopyDimension);
        bool DeleteUserDimensionValue(int userID,int dimensionValueID);
        IList<UserDimensionValueModel> GetAllUserDimensionValueByUserID(int userID);
        IList<UserDimensionValueModel> GetUserNotAssignToUserDimensionValue(int dimensionID,int userID);
    }
}
