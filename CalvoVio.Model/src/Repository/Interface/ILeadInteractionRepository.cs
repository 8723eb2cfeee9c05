/*
 * Declares the contract for lead interactions: list by id, read one, two add paths, two updates,
 * and Flowmailer interaction lookups.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;

    public interface ILeadInteractionRepository
    {
        IList<LeadInteractionModel> GetAllLeadInteraction(int id);
        LeadInteractionModel GetLeadIntractionByLeadIntractionID(int intractionId);
        int AddNewLeadInteraction(LeadInteractionModel leadinteractionModel);
        /// <summary>
        /// Has the same signature as AddNewLeadInteraction; the finalize path has its own method.
        /// </summary>
        int AddNewLeadInteractionFromFinalizeLead(LeadInteractionModel leadinteractionModel);
        /// <summary>
        /// The update by id returns a bool, while UpdateLeadInteractionByID takes a model and
        /// returns an int.
        /// </summary>
        bool UpdateLeadInteractionByLeadInteractionId(int leadInteractionID);
        int UpdateLeadInteractionByID(LeadInteractionModel leadinteractionModel);
        /// <summary>
        /// Needs both the interaction id and a Flowmailer message id string.
        /// </summary>
        List<FlowmailerInteractionModel> GetLeadFlowmailerIntractionByLeadIntractionID(int intractionId, string flowmailerMessageID);
    }
}
