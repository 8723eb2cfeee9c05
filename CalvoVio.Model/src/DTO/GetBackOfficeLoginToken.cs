/*
 * Groups a credential, a message block and a user name into one model; the two helper classes
 * below are plain string holders.
 */
namespace CalvoVio.Model.DTO
{
    public class GetBackOfficeLoginTokenModel
    {
        public Credential credential { get; set; }
        public MessageData message { get; set; }
        /// <summary>
        /// Separate from Credential.UserName, and nothing here keeps the two in step.
        /// </summary>
        public string userName { get; set; }
    }

    /// <summary>
    /// Each of the three message fields is a single string, not a list.
    /// </summary>
    public class MessageData
    {
        public string Information { get; set; }
        public string Warnings { get; set; }
        public string Errors { get; set; }
    }

    public class Credential
    {
        public string ApplicationGUID { get; set; }
        public string AuthorisationGUID { get; set; }
        public string DeviceGUID { get; set; }
        public string CustomerCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
        public string DomainGUID { get; set; }
        public string ExternalProgramID { get; set; }
        public string ExternalProgramFunction { get; set; }
        public string LanguageID { get; set; }
        public string SessionID { get; set; }
        public string SessionIP { get; set; }
        public string MessageType { get; set; }
    }
}
