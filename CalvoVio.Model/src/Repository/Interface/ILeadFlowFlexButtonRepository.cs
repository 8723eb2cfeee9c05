namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    /// <summary>
    /// Declares two queries returning LeadFlowFlexButtonModel lists, one keyed by three ints and
    /// one by a single id.
    /// </summary>
    public interface ILeadFlowFlexButtonRepository
    {
        /// <summary>
        /// Takes three ints in order: id, lead flow id, security key id.
        /// </summary>
        IList<LeadFlowFlexButtonModel> GetLeadFlowFlexButtonByLeadflowID(int id, int LeadflowID, int securityKeyId);
        IList<LeadFlowFlexButtonModel> GetLeadFlowFlexButtonByLeadflowIDForLeadFLow(int id);
    }
}
