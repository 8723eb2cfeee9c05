/*
 * Reads the cancellation reasons attached to one lead source channel and returns them as DTOs.
 * Each reason's name is filled in from the CancellationReasons table within the same query. The
 * query uses the dataContext supplied by the BaseRepository base class. Any failure is written to
 * the error log and then raised again to the caller.
 */
#region REQUIRED PROJECT

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

#endregion REQUIRED PROJECT

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Adds one channel-scoped read to the generic BaseRepository members for
    /// LeadSourceChannelCancellationReason entities.
    /// </summary>
    public class LeadSourceChannelCancellationReasonRepository
        : BaseRepository<LeadSourceChannelCancellationReason, CalvoVioDBContext>,
            ILeadSourceChannelCancellationReasonRepository
    {
        /// <summary>
        /// Get All Lead Cancellation Reason By Lead Source Channel Id
        /// </summary>
        /// <returns></returns>
        public IList<LeadSourceChannelCancellationReasonModel> GetCancellationReasonByLeadSourceChannelId(
            int leadSourceChannelId)
        {
            List<LeadSourceChannelCancellationReasonModel> result;
            try
            {
                // The query runs once, when ToList is called. A channel with no rows yields an
                // empty list, not null.
                result = (from cancellationReason in dataContext.LeadSourceChannelCancellationReasons
                    where cancellationReason.LeadSourceChannelID == leadSourceChannelId
                    select new LeadSourceChannelCancellationReasonModel
                    {
                        // CancellationReasonName comes from a correlated subquery on
                        // CancellationReasons. FirstOrDefault leaves the name null when no row
                        // matches the ID, so the reason is still returned.
                        LeadSourceChannelCancellationReasonID = cancellationReason.LeadSourceChannelCancellationReasonID,
                        LeadSourceChannelID = cancellationReason.LeadSourceChannelID,
                        CancellationReasonID = cancellationReason.CancellationReasonID,
                        CancellationReasonName = dataContext.CancellationReasons.Where(
                            c => c.CancellationReasonID == cancellationReason.CancellationReasonID)
                                                            .Select(c => c.CancellationReasonName)
                                                            .FirstOrDefault()
                    }).ToList();
            }
            catch (Exception ex)
            {
                // The stack trace and message are recorded before the exception is rethrown, so
                // the caller still sees the failure.
                var errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "LeadSourceChannelCancellationReasonRepository/GetCancellationReasonByLeadSourceChannelId",
                                 ex.StackTrace.ToString(),
                                 ex.Message.ToString(),
                                 "Error generating at GetCancellationReasonByLeadSourceChannelId");
                throw ex;
            }
            return result;
        }
    }
}
