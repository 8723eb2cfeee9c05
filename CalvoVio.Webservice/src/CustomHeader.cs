/*
 * Defines the SOAP header that carries a user name and password, together with a context holder
 * for each side of the wire. CustomHeader writes a Credentials object as XML under a header named
 * "CredentialHeader" in no namespace, and ReadHeader parses that shape back out of an incoming
 * message. ClientContext supplies the values that are written, and ServerContext holds what the
 * reader finds.
 */
using System;
using System.Linq;
using System.Xml;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization;

namespace CalvoVio.Webservice
{
    public class CustomHeader : MessageHeader, IDisposable
    {
        private const string CUSTOM_HEADER_NAME = "CredentialHeader";
        private const string CUSTOM_HEADER_NAMESPACE = "";

        // Credintail read from inner xml
        private Credentials _Credintial;
        public Credentials Credintial
        {
            get { return _Credintial; }
        }

        /// <summary>
        /// Leaves Credintial null.
        /// </summary>
        public CustomHeader()
            : base()
        { }

        public CustomHeader(Credentials credintial)
            : base()
        {
            _Credintial = credintial;
        }

        public override string Name
        {
            get { return CUSTOM_HEADER_NAME; }
        }

        public override string Namespace
        {
            get { return CUSTOM_HEADER_NAMESPACE; }
        }

        /// <summary>
        /// The Credentials are XML-serialized as a Credentials element under the header, the
        /// shape ReadHeader reads.
        /// </summary>
        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            // Serialized to Header XML format
            XmlSerializer xml = new XmlSerializer(typeof(Credentials));
            xml.Serialize(writer, _Credintial);

        }

        /// <summary>
        /// Returns null when no CredentialHeader is present, and an empty Credentials when the
        /// header has no Credentials element. Otherwise each field is set only if its child element
        /// exists, so a missing child leaves the field null rather than empty. Names are compared
        /// exactly as written, so a prefixed element name does not match.
        /// </summary>
        public static Credentials ReadHeader(Message request)
        {
            Credentials context = new Credentials();
            int headerIndex = request.Headers.FindHeader(CUSTOM_HEADER_NAME, CUSTOM_HEADER_NAMESPACE);
            if (headerIndex == -1)
            {
                return null;
            }

            // get the header record
            XmlNode node = request.Headers.GetHeader<XmlNode[]>(headerIndex)
            // select the node with the name Credentials
            .FirstOrDefault(n => n.Name == "Credentials");

            if (node == null)
            {
                //No Credintail
                return context;
            }

            string userName = string.Empty;
            string password = string.Empty;

            if (node.ChildNodes.Cast<XmlNode>().Any(n => n.Name == "UserName"))
            {
                userName = node.ChildNodes.Cast<XmlNode>().FirstOrDefault(n => n.Name == "UserName").InnerText;
                context.UserName = userName;
            }

            if (node.ChildNodes.Cast<XmlNode>().Any(n => n.Name == "Password"))
            {
                password = node.ChildNodes.Cast<XmlNode>().FirstOrDefault(n => n.Name == "Password").InnerText;
                context.Password = password;
            }

            return context;
        }
        public void Dispose()
        {
        }
    }

    [DataContract]
    public class Credentials : IDisposable
    {
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

    }

    // Client side Context
    public class ClientContext
    {

        /// <summary>
        /// These are static, so one pair of credentials is shared by every client call in the
        /// process.
        /// </summary>
        public static string UserName;
        public static string Password;
    }

    // Server side Context
    public class ServerContext : IExtension<OperationContext>
    {
        public string UserName;
        public string Password;

        /// <summary>
        /// Returns null if no ServerContext was added, and can only be used while
        /// OperationContext.Current is set.
        /// </summary>
        public static ServerContext Current
        {
            get
            {
                return OperationContext.Current.Extensions.Find<ServerContext>();
            }
        }

        #region IExtension<OperationContext> Members

        /// <summary>
        /// Attach and Detach do nothing, so adding or removing this extension only changes the
        /// collection.
        /// </summary>
        public void Attach(OperationContext owner)
        {
        }

        public void Detach(OperationContext owner)
        {
        }

        #endregion
    }
}
