/*
 * Read-only contract for action records: fetch one by int id, or list all.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IActionRepository
    {
        ActionModel GetActionByActionID(int actionId);
        IList<ActionModel> GetAllAction();      
    }
}
