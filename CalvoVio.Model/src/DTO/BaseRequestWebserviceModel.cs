/*
 * Base data contract that adds email address and password members to every request type derived
 * from it.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract(Name = "BaseRequestWebserviceModel")]
    public class BaseRequestWebserviceModel
    {
        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public string Password { get; set; }
    }
}
