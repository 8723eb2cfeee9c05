/*
 * Declares the data-access contract for LanguageModel records: list, read by id, add with an int
 * result, update, delete and a name check.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface ILanguageRepository
    {
        IList<LanguageModel> GetAllLanguage();
        LanguageModel GetLanguageByLanguageID(int languageID);
        int AddNewLanguage(LanguageModel languageModel);
        bool UpdateLanguage(LanguageModel attachmentTypeModel);
        bool DeleteLanguage(int languageID);
        /// <summary>
        /// Takes the language id alongside the name.
        /// </summary>
        bool IsLanguageExists(int languageID, string countryName);

    }
}
