/*
 * Lead record keyed by LeadID. It holds name parts, address pieces and contact details as strings.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAllComaparableLead
    {
        [Key]
        public int LeadID { get; set; }
        /// <summary>
        /// LeadStatus is a nullable int code.
        /// </summary>
        public int? LeadStatus { get; set; }

        public string Firstname { get; set; }

        public string Middlename { get; set; }

        public string Lastname { get; set; }

        public string Postalcode { get; set; }

        public string HouseNr { get; set; }

        /// <summary>
        /// House number and extension are separate strings, so a house number of 12 with extension
        /// A is stored across two fields.
        /// </summary>
        public string HouseNrExt { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public string Phone { get; set; }

        public string Mobile { get; set; }

        public string Email { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// LeadSourceChannelID is nullable, so a lead may have no source channel.
        /// </summary>
        public int? LeadSourceChannelID { get; set; }
    }
}
