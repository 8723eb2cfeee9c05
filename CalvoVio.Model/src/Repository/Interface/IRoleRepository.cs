using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for role records.
    /// </summary>
    public interface IRoleRepository
    {
        IList<RoleModel> GetAllRole();
        bool UpdateAllowRole(IList<RoleModel> roleModel);
    }
}
