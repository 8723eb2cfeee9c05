/*
 * Declares add and update of quote cancellation reasons, and an add for an external page.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
  public  interface IQuoteCancellationReasonRepository
    {
        int AddQuoteCancellationReason(QuoteCancellationReasonModel quoteCancellationReasonModel);
      /// <summary>
      /// Update returns an int here instead of the bool used by most update methods.
      /// </summary>
      int UpdateQuoteCancellationReason(QuoteCancellationReasonModel quoteCancellationReasonModel);
      /// <summary>
      /// Also needs the quote version ID beside the reason model.
      /// </summary>
      int AddExternalPageQuoteCancellationReason(QuoteCancellationReasonModel quoteCancellationReasonModel, int quoteVersionID);
    }
}
