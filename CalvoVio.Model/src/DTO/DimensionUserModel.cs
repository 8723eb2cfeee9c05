/*
 * Links a user to a dimension; every ID is a plain int that defaults to 0.
 */
namespace CalvoVio.Model.DTO
{
    public class DimensionUserModel
    {
        public int DimensionID { get; set; }
        public int UserID { get; set; }
        public int SecuritySettingID { get; set; }
        public int? CreatedUser { get; set; }
    }
}
