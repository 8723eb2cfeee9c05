/*
 * Exercises the AddFile operation end to end: each test seeds the rows it needs with SQL (an
 * active "UNC Path" constraint for the target folder, a lead or quote), calls the service client,
 * and checks the reply's CustomMessage, ErrorType or SystemMessage together with the rows and
 * files left behind. Request builds a request that passes every check, and each test then empties
 * or spoils one field to reach a single rule. Success cases call EnsureFolder for their kind
 * first; tests that expect a refusal, such as UnknownRecord_IsReportedByKind, seed no folder.
 */
using System;
using System.IO;
using System.Text;
using CalvoVio.Webservice.Model.DTO;
using Xunit;

namespace CalvoVio.Tests
{
    /// <summary>
    /// AddFile: CommonRepository.AddNewFileForWebservice hands the file to the lead, quote or policy file
    /// repository that KeyField names; the file goes to the folder of the active "UNC Path" system
    /// constraint of that kind and a row to LeadFiles / QuoteFiles / PolicyFiles.
    /// </summary>
    public class FileTests
    {
        /// <summary>
        /// The reply text of every successful AddFile; tests compare CustomMessage with it before
        /// looking at rows.
        /// </summary>
        private const string Added = "The File was added successfully.";
        /// <summary>
        /// Base64 of the UTF-8 text "file body", so a file written by the service can be read back
        /// and compared with that plain text.
        /// </summary>
        private static readonly string Content = Convert.ToBase64String(Encoding.UTF8.GetBytes("file body"));

