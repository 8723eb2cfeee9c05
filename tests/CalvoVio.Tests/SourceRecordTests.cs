/*
 * Adds, updates and deletes source records through the SOAP client and checks the rows left in
 * SourceRecords, looked up by ResponseCode. Web forms and statuses are inserted straight into
 * PostgreSQL once, through a lazily built Refs object, and every test shares them. Add, Update and
 * Delete wrap the client calls with a fixed payload. Int, built on Db.Scalar, reads counts and
 * columns back to prove what each refused call did not store or change.
 */
using System;
using System.Text.RegularExpressions;
using CalvoVio.Model.DTO;
using CalvoVio.Webservice.Model.DTO;
using Xunit;

namespace CalvoVio.Tests
{
    /// <summary>
    /// AddSourceRecord, UpdateSourceRecord and DeleteSourceRecord through the SOAP endpoint
    /// (SourceRecordsRepository.AddNewSourceRecordForWebservice, UpdateSourceRecordForWebservice,
    /// DeleteSourceRecordForWebservice), with the rows they leave in PostgreSQL.
    /// </summary>
    public class SourceRecordTests
    {
        private const string Row = "select {0} from dbo.\"SourceRecords\" where \"ResponseCode\" = @p0";

        /// <summary>Reference data the service has no operation for: a web form and web-form statuses.</summary>
        private class Refs
        {
            /// <summary>
            /// Open is a non-final web-form status, Final a final one, and OtherModule a status not
            /// marked for web forms. Two forms let an update change WebFormID.
            /// </summary>
            public int WebForm, OtherWebForm, Open, Final, OtherModule;
        }

        /// <summary>
        /// Built on first use and then reused by every test in the class, so these rows are
        /// inserted once per run, not once per test.
        /// </summary>
        private static readonly Lazy<Refs> Data = new Lazy<Refs>(() => new Refs
        {
            WebForm = Int("insert into dbo.\"WebForms\"(\"Title\") values (@p0) returning \"WebFormID\"", "Source record form"),
            OtherWebForm = Int("insert into dbo.\"WebForms\"(\"Title\") values (@p0) returning \"WebFormID\"", "Second form"),
            Open = Status("Submitted", false, true),
            Final = Status("Processed", true, true),
            OtherModule = Status("Leads only", false, false)
        });

        [Fact]
        public void AddSourceRecord_StoresTheRecord()
        {
            var r = Data.Value;
            string code = Service.Unique("SR");
            var reply = Add(code, r.WebForm, r.Open);

            Assert.Equal("The SourceRecord was added successfully.", reply.CustomMessage);
            Assert.Equal(code, reply.ResponseCode);
            // concat_ws joins the stored fields with '|'. With WebForm 3 and Open 5 the row reads
            // "3|5|web|<in/>|<out/>|LeadID|7|1", the trailing 1 being the expected CreatedUser.
            Assert.Equal(r.WebForm + "|" + r.Open + "|web|<in/>|<out/>|LeadID|7|1",
                Db.Scalar(string.Format(Row, "concat_ws('|', \"WebFormID\", \"Status\", \"ChangeSource\", \"InputXML\", \"OutputXML\", \"KeyFields\", \"KeyValues\", \"CreatedUser\")"), code));

            // Without a response code the repository makes one ("S" and 7 digits) and replies with it.
            reply = Add(null, r.OtherWebForm, r.Open);
            Assert.Equal("The SourceRecord was added successfully.", reply.CustomMessage);
            Assert.Matches(new Regex("^S[0-9]{7}$"), reply.ResponseCode);
            // The generated code finds the stored row, so the reply returns the code that was
            // saved.
            Assert.Equal(r.OtherWebForm, Int(string.Format(Row, "\"WebFormID\""), reply.ResponseCode));
        }

