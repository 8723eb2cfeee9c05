using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Search result shape keyed by LeadID, so one row per lead.
    /// </summary>
    public class SearchPostalCodeData
    {
        /// <summary>
        /// Lead ID
        /// </summary>
        [Key]
        public int LeadID { get; set; }

        /// <summary>
        /// Lead status
        /// </summary>
        public int? LeadStatus { get; set; }

        /// <summary>
        /// Relation origin
        /// </summary>
        public int? RelationOrigin { get; set; }
        /// <summary>
        /// Firstname
        /// </summary>
        public string Firstname { get; set; }

        /// <summary>
        /// Middlename
        /// </summary>
        public string Middlename { get; set; }

        /// <summary>
        /// Lastname
        /// </summary>
        public string Lastname { get; set; }

        /// <summary>
        /// Postalcode
        /// </summary>
        public string Postalcode { get; set; }

        /// <summary>
        /// HouseNr
        /// </summary>
        public string HouseNr { get; set; }

        /// <summary>
        /// HouseNrExt
        /// </summary>
        public string HouseNrExt { get; set; }

        /// <summary>
        /// Street
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// City
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Phone
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Mobile
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
    }
}
