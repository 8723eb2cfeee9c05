/*
 * Loads one relation by its ID and projects it into a RelationModel, filling in the display names
 * for relation type, country, postal country and gender with lookups nested inside the same query.
 * The row and the lookups come from tables on dataContext. A failure is logged through
 * ErrorLogHandling and then raised again to the caller. An unknown ID gives back null, not an
 * error.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using OfficeOpenXml;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace CalvoVio.Model.Repository
{
    public partial class RelationRepository : BaseRepository<Relation, CalvoVioDBContext>, IRelationRepository
    {
    /// <summary>
    /// Returns null when no relation row has the given ID, because FirstOrDefault on the projected
    /// query yields the default of the reference type RelationModel. Callers must check for null
    /// before reading fields.
    /// </summary>
    public RelationModel GetRelationManagementByRelationID(int relationId)
    {
        // Assigned only inside the try. The catch block always throws, so the return below is
        // reached only with a value set by the query.
        RelationModel relManOut;
        try
        {
            // Each name lookup, such as RelationTypeName or CountryName, uses FirstOrDefault. If
            // an ID has no matching row, that name is null while the rest of the model is still
            // filled in. PostalCountryName uses PostalCountryID, not CountryID, so the two country
            // names can differ.
            var relationManagementQuery = (from relation in dataContext.Relations
                                           where relation.RelationID == relationId
                                           select new RelationModel
                                           {
                                               // Columns are copied one by one into the model. A
                                               // new column on Relation reaches callers only if it
                                               // is added to this list.
                                               RelationID = relation.RelationID,
                                               RelationName = relation.RelationName,
                                               EmailAddress = relation.EmailAddress,
                                               ExternalReference = relation.ExternalReference,
                                               UserID = relation.UserID,
                                               RelationTypeID = relation.RelationTypeID,
                                               RelationTypeName = (from rt in dataContext.RelationTypes where rt.RelationTypeID == relation.RelationTypeID select rt.RelationTypeName).FirstOrDefault(),
                                               City = relation.City,
                                               Phone = relation.Phone,
                                               Zipcode = relation.Zipcode,
                                               Street = relation.Street,
                                               HouseNr = relation.HouseNr,
                                               HouseNrExt = relation.HouseNrExt,
                                               ChangeSource = relation.ChangeSource,
                                               SearchCode = relation.SearchCode,
                                               FirstName = relation.FirstName,
                                               MiddleName = relation.MiddleName,
                                               LastName = relation.LastName,
                                               Address = relation.Address,
                                               PhoneAlternative = relation.PhoneAlternative,
                                               PhoneMobile = relation.PhoneMobile,
                                               DateOfBirth = relation.DateOfBirth,
                                               CountryID = relation.CountryID,
                                               CountryName = (from c in dataContext.Countries where c.CountryID == relation.CountryID select c.CountryName).FirstOrDefault(),
                                               EmailAddressAlternative = relation.EmailAddressAlternative,
                                               PostalAddressDiff = relation.PostalAddressDiff,
                                               PostalAddress = relation.PostalAddress,
                                               PostalStreet = relation.PostalStreet,
                                               PostalHouseNr = relation.PostalHouseNr,
                                               PostalHouseNrExt = relation.PostalHouseNrExt,
                                               PostalPostalCode = relation.PostalPostalCode,
                                               IBAN = relation.IBAN,
                                               DirectDebit = relation.DirectDebit,
                                               DirectDebitAscriptionDiff = relation.DirectDebitAscriptionDiff,
                                               DirectDebitAscription = relation.DirectDebitAscription,
                                               DirectDebitAddress = relation.DirectDebitAddress,
                                               DirectDebitPostalCode = relation.DirectDebitPostalCode,
                                               Comments = relation.Comments,
                                               PostalCountryID = relation.PostalCountryID,
                                               CreatedAt = relation.CreatedAt,
                                               CreatedUser = relation.CreatedUser,
                                               UpdatedUser = relation.UpdatedUser,
                                               UpdatedAt = relation.UpdatedAt,
                                               PostalCountryName = (from c in dataContext.Countries where c.CountryID == relation.PostalCountryID select c.CountryName).FirstOrDefault(),
                                               PostalCity = relation.PostalCity,
                                               IsActive = relation.IsActive,
                                               GenderID = relation.GenderID,
                                               GenderName = (from g in dataContext.Genders where g.GenderID == relation.GenderID select g.GenderName).FirstOrDefault(),
                                               DirectDebitCity = relation.DirectDebitCity,
                                               DirectDebitEmailAddress = relation.DirectDebitEmailAddress,
                                               DirectDebitPhone = relation.DirectDebitPhone,
                                               LanguageID = relation.LanguageID
                                           }).FirstOrDefault();
            // Holds either the single projected model or null when the ID matched nothing.
            relManOut = relationManagementQuery;
        }
        catch (Exception ex)
        {
            // A new logger is created for each failure.
            ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
            // Records the location string, stack trace, message and a fixed description, with an
            // empty first argument and "System" as the user.
            _errorLogHandling.SaveError("", "System", "RelationRepository/GetRelationManagementByRelationID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Relation Management By Relation ID");
            // Raises the exception again after logging, so the method never hides a failed query
            // behind a null result. A null result therefore always means the ID was not found.
            throw ex;
        }
            // Reached only when the query finished without an exception.
            return relManOut;
        }
    }
}
