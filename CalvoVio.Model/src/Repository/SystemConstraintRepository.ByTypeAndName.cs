/*
 * Reads system constraint settings from the database through the repository's shared dataContext.
 * One lookup filters SystemConstraints by type and name and copies the first match into a
 * SystemConstraintModel. The other passes the same two keys to a stored procedure that returns
 * time zone rows. It then moves the zone's stored UTC offset forward one hour when the current
 * time falls in daylight saving time for that zone. Both methods log failures through
 * ErrorLogHandling, but the first rethrows the exception while the second returns null.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq;
using System.Data.Entity;
using CalvoVio.DAL;
using System.Data.SqlClient;
using System.Data.Entity.Core.Objects;


namespace CalvoVio.Model.Repository
{
    public partial class SystemConstraintRepository : BaseRepository<SystemConstraint, CalvoVioDBContext>, ISystemConstraintRepository
    {
        #region Methods and Functions
        /// <summary>
        /// Returns the constraint whose type and name both equal the arguments, or null when no row
        /// matches; errors surface to the caller after being logged.
        /// </summary>
        public SystemConstraintModel GetSystemConstraintByTypeAndName(string systemConstraintType, string systemConstraintName)
        {

            // Holds a single model despite its name; it stays null when the query finds nothing.
            SystemConstraintModel lstSystemConstraintModelList = null;
            ErrorLogHandling errorLog;
            try
            {
                #region Entity Framework And Linq
                // Entity Framework turns the filter, projection, ordering and FirstOrDefault into
                // one SQL query, so only the first row is materialized. Every matching row shares
                // the same name, so the OrderBy does not decide which of several matches is
                // returned.
                lstSystemConstraintModelList = dataContext.SystemConstraints.Where(systemConstraint => systemConstraint.SystemConstraintType == systemConstraintType
                                                                                                        && systemConstraint.SystemConstraintName == systemConstraintName
                         ).Select(systemConstraint =>
                         new SystemConstraintModel()
                         {
                             SystemConstraintID = systemConstraint.SystemConstraintID,
                             SystemConstraintName = systemConstraint.SystemConstraintName,
                             SystemConstraintType = systemConstraint.SystemConstraintType,
                             IsActive = systemConstraint.IsActive,
                             CreatedAt = systemConstraint.CreatedAt,
                             CreatedUser = systemConstraint.CreatedUser,
                             UpdatedAt = systemConstraint.UpdatedAt,
                             UpdatedUser = systemConstraint.UpdatedUser,
                             KeyField = systemConstraint.KeyField,
                             KeyValue = systemConstraint.KeyValue,
                             Description = systemConstraint.Description,
                             ReportViewerID = systemConstraint.ReportViewerID,
                             EnableExportButton = systemConstraint.EnableExportButton,
                             EnablePrintButton= systemConstraint.EnablePrintButton,
                             EnableSearchField=systemConstraint.EnableSearchField,
                             EnablePaging= systemConstraint.EnablePaging,
                             EnableRefreshButton= systemConstraint.EnableRefreshButton,
                             EnableToolbar= systemConstraint.EnableToolbar,
                             EnableCollapseToolbar= systemConstraint.EnableCollapseToolbar,
                             ViewReportButtonAlignment= systemConstraint.ViewReportButtonAlignment,
                             IsBackButton= systemConstraint.IsBackButton,
                             IsChangeModule= systemConstraint.IsChangeModule,
                             LeftMenuItem= systemConstraint.LeftMenuItem,
                             IsCloseTabBrowser=systemConstraint.IsCloseTabBrowser,
                             SecurityKeyID=systemConstraint.SecurityKeyID,
                             IsPageReload=systemConstraint.IsPageReload,
                             DocumentTypeID= systemConstraint.DocumentTypeID,
                             MaximumEmailSize= systemConstraint.MaximumEmailSize,
                             MaximumFileSize= systemConstraint.MaximumFileSize,
                             EndpointURL =systemConstraint.EndpointURL,
                             UserName= systemConstraint.UserName,
                             Password=systemConstraint.Password,
                             Domain=systemConstraint.Domain,
                             DomainGUID=systemConstraint.DomainGUID,
                             ExternalProgramID=systemConstraint.ExternalProgramID,
                             TimeZoneID=systemConstraint.TimeZoneID
                         }).OrderBy(b => b.SystemConstraintName).FirstOrDefault();
                #endregion
            }
            catch (Exception e)
            {
                // Logs the stack trace and message under this method's path before the exception
                // propagates, so the caller still sees the failure.
                errorLog = new ErrorLogHandling(); errorLog.SaveError("", "System", "SystemConstraintRepository/GetSystemConstraintByTypeAndName", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get System Constraint By Type And Name.");
                throw e;
            }

            return lstSystemConstraintModelList;
        }

        /// <summary>
        /// Looks up the time zone tied to a constraint type and name and returns it with its offset
        /// adjusted for daylight saving time. Any failure, including an unknown zone id or an
        /// unparsable offset, is logged and turned into a null result.
        /// </summary>
        public TimeZoneModel GetTimeZoneBySystemConstraintByTypeAndNameForFlowmailer(string systemConstraintType, string systemConstraintName)
        {

            // Holds one TimeZoneModel, or null if the procedure returns no rows or an error
            // occurs.
            TimeZoneModel lstSystemConstraintModelList = null;
            ErrorLogHandling errorLog;
            try
            {
                #region EDMX And Linq
                // The procedure's @p0 and @p1 receive the type and name positionally. Because
                // SqlQuery yields an in-memory sequence, the Select, OrderBy on DisplayName and
                // FirstOrDefault all run in .NET after the rows are read.
                lstSystemConstraintModelList = dataContext.TimeZones.SqlQuery("dbo.GetTimeZoneDataForFlowmailer @p0,@p1", systemConstraintType, systemConstraintName).Select(systemConstraint =>
                         new TimeZoneModel()
                         {

                             TimeZoneID = systemConstraint.TimeZoneID,
                             DisplayName = systemConstraint.DisplayName,
                             UTCOffset = systemConstraint.UTCOffset,
                             StandardName = systemConstraint.StandardName


                         }).OrderBy(b => b.DisplayName).FirstOrDefault();

                // The daylight saving adjustment is skipped when no time zone row came back, so
                // null passes straight through.
                if (lstSystemConstraintModelList != null)
                {
                    // StandardName is used as the system time zone id. An id that the machine does
                    // not know throws, and the catch below turns that into a null result.
                    TimeZoneInfo localTimeZone = TimeZoneInfo.FindSystemTimeZoneById(lstSystemConstraintModelList.StandardName);
                    // DateTime.Now has Local kind, so it is converted into the found zone before
                    // the daylight saving rules are checked. The result therefore depends on the
                    // current instant, not on any stored date.
                    bool isDaylightSavings = localTimeZone.IsDaylightSavingTime(DateTime.Now);
                    if (isDaylightSavings && lstSystemConstraintModelList != null)
                    {
                        // The stored offset is parsed as a signed duration, so one hour is added and
                        // the result is written back as HH:mm:ss with a leading minus when negative.
                        // For example, 01:00:00 becomes 02:00:00, and 23:30:00 wraps to 00:30:00 without a day carry.
                        TimeSpan ApplyUTCOffset = TimeSpan.Parse(lstSystemConstraintModelList.UTCOffset).Add(TimeSpan.FromHours(1));
                        // The custom format drops the sign of a negative TimeSpan, so the minus
                        // has to be added back by hand. For example, -05:00:00 plus one hour gives
                        // -04:00:00, which is formatted as 04:00:00 and written back as -04:00:00.
                        lstSystemConstraintModelList.UTCOffset = (ApplyUTCOffset < TimeSpan.Zero ? "-" : "") + ApplyUTCOffset.ToString("hh\\:mm\\:ss");
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                // Logs the failure under this method's path. Unlike the first lookup, this method
                // does not rethrow.
                errorLog = new ErrorLogHandling(); errorLog.SaveError("", "System", "SystemConstraintRepository/GetTimeZoneBySystemConstraintByTypeAndNameForFlowmailer", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get TimeZone By SystemConstraint By Type And Name For Flowmailer.");

                // Callers cannot tell a failed lookup from a missing row, because both give null.
                return lstSystemConstraintModelList = null;
            }

            return lstSystemConstraintModelList;
        }
        #endregion
    }

}
