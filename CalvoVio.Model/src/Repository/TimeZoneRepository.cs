/*
 * Reads time zone rows through the base repository's dataContext and copies each one into a
 * TimeZoneModel with the same five fields, so callers get DTOs rather than entities. One method
 * returns every zone sorted by DisplayName; the other returns the zone matching an ID, or null.
 * Both methods log a failure through ErrorLogHandling under their own "TimeZoneRepository/..."
 * location tag and then rethrow, so the caller still sees the exception.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class TimeZoneRepository : BaseRepository<TimeZoneData, CalvoVioDBContext>, ITimeZoneRepository
    {
        /// <summary>
        /// Gets all time zone.
        /// </summary>
        /// <returns>The all time zone.</returns>
        public IList<TimeZoneModel> GetAllTimeZone()
        {
            List<TimeZoneModel> dataObject;
            IList<TimeZoneModel> dataObjectList;
            try
            {
                // The query is built against dataContext.TimeZones and runs only at ToList.
                // Sorting is applied after projection, on the model's DisplayName, and an empty
                // table yields an empty list, never null.
                dataObject = (from timeZone in dataContext.TimeZones
                              select new TimeZoneModel()
                              {
                                  TimeZoneID = timeZone.TimeZoneID,
                                  HasDST = timeZone.HasDST,
                                  DisplayName = timeZone.DisplayName,
                                  UTCOffset = timeZone.UTCOffset,
                                  StandardName = timeZone.StandardName
                              }).OrderBy(u => u.DisplayName).ToList();
                dataObjectList = dataObject;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                // The location string names this method in the error log; the stack trace and
                // message come from the caught exception, followed by a fixed description.
                err.SaveError("", "System", "TimeZoneRepository/GetAllTimeZone",
                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All TimeZone");
                throw ex;
            }
            return dataObjectList;
        }

        /// <summary>
        /// Gets the time zone by time zone I.
        /// </summary>
        /// <returns>The time zone by time zone I.</returns>
        /// <param name="timeZoneID">Time zone I.</param>
        public TimeZoneModel GetTimeZoneByTimeZoneID(int timeZoneID)
        {
            TimeZoneModel dataObject;
            try
            {
                // Filters on the ID before projecting. FirstOrDefault returns null when no row
                // matches, and if several rows shared the ID, the OrderBy makes the one with the
                // alphabetically first DisplayName win.
                dataObject = dataContext.TimeZones.Where(timeZone => timeZone.TimeZoneID == timeZoneID).Select(timeZone => new TimeZoneModel()
                                                          {
                                                              TimeZoneID = timeZone.TimeZoneID,
                                                              HasDST = timeZone.HasDST,
                                                              DisplayName = timeZone.DisplayName,
                                                              UTCOffset = timeZone.UTCOffset,
                                                              StandardName = timeZone.StandardName
                                                          }).OrderBy(u => u.DisplayName).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "TimeZoneRepository/GetTimeZoneByTimeZoneID",
                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get TimeZone By TimeZoneID");
                throw ex;
            }
            return dataObject;
        }
    }

}
