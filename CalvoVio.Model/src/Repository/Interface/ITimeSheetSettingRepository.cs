/*
 * Declares timesheet setting access: two list reads, a lookup by int user id, and a multiple-add
 * that takes a list and returns one bool.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ITimeSheetSettingRepository
    {
        IList<TimeSheetSettingModel> GetTimeSheetActionMetrix();
        bool AddTimeSheetSettingMultiple(IList<TimeSheetSettingModel> timesheetsettingModel);
        TimeSheetSettingModel GetTimeSheetSettingByUserID(int userId);
        IList<TimeSheetSettingModel> GetAllTimeSheetSettingMetrixList();
    }
}
