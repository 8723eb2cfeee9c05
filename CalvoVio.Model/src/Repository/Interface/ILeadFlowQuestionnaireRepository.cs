/*
 * Declares a single query listing LeadFlowQuestionnaireModel rows for a lead flow id.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface ILeadFlowQuestionnaireRepository
    {
        IList<LeadFlowQuestionnaireModel> GetLeadFlowQuestionnaireByLeadflowID(int LeadflowID);
    }
}
