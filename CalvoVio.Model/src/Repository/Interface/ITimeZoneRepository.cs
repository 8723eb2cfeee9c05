/*
 * Declares read-only access to time zones: the full list, or one by its int id.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ITimeZoneRepository
    {
        IList<TimeZoneModel> GetAllTimeZone();
        TimeZoneModel GetTimeZoneByTimeZoneID(int timeZoneID);
    }
}