        [Fact]
        public void UpdateSourceRecord_StoresTheChanges()
        {
            var r = Data.Value;
            string code = Service.Unique("SR");
            Add(code, r.WebForm, r.Open);

            // Only some fields are sent; the row check covers the changed WebFormID, ChangeSource
            // and KeyValues.
            var reply = Update(new SourceRecordDetailRequest { ResponseCode = code, WebFormID = r.OtherWebForm, Status = r.Open, ChangeSource = "portal", KeyValues = "8" });

            Assert.Equal("The SourceRecord was update successfully.", reply.CustomMessage);
            Assert.Equal(code, reply.ResponseCode);
            // Inside concat_ws the boolean "UpdatedAt is not null" becomes PostgreSQL's text "t",
            // so the expected string ends in "|t".
            Assert.Equal(r.OtherWebForm + "|portal|8|1|t",
                Db.Scalar(string.Format(Row, "concat_ws('|', \"WebFormID\", \"ChangeSource\", \"KeyValues\", \"UpdatedUser\", \"UpdatedAt\" is not null)"), code));
        }

        [Fact]
        public void DeleteSourceRecord_RemovesTheRecord()
        {
            var r = Data.Value;
            string code = Service.Unique("SR");
            Add(code, r.WebForm, r.Open);

            Assert.Equal("The SourceRecord was deleted successfully.", Delete(code));
            // A count of 0 shows the row itself is gone.
            Assert.Equal(0, Int(string.Format(Row, "count(*)"), code));
        }

        [Fact]
        public void AddSourceRecord_RefusesAResponseCodeInUse()
        {
            var r = Data.Value;
            string code = Service.Unique("SR");
            Add(code, r.WebForm, r.Open);

            // The second add names the other web form, so a WebFormID still equal to WebForm
            // proves the first row was not overwritten.
            Assert.Equal("This ResponseCode is already in use.", Add(code, r.OtherWebForm, r.Open).CustomMessage);
            Assert.Equal(r.WebForm, Int(string.Format(Row, "\"WebFormID\""), code));
        }

        [Fact]
        public void AddAndUpdate_RefuseAMissingOrUnknownWebForm()
        {
            var r = Data.Value;
            string code = Service.Unique("SR");
            const string message = "This WebFormID is not available in the database.";

            // A null WebFormID and one with no row get the same message, and neither stores a
            // record.
            Assert.Equal(message, Add(code, null, r.Open).CustomMessage);
            Assert.Equal(message, Add(code, int.MaxValue, r.Open).CustomMessage);
            Assert.Equal(0, Int(string.Format(Row, "count(*)"), code));

            Add(code, r.WebForm, r.Open);
            // Once the record exists, an update to an unknown web form is refused and the stored
            // WebFormID stays.
            Assert.Equal(message, Update(new SourceRecordDetailRequest { ResponseCode = code, WebFormID = int.MaxValue, Status = r.Open }).CustomMessage);
            Assert.Equal(r.WebForm, Int(string.Format(Row, "\"WebFormID\""), code));
        }

        [Fact]
        public void AddSourceRecord_RefusesAStatusThatIsNoWebFormStatus()
        {
            var r = Data.Value;
            string code = Service.Unique("SR");
            const string message = "This StatusID is not available in the database.";

            Assert.Equal(message, Add(code, r.WebForm, null).CustomMessage);
            Assert.Equal(message, Add(code, r.WebForm, int.MaxValue).CustomMessage);
            // A status that exists but is not marked for web forms is refused like a missing or
            // unknown one.
            Assert.Equal(message, Add(code, r.WebForm, r.OtherModule).CustomMessage);
            Assert.Equal(0, Int(string.Format(Row, "count(*)"), code));
        }

        [Fact]
        public void UpdateSourceRecord_RequiresTheResponseCodeOfAStoredRecord()
        {
            var r = Data.Value;

            Assert.Equal("An Respoce Code is required.", Update(new SourceRecordDetailRequest { WebFormID = r.WebForm, Status = r.Open }).CustomMessage);
            // An unknown ResponseCode gets the same message as a record whose status is final, so
            // the message alone does not tell the two apart.
            Assert.Equal("This SoureceRecord can no longer be updated.", Update(new SourceRecordDetailRequest { ResponseCode = Service.Unique("SR"), WebFormID = r.WebForm, Status = r.Open }).CustomMessage);
        }

