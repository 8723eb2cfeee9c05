/*
 * Holds one allowed IP address, stored as a string, with its identifier.
 */
namespace CalvoVio.Model.DTO
{
    public class WhiteListIPAddressModel
    {
        public int WhiteListIPID { get; set; }
        public string IPAddress { get; set; }
    }
}
