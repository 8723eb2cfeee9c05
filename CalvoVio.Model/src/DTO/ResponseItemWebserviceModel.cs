/*
 * Response data contract for an item call: an email address, custom and system messages, an action
 * name, an error type and the item ID.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract(Namespace = "")]
    public class ResponseItemWebserviceModel
    {
        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public string CustomMessage { get; set; }

        [DataMember]
        public string SystemMessage { get; set; }

        [DataMember]
        public string ActionName { get; set; }

        [DataMember]
        public string ErrorType { get; set; }

        /// <summary>
        /// Plain int, so it reads as 0 when not set.
        /// </summary>
        [DataMember]
        public int ItemID { get; set; }


    }
}
