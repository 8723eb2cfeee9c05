/*
 * Declares a single write that adds one workflow output log entry and returns an int.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkFlowOutputLogRepository
    {
        int AddNewWorkFlowOutputLog(WorkFlowOutputLogModel WorkFlowOutputLogModel);

    }
}
