/*
 * Declares the data-access contract for FlexURLModel records. It covers single and full reads,
 * add, update, hard and IsDeleted-style removal, a duplicate check, and lists filtered by tab or
 * by security key plus action.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IFlexURLRepository
    {
        FlexURLModel GetFlexURLByFlexURLID(int flexURLID);
        IList<FlexURLModel> GetAllFlexURLs();
        /// <summary>
        /// Returns an int, while the update and both delete-style calls report a bool.
        /// </summary>
        int AddNewFlexURL(FlexURLModel flexURLModel);
        bool UpdateFlexURL(FlexURLModel flexURLModel);
        bool DeleteFlexURL(int flexURLID);
        /// <summary>
        /// Takes both the id and the name, so callers must supply an id even when checking a name
        /// for a new record.
        /// </summary>
        bool IsFlexURLExists(int flexURLID, string flexURLName);
        bool UpdateIsDeletedFlexURL(int flexURLID);
        IList<FlexURLModel> GetAllFlexURLByTabID(int tabID);
        IList<FlexURLModel> GetAllFlexURLBySecurityKeyId(int securityKeyId, int actionID);
     }
}
