/*
 * Pairs a block record ID with one IP address string.
 */
namespace CalvoVio.Model.DTO
{
    public class BlockIPAddressModel
    {
        public int BlockIPID { get; set; }
        public string IPAddress { get; set; }
    }
}
