    /*
     * Request body shared by AddRelation and UpdateRelation. It carries name parts, contact
     * details, both a structured address (street, house number and extension, zipcode, city) and a
     * free-form Address, plus a postal city, bank account, relation types, an active flag and a
     * gender code. Every member is optional, including ExternalReference.
     */
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class RelationDetailsRequest
    {
        [DataMember()]
        public string RelationName { set; get; }

        [DataMember()]
        public string RelationEmailAddress { set; get; }

        [DataMember()]
        public string ExternalReference { set; get; }

        [DataMember()]
        public string City { set; get; }

        [DataMember()]
        public string Phone { set; get; }

        [DataMember()]
        public string Zipcode { set; get; }

        [DataMember()]
        public string Street { set; get; }

        [DataMember()]
        public string HouseNr { set; get; }

        [DataMember()]
        public string HouseNrExt { set; get; }

        [DataMember()]
        public string ChangeSource { set; get; }

        /// <summary>
        /// This list is null when the member is omitted. Its element type comes from the
        /// CalvoVio.Model.DTO namespace.
        /// </summary>
        [DataMember()]
        public List<RelationTypeModel> RelationTypes { set; get; }

        [DataMember()]
        public string FirstName { set; get; }

        [DataMember()]
        public string MiddleName { set; get; }

        [DataMember()]
        public string LastName { set; get; }

        [DataMember()]
        public string Address { set; get; }

        [DataMember()]
        public string IBAN { set; get; }

        [DataMember()]
        public string PostalCity { set; get; }

        /// <summary>
        /// Nullable bool, so a request can leave the active state unset (null) instead of sending
        /// false.
        /// </summary>
        [DataMember()]
        public bool? IsActive { set; get; }

        /// <summary>
        /// The gender is a nullable numeric code, and the class does not define what each value
        /// means.
        /// </summary>
        [DataMember()]
        public int? Gender { get; set; }
    }
}
