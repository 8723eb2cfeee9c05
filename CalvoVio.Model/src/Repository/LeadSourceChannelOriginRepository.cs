/*
 * Returns the origins linked to one lead source channel. It calls the
 * dbo.GetAllOriginByLeadSourceChannelID stored procedure and copies the rows into new DTOs sorted
 * by channel ID. Before each query, it evicts a channel-specific entry from the cache provider
 * held by the repository instance. Errors are logged with their stack trace and then rethrown.
 */
#region REQUIRED PROJECT

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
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
    public class LeadSourceChannelOriginRepository
        : BaseRepository<LeadSourceChannelOrigin, CalvoVioDBContext>, ILeadSourceChannelOriginRepository
    {

        /// <summary>
        /// Created once per repository instance; in this class it is used only to remove entries.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        ///  Get all origin by lead source channel ID
        /// </summary>
        /// <param name="leadSourceChannelID"></param>
        /// <returns></returns>
        public IList<LeadSourceChannelOriginModel> GetAllOriginByLeadSourceChannelID(int leadSourceChannelID)
        {
            List<LeadSourceChannelOriginModel> result;
            try
            {
                // For channel 7 the removed key is
                // "GetAllLeadCancellationReasonByLeadSourceChannelId_7". The removal happens even
                // if the query below fails.
                cacheProvider.Remove("GetAllLeadCancellationReasonByLeadSourceChannelId_" + leadSourceChannelID);
                // The channel ID binds to the positional @p0 placeholder, and result columns map
                // onto LeadSourceChannelOriginModel properties by name. Nothing runs until the
                // results are enumerated.
                var spList = this.dataContext.Database.SqlQuery<LeadSourceChannelOriginModel>("dbo.GetAllOriginByLeadSourceChannelID @p0", leadSourceChannelID);
                // Only these four properties are copied. OrderBy is stable, so rows that share a
                // channel ID keep the order the procedure returned them in.
                result = spList.Select(origin => new LeadSourceChannelOriginModel()
                {
                    LeadSourceChannelID = origin.LeadSourceChannelID,
                    LeadSourceChannelOriginID = origin.LeadSourceChannelOriginID,
                    LeadSourceOriginID = origin.LeadSourceOriginID,
                    OriginDescription = origin.OriginDescription
                }).OrderBy(l => l.LeadSourceChannelID).ToList();
 
                return result;
            }
            catch (Exception ex)
            {
                var errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "LeadSourceChannelOriginRepository/GetAllOriginByLeadSourceChannelID",
                                 ex.StackTrace.ToString(),
                                 ex.Message.ToString(),
                                 "Error generating at Get All Origin By Lead Source Channel ID");
                throw ex;
            }
        }
    }
}