        [Fact]
        public void UpdateSourceRecord_RefusesAFinalStatus()
        {
            var r = Data.Value;
            string code = Service.Unique("SR");
            Add(code, r.WebForm, r.Open);

            // An open record may move to a final status.
            var reply = Update(new SourceRecordDetailRequest { ResponseCode = code, WebFormID = r.WebForm, Status = r.Final });

            Assert.Equal("The SourceRecord was update successfully.", reply.CustomMessage);
            Assert.Equal(r.Final, Int(string.Format(Row, "\"Status\""), code));

            // Once its stored status is final, the record is no longer changed.
            reply = Update(new SourceRecordDetailRequest { ResponseCode = code, WebFormID = r.OtherWebForm, Status = r.Open });

            Assert.Equal("This SoureceRecord can no longer be updated.", reply.CustomMessage);
            // Neither the web form nor the status was changed by the refused update.
            Assert.Equal(r.WebForm + "|" + r.Final, Db.Scalar(string.Format(Row, "concat_ws('|', \"WebFormID\", \"Status\")"), code));
        }

        [Fact]
        public void DeleteSourceRecord_RequiresTheResponseCodeOfAStoredRecord()
        {
            // An empty code and an unknown code are told apart by their messages.
            Assert.Equal("An ResponseCode is required.", Delete(""));
            Assert.Equal("This SourceRecord does not yet exist. The ResponseCode can't be found.", Delete(Service.Unique("SR")));
        }

        [Fact]
        public void DeleteSourceRecord_KeepsARecordWithAFinalStatus()
        {
            var r = Data.Value;
            string code = Service.Unique("SR");
            Add(code, r.WebForm, r.Open);
            // Sets the final status directly in the database, bypassing UpdateSourceRecord, so the
            // delete sees a final record.
            Db.Execute("update dbo.\"SourceRecords\" set \"Status\" = @p0 where \"ResponseCode\" = @p1", r.Final, code);

            Assert.Equal("This SourceRecord can no longer be deleted.", Delete(code));
            Assert.Equal(1, Int(string.Format(Row, "count(*)"), code));
        }

        /// <summary>
        /// Sends a fixed payload besides the given code, form and status. A null code leaves the
        /// repository to make one, and a null form or status reaches its checks unset.
        /// </summary>
        private static ResponseSourceRecordWebserviceModel Add(string code, int? webForm, int? status)
        {
            return Service.Client().AddSourceRecord(new SourceRecordDetailRequest
            {
                ResponseCode = code, WebFormID = webForm, Status = status, ChangeSource = "web",
                InputXML = "<in/>", OutputXML = "<out/>", KeyFields = "LeadID", KeyValues = "7"
            });
        }

        private static ResponseSourceRecordWebserviceModel Update(SourceRecordDetailRequest request)
        {
            return Service.Client().UpdateSourceRecord(request);
        }

        private static string Delete(string code)
        {
            return Service.Client().DeleteSourceRecord(new DeleteSourceRecordRequest { ResponseCode = code }).CustomMessage;
        }

        /// <summary>
        /// The insert supplies Id itself: max(Id) + 1 within the same statement, coalesced so an
        /// empty table starts at 1 (max 4 gives 5). The row is active, not deleted and not
        /// successful; webForms sets ModuleWebForms.
        /// </summary>
        private static int Status(string name, bool isFinal, bool webForms)
        {
            return Int("insert into dbo.\"Status\"(\"Id\", \"Name\", \"IsFinal\", \"IsSuccesful\", \"ModuleWebForms\", \"IsActive\", \"IsDeleted\", \"CreatedAt\", \"UpdatedAt\") " +
                       "select coalesce(max(\"Id\"), 0) + 1, @p0, @p1, false, @p2, true, false, now(), now() from dbo.\"Status\" returning \"Id\"", name, isFinal, webForms);
        }

        /// <summary>
        /// Convert.ToInt32 turns count(*)'s bigint into an int, and turns a null result, when no
        /// row matches, into 0.
        /// </summary>
        private static int Int(string sql, params object[] values)
        {
            return Convert.ToInt32(Db.Scalar(sql, values));
        }
    }
}
