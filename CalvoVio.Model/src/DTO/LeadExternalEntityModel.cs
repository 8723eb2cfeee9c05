namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// One relation row from dbo.GetSearchRelationByHouseNr, which reads it from an outside
    /// database and table; every column is taken as text.
    /// </summary>
    public class LeadExternalEntityModel
    {
        public string RelationID { get; set; }
        public string FirstName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string CountryRegionCode { get; set; }
        public string Zipcode { get; set; }
        public string Email { get; set; }
        public string Street { get; set; }
        public string HouseNr { get; set; }
        public string HouseNrExt { get; set; }
    }
}
