/*
 * Returns a new PreFilledFormByLeadQuoteModel for a lead ID, wrapped in the same log-and-rethrow
 * handling through ErrorLogHandling that the other repositories use.
 */
#region Using
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using System;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
#endregion

namespace CalvoVio.Model.Repository
{
    public class LeadPrefilledFormRepository : BaseRepository<Lead, DAL.CalvoVioDBContext>, ILeadPrefilledFormRepository
    {
        public PreFilledFormByLeadQuoteModel GetPrefilledFormByLeadID(int leadId)
        {
            PreFilledFormByLeadQuoteModel leadPrefilledFormByLeadQuote;
            ErrorLogHandling errorlog;
            try
            {
                // The model is created with its default property values and returned as it is, so
                // each call gets its own separate instance.
                leadPrefilledFormByLeadQuote = new PreFilledFormByLeadQuoteModel();

                return leadPrefilledFormByLeadQuote;
            }
            catch (Exception ex)
            {
                errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "LeadPrefilledFormRepository/GetPrefilledFormByLeadID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Prefilled Form By LeadID in LeadPrefilledFormRepository");
                throw ex;
            }
        }
    }
}
