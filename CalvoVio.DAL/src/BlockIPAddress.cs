/*
 * Entity holding one IP address as a string under an int key.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class BlockIPAddress
    {
        [Key]
        public int BlockIPID { get; set; }

        public string IPAddress { get; set; }
    }
}
