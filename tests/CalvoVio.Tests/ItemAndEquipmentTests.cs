/*
 * Exercises the service's AddItem and AddEquipment operations end to end. Each test seeds
 * reference rows straight into the PostgreSQL tables under fresh external references, sends a
 * request through Service.Client(), and reads the stored row back by its ExternalReference to
 * compare it with the reply. Item and Equipment build requests carrying only the required fields,
 * so each test changes one field or reference at a time from that baseline. Refusal cases are
 * table-driven and check both the reply message and that no row was written.
 */
using System;
using CalvoVio.Webservice.Model.DTO;
using Xunit;

namespace CalvoVio.Tests
{
    /// <summary>
    /// AddItem (ItemRepository.AddNewItemForWebservice) and AddEquipment
    /// (EquipmentRepository.AddNewEquipmentForWebservice), called through the service.
    /// </summary>
    public class ItemAndEquipmentTests
    {
        // Reference data the service has no operation for, each under a new external reference.
        private static string VatRate()
        {
            // @p0 fills both VATRateName and ExternalReference, so the rate is named after its own
            // fresh reference. The row goes in active, not deleted, at 21 percent and valid from
            // 2020 up to 2099.
            string reference = Service.Unique("vat");
            Db.Execute("INSERT INTO dbo.\"VATRates\" (\"VATRateName\", \"VATRatePercentage\", \"ValidFrom\", \"ValidTo\", \"IsActive\", \"IsDeleted\", \"ExternalReference\") VALUES (@p0, @p1, @p2, @p3, true, false, @p0)",
                reference, 21, new DateTime(2020, 1, 1), new DateTime(2099, 1, 1));
            return reference;
        }

        /// <summary>
        /// Seeds one row in a reference table with a name column, an IsActive flag and an
        /// ExternalReference, using the same fresh value for the name and the reference. The table
        /// and column names are spliced into the SQL text, so they must be the exact quoted
        /// identifiers, such as ItemGroups and ItemGroupName.
        /// </summary>
        private static string Reference(string table, string nameColumn)
        {
            string reference = Service.Unique(table);
            Db.Execute("INSERT INTO dbo.\"" + table + "\" (\"" + nameColumn + "\", \"IsActive\", \"ExternalReference\") VALUES (@p0, true, @p0)", reference);
            return reference;
        }

        /// <summary>
        /// Reads one column of the item whose ExternalReference matches. The refusal tests expect
        /// null here when no item has that reference, which is how they show nothing was stored.
        /// The value keeps the type the database returns, so expected values must use the matching
        /// CLR type.
        /// </summary>
        private static object ItemColumn(string column, string externalReference)
        {
            return Db.Scalar("SELECT \"" + column + "\" FROM dbo.\"Items\" WHERE \"ExternalReference\" = @p0", externalReference);
        }

        /// <summary>
        /// Same lookup as ItemColumn, but against the Equipments table. It checks the brand, type
        /// and VAT rate ids and the external price after an add.
        /// </summary>
        private static object EquipmentColumn(string column, string externalReference)
        {
            return Db.Scalar("SELECT \"" + column + "\" FROM dbo.\"Equipments\" WHERE \"ExternalReference\" = @p0", externalReference);
        }

        /// <summary>
        /// Baseline item request with a name derived from the reference, a description, a nonzero
        /// price and the active flag. No VAT, group, type or unit reference is set. The
        /// required-field test blanks these one at a time, and the second add shows the bare
        /// request is accepted.
        /// </summary>
        private static ItemDetailsRequest Item(string externalReference)
        {
            return new ItemDetailsRequest { ExternalReference = externalReference, ItemName = "Item " + externalReference, ItemDescription = "Description", ItemPrice = 12.5m, IsActive = true };
        }

        /// <summary>
        /// Equipment counterpart of Item, with a price of 100 and no VAT, brand or type reference.
        /// It is the starting point for every equipment test.
        /// </summary>
        private static EquipmentDetailsRequest Equipment(string externalReference)
        {
            return new EquipmentDetailsRequest { ExternalReference = externalReference, EquipmentModelName = "Model " + externalReference, EquipmentDescription = "Description", EquipmentPrice = 100m, IsActive = true };
        }

