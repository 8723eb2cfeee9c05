/*
 * Stores and reads the ordered list of steps attached to a workflow task. The update path replaces
 * a task's step rows wholesale: it deletes the existing rows, then adds fresh ones with sequential
 * display orders through the base repository's Delete and AddNew. The read path runs a stored
 * procedure for one task and maps its rows into step models sorted by display order. Both methods
 * log failures through ErrorLogHandling, but the update reports them as false while the read
 * rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public class WorkflowTaskStepDetailRepository : BaseRepository<WorkflowTaskStepDetail, CalvoVioDBContext>, IWorkflowTaskStepDetailRepository
    {
        #region Public Methods

        public bool UpdateWorkflowTaskStepDetailData(List<WorkflowTaskStepDetailModel> workflowTaskSteps)
        {
            try
            {
                // The task ID comes from the first item only. An empty list makes FirstOrDefault
                // return null, the property access throws, and the catch block logs it and returns
                // false.
                int workflowTaskId = workflowTaskSteps.FirstOrDefault().WorkflowTaskID;
                var workflowstepdetail = dataContext.WorkflowTaskStepDetails.Where(c => c.WorkflowTaskID == workflowTaskId).ToList();
                foreach (var item in workflowstepdetail)
                {
                    this.Delete(item);
                }
                // Numbering starts at 2 and follows list order, so three steps get DisplayOrder 2,
                // 3 and 4. The incoming models' own DisplayOrder values are not used.
                int sn = 2;
                foreach (var item in workflowTaskSteps)
                {
                    WorkflowTaskStepDetail _objWFSteps = new WorkflowTaskStepDetail();
                    // Each new row takes its own item's task ID, while the deletion above removed
                    // rows for the first item's ID only.
                    _objWFSteps.WorkflowTaskID = item.WorkflowTaskID;
                    _objWFSteps.WorkflowTaskStepID = item.WorkflowTaskStepID;
                    _objWFSteps.DisplayOrder = sn;
                    this.AddNew(_objWFSteps);
                    sn++;
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "WorkflowTaskStepDetailRepository/UpdateWorkflowTaskStepDetailData", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Workflow Task Step Detail Data in Workflow Task Step Detail Repository");
                return false;
            }
        }

        public IList<WorkflowTaskStepDetailModel> GetAllAssignStepsByWorkflowID(Int32 workflowTaskId)
        {
            try
            {
                // @p0 is bound to workflowTaskId as a query parameter. The projection and the
                // DisplayOrder sort are applied to the rows the procedure returns.
                var workflowstepdetail = (from c in dataContext.WorkflowTaskStepDetailWithOtherDatas.SqlQuery("dbo.GetAllAssignWorkflowTaskStepByWorkflowTaskID @p0", workflowTaskId)
                                          select new WorkflowTaskStepDetailModel()
                                          {
                                              WorkflowStepMappingId = c.WorkflowStepMappingId,
                                              WorkflowTaskID = c.WorkflowTaskID,
                                              WorkflowTaskStepID = c.WorkflowTaskStepID,
                                              DisplayOrder = c.DisplayOrder,
                                              Label = c.Label,
                                              WorkflowTaskStepTypesID = c.WorkflowTaskStepTypesID
                                          }).OrderBy(q => q.DisplayOrder).ToList();
                return workflowstepdetail;

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "WorkflowTaskStepDetailRepository/GetAllAssignStepsByWorkflowID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Assign Steps By WorkflowID in Workflow Task Step Detail Repository");
                // Unlike the update method, a failure here reaches the caller after logging
                // instead of becoming a false result.
                throw ex;
            }
        }

        #endregion
    }
}
