/*
 * Drives the quote operations of the SOAP client and reads the resulting rows back from PostgreSQL
 * by ExternalReference. Reference data (relations, an employee mapping, statuses, a quote type and
 * category, a response code and cancellation reasons) is built once, on the first read of Data,
 * and every test shares it. Each test then creates quotes under fresh external references through
 * Add, and the Update and Delete helpers reduce replies to their CustomMessage so the assertions
 * compare texts. Refusal tests finish by checking that the stored row or count is unchanged.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Model.DTO;
using CalvoVio.Webservice.Model.DTO;
using Xunit;

namespace CalvoVio.Tests
{
    /// <summary>
    /// AddQuote, UpdateQuote and DeleteQuote through the SOAP endpoint (QuoteRepository.AddNewQuoteForWebservice,
    /// UpdateQuoteForWebservice, DeleteQuoteForWebservice), with the rows they leave in PostgreSQL.
    /// </summary>
    public class QuoteTests
    {
        private const string Quote = "select {0} from dbo.\"Quotes\" where \"ExternalReference\" = @p0";

        /// <summary>Reference data a quote points at; the relations come from the service's AddRelation.</summary>
        private class Refs
        {
            /// <summary>
            /// Ids of the rows Data creates; the Ref strings below are what requests send when they
            /// name a relation or employee by reference, and ResponseCode is a code the database
            /// knows.
            /// </summary>
            public int Relation, Employee, OpenStatus, WonStatus, LostStatus, OtherModuleStatus, QuoteType, Category;
            public int Reason, ReasonNeedingComment;
            public string RelationRef, EmployeeRef, ResponseCode;
        }

        /// <summary>
        /// Lazy runs the factory once, on the first Data.Value, so every test in the class reuses
        /// the same reference rows instead of inserting new ones.
        /// </summary>
        private static readonly Lazy<Refs> Data = new Lazy<Refs>(() =>
        {
            var r = new Refs { RelationRef = Service.Unique("q-rel"), EmployeeRef = Service.Unique("q-emp"), ResponseCode = Service.Unique("QRC") };
            r.Relation = AddRelation(r.RelationRef);
            // The employee starts as an ordinary relation; the mapping inserted below is what
            // makes it count as an employee.
            r.Employee = AddRelation(r.EmployeeRef);
            // An employee is a relation mapped to the relation type that the RelationSettings row of key 141 names.
            int type = Int("insert into dbo.\"RelationTypes\"(\"RelationTypeName\") values (@p0) returning \"RelationTypeID\"", "Employee");
            // The key-141 row is inserted only when none exists, so a row left by an earlier run
            // wins; the next line reads back whichever type that row names, which need not be the
            // one just inserted.
            Db.Execute("insert into dbo.\"RelationSettings\"(\"KeyValue\", \"EmployeeRelationTypeID\") select 141, @p0 where not exists (select 1 from dbo.\"RelationSettings\" where \"KeyValue\" = 141)", type);
            type = Int("select \"EmployeeRelationTypeID\" from dbo.\"RelationSettings\" where \"KeyValue\" = 141 order by \"RelationSettingID\" limit 1");
            // Maps the employee relation to the type read back, so it matches the setting actually
            // in force.
            Db.Execute("insert into dbo.\"RelationTypeMappings\"(\"RelationID\", \"RelationTypeID\") values (@p0, @p1)", r.Employee, type);
            // Arguments are name, final, successful and sales module: Open is open for sales, Won
            // is final and successful, Lost is final but not successful, and "Leads only" is
            // outside sales.
            r.OpenStatus = Status("Open", false, false, true);
            r.WonStatus = Status("Won", true, true, true);
            r.LostStatus = Status("Lost", true, false, true);
            r.OtherModuleStatus = Status("Leads only", false, false, false);
            r.QuoteType = Int("insert into dbo.\"QuoteTypes\"(\"QuoteTypeName\", \"IsActive\") values (@p0, true) returning \"QuoteTypeID\"", "Offer");
            r.Category = Int("insert into dbo.\"QuoteCategories\"(\"CategoryName\", \"IsActive\") values (@p0, true) returning \"QuoteCategoryID\"", "Energy");
            // Stores the response code that quote requests can name, so the codes sent by
            // AddQuote_StoresTheQuote are found.
            Db.Execute("insert into dbo.\"SourceRecords\"(\"WebFormID\", \"Status\", \"ResponseCode\") values (0, 0, @p0)", r.ResponseCode);
            // One reason that is accepted on its own and one that also requires a cancellation
            // comment.
            r.Reason = Reason("Too expensive", false);
            r.ReasonNeedingComment = Reason("Other", true);
            return r;
        });

        [Fact]
        public void AddQuote_StoresTheQuote()
        {
            var r = Data.Value;
            string reference = Service.Unique("q");
            // Passing the response code makes AddQuote write the SourceRecordMappings row checked
            // further down.
            var reply = Add(reference, r.OpenStatus, codes: r.ResponseCode);

            Assert.Equal("The Quote was added successfully.", reply.CustomMessage);
            Assert.Equal(reply.QuoteID, Int(string.Format(Quote, "\"QuoteID\""), reference));
            // concat_ws joins the columns with "|", e.g. relation 5, employee 6, status 1, type 2
            // and category 3 give "5|6|1|2|3|first", Comments coming from Request.
            Assert.Equal(r.Relation + "|" + r.Employee + "|" + r.OpenStatus + "|" + r.QuoteType + "|" + r.Category + "|first",
                Db.Scalar(string.Format(Quote, "concat_ws('|', \"RelationID\", \"EmployeeID\", \"StatusID\", \"QuoteType\", \"QuoteCategoryID\", \"Comments\")"), reference));
            // Exactly one mapping row must carry the new quote's id as KeyField.
            Assert.Equal(1, Int("select count(*) from dbo.\"SourceRecordMappings\" where \"KeyField\" = @p0 and \"SecurityKeyID\" = 141", reply.QuoteID));

            // A quote sent without a Date is stored with the current date.
            string undated = Service.Unique("q");
            var request = Request(undated, r.OpenStatus);
            request.Date = null;
            Assert.Equal("The Quote was added successfully.", Service.Client().AddQuote(request).CustomMessage);
            // The stored Date is cast to a date and compared with today's date.
            Assert.Equal(DateTime.Today, Db.Scalar(string.Format(Quote, "\"Date\"::date"), undated));
        }

        [Fact]
        public void UpdateQuote_StoresTheChangesWithCancellationAndResponseCodes()
        {
            var r = Data.Value;
            string reference = Service.Unique("q");
            // Added with no response codes, so the one mapping counted later comes from this
            // update.
            int id = Add(reference, r.OpenStatus).QuoteID;

            // Relation and employee are named by external reference here, not by id as in Request.
            var reply = Service.Client().UpdateQuote(new QuoteDetailsRequest
            {
                ExternalReference = reference, RelationExternalReference = r.RelationRef, EmployeeExternalReference = r.EmployeeRef,
                StatusID = r.OpenStatus, Comments = "second", Date = "2024-07-01", CancellationReasonID = r.Reason, CancellationComment = "price",
                SourceRecordResponseCodes = new List<SourceRecordResponseCode> { new SourceRecordResponseCode { ResponseCode = r.ResponseCode } }
            });

            Assert.Equal("The Quote was updated successfully.", reply.CustomMessage);
            // Comments and Date are both replaced; the date cast prints as "2024-07-01".
            Assert.Equal("second|2024-07-01", Db.Scalar(string.Format(Quote, "concat_ws('|', \"Comments\", \"Date\"::date)"), reference));
            // The cancellation comment is stored per quote and reason in QuoteCancellationReasons.
            Assert.Equal("price", Db.Scalar("select \"CancellationComment\" from dbo.\"QuoteCancellationReasons\" where \"QuoteID\" = @p0 and \"CancellationReasonID\" = @p1", id, r.Reason));
            Assert.Equal(1, Int("select count(*) from dbo.\"SourceRecordMappings\" where \"KeyField\" = @p0 and \"SecurityKeyID\" = 141", id));
            // The check that the quote can still be updated logs no error for it.
            Assert.Equal(0, Int("select count(*) from dbo.\"ErrorLogs\" where \"ActionName\" = 'QuoteRepository/IsCheckQuote' and \"IPAddress\" = @p0", id.ToString()));

            // An update without a StatusID keeps the stored status.
            Assert.Equal("The Quote was updated successfully.", Update(new QuoteDetailsRequest { ExternalReference = reference, Comments = "third" }));
            // Comments changes to "third" while the StatusID checked next stays Open.
            Assert.Equal("third", Db.Scalar(string.Format(Quote, "\"Comments\""), reference));
            Assert.Equal(r.OpenStatus, Int(string.Format(Quote, "\"StatusID\""), reference));
        }

        [Fact]
        public void DeleteQuote_RemovesTheQuote()
        {
            string reference = Service.Unique("q");
            Add(reference, Data.Value.OpenStatus);

            var reply = Service.Client().DeleteQuote(new DeleteQuoteRequest { ExternalReference = reference });

            Assert.Equal("The Quote was deleted successfully.", reply.CustomMessage);
            // The delete leaves no row with this reference.
            Assert.Equal(0, Int(string.Format(Quote, "count(*)"), reference));
        }

        [Fact]
        public void AddQuote_NeedsANewExternalReference()
        {
            string reference = Service.Unique("q");
            Add(reference, Data.Value.OpenStatus);

            // A reference of a single space counts as missing.
            Assert.Equal("An ExternalReference is required.", Add(" ", null).CustomMessage);
            Assert.Equal("There already exists a Quote for this\u00A0ExternalReference.", Add(reference, null).CustomMessage);
            // Neither refused call added a second quote under the reference.
            Assert.Equal(1, Int(string.Format(Quote, "count(*)"), reference));
        }

        [Fact]
        public void AddQuote_RefusesUnknownReferencesAndStoresNothing()
        {
            var r = Data.Value;
            string reference = Service.Unique("q");
            // Each entry pairs the expected message with a change that makes one field unknown: -1
            // as an id with no row, a status that exists but is not a sales status, or an
            // unregistered response code.
            var unknown = new Dictionary<string, Func<QuoteDetailsRequest, QuoteDetailsRequest>>
            {
                { "This RelationID is not available in the database.", q => { q.RelationID = -1; return q; } },
                { "This EmployeeID is not available in the database.", q => { q.EmployeeID = -1; return q; } },
                { "This QuoteType not available in the database.", q => { q.QuoteType = -1; return q; } },
                { "This StatusID is not available in the database.", q => { q.StatusID = r.OtherModuleStatus; return q; } },
                { "This QuoteCategoryID is not available in the database.", q => { q.QuoteCategoryID = -1; return q; } },
                { "The ResponseCode NOPE is not available in the database.", q => { q.SourceRecordResponseCodes = new List<SourceRecordResponseCode> { new SourceRecordResponseCode { ResponseCode = "NOPE" } }; return q; } },
            };
            foreach (var c in unknown)
            {
                // Every case starts from a fresh valid Request under the same reference, so only
                // one field is wrong; because each is refused, the reference stays free for the
                // next case.
                var reply = Service.Client().AddQuote(c.Value(Request(reference, r.OpenStatus)));
                Assert.Equal(c.Key, reply.CustomMessage);
                Assert.Equal("Custom", reply.ErrorType);
            }
            // After all refusals, no quote was stored under the reference.
            Assert.Equal(0, Int(string.Format(Quote, "count(*)"), reference));
        }

        [Fact]
        public void UpdateQuote_RefusesUnknownQuotesAndReferences()
        {
            var r = Data.Value;
            string reference = Service.Unique("q");
            Add(reference, r.OpenStatus);

            // An empty reference is refused before any lookup, and an unknown one with its own
            // message.
            Assert.Equal("An ExternalReference is required.", Update(new QuoteDetailsRequest { ExternalReference = "" }));
            Assert.Equal("This Quote does not yet exist. The ExternalReference can't be found.", Update(new QuoteDetailsRequest { ExternalReference = Service.Unique("none") }));
            Assert.Equal("This Relation External Reference is not available in the database.", Update(new QuoteDetailsRequest { ExternalReference = reference, RelationExternalReference = Service.Unique("none") }));
            // The relation exists, but it is not of the employee relation type.
            Assert.Equal("This Employee External Reference is not available in the database.", Update(new QuoteDetailsRequest { ExternalReference = reference, EmployeeExternalReference = r.RelationRef }));
            Assert.Equal("This StatusID is not available in the database.", Update(new QuoteDetailsRequest { ExternalReference = reference, StatusID = r.OtherModuleStatus }));
            // Comments is still "first" from Request, so none of the refused updates changed the
            // quote.
            Assert.Equal("first", Db.Scalar(string.Format(Quote, "\"Comments\""), reference));
        }

        [Fact]
        public void UpdateQuote_RefusesQuotesWithAVersionOrAFinalStatus()
        {
            var r = Data.Value;
            string versioned = Service.Unique("q"), won = Service.Unique("q");
            // A QuoteVersions row for the quote is enough to block updates; the second quote is
            // added straight into the final Won status.
            Db.Execute("insert into dbo.\"QuoteVersions\"(\"QuoteID\") values (@p0)", Add(versioned, r.OpenStatus).QuoteID);
            Add(won, r.WonStatus);

            Assert.Equal("This Quote can no longer be updated.", Update(new QuoteDetailsRequest { ExternalReference = versioned, Comments = "x" }));
            Assert.Equal("This Quote can no longer be updated.", Update(new QuoteDetailsRequest { ExternalReference = won, Comments = "x" }));
            // Even moving a won quote back to Open is refused.
            Assert.Equal("This Quote can no longer be updated.", Update(new QuoteDetailsRequest { ExternalReference = won, StatusID = r.OpenStatus }));
        }

        [Fact]
        public void UpdateQuote_CancellationRulesLeaveTheQuoteUnchanged()
        {
            var r = Data.Value;
            string reference = Service.Unique("q");
            int id = Add(reference, r.OpenStatus).QuoteID;

            // Moving to Lost needs a reason; -1 names no reason, and the reason needing a comment
            // is refused when no comment is sent.
            Assert.Equal("An CancellationReasonId is required.", Update(new QuoteDetailsRequest { ExternalReference = reference, StatusID = r.LostStatus }));
            Assert.Equal("The update was not applied because no Cancellation Reason was added", Update(new QuoteDetailsRequest { ExternalReference = reference, StatusID = r.LostStatus, CancellationReasonID = -1 }));
            Assert.Equal("he update was not applied because a cancellation comment is required.", Update(new QuoteDetailsRequest { ExternalReference = reference, StatusID = r.LostStatus, CancellationReasonID = r.ReasonNeedingComment }));
            // The status stays Open and no cancellation rows exist, so each refused update changed
            // nothing.
            Assert.Equal(r.OpenStatus, Int(string.Format(Quote, "\"StatusID\""), reference));
            Assert.Equal(0, Int("select count(*) from dbo.\"QuoteCancellationReasons\" where \"QuoteID\" = @p0", id));
        }

        [Fact]
        public void DeleteQuote_RefusesMissingUnknownOrUsedQuotes()
        {
            string used = Service.Unique("q");
            // A QuoteInteractions row makes the quote one that can no longer be deleted.
            Db.Execute("insert into dbo.\"QuoteInteractions\"(\"QuoteID\", \"Remarks\") values (@p0, 'note')", Add(used, Data.Value.OpenStatus).QuoteID);

            Assert.Equal("An ExternalReference is required.", Delete(""));
            Assert.Equal("This Quote does not yet exist. The ExternalReference can't be found.", Delete(Service.Unique("none")));
            Assert.Equal("This Quote can no longer be deleted.", Delete(used));
            // The refused delete left the quote in place.
            Assert.Equal(1, Int(string.Format(Quote, "count(*)"), used));
        }

        /// <summary>
        /// Builds a full add request by id with fixed comments and dates; status is a parameter so
        /// tests can add quotes as Open or Won.
        /// </summary>
        private static QuoteDetailsRequest Request(string reference, int? status)
        {
            var r = Data.Value;
            return new QuoteDetailsRequest
            {
                ExternalReference = reference, RelationID = r.Relation, EmployeeID = r.Employee, StatusID = status, QuoteType = r.QuoteType,
                QuoteCategoryID = r.Category, Comments = "first", Date = "2024-05-01", ReminderDate = "2024-06-01"
            };
        }

        /// <summary>
        /// The optional code becomes a one-item SourceRecordResponseCodes list.
        /// </summary>
        private static ResponseQuoteWebserviceModel Add(string reference, int? status, string codes = null)
        {
            var request = Request(reference, status);
            if (codes != null) request.SourceRecordResponseCodes = new List<SourceRecordResponseCode> { new SourceRecordResponseCode { ResponseCode = codes } };
            return Service.Client().AddQuote(request);
        }

        private static string Update(QuoteDetailsRequest request)
        {
            return Service.Client().UpdateQuote(request).CustomMessage;
        }

        private static string Delete(string reference)
        {
            return Service.Client().DeleteQuote(new DeleteQuoteRequest { ExternalReference = reference }).CustomMessage;
        }

        private static int AddRelation(string reference)
        {
            // The reference doubles as the name; the assertion message carries the service's
            // messages when the add fails.
            var reply = Service.Client().AddRelation(new RelationDetailsRequest { ExternalReference = reference, RelationName = reference });
            Assert.True(reply.RelationID > 0, reply.CustomMessage + " " + reply.SystemMessage);
            return reply.RelationID;
        }

        // Status ids are not store generated.
        private static int Status(string name, bool isFinal, bool isSuccessful, bool sales)
        {
            // The new Id is one more than the current maximum, e.g. ids up to 4 give 5, and 1 on
            // an empty table; the insert returns it.
            return Int("insert into dbo.\"Status\"(\"Id\", \"Name\", \"IsFinal\", \"IsSuccesful\", \"ModuleSales\", \"IsActive\", \"IsDeleted\", \"CreatedAt\", \"UpdatedAt\") " +
                       "select coalesce(max(\"Id\"), 0) + 1, @p0, @p1, @p2, @p3, true, false, now(), now() from dbo.\"Status\" returning \"Id\"", name, isFinal, isSuccessful, sales);
        }

        private static int Reason(string name, bool commentRequired)
        {
            // A reason limited to the sales module, with commentRequired deciding whether updates
            // must bring a comment.
            return Int("insert into dbo.\"CancellationReasons\"(\"CancellationReasonName\", \"ModuleSales\", \"CommentRequired\", \"ModuleProcessing\", \"ModuleLeads\", \"ModuleAdvisor\", " +
                       "\"ModuleWebForms\", \"ModuleIssueTracker\", \"ModuleTestFlows\", \"CreatedAt\", \"UpdatedAt\") values (@p0, true, @p1, false, false, false, false, false, false, now(), now()) " +
                       "returning \"CancellationReasonID\"", name, commentRequired);
        }

        private static int Int(string sql, params object[] values)
        {
            // Convert.ToInt32 accepts both 64-bit counts and 32-bit ids, so one helper serves
            // counts and id lookups alike.
            return Convert.ToInt32(Db.Scalar(sql, values));
        }
    }
}
