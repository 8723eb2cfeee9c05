/*
 * Stores one IP address string per row, under its own integer key.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WhiteListIPAddress
    {
        [Key]
        public int WhiteListIPID { get; set; }
        public string IPAddress { get; set; }
    }
}