        [Fact]
        public void AddItem_StoresTheItemWithItsReferences()
        {
            // Seeds one row for each of the four references an item can point at. The stored
            // foreign keys can then be compared with the ids of those exact rows.
            string vat = VatRate(), group = Reference("ItemGroups", "ItemGroupName"), type = Reference("ItemTypes", "ItemTypeName"), unit = Reference("UnitOfMeasures", "UnitOfMeasureName");
            string first = Service.Unique("item"), second = Service.Unique("item");
            var request = Item(first);
            request.VATRateExternalReference = vat;
            request.ItemGroupExternalReference = group;
            request.ItemTypeExternalReference = type;
            request.UnitOfMeasureExternalReference = unit;
            request.ItemCode = "IC-1";
            request.Comments = "first item";

            // The first add carries every reference and the second is the bare baseline, so both
            // request shapes must succeed.
            var reply = Service.Client().AddItem(request);
            var replySecond = Service.Client().AddItem(Item(second));

            Assert.Equal("The Item was added successfully.", reply.CustomMessage);
            Assert.Equal("The Item was added successfully.", replySecond.CustomMessage);
            Assert.Equal(reply.ItemID, ItemColumn("ItemID", first));
            // Each foreign key column must hold the id of the row seeded under the matching
            // reference, looked up by that reference rather than assumed.
            Assert.Equal(Db.Scalar("SELECT \"ItemGroupID\" FROM dbo.\"ItemGroups\" WHERE \"ExternalReference\" = @p0", group), ItemColumn("ItemGroupID", first));
            Assert.Equal(Db.Scalar("SELECT \"VATRateID\" FROM dbo.\"VATRates\" WHERE \"ExternalReference\" = @p0", vat), ItemColumn("VATRateID", first));
            Assert.Equal(Db.Scalar("SELECT \"ItemTypeID\" FROM dbo.\"ItemTypes\" WHERE \"ExternalReference\" = @p0", type), ItemColumn("ItemTypeID", first));
            Assert.Equal(Db.Scalar("SELECT \"UnitOfMeasureID\" FROM dbo.\"UnitOfMeasures\" WHERE \"ExternalReference\" = @p0", unit), ItemColumn("UnitOfMeasureID", first));
            Assert.Equal("first item", ItemColumn("Comments", first));
            Assert.Equal(replySecond.ItemID, ItemColumn("ItemID", second));
            // The second item set no group reference, so its ItemGroupID column stays null.
            Assert.Null(ItemColumn("ItemGroupID", second));
        }

        [Fact]
        public void AddEquipment_StoresTheEquipmentWithItsReferences()
        {
            // Equipment links to a brand, an equipment type and a VAT rate. The brand is stored in
            // the EquipmentBrandID column but compared against BrandID in the Brands table.
            string vat = VatRate(), brand = Reference("Brands", "BrandName"), type = Reference("EquipmentTypes", "EquipmentTypeName");
            string first = Service.Unique("equipment"), second = Service.Unique("equipment");
            var request = Equipment(first);
            request.VATRateExternalReference = vat;
            request.EquipmentBrandExternalReference = brand;
            request.EquipmentTypeExternalReference = type;
            // A separate external price of 110 is sent beside the baseline price of 100. The check
            // below compares against 110m because Assert.Equal on boxed values needs the same
            // type, and the column comes back as a decimal.
            request.EquipmentPriceExternal = 110m;
            request.Comments = "first equipment";

            var reply = Service.Client().AddEquipment(request);
            var replySecond = Service.Client().AddEquipment(Equipment(second));

            Assert.Equal("The Equipment was added successfully.", reply.CustomMessage);
            Assert.Equal("The Equipment was added successfully.", replySecond.CustomMessage);
            Assert.Equal(reply.EquipmentID, EquipmentColumn("EquipmentID", first));
            Assert.Equal(Db.Scalar("SELECT \"BrandID\" FROM dbo.\"Brands\" WHERE \"ExternalReference\" = @p0", brand), EquipmentColumn("EquipmentBrandID", first));
            Assert.Equal(Db.Scalar("SELECT \"EquipmentTypeID\" FROM dbo.\"EquipmentTypes\" WHERE \"ExternalReference\" = @p0", type), EquipmentColumn("EquipmentTypeID", first));
            Assert.Equal(Db.Scalar("SELECT \"VATRateID\" FROM dbo.\"VATRates\" WHERE \"ExternalReference\" = @p0", vat), EquipmentColumn("VATRateID", first));
            Assert.Equal(110m, EquipmentColumn("EquipmentPriceExternal", first));
            Assert.Equal("first equipment", EquipmentColumn("Comments", first));
            Assert.Equal(replySecond.EquipmentID, EquipmentColumn("EquipmentID", second));
        }

        [Fact]
        public void AddItem_UnknownReference_IsRefusedAndNothingStored()
        {
            // Each case sets exactly one reference to a value no seeded row carries and leaves the
            // others unset. The expected message therefore names the single field whose lookup
            // failed.
            var cases = new (Action<ItemDetailsRequest> set, string message)[]
            {
                (r => r.VATRateExternalReference = "unknown", "This VATRateExternalReference is not available in the database."),
                (r => r.ItemGroupExternalReference = "unknown", "This ItemGroupExternalReference is not available in the database."),
                (r => r.ItemTypeExternalReference = "unknown", "This ItemTypeExternalReference is not available in the database."),
                (r => r.UnitOfMeasureExternalReference = "unknown", "This UnitOfMeasureExternalReference is not available in the database."),
            };
            foreach (var c in cases)
            {
                string reference = Service.Unique("item");
                var request = Item(reference);
                c.set(request);
                // A refused reference comes back with ErrorType Custom, and no item may exist
                // under the fresh reference afterwards.
                var reply = Service.Client().AddItem(request);
                Assert.Equal(c.message, reply.CustomMessage);
                Assert.Equal("Custom", reply.ErrorType);
                Assert.Null(ItemColumn("ItemID", reference));
            }
        }

