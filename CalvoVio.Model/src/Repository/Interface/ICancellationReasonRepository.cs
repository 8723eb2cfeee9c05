/*
 * Contract for cancellation reasons: fetch one by id, list all, add, update, delete and list by
 * security id, plus separate lists of lead and sales reasons, with lead reasons also filterable by
 * lead source channel id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
   public interface ICancellationReasonRepository
    {
        CancellationReasonModel GetAllCancellationReasonByCancellationReasonId(int cancellationreasonId);
        IList<CancellationReasonModel> GetAllCancellationReason();
        /// <summary>
        /// Add takes an extra int id beside the model, update takes both an id and a cid, and the
        /// name check also takes an mid besides the reason id.
        /// </summary>
        int AddNewCancellationReason(CancellationReasonModel cancellationreasonModel, int id);
        bool UpdateCancellationReason(int id, CancellationReasonModel cancellationreasonModel, int cid);
        bool DeleteCancellationReason(int cancellationreasonId);
        IList<CancellationReasonModel> GetAllCancellationReasonBySecurityId(int securityId);
        bool IsCancellationReasonNameExists(int cancellationreasonId, int mid, string cancellationreasonname);
        IList<CancellationReasonModel> GetAllLeadCancellationReason();
        IList<CancellationReasonModel> GetAllLeadCancellationReasonByLeadSourceChannelId(int LeadSourceChannelId);
        IList<CancellationReasonModel> GetAllSalesCancellationReason();
    }
}
