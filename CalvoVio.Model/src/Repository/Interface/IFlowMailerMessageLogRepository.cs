/*
 * Declares the contract to read one FlowMailerMessageLogModel by id, add one with an int result,
 * and fetch a list of received entries.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IFlowMailerMessageLogRepository
    {
        FlowMailerMessageLogModel GetFlowMailerMessageLogByFlowMailerMessageLogID(int flowMailerMessageLogID);
        int AddNewFlowMailerMessageLog(FlowMailerMessageLogModel flowMailerMessageLogModel);
        /// <summary>
        /// Returns a List rather than a single model, so callers must handle an empty list as well
        /// as one with more than one element.
        /// </summary>
        List<FlowMailerMessageLogModel> GetTopOneReceivedFromFlowMailerMessageLog();
    }
}
