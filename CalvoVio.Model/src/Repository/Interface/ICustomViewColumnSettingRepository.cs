/*
 * Contract for a custom view's column settings: list them by view id, add one (returning an int),
 * list visible and not visible columns under a security key, and remove one by view and module
 * column ids.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomViewColumnSettingRepository
    {
        IList<CustomViewColumnSettingModel> GetAllCustomViewColumnSetting(int customviewId);
        int AddCustomViewColumnSetting(CustomViewColumnSettingModel customviewsettingModel);
        IList<CustomViewColumnSettingModel> GetColumnVisibleAssignToCustomView(int customviewId, int securitykeyId);
        IList<CustomViewColumnSettingModel> GetColumnNotVisibleAssignToCustomview(int customviewId, int securitykeyId);
        void DeleteCustomViewVisibleToCustomView(int customViewID, int ModuleColumnID);
      
    }
}
