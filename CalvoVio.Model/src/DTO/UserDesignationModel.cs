/*
 * Pairs a user designation ID with its name.
 */
namespace CalvoVio.Model.DTO
{
    public class UserDesignationModel
    {
        public int UserDesignationID { get; set; }
        public string UserDesignationName { get; set; }
    }
}