        [Fact]
        public void AddItem_RequiredFieldMissing_IsRefused()
        {
            // Whitespace in the name, a null description and a price of zero each count as
            // missing, and each has its own message.
            var cases = new (Action<ItemDetailsRequest> set, string message)[]
            {
                (r => r.ItemName = " ", "Please enter the item name."),
                (r => r.ItemDescription = null, "Please enter the item description."),
                (r => r.ItemPrice = 0, "Please enter the item price."),
            };
            foreach (var c in cases)
            {
                string reference = Service.Unique("item");
                var request = Item(reference);
                c.set(request);
                var reply = Service.Client().AddItem(request);
                Assert.Equal(c.message, reply.CustomMessage);
                Assert.Null(ItemColumn("ItemID", reference));
            }
        }

        [Fact]
        public void AddItem_KnownExternalReference_UpdatesThatItem()
        {
            // A second AddItem with an external reference that is already stored changes that item
            // instead of adding another.
            string reference = Service.Unique("item");
            var added = Service.Client().AddItem(Item(reference));
            var again = Item(reference);
            again.ItemName = "Renamed";
            var reply = Service.Client().AddItem(again);

            // The reply still reports the item as added and carries the ItemID from the first
            // call. The stored name is the new one.
            Assert.Equal("The Item was added successfully.", reply.CustomMessage);
            Assert.Equal(added.ItemID, reply.ItemID);
            // count(*) returns a PostgreSQL bigint, so the expected value is 1L. A boxed int 1
            // would not equal a boxed long 1.
            Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM dbo.\"Items\" WHERE \"ExternalReference\" = @p0", reference));
            Assert.Equal("Renamed", ItemColumn("ItemName", reference));
        }

        [Fact]
        public void AddEquipment_UnknownReference_IsRefusedAndNothingStored()
        {
            // Same pattern as the item refusals, over the three references equipment can carry.
            var cases = new (Action<EquipmentDetailsRequest> set, string message)[]
            {
                (r => r.VATRateExternalReference = "unknown", "This VATRateExternalReference is not available in the database."),
                (r => r.EquipmentBrandExternalReference = "unknown", "This EquipmentBrandExternalReference is not available in the database."),
                (r => r.EquipmentTypeExternalReference = "unknown", "This EquipmentTypeExternalReference is not available in the database."),
            };
            foreach (var c in cases)
            {
                string reference = Service.Unique("equipment");
                var request = Equipment(reference);
                c.set(request);
                var reply = Service.Client().AddEquipment(request);
                Assert.Equal(c.message, reply.CustomMessage);
                // Besides the message, the error type must be Custom and no equipment row may
                // exist under the fresh reference.
                Assert.Equal("Custom", reply.ErrorType);
                Assert.Null(EquipmentColumn("EquipmentID", reference));
            }
        }

        [Fact]
        public void AddEquipment_RequiredFieldMissing_IsRefused()
        {
            // For equipment, an empty model name, a null description and a zero price are the
            // missing values.
            var cases = new (Action<EquipmentDetailsRequest> set, string message)[]
            {
                (r => r.EquipmentModelName = "", "Please enter the equipment model name."),
                (r => r.EquipmentDescription = null, "Please enter the equipment description."),
                (r => r.EquipmentPrice = 0, "Please enter the equipment price."),
            };
            foreach (var c in cases)
            {
                string reference = Service.Unique("equipment");
                var request = Equipment(reference);
                c.set(request);
                var reply = Service.Client().AddEquipment(request);
                Assert.Equal(c.message, reply.CustomMessage);
                Assert.Null(EquipmentColumn("EquipmentID", reference));
            }
        }

        [Fact]
        public void AddEquipment_KnownExternalReference_UpdatesThatEquipment()
        {
            string reference = Service.Unique("equipment");
            var added = Service.Client().AddEquipment(Equipment(reference));
            var again = Equipment(reference);
            again.EquipmentModelName = "Renamed";
            var reply = Service.Client().AddEquipment(again);

            // For equipment, the reply to the second call says updated rather than added. The
            // EquipmentID stays the same, and only one row carries the reference.
            Assert.Equal("The Equipment was updated successfully.", reply.CustomMessage);
            Assert.Equal(added.EquipmentID, reply.EquipmentID);
            Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM dbo.\"Equipments\" WHERE \"ExternalReference\" = @p0", reference));
            Assert.Equal("Renamed", EquipmentColumn("EquipmentModelName", reference));
        }
    }
}
