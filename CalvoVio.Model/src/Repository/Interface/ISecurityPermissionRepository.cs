using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for security permission records.
    /// </summary>
    public interface ISecurityPermissionRepository
    {
        IList<SecurityPermissionModel> GetAllSecurityPermissionByUserID(int userID);
    }
}
