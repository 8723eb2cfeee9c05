/*
 * Loads one page of sales quotes for a list screen. It hands a long set of filter, sort and paging
 * values to a SQL Server stored procedure through the Entity Framework context, then copies each
 * returned row into a fresh QuoteModel. GetAllSales first turns placeholder inputs into real
 * nulls, then picks the procedure. When SessionHelper.IsShowPolicy is false it always calls
 * dbo.GetAllSales; otherwise the three policy flags select one of four procedures. Every call
 * passes the same 23 values in the same order, bound by position to @p0 through @p22, and any
 * exception is logged through ErrorLogHandling and thrown again to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json.Linq;
using System;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<DAL.Entity.Quote,DAL.CalvoVioDBContext>, IQuoteRepository
    {
        /// <summary>
        /// Gets all sales.
        /// </summary>
        /// <returns></returns>
        public IList<QuoteModel> GetAllSales(bool isFinalStatus, DateTime? formQuoteDate, DateTime? toQuoteDate, DateTime? fromReminderDate, DateTime? toReminderDate, string quotecategoryId, string quotetypeId, string quotestatusId, string quoteemployeeId, string externalRelationId, string externalReference, string relationName, string zipcode, string searchCode, string phone, bool sortOrder, string sortName, int pageNo, int pageCount, bool? IsHidePolicies, bool? IsHideQuoteassignedtoPolicies, bool? IsShowQuoteAssignToPolicies, string languageId)
        {
            // The whole body sits in one try, so a failure in any step (normalization, the
            // database call or the mapping) is logged once in the catch below before it reaches
            // the caller.
            try
            {
                // Starts empty and is replaced only by a branch that runs a query. If the policy
                // flags match none of the branches below, this empty list is what the caller gets
                // back.
                List<QuoteModel> _qutList = new List<QuoteModel>();
                if (isFinalStatus == false)
                {
                    isFinalStatus = false;
                }
                // DateTime.MinValue, the default value of DateTime, is treated as no date and
                // turned into null, so the procedure receives null instead of that placeholder.
                // The same rule is applied to all four date bounds. A formQuoteDate equal to
                // MinValue becomes null, while any other date, however early, is passed through
                // unchanged.
                if (formQuoteDate == DateTime.MinValue)
                {
                    formQuoteDate = null;
                }
                if (toQuoteDate == DateTime.MinValue)
                {
                    toQuoteDate = null;
                }
                if (fromReminderDate == DateTime.MinValue)
                {
                    fromReminderDate = null;
                }
                if (toReminderDate == DateTime.MinValue)
                {
                    toReminderDate = null;
                }
                // Each text filter is normalized the same way: null, an empty string or the
                // literal text "null" all become null, so the procedure sees only one form of not
                // set. Any other value, including whitespace such as " ", passes through as it is,
                // because IsNullOrEmpty does not trim. This runs before both the IsShowPolicy
                // check and the flag checks, so every procedure receives the cleaned values.
                if (string.IsNullOrEmpty(quotecategoryId) || quotecategoryId == "null")
                {
                    quotecategoryId = null;
                }
                if (string.IsNullOrEmpty(quotetypeId) || quotetypeId == "null")
                {
                    quotetypeId = null;
                }
                if (string.IsNullOrEmpty(quotestatusId) || quotestatusId == "null")
                {
                    quotestatusId = null;
                }
                if (string.IsNullOrEmpty(quoteemployeeId) || quoteemployeeId == "null")
                {
                    quoteemployeeId = null;
                }
                if (string.IsNullOrEmpty(externalRelationId) || externalRelationId == "null")
                {
                    externalRelationId = null;
                }
                if (string.IsNullOrEmpty(externalReference) || externalReference == "null")
                {
                    externalReference = null;
                }
                if (string.IsNullOrEmpty(relationName) || relationName == "null")
                {
                    relationName = null;
                }
                if (string.IsNullOrEmpty(zipcode) || zipcode == "null")
                {
                    zipcode = null;
                }
                if (string.IsNullOrEmpty(searchCode) || searchCode == "null")
                {
                    searchCode = null;
                }
                if (string.IsNullOrEmpty(phone) || phone == "null")
                {
                    phone = null;
                }
                // languageId follows the same rule and is the last argument, @p22, in every call
                // below.
                if (string.IsNullOrEmpty(languageId) || languageId == "null")
                {
                    languageId = null;
                }
                // Only IsHidePolicies gets a default, so a null here becomes false. This matters
                // for the branch tests below, which compare with == true and == false. A nullable
                // bool that is still null matches neither, so a null in either of the other two
                // flags, which get no default, leaves every policy branch unmatched.
                if (IsHidePolicies == null)
                {
                    IsHidePolicies = false;
                }

                // This session value decides the route. When it is false the policy flags do not
                // choose the procedure, and dbo.GetAllSales is always called. The flags are still
                // passed to it as @p19 to @p21, and the last two may be null there.
                if (!SessionHelper.IsShowPolicy)
                {
                    // Database.SqlQuery binds the trailing arguments by position, so isFinalStatus
                    // becomes @p0 and languageId becomes @p22. Adding, removing or reordering an
                    // argument shifts every later parameter. ToList runs the procedure at once and
                    // materializes each row as a QuoteModel by matching column names to property
                    // names.
                    var allQuotes = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetAllSales @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22", isFinalStatus, formQuoteDate, toQuoteDate, fromReminderDate, toReminderDate, quotecategoryId, quotetypeId, quotestatusId, quoteemployeeId, externalRelationId, externalReference, relationName, zipcode, searchCode, phone, sortOrder, sortName, pageNo, pageCount, IsHidePolicies, IsHideQuoteassignedtoPolicies, IsShowQuoteAssignToPolicies, languageId).ToList();
                    // The rows are copied into new QuoteModel objects rather than returned as
                    // read. The copy moves the procedure's ID column into QuoteID and carries the
                    // count column onto each row. Any QuoteModel property not named in this
                    // initializer, ID included, is not set here.
                    _qutList = allQuotes.Select(qut => new QuoteModel
                    {
                        count = qut.count,
                        QuoteID = qut.ID,
                        QuoteCategoryID = qut.QuoteCategoryID,
                        CategoryName = qut.CategoryName,
                        QuoteType = qut.QuoteType,
                        QuoteTypeName = qut.QuoteTypeName,
                        RelationID = qut.RelationID,
                        RelationName = qut.RelationName,
                        Phone = qut.Phone,
                        Zipcode = qut.Zipcode,
                        SearchCode = qut.SearchCode,
                        EmployeeID = qut.EmployeeID,
                        EmployeeName = qut.EmployeeName,
                        ExternalReference = qut.ExternalReference,
                        LeadID = qut.LeadID,
                        StatusName = qut.StatusName,
                        StatusID = qut.StatusID,
                        IsFinal = qut.IsFinal,
                        Comments = qut.Comments,
                        Date = qut.Date,
                        CreatedUser = qut.CreatedUser,
                        UpdatedUser = qut.UpdatedUser,
                        CreatedAt = qut.CreatedAt,
                        UpdatedAt = qut.UpdatedAt,
                        ReminderDate = qut.ReminderDate,
                        Street = qut.Street,
                        HouseNr = qut.HouseNr,
                        HouseNrExt = qut.HouseNrExt,
                        City = qut.City,
                        IsFinalQuote = qut.IsFinalQuote,
                        ExternalRelationID = qut.ExternalRelationID,
                        ExternalRelationName = qut.ExternalRelationName,
                        PolicyID = qut.PolicyID,
                        PolicyReference = qut.PolicyReference,
                        LanguageID = qut.LanguageID,
                        LanguageName = qut.LanguageName
                    }).ToList();

                }
                else
                {


                    // The six tests below compare (IsHidePolicies, IsHideQuoteassignedtoPolicies,
                    // IsShowQuoteAssignToPolicies) with six distinct true/false combinations, so
                    // at most one of them runs even though they are separate ifs. This one,
                    // true/false/true, still calls dbo.GetAllSales. The combinations
                    // true/true/true and false/true/true, and any call where one of the last two
                    // flags is null, match none and return the empty list.
                    if (IsHidePolicies == true && IsHideQuoteassignedtoPolicies == false && IsShowQuoteAssignToPolicies == true)
                    {
                        // Same procedure and same argument order as the path taken when
                        // IsShowPolicy is false.
                        var allQuotes = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetAllSales @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22", isFinalStatus, formQuoteDate, toQuoteDate, fromReminderDate, toReminderDate, quotecategoryId, quotetypeId, quotestatusId, quoteemployeeId, externalRelationId, externalReference, relationName, zipcode, searchCode, phone, sortOrder, sortName, pageNo, pageCount, IsHidePolicies, IsHideQuoteassignedtoPolicies, IsShowQuoteAssignToPolicies, languageId).ToList();
                        // Same field-by-field copy as the non-policy path, PolicyReference
                        // included.
                        _qutList = allQuotes.Select(qut => new QuoteModel
                        {
                            count = qut.count,
                            QuoteID = qut.ID,
                            QuoteCategoryID = qut.QuoteCategoryID,
                            CategoryName = qut.CategoryName,
                            QuoteType = qut.QuoteType,
                            QuoteTypeName = qut.QuoteTypeName,
                            RelationID = qut.RelationID,
                            RelationName = qut.RelationName,
                            Phone = qut.Phone,
                            Zipcode = qut.Zipcode,
                            SearchCode = qut.SearchCode,
                            EmployeeID = qut.EmployeeID,
                            EmployeeName = qut.EmployeeName,
                            ExternalReference = qut.ExternalReference,
                            LeadID = qut.LeadID,
                            StatusName = qut.StatusName,
                            StatusID = qut.StatusID,
                            IsFinal = qut.IsFinal,
                            Comments = qut.Comments,
                            Date = qut.Date,
                            CreatedUser = qut.CreatedUser,
                            UpdatedUser = qut.UpdatedUser,
                            CreatedAt = qut.CreatedAt,
                            UpdatedAt = qut.UpdatedAt,
                            ReminderDate = qut.ReminderDate,
                            Street = qut.Street,
                            HouseNr = qut.HouseNr,
                            HouseNrExt = qut.HouseNrExt,
                            City = qut.City,
                            IsFinalQuote = qut.IsFinalQuote,
                            ExternalRelationID = qut.ExternalRelationID,
                            ExternalRelationName = qut.ExternalRelationName,
                            PolicyID = qut.PolicyID,
                            PolicyReference = qut.PolicyReference,
                            LanguageID = qut.LanguageID,
                            LanguageName = qut.LanguageName
                        }).ToList();
                    }
                    // true/false/false selects dbo.GetAllNotAssignToPolicySalesList.
                    if (IsHidePolicies == true && IsHideQuoteassignedtoPolicies == false && IsShowQuoteAssignToPolicies == false)
                    {
                        // This procedure is also called by the true/true/false branch below with
                        // the same 23 arguments. Only the value passed in @p20 differs between the
                        // two calls.
                        var allQuotes = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetAllNotAssignToPolicySalesList @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22", isFinalStatus, formQuoteDate, toQuoteDate, fromReminderDate, toReminderDate, quotecategoryId, quotetypeId, quotestatusId, quoteemployeeId, externalRelationId, externalReference, relationName, zipcode, searchCode, phone, sortOrder, sortName, pageNo, pageCount, IsHidePolicies, IsHideQuoteassignedtoPolicies, IsShowQuoteAssignToPolicies, languageId).ToList();
                        // PolicyReference is not copied in this mapping, so quotes from this
                        // branch keep that property unset even if the procedure returns the
                        // column. PolicyID is still copied.
                        _qutList = allQuotes.Select(qut => new QuoteModel
                        {
                            count = qut.count,
                            QuoteID = qut.ID,
                            QuoteCategoryID = qut.QuoteCategoryID,
                            CategoryName = qut.CategoryName,
                            QuoteType = qut.QuoteType,
                            QuoteTypeName = qut.QuoteTypeName,
                            RelationID = qut.RelationID,
                            RelationName = qut.RelationName,
                            Phone = qut.Phone,
                            Zipcode = qut.Zipcode,
                            SearchCode = qut.SearchCode,
                            EmployeeID = qut.EmployeeID,
                            EmployeeName = qut.EmployeeName,
                            ExternalReference = qut.ExternalReference,
                            LeadID = qut.LeadID,
                            StatusName = qut.StatusName,
                            StatusID = qut.StatusID,
                            IsFinal = qut.IsFinal,
                            Comments = qut.Comments,
                            Date = qut.Date,
                            CreatedUser = qut.CreatedUser,
                            UpdatedUser = qut.UpdatedUser,
                            CreatedAt = qut.CreatedAt,
                            UpdatedAt = qut.UpdatedAt,
                            ReminderDate = qut.ReminderDate,
                            Street = qut.Street,
                            HouseNr = qut.HouseNr,
                            HouseNrExt = qut.HouseNrExt,
                            City = qut.City,
                            IsFinalQuote = qut.IsFinalQuote,
                            ExternalRelationID = qut.ExternalRelationID,
                            ExternalRelationName = qut.ExternalRelationName,
                            PolicyID = qut.PolicyID,
                            LanguageID = qut.LanguageID,
                            LanguageName = qut.LanguageName
                        }).ToList();
                    }
                    // false/false/false selects dbo.GetAllPolicyAndNotAssignToPolicy, the same
                    // procedure used for false/true/false further down.
                    if (IsHidePolicies == false && IsHideQuoteassignedtoPolicies == false && IsShowQuoteAssignToPolicies == false)
                    {
                        var allQuotes = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetAllPolicyAndNotAssignToPolicy @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22", isFinalStatus, formQuoteDate, toQuoteDate, fromReminderDate, toReminderDate, quotecategoryId, quotetypeId, quotestatusId, quoteemployeeId, externalRelationId, externalReference, relationName, zipcode, searchCode, phone, sortOrder, sortName, pageNo, pageCount, IsHidePolicies, IsHideQuoteassignedtoPolicies, IsShowQuoteAssignToPolicies, languageId).ToList();
                        // This mapping copies PolicyReference as well as PolicyID, so both are
                        // filled for rows from this procedure.
                        _qutList = allQuotes.Select(qut => new QuoteModel
                        {
                            count = qut.count,
                            QuoteID = qut.ID,
                            QuoteCategoryID = qut.QuoteCategoryID,
                            CategoryName = qut.CategoryName,
                            QuoteType = qut.QuoteType,
                            QuoteTypeName = qut.QuoteTypeName,
                            RelationID = qut.RelationID,
                            RelationName = qut.RelationName,
                            Phone = qut.Phone,
                            Zipcode = qut.Zipcode,
                            SearchCode = qut.SearchCode,
                            EmployeeID = qut.EmployeeID,
                            EmployeeName = qut.EmployeeName,
                            ExternalReference = qut.ExternalReference,
                            LeadID = qut.LeadID,
                            StatusName = qut.StatusName,
                            StatusID = qut.StatusID,
                            IsFinal = qut.IsFinal,
                            Comments = qut.Comments,
                            Date = qut.Date,
                            CreatedUser = qut.CreatedUser,
                            UpdatedUser = qut.UpdatedUser,
                            CreatedAt = qut.CreatedAt,
                            UpdatedAt = qut.UpdatedAt,
                            ReminderDate = qut.ReminderDate,
                            Street = qut.Street,
                            HouseNr = qut.HouseNr,
                            HouseNrExt = qut.HouseNrExt,
                            City = qut.City,
                            IsFinalQuote = qut.IsFinalQuote,
                            ExternalRelationID = qut.ExternalRelationID,
                            ExternalRelationName = qut.ExternalRelationName,
                            PolicyReference = qut.PolicyReference,
                            PolicyID = qut.PolicyID,
                            LanguageID = qut.LanguageID,
                            LanguageName = qut.LanguageName
                        }).ToList();
                    }
                    // false/false/true is the only combination that calls
                    // dbo.GetAllSalesAssigIntoPolicy.
                    if (IsHidePolicies == false && IsHideQuoteassignedtoPolicies == false && IsShowQuoteAssignToPolicies == true)
                    {
                        // The procedure name is sent as text, so it is checked only when SqlQuery
                        // runs. An unknown name raises an exception that ends in the catch block
                        // below.
                        var allQuotes = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetAllSalesAssigIntoPolicy @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22", isFinalStatus, formQuoteDate, toQuoteDate, fromReminderDate, toReminderDate, quotecategoryId, quotetypeId, quotestatusId, quoteemployeeId, externalRelationId, externalReference, relationName, zipcode, searchCode, phone, sortOrder, sortName, pageNo, pageCount, IsHidePolicies, IsHideQuoteassignedtoPolicies, IsShowQuoteAssignToPolicies, languageId).ToList();
                        // Copies PolicyReference and PolicyID, matching the false/false/false
                        // mapping.
                        _qutList = allQuotes.Select(qut => new QuoteModel
                        {
                            count = qut.count,
                            QuoteID = qut.ID,
                            QuoteCategoryID = qut.QuoteCategoryID,
                            CategoryName = qut.CategoryName,
                            QuoteType = qut.QuoteType,
                            QuoteTypeName = qut.QuoteTypeName,
                            RelationID = qut.RelationID,
                            RelationName = qut.RelationName,
                            Phone = qut.Phone,
                            Zipcode = qut.Zipcode,
                            SearchCode = qut.SearchCode,
                            EmployeeID = qut.EmployeeID,
                            EmployeeName = qut.EmployeeName,
                            ExternalReference = qut.ExternalReference,
                            LeadID = qut.LeadID,
                            StatusName = qut.StatusName,
                            StatusID = qut.StatusID,
                            IsFinal = qut.IsFinal,
                            Comments = qut.Comments,
                            Date = qut.Date,
                            CreatedUser = qut.CreatedUser,
                            UpdatedUser = qut.UpdatedUser,
                            CreatedAt = qut.CreatedAt,
                            UpdatedAt = qut.UpdatedAt,
                            ReminderDate = qut.ReminderDate,
                            Street = qut.Street,
                            HouseNr = qut.HouseNr,
                            HouseNrExt = qut.HouseNrExt,
                            City = qut.City,
                            IsFinalQuote = qut.IsFinalQuote,
                            ExternalRelationID = qut.ExternalRelationID,
                            ExternalRelationName = qut.ExternalRelationName,
                            PolicyReference = qut.PolicyReference,
                            PolicyID = qut.PolicyID,
                            LanguageID = qut.LanguageID,
                            LanguageName = qut.LanguageName
                        }).ToList();
                    }
                    // true/true/false reuses dbo.GetAllNotAssignToPolicySalesList. It passes
                    // IsHideQuoteassignedtoPolicies as true in @p20, the only argument that
                    // differs from the true/false/false call.
                    if (IsHidePolicies == true && IsHideQuoteassignedtoPolicies == true && IsShowQuoteAssignToPolicies == false)
                    {
                        var allQuotes = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetAllNotAssignToPolicySalesList @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22", isFinalStatus, formQuoteDate, toQuoteDate, fromReminderDate, toReminderDate, quotecategoryId, quotetypeId, quotestatusId, quoteemployeeId, externalRelationId, externalReference, relationName, zipcode, searchCode, phone, sortOrder, sortName, pageNo, pageCount, IsHidePolicies, IsHideQuoteassignedtoPolicies, IsShowQuoteAssignToPolicies, languageId).ToList();
                        // Like the other mapping for this procedure, this one leaves
                        // PolicyReference unset.
                        _qutList = allQuotes.Select(qut => new QuoteModel
                        {
                            count = qut.count,
                            QuoteID = qut.ID,
                            QuoteCategoryID = qut.QuoteCategoryID,
                            CategoryName = qut.CategoryName,
                            QuoteType = qut.QuoteType,
                            QuoteTypeName = qut.QuoteTypeName,
                            RelationID = qut.RelationID,
                            RelationName = qut.RelationName,
                            Phone = qut.Phone,
                            Zipcode = qut.Zipcode,
                            SearchCode = qut.SearchCode,
                            EmployeeID = qut.EmployeeID,
                            EmployeeName = qut.EmployeeName,
                            ExternalReference = qut.ExternalReference,
                            LeadID = qut.LeadID,
                            StatusName = qut.StatusName,
                            StatusID = qut.StatusID,
                            IsFinal = qut.IsFinal,
                            Comments = qut.Comments,
                            Date = qut.Date,
                            CreatedUser = qut.CreatedUser,
                            UpdatedUser = qut.UpdatedUser,
                            CreatedAt = qut.CreatedAt,
                            UpdatedAt = qut.UpdatedAt,
                            ReminderDate = qut.ReminderDate,
                            Street = qut.Street,
                            HouseNr = qut.HouseNr,
                            HouseNrExt = qut.HouseNrExt,
                            City = qut.City,
                            IsFinalQuote = qut.IsFinalQuote,
                            ExternalRelationID = qut.ExternalRelationID,
                            ExternalRelationName = qut.ExternalRelationName,
                            PolicyID = qut.PolicyID,
                            LanguageID = qut.LanguageID,
                            LanguageName = qut.LanguageName
                        }).ToList();
                    }
                    // false/true/false reuses dbo.GetAllPolicyAndNotAssignToPolicy, with @p20 set
                    // to true instead of false.
                    if (IsHidePolicies == false && IsHideQuoteassignedtoPolicies == true && IsShowQuoteAssignToPolicies == false)
                    {
                        var allQuotes = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetAllPolicyAndNotAssignToPolicy @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22", isFinalStatus, formQuoteDate, toQuoteDate, fromReminderDate, toReminderDate, quotecategoryId, quotetypeId, quotestatusId, quoteemployeeId, externalRelationId, externalReference, relationName, zipcode, searchCode, phone, sortOrder, sortName, pageNo, pageCount, IsHidePolicies, IsHideQuoteassignedtoPolicies, IsShowQuoteAssignToPolicies, languageId).ToList();
                        // Copies PolicyReference, matching the false/false/false mapping for the
                        // same procedure.
                        _qutList = allQuotes.Select(qut => new QuoteModel
                        {
                            count = qut.count,
                            QuoteID = qut.ID,
                            QuoteCategoryID = qut.QuoteCategoryID,
                            CategoryName = qut.CategoryName,
                            QuoteType = qut.QuoteType,
                            QuoteTypeName = qut.QuoteTypeName,
                            RelationID = qut.RelationID,
                            RelationName = qut.RelationName,
                            Phone = qut.Phone,
                            Zipcode = qut.Zipcode,
                            SearchCode = qut.SearchCode,
                            EmployeeID = qut.EmployeeID,
                            EmployeeName = qut.EmployeeName,
                            ExternalReference = qut.ExternalReference,
                            LeadID = qut.LeadID,
                            StatusName = qut.StatusName,
                            StatusID = qut.StatusID,
                            IsFinal = qut.IsFinal,
                            Comments = qut.Comments,
                            Date = qut.Date,
                            CreatedUser = qut.CreatedUser,
                            UpdatedUser = qut.UpdatedUser,
                            CreatedAt = qut.CreatedAt,
                            UpdatedAt = qut.UpdatedAt,
                            ReminderDate = qut.ReminderDate,
                            Street = qut.Street,
                            HouseNr = qut.HouseNr,
                            HouseNrExt = qut.HouseNrExt,
                            City = qut.City,
                            IsFinalQuote = qut.IsFinalQuote,
                            ExternalRelationID = qut.ExternalRelationID,
                            ExternalRelationName = qut.ExternalRelationName,
                            PolicyReference = qut.PolicyReference,
                            PolicyID = qut.PolicyID,
                            LanguageID = qut.LanguageID,
                            LanguageName = qut.LanguageName
                        }).ToList();
                    }
                }

                // Holds either the mapped rows of exactly one procedure call or, when no branch
                // matched, the empty list created at the start, so the method returns a list and
                // not null.
                return _qutList;
             }
            catch (Exception ex)
            {
                // A new ErrorLogHandling is created for each failure, and no logger instance is
                // shared between calls.
                ErrorLogHandling errObj = new ErrorLogHandling();
                // The log entry records the method path, the exception's stack trace and message,
                // and a fixed description. It passes "System" as the second argument and an empty
                // string as the first.
                errObj.SaveError("", "System", "QuoteRepository/GetAllSales", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Sales");
                // Rethrowing keeps the failure visible: callers get the exception and not an empty
                // list. An empty result therefore means the query ran and returned no rows, or
                // that no branch matched.
                throw ex;
            }
        }
    }
}