        // The service has no operation for system constraints: the folder rows go in as reference data,
        // pointing under the site (RUN_DIR as the start command uses it, else the worktree's run/).
        private static void EnsureFolder(string kind)
        {
            // The constraint name follows the kind, e.g. "Lead" gives "UNC Lead File WebService";
            // the check below matches that name together with type, key field and IsActive.
            string name = "UNC " + kind + " File WebService";
            // Returns early when a matching active row exists, so repeated calls from several
            // tests insert at most one row per kind here; the count is compared as text, whatever
            // numeric type comes back.
            if (Db.Scalar("select count(*) from dbo.\"SystemConstraints\" where \"SystemConstraintType\" = 'UNC Path' and \"SystemConstraintName\" = @p0 and \"KeyField\" = 'UNC' and \"IsActive\"", name).ToString() != "0") return;
            // Without RUN_DIR the five ".." steps climb from the test assembly's output folder,
            // and GetFullPath turns the result into an absolute path.
            string runDir = Environment.GetEnvironmentVariable("RUN_DIR")
                ?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "run"));
            // The stored folder ends in a separator, e.g. RUN_DIR "/w/run" and kind "Quote" give
            // "/w/run/site/Uploads/Quote/".
            string folder = Path.Combine(runDir, "site", "Uploads", kind) + Path.DirectorySeparatorChar;
            // Inserted as active, so the next EnsureFolder for this kind finds it and returns
            // early.
            Db.Execute("insert into dbo.\"SystemConstraints\" (\"SystemConstraintType\", \"SystemConstraintName\", \"KeyField\", \"KeyValue\", \"IsActive\") values ('UNC Path', @p0, 'UNC', @p1, true)", name, folder);
        }

        /// <summary>
        /// Inserts a lead with only its reference and creation time and returns the generated
        /// LeadID; NewQuote below does the same for Quotes.
        /// </summary>
        private static int NewLead(string externalReference)
        {
            return (int)Db.Scalar("insert into dbo.\"Leads\" (\"ExternalReference\", \"CreatedAt\") values (@p0, now()) returning \"LeadID\"", externalReference);
        }

        private static int NewQuote(string externalReference)
        {
            return (int)Db.Scalar("insert into dbo.\"Quotes\" (\"ExternalReference\", \"CreatedAt\") values (@p0, now()) returning \"QuoteID\"", externalReference);
        }

        /// <summary>
        /// Defaults to type "pdf", the Base64 content, attachment type 1 and a fresh ".pdf"
        /// document name, so a name repeats only when a test passes one on purpose.
        /// </summary>
        private static FileRequest Request(string keyField, string keyValue, string documentName = null)
        {
            return new FileRequest { KeyField = keyField, KeyValue = keyValue, FileType = "pdf", FileData = Content, AttachmentTypeID = 1, DocumentName = documentName ?? Service.Unique("file") + ".pdf" };
        }

        [Fact]
        public void AddFile_StoresTheLeadFileAndWritesIt()
        {
            EnsureFolder("Lead");
            int leadId = NewLead(Service.Unique("lead"));
            var request = Request("LeadID", leadId.ToString());

            var reply = Service.Client().AddFile(request);

            Assert.Equal(Added, reply.CustomMessage);
            // The row is found by the returned FileID together with lead and document name; its
            // ExportFilePath must point at a file whose text decodes back to "file body".
            string path = (string)Db.Scalar("select \"ExportFilePath\" from dbo.\"LeadFiles\" where \"LeadFileID\" = @p0 and \"LeadID\" = @p1 and \"DocumentName\" = @p2", reply.FileID, leadId, request.DocumentName);
            Assert.Equal("file body", File.ReadAllText(path));
        }

        [Fact]
        public void KeyField_NamesTheKindOfRecord()
        {
            EnsureFolder("Quote");
            string reference = Service.Unique("quote");
            int quoteId = NewQuote(reference);
            var client = Service.Client();

            // "QuoteExternalReference" finds the quote by its reference; the QuoteFiles row must
            // still carry the id NewQuote returned.
            var quote = client.AddFile(Request("QuoteExternalReference", reference));
            Assert.Equal(Added, quote.CustomMessage);
            Assert.Equal(quoteId, Convert.ToInt32(Db.Scalar("select \"QuoteID\" from dbo.\"QuoteFiles\" where \"QuoteFileID\" = @p0", quote.FileID)));

            // A KeyField that names no kind is refused as a Custom error, not a System one.
            var unknownKind = client.AddFile(Request("Invoice", "1"));
            Assert.Equal("The keyfield does not match available list.", unknownKind.CustomMessage);
            Assert.Equal("Custom", unknownKind.ErrorType);
            // LeadName and QuoteName are refused too; their two texts differ, so each is pinned
            // exactly as the service returns it.
            Assert.Equal("The keyfield does not match available list.", client.AddFile(Request("LeadName", "x")).CustomMessage);
            Assert.Equal("The keyfield doed not match available list.", client.AddFile(Request("QuoteName", "x")).CustomMessage);
        }

        [Fact]
        public void UnknownRecord_IsReportedByKind()
        {
            var client = Service.Client();
            // 987654321 is an id the test rows are not expected to reach; each kind answers with
            // its own message text.
            Assert.Equal("This LeadID is not available in the database.", client.AddFile(Request("LeadID", "987654321")).CustomMessage);
            Assert.Equal("This QuoteId is not available in the database.", client.AddFile(Request("QuoteID", "987654321")).CustomMessage);
            Assert.Equal("This PolicyId is not available in the database.", client.AddFile(Request("PolicyID", "987654321")).CustomMessage);
            Assert.Equal("This externalreference related LeadID is not available in the database.", client.AddFile(Request("LeadExternalReference", Service.Unique("none"))).CustomMessage);
        }

        [Fact]
        public void FileType_DocumentName_FileData_AreRequired()
        {
            EnsureFolder("Quote");
            string quoteId = NewQuote(Service.Unique("quote")).ToString();
            var client = Service.Client();

            // Each request empties exactly one field and keeps the rest valid, so the message
            // names that field alone.
            var noType = Request("QuoteID", quoteId); noType.FileType = "";
            var noName = Request("QuoteID", quoteId); noName.DocumentName = "";
            var noData = Request("QuoteID", quoteId); noData.FileData = "";
            Assert.Equal("The field 'FileType' is required.", client.AddFile(noType).CustomMessage);
            Assert.Equal("The field 'DocumentName' is required.", client.AddFile(noName).CustomMessage);
            Assert.Equal("The field 'FileData' is required.", client.AddFile(noData).CustomMessage);
            // None of the three refused requests left a QuoteFiles row; count(*) comes back as a
            // 64-bit value, hence 0L.
            Assert.Equal(0L, Db.Scalar("select count(*) from dbo.\"QuoteFiles\" where \"QuoteID\" = @p0", int.Parse(quoteId)));

            // An empty KeyValue on the external-reference kinds is a Custom error that names
            // KeyValue.
            var noPolicyKey = client.AddFile(Request("PolicyExternalReference", ""));
            Assert.Equal("The field 'KeyValue' is required.", noPolicyKey.CustomMessage);
            Assert.Equal("Custom", noPolicyKey.ErrorType);
            var noLeadKey = client.AddFile(Request("LeadExternalReference", ""));
            Assert.Equal("The field 'KeyValue' is required.", noLeadKey.CustomMessage);
            Assert.Equal("Custom", noLeadKey.ErrorType);
        }

        [Fact]
        public void DocumentName_MustBeNewAndAPlainFileName()
        {
            EnsureFolder("Lead");
            EnsureFolder("Quote");
            string leadId = NewLead(Service.Unique("lead")).ToString();
            string quoteId = NewQuote(Service.Unique("quote")).ToString();
            var client = Service.Client();
            string name = Service.Unique("twice") + ".pdf";

            // The first add of this name succeeds; the same name on the same lead is then refused.
            Assert.Equal(Added, client.AddFile(Request("LeadID", leadId, name)).CustomMessage);
            Assert.Equal("The DocumentName Already Exist.", client.AddFile(Request("LeadID", leadId, name)).CustomMessage);
            // A name with a "../" step or a subfolder part is refused, for leads and quotes alike.
            Assert.Equal("The field 'DocumentName' is not a valid file name.", client.AddFile(Request("LeadID", leadId, "../" + name)).CustomMessage);
            Assert.Equal("The field 'DocumentName' is not a valid file name.", client.AddFile(Request("QuoteID", quoteId, "sub/" + name)).CustomMessage);
        }

        [Fact]
        public void QuoteExportFilePath_MustBeAConfiguredFolder()
        {
            string quoteId = NewQuote(Service.Unique("quote")).ToString();
            var request = Request("QuoteID", quoteId);
            // No constraint seeded here holds the temp folder, so a caller-chosen ExportFilePath
            // there is refused.
            request.ExportFilePath = Path.GetTempPath();

            var reply = Service.Client().AddFile(request);

            Assert.Equal("An ExportFilePath Not available In System Constraint.", reply.CustomMessage);
        }

        [Fact]
        public void MalformedValues_ComeBackAsSystemReplies()
        {
            EnsureFolder("Quote");
            string quoteId = NewQuote(Service.Unique("quote")).ToString();
            var client = Service.Client();
            // "not base64!" holds characters outside the Base64 alphabet, so the data cannot be
            // decoded.
            var notBase64 = Request("QuoteID", quoteId); notBase64.FileData = "not base64!";

            var badData = client.AddFile(notBase64);
            var badId = client.AddFile(Request("QuoteID", "abc"));

            // Undecodable data and a non-numeric quote id both end as System errors with the
            // generic quote-file message; for "abc" the SystemMessage carries the .NET
            // number-format exception text.
            Assert.Equal("Error generating at Add Quote File Web service.", badData.CustomMessage);
            Assert.Equal("System", badData.ErrorType);
            Assert.Equal("Error generating at Add Quote File Web service.", badId.CustomMessage);
            Assert.Equal("Input string was not in a correct format.", badId.SystemMessage);
        }
    }
}
