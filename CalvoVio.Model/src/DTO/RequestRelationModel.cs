/*
 * Webservice request carrying one relation: its name, email, external reference and type ID, name
 * parts, address parts, IBAN, an active flag and a gender code, all as opt-in DataMembers on top
 * of the inherited request members.
 */
using System;
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestRelationModel : BaseRequestWebserviceModel
    {
        [DataMember]
        public string RelationName { get; set; }
        [DataMember]
        public string RelationEmailAddress { get; set; }
        [DataMember]
        public string ExternalReference { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string Phone { get; set; }
        /// <summary>
        /// The postal code is named Zipcode here and Postalcode in RequestLeadModel; the serializer
        /// matches element names exactly, so incoming XML must use this spelling.
        /// </summary>
        [DataMember]
        public string Zipcode { get; set; }
        [DataMember]
        public string Street { get; set; }
        [DataMember]
        public string HouseNr { get; set; }
        [DataMember]
        public string HouseNrExt { get; set; }
        [DataMember]
        public string ChangeSource { get; set; }
        [DataMember]
        public Nullable<int> RelationTypeID { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]

        public string Address { get; set; }

        [DataMember]

        public string IBAN { get; set; }
        [DataMember]

        public string PostalCity { get; set; }

        /// <summary>
        /// IsActive is nullable, so a message that omits it gives null rather than false.
        /// </summary>
        [DataMember]

        public Nullable<bool> IsActive { get; set; }

        [DataMember]
        public Nullable<int> Gender { get; set; }

    }

}
