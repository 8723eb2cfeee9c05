/*
 * Tests the service's AddQuoteVersion and AddFixedQuoteVersion operations end to end through the
 * WCF client, then read the stored rows back with direct SQL. Every test first builds its own
 * catalogue rows with NewCatalogue and a quote with NewQuote, then sends requests built on Request
 * and compares each reply's CustomMessage and the stored columns. Each catalogue row has a fresh
 * unique reference, so runs against the same database do not collide. Error cases each change one
 * field of an otherwise good request, and then check that the quote still has no version.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Model.DTO;
using CalvoVio.Webservice.Model.DTO;
using Xunit;
using AddQuoteVersionRequest = CalvoVio.Webservice.Model.DTO.AddQuoteVersionRequest;

namespace CalvoVio.Tests
{
    /// <summary>
    /// AddQuoteVersion and AddFixedQuoteVersion (QuoteVersionRepository.AddQuoteVersionForWebServices).
    /// The quote comes from the service's AddQuote; the catalogue rows the lines point at (items, plans,
    /// packages, equipment and their vendor references) and a quote kind have no operation, so they are
    /// inserted directly.
    /// </summary>
    public class QuoteVersionTests
    {
        /// <summary>
        /// The success message both operations return; replies are compared against it exactly.
        /// </summary>
        private const string Added = "The QuoteVersion was added successfully.";

        /// <summary>Vendor references of one fresh set of catalogue rows, and a quote kind.</summary>
        private class Catalogue
        {
            /// <summary>
            /// Each string is a unique value used as both the row's name and its vendor reference;
            /// Item also names the quote kind and the item group.
            /// </summary>
            public string Item, Plan, Package, Equipment;
            /// <summary>
            /// The id PostgreSQL returned for the inserted quote kind, sent as the request's
            /// QuoteKindID.
            /// </summary>
            public int QuoteKindID;
        }

        /// <summary>
        /// Builds one item, plan, package and equipment, each with a vendor row linked to VendorID
        /// 1, plus a quote kind. Each call makes new rows, so tests never share catalogue data.
        /// </summary>
        private static Catalogue NewCatalogue()
        {
            // The version reads the first quote setting; a database without one has it added.
            Db.Execute("INSERT INTO dbo.\"QuoteSettings\"(\"CreatedAt\") SELECT now() WHERE NOT EXISTS (SELECT 1 FROM dbo.\"QuoteSettings\")");
            // Each prefix gets a random suffix from Service.Unique, so a reference matches only
            // the row inserted here.
            var c = new Catalogue { Item = Service.Unique("iv"), Plan = Service.Unique("pv"), Package = Service.Unique("kv"), Equipment = Service.Unique("ev") };
            // Db.Scalar returns object, so the RETURNING id is converted before it goes into the
            // request's int field.
            c.QuoteKindID = Convert.ToInt32(Db.Scalar("INSERT INTO dbo.\"QuoteKinds\"(\"QuoteKindName\",\"IsActive\",\"Recurrent\") VALUES (@p0, true, false) RETURNING \"QuoteKindID\"", c.Item));
            // ItemGroupKindID 1 puts the item among the additions; the first test contrasts it
            // with a kind 2 group.
            var group = Db.Scalar("INSERT INTO dbo.\"ItemGroups\"(\"ItemGroupName\",\"ItemGroupKindID\",\"IsActive\") VALUES (@p0, 1, true) RETURNING \"ItemGroupID\"", c.Item);
            // The item hangs off the group just created, and its name and code are the reference
            // string.
            var item = Db.Scalar("INSERT INTO dbo.\"Items\"(\"ItemName\",\"ItemCode\",\"ItemGroupID\",\"IsActive\") VALUES (@p0, @p0, @p1, true) RETURNING \"ItemID\"", c.Item, group);
            Db.Execute("INSERT INTO dbo.\"ItemVendors\"(\"VendorID\",\"ItemID\",\"ItemVendorReference\",\"IsActive\") VALUES (1, @p0, @p1, true)", item, c.Item);
            // The catalogue plan price of 20 equals the request's PlanPrice, so the assertion on
            // SumPlans holds either way.
            var plan = Db.Scalar("INSERT INTO dbo.\"Plans\"(\"PlanName\",\"PlanDescription\",\"IsActive\",\"PlanPrice\",\"VATRateID\") VALUES (@p0, @p0, true, 20, 1) RETURNING \"PlanID\"", c.Plan);
            Db.Execute("INSERT INTO dbo.\"PlanVendors\"(\"VendorID\",\"PlanID\",\"PlanVendorReference\",\"IsActive\") VALUES (1, @p0, @p1, true)", plan, c.Plan);
            // The package price of 30 likewise matches the PackagePrice sent in Request.
            var package = Db.Scalar("INSERT INTO dbo.\"Packages\"(\"PackageName\",\"PackageDescription\",\"PackagePrice\",\"VATRateID\",\"PackagePriceExternal\",\"IsActive\") VALUES (@p0, @p0, 30, 1, 30, true) RETURNING \"PackageID\"", c.Package);
            Db.Execute("INSERT INTO dbo.\"PackageVendors\"(\"VendorID\",\"PackageID\",\"PackageVendorReference\",\"IsActive\") VALUES (1, @p0, @p1, true)", package, c.Package);
            // The 1500 equipment price is the value the first test expects on the version when the
            // request gives no equipment price.
            var equipment = Db.Scalar("INSERT INTO dbo.\"Equipments\"(\"EquipmentModelName\",\"EquipmentPrice\",\"IsActive\") VALUES (@p0, 1500, true) RETURNING \"EquipmentID\"", c.Equipment);
            Db.Execute("INSERT INTO dbo.\"EquipmentVendors\"(\"VendorID\",\"EquipmentID\",\"EquipmentVendorReference\",\"IsActive\") VALUES (1, @p0, @p1, true)", equipment, c.Equipment);
            return c;
        }

        /// <summary>
        /// Adds a quote through the service and returns its external reference, which every version
        /// request names. The assertion stops a failing setup here rather than in later checks.
        /// </summary>
        private static string NewQuote()
        {
            string reference = Service.Unique("qv-quote");
            var reply = Service.Client().AddQuote(new QuoteDetailsRequest { ExternalReference = reference });
            Assert.Equal("The Quote was added successfully.", reply.CustomMessage);
            return reference;
        }

        /// <summary>A good request: one item, plan and package; the sums of the lines are left to the code.</summary>
        private static AddQuoteVersionRequest Request(string quote, Catalogue c)
        {
            // Each call gives a fresh ExternalReferenceVersion and new line lists, so repeated
            // calls neither hit the duplicate check nor share lists. SumPrice is the only sum set.
            return new AddQuoteVersionRequest
            {
                QuoteExternalReference = quote,
                QuoteKindID = c.QuoteKindID,
                ExternalReferenceVersion = Service.Unique("version"),
                NewPrimaryEquipmentReference = c.Equipment,
                PublicComments = "public",
                SumPrice = 99.5m,
                QuoteVersionItems = new List<QuoteVersionItem> { new QuoteVersionItem { ItemReference = c.Item, Amount = 2, ItemPrice = 12.5m, ItemDescription = "two" } },
                QuoteVersionPlans = new List<QuoteVersionPlan> { new QuoteVersionPlan { PlanReference = c.Plan, PlanPrice = 20m } },
                QuoteVersionPackages = new List<QuoteVersionPackage> { new QuoteVersionPackage { PackageReference = c.Package, PackagePrice = 30m } }
            };
        }

        /// <summary>
        /// Reads one column of a version. The column name is concatenated into the SQL because an
        /// identifier cannot be a parameter; only literal column names are passed here. A NULL
        /// comes back as null.
        /// </summary>
        private static object Version(int id, string column)
        {
            return Db.Scalar("SELECT \"" + column + "\" FROM dbo.\"QuoteVersions\" WHERE \"QuoteVersionID\" = @p0", id);
        }

        /// <summary>
        /// Covers version naming, derived sums, duplicate and empty version references, and
        /// deduction items, all on one quote.
        /// </summary>
        [Fact]
        public void AddQuoteVersion_StoresTheVersionAndItsLines()
        {
            var c = NewCatalogue();
            string quote = NewQuote();

            // Two good requests for the same quote; the names asserted below show the version
            // number rising per quote.
            var first = Service.Client().AddQuoteVersion(Request(quote, c));
            var second = Service.Client().AddQuoteVersion(Request(quote, c));

            // Both replies must report success before their ids are used to read rows.
            Assert.Equal(Added, first.CustomMessage);
            Assert.Equal(Added, second.CustomMessage);
            // The first version of a quote is named 1.0.0, and each later one raises the last part
            // by one.
            Assert.Equal("1.0.0", Version(first.QuoteVersionID, "QuoteVersionName"));
            Assert.Equal("1.0.1", Version(second.QuoteVersionID, "QuoteVersionName"));
            // Version returns a boxed value, so the column must read back as a bool for this to
            // pass.
            Assert.Equal(false, Version(first.QuoteVersionID, "IsFixed"));
            // Sums not given are those of the lines; the equipment price is the equipment's.
            Assert.Equal(20m, Version(first.QuoteVersionID, "SumPlans"));
            // The package line's 30 is stored as SumPackage.
            Assert.Equal(30m, Version(first.QuoteVersionID, "SumPackage"));
            // Amount 2 at ItemPrice 12.5 gives SumItemsAdditions 12.5, not 25: the line's price is
            // summed as given, without the amount.
            Assert.Equal(12.5m, Version(first.QuoteVersionID, "SumItemsAdditions"));
            Assert.Equal(0m, Version(first.QuoteVersionID, "SumItemsDeductions"));
            Assert.Equal(1500m, Version(first.QuoteVersionID, "NewPrimaryEquipmentPrice"));
            // Assert.Equal on objects compares boxed values, so this passes only if Amount reads
            // back as a 32-bit integer.
            Assert.Equal(2, Db.Scalar("SELECT \"Amount\" FROM dbo.\"QuoteVersionItems\" WHERE \"QuoteVersionID\" = @p0", first.QuoteVersionID));
            Assert.Equal(20m, Db.Scalar("SELECT \"PlanPrice\" FROM dbo.\"QuoteVersionPlans\" WHERE \"QuoteVersionID\" = @p0", first.QuoteVersionID));
            Assert.Equal(30m, Db.Scalar("SELECT \"PackagePrice\" FROM dbo.\"QuoteVersionPackages\" WHERE \"QuoteVersionID\" = @p0", first.QuoteVersionID));

            // A version reference already in use is refused and leaves no version; an empty one names none.
            var again = Request(quote, c);
            // Reuses the reference the first version stored, to trigger the duplicate check.
            again.ExternalReferenceVersion = (string)Version(first.QuoteVersionID, "ExternalReferenceVersion");
            // The expected text keeps the service's spelling exactly, since the comparison is
            // literal.
            Assert.Equal("The ExternelReferenceVersion already exist.", Service.Client().AddQuoteVersion(again).CustomMessage);
            var unnamed = Request(quote, c);
            // An empty version reference skips the duplicate check instead of clashing with other
            // unnamed versions.
            unnamed.ExternalReferenceVersion = "";
            var third = Service.Client().AddQuoteVersion(unnamed);
            Assert.Equal(Added, third.CustomMessage);
            // The name is 1.0.2 after 1.0.0 and 1.0.1, so the refused request before it used up no
            // number.
            Assert.Equal("1.0.2", Version(third.QuoteVersionID, "QuoteVersionName"));

            // An item of a deductions group (kind 2) counts in SumItemsDeductions, not in SumItemsAdditions.
            string deduction = Service.Unique("iv");
            // ItemGroupKindID 2 marks this group as deductions.
            var deductionGroup = Db.Scalar("INSERT INTO dbo.\"ItemGroups\"(\"ItemGroupName\",\"ItemGroupKindID\",\"IsActive\") VALUES (@p0, 2, true) RETURNING \"ItemGroupID\"", deduction);
            var deductionItem = Db.Scalar("INSERT INTO dbo.\"Items\"(\"ItemName\",\"ItemCode\",\"ItemGroupID\",\"IsActive\") VALUES (@p0, @p0, @p1, true) RETURNING \"ItemID\"", deduction, deductionGroup);
            Db.Execute("INSERT INTO dbo.\"ItemVendors\"(\"VendorID\",\"ItemID\",\"ItemVendorReference\",\"IsActive\") VALUES (1, @p0, @p1, true)", deductionItem, deduction);
            var withDeduction = Request(quote, c);
            // Adds the deduction line to the list Request just built, next to the ordinary item
            // line.
            withDeduction.QuoteVersionItems.Add(new QuoteVersionItem { ItemReference = deduction, Amount = 1, ItemPrice = 4m, ItemDescription = "off" });
            var fourth = Service.Client().AddQuoteVersion(withDeduction);
            Assert.Equal(Added, fourth.CustomMessage);
            // The additions stay at the ordinary line's 12.5.
            Assert.Equal(12.5m, Version(fourth.QuoteVersionID, "SumItemsAdditions"));
            // The deduction line (Amount 1, price 4) gives SumItemsDeductions 4.
            Assert.Equal(4m, Version(fourth.QuoteVersionID, "SumItemsDeductions"));
        }

        /// <summary>
        /// Checks that the fixed operation stores its own prices rather than catalogue ones, and
        /// marks the version fixed.
        /// </summary>
        [Fact]
        public void AddFixedQuoteVersion_StoresAFixedVersionFromTheFixedLists()
        {
            var c = NewCatalogue();
            // NewPrimaryEquipmentPrice 1400 differs from the catalogue's 1500, and the plan and
            // package prices (21, 31) differ from 20 and 30, so the stored values show which
            // source was used.
            var request = new AddFixedQuoteVersionRequest
            {
                QuoteExternalReference = NewQuote(),
                QuoteKindID = c.QuoteKindID,
                ExternalReferenceVersion = Service.Unique("fixed"),
                NewPrimaryEquipmentReference = c.Equipment,
                NewPrimaryEquipmentPrice = 1400m,
                SumPrice = 150m,
                FixedQuoteVersionItems = new List<FixedQuoteVersionItem> { new FixedQuoteVersionItem { ItemReference = c.Item, Amount = 3, ItemPrice = 7.25m } },
                FixedQuoteVersionPlans = new List<FixedQuoteVersionPlan> { new FixedQuoteVersionPlan { PlanReference = c.Plan, PlanPrice = 21m } },
                FixedQuoteVersionPackages = new List<FixedQuoteVersionPackage> { new FixedQuoteVersionPackage { PackageReference = c.Package, PackagePrice = 31m } }
            };

            var reply = Service.Client().AddFixedQuoteVersion(request);

            Assert.Equal(Added, reply.CustomMessage);
            // The fixed operation sets IsFixed, unlike AddQuoteVersion, which stored false.
            Assert.Equal(true, Version(reply.QuoteVersionID, "IsFixed"));
            // The given SumPrice of 150 is stored unchanged.
            Assert.Equal(150m, Version(reply.QuoteVersionID, "SumPrice"));
            // SumPlans is 21, the fixed plan line's price, not the catalogue's 20.
            Assert.Equal(21m, Version(reply.QuoteVersionID, "SumPlans"));
            // Amount 3 must again read back as a 32-bit integer.
            Assert.Equal(3, Db.Scalar("SELECT \"Amount\" FROM dbo.\"QuoteVersionItems\" WHERE \"QuoteVersionID\" = @p0", reply.QuoteVersionID));
            Assert.Equal(21m, Db.Scalar("SELECT \"PlanPrice\" FROM dbo.\"QuoteVersionPlans\" WHERE \"QuoteVersionID\" = @p0", reply.QuoteVersionID));
            Assert.Equal(31m, Db.Scalar("SELECT \"PackagePrice\" FROM dbo.\"QuoteVersionPackages\" WHERE \"QuoteVersionID\" = @p0", reply.QuoteVersionID));
        }

        /// <summary>
        /// Each header field that is empty, zero or points at no row gets its own message, and no
        /// version is left behind.
        /// </summary>
        [Fact]
        public void MissingOrUnknownHeaderReferences_AnswerWithTheCodesMessages()
        {
            var c = NewCatalogue();
            string quote = NewQuote();
            // Each case pairs a change applied to a fresh good request with the message the
            // service must answer.
            var cases = new List<Tuple<Action<AddQuoteVersionRequest>, string>>
            {
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteExternalReference = "", "Please enter QuoteExternalReference."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteExternalReference = Service.Unique("nope"), "This QuoteExternalReference related QuoteID is not available in the database."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteKindID = 0, "Please enter QuoteKindID."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteKindID = int.MaxValue, "This QuoteKindID is not available in the database."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.PriceScaleTypeID = int.MaxValue, "This PriceScaleTypes is not available in the database."),
                // Without a price of its own the equipment price is looked up by the vendor reference.
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.NewPrimaryEquipmentReference = Service.Unique("nope"), "This EquipmentVendorReference is not available in the database.")
            };

            // All cases use the one quote, so the count below covers every refused request.
            foreach (var item in cases)
            {
                var request = Request(quote, c);
                item.Item1(request);
                var reply = Service.Client().AddQuoteVersion(request);
                Assert.Equal(item.Item2, reply.CustomMessage);
                // Every refusal here is reported with ErrorType "Custom".
                Assert.Equal("Custom", reply.ErrorType);
            }
            // count(*) is bigint in PostgreSQL, hence the long 0; none of the refused requests
            // stored a version.
            Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM dbo.\"QuoteVersions\" v JOIN dbo.\"Quotes\" q ON q.\"QuoteID\" = v.\"QuoteID\" WHERE q.\"ExternalReference\" = @p0", quote));
        }

        /// <summary>
        /// Bad item, plan and package lines are refused with their own messages, and the version
        /// row is not kept.
        /// </summary>
        [Fact]
        public void MissingOrUnknownLineReferences_AnswerWithTheCodesMessagesAndStoreNoVersion()
        {
            var c = NewCatalogue();
            string quote = NewQuote();
            var cases = new List<Tuple<Action<AddQuoteVersionRequest>, string>>
            {
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteVersionItems[0].ItemReference = Service.Unique("nope"), "This ItemVendorReference is not available in the database."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteVersionItems[0].ItemReference = "", "Please enter ItemReference for item."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteVersionItems[0].Amount = 0, "Please enter amount for item."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteVersionPlans[0].PlanReference = Service.Unique("nope"), "This PlanVendorReference is not available in the database."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteVersionPlans[0].PlanReference = "", "Please enter PlanVendorReference."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteVersionPackages[0].PackageReference = Service.Unique("nope"), "This PackageVendorReference is not available in the database."),
                Tuple.Create<Action<AddQuoteVersionRequest>, string>(r => r.QuoteVersionPackages[0].PackageReference = "", "Please enter QuoteVersionPackages.")
            };

            // Each request is built again, so only one line is wrong at a time.
            foreach (var item in cases)
            {
                var request = Request(quote, c);
                item.Item1(request);
                var reply = Service.Client().AddQuoteVersion(request);
                Assert.Equal(item.Item2, reply.CustomMessage);
                Assert.Equal("Custom", reply.ErrorType);
            }
            // The fixed lists are checked alike.
            var fixedReply = Service.Client().AddFixedQuoteVersion(new AddFixedQuoteVersionRequest
            {
                QuoteExternalReference = quote,
                QuoteKindID = c.QuoteKindID,
                ExternalReferenceVersion = Service.Unique("fixed"),
                NewPrimaryEquipmentReference = c.Equipment,
                SumPrice = 1m,
                FixedQuoteVersionItems = new List<FixedQuoteVersionItem> { new FixedQuoteVersionItem { ItemReference = Service.Unique("nope"), Amount = 1 } }
            });
            // The fixed item list is checked against the same vendor references, with the same
            // message.
            Assert.Equal("This ItemVendorReference is not available in the database.", fixedReply.CustomMessage);
            // The version saved before the lines were checked is rolled back with them.
            Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM dbo.\"QuoteVersions\" v JOIN dbo.\"Quotes\" q ON q.\"QuoteID\" = v.\"QuoteID\" WHERE q.\"ExternalReference\" = @p0", quote));
        }
    }
}
