/*
 * Reads postal code rows from the inherited data context and copies each one into a
 * SystemPostalCodeModel, so callers never receive the tracked entity. Lookups can be by key, by
 * postal code plus house number through a stored procedure, or as a full list sorted by postal
 * code. Every method runs its query inside a try block. On failure it writes the exception to the
 * error log through ErrorLogHandling and rethrows it, so callers still see the failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Data access comes from the dataContext member of BaseRepository, which is typed here to
    /// CalvoVioDBContext.
    /// </summary>
    public class SystemPostalCodeRepository : BaseRepository<SystemPostalCode, DAL.CalvoVioDBContext>, ISystemPostalCodeRepository
    {
        #region ISystemPostalCodeRepository Members

        public SystemPostalCodeModel GetSystemPostalCodeBySystemPostalCodeID(int systemPostalCodeId)
        {
            try
            {
                // The projection runs inside the LINQ to Entities query, so only the listed
                // columns are read. FirstOrDefault returns null when no row has the given ID.
                return dataContext.SystemPostalCodes.Where(spc => spc.SystemPostalCodeID == systemPostalCodeId).Select(spc => new SystemPostalCodeModel()
                {
                    SystemPostalCodeID = spc.SystemPostalCodeID,
                    PostalCode = spc.PostalCode,
                    PostalCodeCity = spc.PostalCodeCity,
                    PostalCodeHouseNrFrom = spc.PostalCodeHouseNrFrom,
                    PostalCodeHouseNrTo = spc.PostalCodeHouseNrTo,
                    PostalCodeStreet = spc.PostalCodeStreet,
                    PostalCodeType = spc.PostalCodeType,
                    CreatedAt = spc.CreatedAt,
                    CreatedUser = spc.CreatedUser,
                    UpdatedAt = spc.UpdatedAt,
                    UpdatedUser = spc.UpdatedUser,
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // The failure is logged first and then rethrown, so the caller still gets the
                // exception.
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "SystemPostalCodeRepository/GetSystemPostalCodeBySystemPostalCodeID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get System Postal Code By System Postal Code ID");
                throw ex;
            }
        }

        public SystemPostalCodeModel GetSystemPostalCodeByPostalCode(string postalCode, string housenr)
        {
            try
            {
                // The stored procedure's positional parameters @p0 and @p1 are bound in order to
                // postalCode and housenr. The query does not run until the result is enumerated
                // below, which happens inside this try block.
                var spcList = dataContext.SystemPostalCodes.SqlQuery("dbo.GetSystemPostalCodeByPostalCodeAndHouseNr @p0, @p1", postalCode, housenr);
                // The SqlQuery result is an entity enumeration, so this Select runs in memory on
                // the rows the procedure returned. FirstOrDefault keeps the first row in the
                // procedure's own order, or null when nothing matched.
                var systemPostalCode = spcList.Select(spc => new SystemPostalCodeModel()
                {
                    SystemPostalCodeID = spc.SystemPostalCodeID,
                    PostalCode = spc.PostalCode,
                    PostalCodeCity = spc.PostalCodeCity,
                    PostalCodeHouseNrFrom = spc.PostalCodeHouseNrFrom,
                    PostalCodeHouseNrTo = spc.PostalCodeHouseNrTo,
                    PostalCodeStreet = spc.PostalCodeStreet,
                    PostalCodeType = spc.PostalCodeType,
                    CreatedAt = spc.CreatedAt,
                    CreatedUser = spc.CreatedUser,
                    UpdatedAt = spc.UpdatedAt,
                    UpdatedUser = spc.UpdatedUser,
                }
                ).FirstOrDefault();
                return systemPostalCode;
            }
            catch (Exception ex)
            {
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "SystemPostalCodeRepository/GetSystemPostalCodeByPostalCode", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get System Postal Code By Postal Code");
                throw ex;
            }
        }

        public IList<SystemPostalCodeModel> GetAllPostalCode()
        {
            try
            {
                // Sorting by PostalCode is part of the database query, so string order follows the
                // database collation. ToList runs the query inside the try block, so any failure
                // goes through the logging path. An empty table gives an empty list, not null.
                return dataContext.SystemPostalCodes.Select(spc => new SystemPostalCodeModel()
                {
                    SystemPostalCodeID = spc.SystemPostalCodeID,
                    PostalCode = spc.PostalCode,
                    PostalCodeCity = spc.PostalCodeCity,
                    PostalCodeHouseNrFrom = spc.PostalCodeHouseNrFrom,
                    PostalCodeHouseNrTo = spc.PostalCodeHouseNrTo,
                    PostalCodeStreet = spc.PostalCodeStreet,
                    PostalCodeType = spc.PostalCodeType,
                    CreatedAt = spc.CreatedAt,
                    CreatedUser = spc.CreatedUser,
                    UpdatedAt = spc.UpdatedAt,
                    UpdatedUser = spc.UpdatedUser,
                }).OrderBy(p => p.PostalCode).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "SystemPostalCodeRepository/GetAllPostalCode", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Postal Code");
                throw ex;
            }
        }
        #endregion
    }
}
