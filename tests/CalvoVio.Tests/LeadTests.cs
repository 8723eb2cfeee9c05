/*
 * Drives the lead operations of the SOAP endpoint against the PostgreSQL database. A lazily built
 * Refs instance seeds, once for the class, the lead settings row, statuses, a masked country,
 * source records and priorities that requests point at. Request builds a lead that passes
 * validation by default, and Add and Delete return only the reply message. The tests then read the
 * Leads, SourceRecordMappings and EmailPreferences tables with raw SQL to see what was stored.
 * Some tests set UpdatedAt and UpdatedUser by hand to reach the states where update and delete are
 * refused.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Model.DTO;
using CalvoVio.Webservice.Model.DTO;
using Xunit;

namespace CalvoVio.Tests
{
    /// <summary>
    /// AddLead, UpdateLead and DeleteLead through the SOAP endpoint (LeadRepository.AddNewLeadForWebservice,
    /// UpdateLeadForWebservice, DeleteLeadForWebservice), with the leads and prefilled-form mappings they leave.
    /// </summary>
    public class LeadTests
    {
        /// <summary>
        /// Format string whose {0} is replaced by a select list, such as a column name, count(*) or
        /// a concat_ws expression, for the lead with the given ExternalReference.
        /// </summary>
        private const string Lead = "select {0} from dbo.\"Leads\" where \"ExternalReference\" = @p0";
        /// <summary>
        /// Lists the SourceRecordIDs mapped to a lead, comma separated in SourceRecordBindingID
        /// order. It joins on KeyField equal to the LeadID and keeps only SecurityKeyID 35.
        /// coalesce turns no mappings into an empty string; two mapped records read as
        /// Record1,Record2.
        /// </summary>
        private const string Mappings = "select coalesce(string_agg(m.\"SourceRecordID\"::text, ',' order by m.\"SourceRecordBindingID\"), '') from dbo.\"SourceRecordMappings\" m " +
                                        "join dbo.\"Leads\" l on l.\"LeadID\" = m.\"KeyField\" where m.\"SecurityKeyID\" = 35 and l.\"ExternalReference\" = @p0";

        /// <summary>Reference data the service has no operation for: a lead status, source records, a country with a mask, lead priorities.</summary>
        private class Refs
        {
            /// <summary>
            /// Ids of seeded rows: Status is a lead status, OtherModuleStatus a status not flagged
            /// for the leads module, and Country the masked country.
            /// </summary>
            public int Status, OtherModuleStatus, Country;
            /// <summary>
            /// Fresh response codes for the two source records and fresh external references for
            /// the two priorities.
            /// </summary>
            public string Code1, Code2, PriorityRef1, PriorityRef2;
            /// <summary>
            /// Ids returned by the inserts for those source records and priorities.
            /// </summary>
            public int Record1, Record2, Priority1, Priority2;
        }

        /// <summary>
        /// Lazy runs this seeding the first time Value is read and then gives every test the same
        /// Refs. All tests therefore share one status, one country, two source records and two
        /// priorities.
        /// </summary>
        private static readonly Lazy<Refs> Data = new Lazy<Refs>(() =>
        {
            // The repository reads the first LeadSettings row (RelationOrigin switch); an empty table fails every add.
            Db.Execute("insert into dbo.\"LeadSettings\"(\"WorkFlow\", \"IsPostalCodeUse\", \"IsRelation\", \"IsQuote\", \"IsAppointment\", \"IsConfirmation\", \"IsChannelDescription\", " +
                       "\"IsOriginDescription\", \"IsFirstname\", \"IsLastname\", \"IsPostalcode\", \"IsHouseNr\", \"IsStatus\", \"IsEmailAddress\", \"IsPhone\", \"IsMobile\", \"IsActionDescription\", " +
                       "\"IsStreet\", \"IsCity\", \"IsAdditions\", \"IsComment\", \"IsStartDate\", \"IsHouseNrExt\", \"IsShowQuestionPopup\", \"RelationOrigin\") " +
                       "select 0, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, @p0 " +
                       "where not exists (select 1 from dbo.\"LeadSettings\")", false);
            // The statuses and the country are inserted here, and the codes and priority
            // references are generated here too, so the inserts below can use them.
            var r = new Refs
            {
                Status = Status("New lead", true),
                OtherModuleStatus = Status("Web form only", false),
                Country = Int("insert into dbo.\"Countries\"(\"CountryName\", \"InputMask\", \"IsActive\", \"IsDeleted\") values (@p0, @p1, true, false) returning \"CountryID\"", "Maskland", "9999AA"),
                Code1 = Service.Unique("RC"),
                Code2 = Service.Unique("RC"),
                PriorityRef1 = Service.Unique("LP"),
                PriorityRef2 = Service.Unique("LP")
            };
            // Each source record carries one fresh response code, which a request later names in
            // SourceRecordResponseCodes to find it.
            r.Record1 = Int("insert into dbo.\"SourceRecords\"(\"ResponseCode\", \"WebFormID\", \"Status\") values (@p0, 0, 0) returning \"SourceRecordID\"", r.Code1);
            r.Record2 = Int("insert into dbo.\"SourceRecords\"(\"ResponseCode\", \"WebFormID\", \"Status\") values (@p0, 0, 0) returning \"SourceRecordID\"", r.Code2);
            // Two active priorities, 1 High and 2 Low, each under its own external reference, so
            // an update can move a lead from one to the other.
            r.Priority1 = Int("insert into dbo.\"LeadPriorities\"(\"IsActive\", \"Priority\", \"Description\", \"ExternalReference\") values (true, @p0, @p1, @p2) returning \"LeadPriorityID\"", 1, "High", r.PriorityRef1);
            r.Priority2 = Int("insert into dbo.\"LeadPriorities\"(\"IsActive\", \"Priority\", \"Description\", \"ExternalReference\") values (true, @p0, @p1, @p2) returning \"LeadPriorityID\"", 2, "Low", r.PriorityRef2);
            return r;
        });

        [Fact]
        public void AddLead_StoresTheLeadAndItsPrefilledFormMappings()
        {
            var r = Data.Value;
            string reference = Service.Unique("L");
            // Passing two response codes makes the add create two prefilled-form mappings.
            var request = Request(reference, "Anna", r.Code1, r.Code2);
            request.Gender = 1;
            request.LeadSourceProductID = 7;
            request.LeadPriorityExternalReference = r.PriorityRef1;
            request.Email = reference + "@example.com";
            request.InfoMail = true;
            request.NewsLetter = true;
            var reply = Service.Client().AddLead(request);

            Assert.Equal("The Lead was added successfully.", reply.CustomMessage);
            Assert.Equal(reply.LeadID, Int(string.Format(Lead, "\"LeadID\""), reference));
            // concat_ws renders booleans as t or f and skips null arguments, so a null column
            // would shift every later value. The t is IsSourceRecordResponseCode, set because
            // response codes were sent. Utrecht comes from the Request defaults.
            Assert.Equal("Anna|Utrecht|" + r.Status + "|t|1|7|" + r.Priority1, Db.Scalar(string.Format(Lead, "concat_ws('|', \"Firstname\", \"City\", \"LeadStatus\", \"IsSourceRecordResponseCode\", \"Gender\", \"LeadSourceProductID\", \"LeadPriorityID\")"), reference));
            // The two mappings come back in binding order: first record, then second.
            Assert.Equal(r.Record1 + "," + r.Record2, Db.Scalar(Mappings, reference));
            // InfoMail and NewsLetter were set but ProductMail and ActionMail were not, which
            // gives t|f|f|t.
            Assert.Equal("t|f|f|t", Db.Scalar("select concat_ws('|', \"InfoMail\", \"ProductMail\", \"ActionMail\", \"NewsLetter\") from dbo.\"EmailPreferences\" where \"Email\" = @p0", request.Email));

            // An address that is part of the first one is another person's: it gets a preference of its own.
            var other = Request(Service.Unique("L"), "Bram");
            // Dropping the first character leaves an address that is a suffix of the first one.
            // Any match on part of an address would therefore hit the first lead's preferences.
            other.Email = request.Email.Substring(1);
            other.ProductMail = true;
            Assert.Equal("The Lead was added successfully.", Add(other));
            Assert.Equal("f|t|f|f", Db.Scalar("select concat_ws('|', \"InfoMail\", \"ProductMail\", \"ActionMail\", \"NewsLetter\") from dbo.\"EmailPreferences\" where \"Email\" = @p0", other.Email));
            // The second add must leave the first address's preferences untouched.
            Assert.Equal("t|f|f|t", Db.Scalar("select concat_ws('|', \"InfoMail\", \"ProductMail\", \"ActionMail\", \"NewsLetter\") from dbo.\"EmailPreferences\" where \"Email\" = @p0", request.Email));
        }

        [Fact]
        public void UpdateLead_OverwritesTheLeadAndAddsMappings()
        {
            var r = Data.Value;
            string reference = Service.Unique("L");
            // The lead is added with only the first response code, and the update then sends only
            // the second.
            var added = Request(reference, "Anna", r.Code1);
            added.Gender = 1;
            added.LeadSourceProductID = 7;
            added.LeadPriorityExternalReference = r.PriorityRef1;
            Service.Client().AddLead(added);

            var request = Request(reference, "Bram", r.Code2);
            request.City = "Delft";
            request.Gender = 2;
            request.LeadSourceProductID = 8;
            request.LeadPriorityExternalReference = r.PriorityRef2;
            var reply = Service.Client().UpdateLead(request);

            Assert.Equal("The Lead was updated successfully.", reply.CustomMessage);
            // Every field sent overwrites the stored one, including the priority, which moves to
            // the second priority's id.
            Assert.Equal("Bram|Delft|2|8|" + r.Priority2, Db.Scalar(string.Format(Lead, "concat_ws('|', \"Firstname\", \"City\", \"Gender\", \"LeadSourceProductID\", \"LeadPriorityID\")"), reference));
            // The update adds the second record's mapping beside the first instead of replacing
            // it.
            Assert.Equal(r.Record1 + "," + r.Record2, Db.Scalar(Mappings, reference));
        }

        [Fact]
        public void DeleteLead_RemovesTheLead()
        {
            string reference = Service.Unique("L");
            // Request reads Data.Value for its status, so even this test triggers the shared
            // seeding.
            Service.Client().AddLead(Request(reference, "Anna"));

            Assert.Equal("The Lead was deleted successfully.", Delete(reference));
            // Int converts the bigint count to an int, so the comparison with 0 works here without
            // 0L.
            Assert.Equal(0, Int(string.Format(Lead, "count(*)"), reference));
        }

        [Fact]
        public void AddLead_RefusesAMissingOrTakenReferenceAndUnknownReferences()
        {
            var r = Data.Value;
            string taken = Service.Unique("L");
            Service.Client().AddLead(Request(taken, "Anna"));

            // An empty reference gets its own message. The taken-reference message holds a
            // no-break space (U+00A0) before ExternalReference, and the comparison is exact.
            Assert.Equal("An ExternalReference is required.", Add(Request("", "Anna")));
            Assert.Equal("There already exists a Lead for this\u00A0ExternalReference.", Add(Request(taken, "Anna")));

            var request = Request(Service.Unique("L"), "Anna");
            // A status that exists but is not flagged for the leads module is refused as
            // unavailable.
            request.LeadStatus = r.OtherModuleStatus;
            Assert.Equal("This LeadStatus is not available in the database.", Add(request));

            request = Request(Service.Unique("L"), "Anna");
            request.RelationID = Service.Unique("nobody");
            Assert.Equal("This RelationID is not available in the database.", Add(request));

            request = Request(Service.Unique("L"), "Anna");
            // int.MaxValue stands for an id no seeded row carries, for both the source channel and
            // the lead flow.
            request.LeadSourceChannelID = int.MaxValue;
            Assert.Equal("This LeadSourceChannelID is not available in the database.", Add(request));

            request = Request(Service.Unique("L"), "Anna");
            request.LeadFlowID = int.MaxValue;
            Assert.Equal("This LeadFlow is not available in the database.", Add(request));
        }

        [Fact]
        public void AddLead_WithAnUnknownResponseCode_KeepsNothing()
        {
            var r = Data.Value;
            string reference = Service.Unique("L");
            string unknown = Service.Unique("nocode");

            // Code1 is known but the second code is not. The reply names the unknown code, and no
            // lead row remains under the reference, so the whole add is dropped.
            Assert.Equal("The ResponseCode " + unknown + " is not available in the database.", Add(Request(reference, "Anna", r.Code1, unknown)));
            Assert.Equal(0, Int(string.Format(Lead, "count(*)"), reference));
        }

        [Fact]
        public void AddLead_ChecksThePostalCodeAgainstTheCountryMask()
        {
            var r = Data.Value;
            string mask = "The PostalCode does not confirm to the InputMask for this country: 9999AA";
            // Against the mask 9999AA, five digits and a letter, three digits and two letters, and
            // a missing postal code all get the mask message. Four digits and two letters pass.
            foreach (string wrong in new[] { "12345A", "123AB", null })
            {
                var bad = Request(Service.Unique("L"), "Anna");
                bad.CountryID = r.Country;
                bad.Postalcode = wrong;
                Assert.Equal(mask, Add(bad));
            }

            var request = Request(Service.Unique("L"), "Anna");
            request.CountryID = r.Country;
            request.Postalcode = "1234AB";
            Assert.Equal("The Lead was added successfully.", Add(request));

            request = Request(Service.Unique("L"), "Anna");
            // A country id with no row gets its own message, and the comparison includes its
            // trailing space.
            request.CountryID = int.MaxValue;
            Assert.Equal("CountryID does not exists or InActive in database ", Add(request));
        }

        [Fact]
        public void UpdateLead_RefusesAnUnknownMissingOrAlreadyUpdatedLead()
        {
            // An unknown reference and a null reference are refused with different messages.
            Assert.Equal("This ExternalReference doesn't exist in the database.", Service.Client().UpdateLead(Request(Service.Unique("L"), "Anna")).CustomMessage);
            Assert.Equal("This Lead can no longer be updated.", Service.Client().UpdateLead(Request(null, "Anna")).CustomMessage);

            string reference = Service.Unique("L");
            Service.Client().AddLead(Request(reference, "Anna"));
            // Setting UpdatedAt and UpdatedUser directly puts the lead in the state where the
            // service refuses further updates. The first name then stays Anna.
            Db.Execute("update dbo.\"Leads\" set \"UpdatedAt\" = now(), \"UpdatedUser\" = 1 where \"ExternalReference\" = @p0", reference);
            Assert.Equal("The Lead was updatedate and updateduser is not null.", Service.Client().UpdateLead(Request(reference, "Bram")).CustomMessage);
            Assert.Equal("Anna", Db.Scalar(string.Format(Lead, "\"Firstname\""), reference));
        }

        [Fact]
        public void DeleteLead_RefusesAMissingUnknownOrUpdatedLead()
        {
            Assert.Equal("An ExternalReference is required.", Delete(""));
            Assert.Equal("This Lead does not yet exist. The ExternalReference can't be found.", Delete(Service.Unique("L")));

            string reference = Service.Unique("L");
            Service.Client().AddLead(Request(reference, "Anna"));
            // The same state blocks delete: the delete is refused and the row count stays 1.
            Db.Execute("update dbo.\"Leads\" set \"UpdatedAt\" = now(), \"UpdatedUser\" = 1 where \"ExternalReference\" = @p0", reference);
            Assert.Equal("The Lead was updatedat and updateduser is not null.", Delete(reference));
            Assert.Equal(1, Int(string.Format(Lead, "count(*)"), reference));
        }

        /// <summary>
        /// Builds a lead that passes validation, with names, Utrecht and the shared lead status.
        /// SourceRecordResponseCodes is set only when codes are passed, with one entry per code in
        /// the given order.
        /// </summary>
        private static LeadDetailsRequest Request(string reference, string firstName, params string[] responseCodes)
        {
            var request = new LeadDetailsRequest { ExternalReference = reference, Firstname = firstName, Lastname = "Jansen", City = "Utrecht", LeadStatus = Data.Value.Status };
            if (responseCodes.Length > 0)
            {
                request.SourceRecordResponseCodes = new List<SourceRecordResponseCode>();
                foreach (string code in responseCodes)
                    request.SourceRecordResponseCodes.Add(new SourceRecordResponseCode { ResponseCode = code });
            }
            return request;
        }

        /// <summary>
        /// Returns only the reply message, for tests that check just the outcome text.
        /// </summary>
        private static string Add(LeadDetailsRequest request)
        {
            return Service.Client().AddLead(request).CustomMessage;
        }

        /// <summary>
        /// Sends a delete that carries nothing but the external reference and returns the reply
        /// message.
        /// </summary>
        private static string Delete(string reference)
        {
            return Service.Client().DeleteLead(new DeleteLeadRequest { ExternalReference = reference }).CustomMessage;
        }

        /// <summary>
        /// Inserts a status with the next free Id, computed as max(Id)+1, or 1 on an empty table,
        /// with ModuleLeads set from leads. returning gives back that Id.
        /// </summary>
        private static int Status(string name, bool leads)
        {
            return Int("insert into dbo.\"Status\"(\"Id\", \"Name\", \"IsFinal\", \"IsSuccesful\", \"ModuleLeads\", \"IsActive\", \"IsDeleted\", \"CreatedAt\", \"UpdatedAt\") " +
                       "select coalesce(max(\"Id\"), 0) + 1, @p0, false, false, @p1, true, false, now(), now() from dbo.\"Status\" returning \"Id\"", name, leads);
        }

        /// <summary>
        /// Db.Scalar results come back as int or bigint depending on the query. Convert.ToInt32
        /// turns both into int for comparison.
        /// </summary>
        private static int Int(string sql, params object[] values)
        {
            return Convert.ToInt32(Db.Scalar(sql, values));
        }
    }
}
