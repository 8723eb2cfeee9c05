/*
 * Declares the data-access contract for lead flows: read by id, full and active lists, add with an
 * int result, update, delete and a name check.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;
    public interface ILeadFlowRepository
    {
        LeadFlowModel GetLeadfowByLeadflowID(int LeadflowID);
        IList<LeadFlowModel> GetAllLeadFlows();
        int AddLeadflow(LeadFlowModel leadFlowModel);
        bool UpdateLeadFlow(LeadFlowModel leadFlowModel);
        bool DeleteLeadFlow(int leadFlowID);
        /// <summary>
        /// Takes the flow id along with the name.
        /// </summary>
        bool IsLeadFlowExists(int leadFlowID, string name);
        IList<LeadFlowModel> GetAllActiveLeadFlows();

    }
}
