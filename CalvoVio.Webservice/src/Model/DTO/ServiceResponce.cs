/*
 * Holds the message fields of a service result: an email address, a custom message, a system
 * message, the action name and an error type, all as optional strings.
 */
namespace CalvoVio.Webservice.Model.DTO
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "")]
    public class ServiceResponce
    {
        [DataMember()]
        public string EmailAddress { set; get; }

        [DataMember()]
        public string CustomMessage { set; get; }

        [DataMember()]
        public string SystemMessage { set; get; }

        [DataMember()]
        public string ActionName { set; get; }

        [DataMember()]
        public string ErrorType { set; get; }
    }
}
