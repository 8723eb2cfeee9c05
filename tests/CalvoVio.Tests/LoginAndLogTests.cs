/*
 * Drives the running SOAP service end to end, checking the credential check and the call log it
 * writes to the database. One test sends a valid call through the WCF client. The other posts
 * hand-built envelopes with bad or missing credential headers over raw HTTP. Each call gets a
 * fresh X-Forwarded-For value from Service.Unique, and every WebServiceLogs query filters on it,
 * so only this call's rows are counted even though earlier runs leave rows behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.Webservice.Model.DTO;
using Xunit;

namespace CalvoVio.Tests
{
    /// <summary>
    /// The credentials check (UserRepository.GetWebServiceUserLogin) and the call log
    /// (CustomMessageInspector, WebServiceLogRepository, ErrorLogHandling.SaveWebServiceLog) on every
    /// operation. Each call carries its own X-Forwarded-For value, which the service logs as the
    /// caller's address (CommanHelper.GetIPAddress), so the rows of that call can be found.
    /// </summary>
    public class LoginAndLogTests
    {
        /// <summary>
        /// ActionName reported when the login check itself turns a call away, instead of the
        /// repository the operation would reach.
        /// </summary>
        private const string LoginAction = "UserRepository/GetWebServiceUserLogin";

        [Fact]
        public void GoodCredentialsPassAndTheCallsLogRowIsCompleted()
        {
            string caller = Service.Unique("caller");
            var client = Service.Client();
            ResponseWebserviceModel reply;
            // The scope ties OperationContext.Current to this channel, so the HTTP header property
            // set inside it travels with the DeleteQuote request.
            using (new OperationContextScope((IContextChannel)client))
            {
                var http = new HttpRequestMessageProperty();
                http.Headers["X-Forwarded-For"] = caller;
                OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = http;
                // An empty ExternalReference passes the login and then fails the repository's own
                // check, so no quote is touched and the reply names the repository action.
                reply = client.DeleteQuote(new DeleteQuoteRequest { ExternalReference = "" });
            }

            // The repository's own message: the login passed.
            Assert.Equal("An ExternalReference is required.", reply.CustomMessage);
            Assert.Equal("QuoteRepository/DeleteQuoteForWebservice", reply.ActionName);
            Assert.Equal(Service.UserName, reply.EmailAddress);

            // Exactly one row for this address, so the call's row is updated in place rather than
            // joined by a second row.
            Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM dbo.\"WebServiceLogs\" WHERE \"IPAddress\" = @p0", caller));
            // A non-null UpdatedAt shows the row was changed after it was first written, now
            // carrying the repository's message, error type and status.
            Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM dbo.\"WebServiceLogs\" WHERE \"IPAddress\" = @p0 AND \"ActionName\" = @p1 AND \"CustomMessage\" = @p2 AND \"EmailAddress\" = @p3 AND \"ErrorType\" = 'Custom' AND \"Status\" = 'Error' AND \"UpdatedAt\" IS NOT NULL",
                caller, "QuoteRepository/DeleteQuoteForWebservice", "An ExternalReference is required.", Service.UserName));
        }

        [Fact]
        public void RejectedLoginsAnswerWithTheLoginsMessageAndALogRow()
        {
            // In order: wrong password, unknown address, malformed address, empty password, and no
            // credential header at all; the last two share one message.
            AssertRejected(Header(Service.UserName, "not-the-password"), "Authentication unsuccesful.");
            AssertRejected(Header(Service.Unique("nobody") + "@example.com", Service.Password), "Authentication unsuccesful.");
            AssertRejected(Header("not-an-email-address", Service.Password), "Please enter a valid email address.");
            AssertRejected(Header(Service.UserName, ""), "Please enter a valid email address and password.");
            AssertRejected("", "Please enter a valid email address and password.");
        }

        private static string Header(string userName, string password)
        {
            return new XElement("CredentialHeader", new XElement("Credentials", new XElement("UserName", userName), new XElement("Password", password))).ToString();
        }

        /// <summary>
        /// A SOAP DeleteQuote call as any client sends it (the header given, or none), answered by a
        /// normal reply carrying the login's message, and the call's one log row completed by the
        /// login check.
        /// </summary>
        private static void AssertRejected(string header, string message)
        {
            string caller = Service.Unique("caller");
            // The envelope is written by hand, bypassing ClientContext and CustomBehavior, so the
            // header is exactly the string given, including none at all.
            string envelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Header>" + header + "</s:Header>"
                + "<s:Body><DeleteQuote xmlns=\"\"><DeleteQuoteDetail><ExternalReference>" + Service.Unique("Q") + "</ExternalReference></DeleteQuoteDetail></DeleteQuote></s:Body></s:Envelope>";
            var request = (HttpWebRequest)WebRequest.Create(Service.Url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers["SOAPAction"] = "\"urn:Zalvevia/DeleteQuote\"";
            request.Headers["X-Forwarded-For"] = caller;
            byte[] body = Encoding.UTF8.GetBytes(envelope);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            XElement result;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                // A rejected login still comes back as HTTP 200 with a regular reply, not a fault;
                // GetResponse would throw on an error status.
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                // Descendants with a plain name matches only elements in no namespace, so this
                // expects an unqualified DeleteQuoteResult, and Single fails unless there is
                // exactly one.
                result = XDocument.Parse(reader.ReadToEnd()).Descendants("DeleteQuoteResult").Single();
            }

            Assert.Equal(message, (string)result.Element("CustomMessage"));
            Assert.Equal("Custom", (string)result.Element("ErrorType"));
            Assert.Equal(LoginAction, (string)result.Element("ActionName"));
            Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM dbo.\"WebServiceLogs\" WHERE \"IPAddress\" = @p0", caller));
            // Unlike the accepted call, no UpdatedAt condition: only the login action, message,
            // error type and status must match.
            Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM dbo.\"WebServiceLogs\" WHERE \"IPAddress\" = @p0 AND \"ActionName\" = @p1 AND \"CustomMessage\" = @p2 AND \"ErrorType\" = 'Custom' AND \"Status\" = 'Error'",
                caller, LoginAction, message));
        }
    }
}
