/*
 * Login credentials that don't derive from BaseRequestWebserviceModel; Password is an ordinary
 * DataMember string, serialized as given.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestLoginModel 
    {
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string Password { get; set; }
    }

}
