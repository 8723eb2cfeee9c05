/*
 * Declares list, add and update of QuoteSettingModel records; the add returns an int while the
 * update returns a bool.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteSettingRepository
    {
        IList<QuoteSettingModel> GetAllQuoteConfigurationSetting();
        int AddNewQuoteConfigurationSetting(QuoteSettingModel quoteSettingModel);
        bool UpdateQuoteConfigurationSetting(QuoteSettingModel quoteSettingModel);
    }
}
