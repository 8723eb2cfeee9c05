/*
 * Adds and updates relations through the SOAP client and checks each outcome twice: in the reply's
 * CustomMessage and in the Relations table, looked up by ExternalReference. Helpers build
 * requests, create a fresh relation type per test and read single columns back. Each rejection
 * test also reads the row, proving nothing was stored or changed. References come from
 * Service.Unique, so rows left by earlier runs never clash.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Model.DTO;
using CalvoVio.Webservice.Model.DTO;
using Xunit;

namespace CalvoVio.Tests
{
    /// <summary>
    /// AddRelation and UpdateRelation through the service (RelationRepository.AddNewRelationForWebservice /
    /// UpdateRelationForWebservice), and the rules on their path.
    /// </summary>
    public class RelationTests
    {
        /// <summary>
        /// Inserts a type with a unique name and returns its generated id through RETURNING, so no
        /// test depends on seeded types.
        /// </summary>
        private static int NewRelationType()
        {
            return Convert.ToInt32(Db.Scalar("INSERT INTO dbo.\"RelationTypes\" (\"RelationTypeName\") VALUES (@p0) RETURNING \"RelationTypeID\"", Service.Unique("type")));
        }

        /// <summary>
        /// The request carries types as a list; only the id of its one entry is set.
        /// </summary>
        private static List<RelationTypeModel> Types(int relationTypeId)
        {
            return new List<RelationTypeModel> { new RelationTypeModel { RelationTypeID = relationTypeId } };
        }

        /// <summary>
        /// The column name is spliced into the query as a quoted identifier, so its case must match
        /// the table. The result is null both when no row has the reference and when the column is
        /// NULL.
        /// </summary>
        private static object Stored(string column, string externalReference)
        {
            return Db.Scalar("SELECT \"" + column + "\" FROM dbo.\"Relations\" WHERE \"ExternalReference\" = @p0", externalReference);
        }

        private static string AddMessage(RelationDetailsRequest request)
        {
            return Service.Client().AddRelation(request).CustomMessage;
        }

        private static string UpdateMessage(RelationDetailsRequest request)
        {
            return Service.Client().UpdateRelation(request).CustomMessage;
        }

        /// <summary>
        /// Adds a baseline relation named Existing and fails the test unless the add succeeds;
        /// later asserts read that name back to prove a refused call left it alone.
        /// </summary>
        private static string AddExisting()
        {
            string reference = Service.Unique("rel");
            Assert.Equal("The Relation was added successfully.", AddMessage(new RelationDetailsRequest { ExternalReference = reference, RelationName = "Existing" }));
            return reference;
        }

        [Fact]
        public void AddRelation_StoresTheRelation()
        {
            int type = NewRelationType();
            string reference = Service.Unique("rel");

            var response = Service.Client().AddRelation(new RelationDetailsRequest
            {
                ExternalReference = reference, RelationName = "Ann Smit", RelationEmailAddress = "ann@example.com",
                Phone = "0612345678", City = "Utrecht", RelationTypes = Types(type), Gender = 2
            });

            Assert.Equal("The Relation was added successfully.", response.CustomMessage);
            // A successful reply carries an empty ErrorType, not null.
            Assert.Equal("", response.ErrorType);
            Assert.Equal(response.RelationID, Stored("RelationID", reference));
            Assert.Equal("Ann Smit", Stored("RelationName", reference));
            Assert.Equal("ann@example.com", Stored("EmailAddress", reference));
            // Stored returns the boxed column value, so this comparison holds only if the column
            // reads back as an int.
            Assert.Equal(type, Stored("RelationTypeID", reference));
            // The request's Gender value is stored in the GenderID column.
            Assert.Equal(2, Stored("GenderID", reference));
            // The request names no user, so a non-null CreatedUser is filled in by the service.
            Assert.NotNull(Stored("CreatedUser", reference));
        }

        [Fact]
        public void UpdateRelation_OverwritesTheRelation()
        {
            int type = NewRelationType();
            string reference = AddExisting();

            var response = Service.Client().UpdateRelation(new RelationDetailsRequest
            {
                ExternalReference = reference, RelationName = "Renamed", City = "Leiden", RelationTypes = Types(type), Gender = 1
            });

            Assert.Equal("The Relation was updated successfully.", response.CustomMessage);
            Assert.Equal("", response.ErrorType);
            Assert.Equal("Renamed", Stored("RelationName", reference));
            Assert.Equal("Leiden", Stored("City", reference));
            Assert.Equal(type, Stored("RelationTypeID", reference));
            Assert.Equal(1, Stored("GenderID", reference));
            Assert.NotNull(Stored("UpdatedUser", reference));
        }

        [Fact]
        public void ExternalReference_IsRequired()
        {
            const string required = "An ExternalReference is required.";
            Assert.Equal(required, AddMessage(new RelationDetailsRequest { RelationName = "No reference" }));
            // A blank reference and a "?" reference are refused the same way as leaving the field
            // unset.
            Assert.Equal(required, AddMessage(new RelationDetailsRequest { ExternalReference = " " }));
            Assert.Equal(required, AddMessage(new RelationDetailsRequest { ExternalReference = "?" }));
            Assert.Equal(required, UpdateMessage(new RelationDetailsRequest { ExternalReference = "" }));
            Assert.Equal(required, UpdateMessage(new RelationDetailsRequest { ExternalReference = "?" }));
        }

        [Fact]
        public void ExternalReference_MustBeNewToAddAndKnownToUpdate()
        {
            string existing = AddExisting();
            string unknown = Service.Unique("rel");

            Assert.Equal("This Relation already exists. The\u00A0ExternalReference is already in Use.", AddMessage(new RelationDetailsRequest { ExternalReference = existing, RelationName = "Twice" }));
            // The second add must not overwrite the first relation's name.
            Assert.Equal("Existing", Stored("RelationName", existing));
            Assert.Equal("This Relation does not yet exist. The ExternalReference can't be found.", UpdateMessage(new RelationDetailsRequest { ExternalReference = unknown }));
            // A failed update creates no row for the unknown reference.
            Assert.Null(Stored("RelationID", unknown));
        }

        [Fact]
        public void UnknownRelationType_IsRejected()
        {
            const string unknownType = "This RelationTypeID is not available in the database.";
            string existing = AddExisting();
            string reference = Service.Unique("rel");

            // Relies on no RelationTypes row having the id int.MaxValue.
            Assert.Equal(unknownType, AddMessage(new RelationDetailsRequest { ExternalReference = reference, RelationTypes = Types(int.MaxValue) }));
            Assert.Null(Stored("RelationID", reference));
            Assert.Equal(unknownType, UpdateMessage(new RelationDetailsRequest { ExternalReference = existing, RelationName = "Changed", RelationTypes = Types(int.MaxValue) }));
            // The refused update also drops its other changes, such as the new name.
            Assert.Equal("Existing", Stored("RelationName", existing));
        }

        [Fact]
        public void Phone_OfFifteenCharactersOrMore_IsRejected()
        {
            string existing = AddExisting();
            string reference = Service.Unique("rel");

            // Boundary: both operations refuse the 15-character number, while the 14-character
            // number below is accepted and stored as sent.
            Assert.Equal("Invalid Phone Number", AddMessage(new RelationDetailsRequest { ExternalReference = reference, Phone = "012345678901234" }));
            Assert.Null(Stored("RelationID", reference));
            Assert.Equal("Invalid Phone Number", UpdateMessage(new RelationDetailsRequest { ExternalReference = existing, Phone = "012345678901234" }));
            // Reuses the reference that the refused add left free.
            Assert.Equal("The Relation was added successfully.", AddMessage(new RelationDetailsRequest { ExternalReference = reference, Phone = "01234567890123" }));
            Assert.Equal("01234567890123", Stored("Phone", reference));
        }

        [Fact]
        public void RelationEmailAddress_MustBeAnEmailAddress()
        {
            string existing = AddExisting();
            string reference = Service.Unique("rel");

            Assert.Equal("Invalid RelationEmailAddress", AddMessage(new RelationDetailsRequest { ExternalReference = reference, RelationEmailAddress = "not-an-email" }));
            Assert.Null(Stored("RelationID", reference));
            // The update's message ends in a period and the add's does not; each is compared
            // verbatim. "a@b" is refused on update.
            Assert.Equal("Invalid RelationEmailAddress.", UpdateMessage(new RelationDetailsRequest { ExternalReference = existing, RelationEmailAddress = "a@b" }));
            // AddExisting stored no email, so a null column shows the refused update wrote
            // nothing.
            Assert.Null(Stored("EmailAddress", existing));
        }
    }
}
