/*
 * Declares the contract for time record presets, which reuse TimeRecordModel: lookup by id, add,
 * update, rename, delete, a parameterless list, and two checks of a booking date and time range.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ITimeRecordPresetRepository
    {
        TimeRecordModel GetTimeRecordPresetByTimeRecordPresetID(int timerecordpresetId);
        int AddNewTimeRecordPreset(TimeRecordModel timerecordpresetModel);
        bool UpdateTimeRecordPreset(TimeRecordModel timerecordpresetModel);
        bool IsBookingHoursForPreset(int timerecordPresetID, string bookingDate, TimeSpan fromTime, TimeSpan toTime);
        /// <summary>
        /// Takes the same inputs as IsBookingHoursForPreset but returns a string, not a bool.
        /// </summary>
        string IsAddWorkTimeExistsForPreset(int timerecordPresetID, string bookingDate, TimeSpan fromTime, TimeSpan toTime);
        IList<TimeRecordModel> GetAllTimeRecordPresetByUserID();
        bool UpdateTimeRecordPresetName(int id, string name);
        bool DeleteTimeRecordPreset(int id);
    }
}
