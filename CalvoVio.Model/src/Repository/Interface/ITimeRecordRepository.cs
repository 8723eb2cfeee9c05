/*
 * Declares the contract for time records: reads by id, by issue and over booking date ranges, add,
 * update and delete, checks of a booking against hours and project start, and a bulk approval
 * update.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ITimeRecordRepository
    {
        IList<TimeRecordModel> GetAllTimeRecordByUserID();
        TimeRecordModel GetTimeRecordByTimeRecordID(int timerecordId);
        int AddNewTimeRecord(TimeRecordModel timerecordModel);
        int UpdateTimeRecord(TimeRecordModel timerecordModel);
        bool IsBookingDateLessThanProjectStartDate(int timerecordID, int projectID, string bookingDate);
        /// <summary>
        /// The booking date is a string while the from and to times are TimeSpans, so the day and
        /// the time of day are passed separately.
        /// </summary>
        bool IsBookingHours(int timerecordID, string bookingDate, TimeSpan fromTime, TimeSpan toTime);
        string IsAddWorkTimeExists(int timerecordID, string bookingDate, TimeSpan fromTime, TimeSpan toTime);
        /// <summary>
        /// Takes a from and to DateTime plus the user id as a string.
        /// </summary>
        IList<TimeRecordWithOtherDataModel> GetAllTimeRecordByBookingDate(DateTime bookingDate,DateTime bookingdateTo,string Userid);
        IList<TimeRecordModel> GetAllTimeRecordByBookingStartDate(DateTime bookingDate, DateTime bookingdateTo, string Userid);
        int DeleteTimeRecord(int id);
        IList<TimeRecordModel> GetAllIssueTimeRecordByIssueID(int issueId);

        /// <summary>
        /// Takes a whole list of records and returns one bool for all of them.
        /// </summary>
        bool UpdateTimeRecordByApproved(IList<TimeRecordModel> timerecordModel);
    }
}
