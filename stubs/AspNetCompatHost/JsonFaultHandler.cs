// HOST STAND-IN (not part of the product). Under IIS a call on the JSON endpoint that fails (a body
// that does not deserialize, an operation that throws) is answered with an HTTP 500 and the host goes
// on. Mono's WebMessageEncoder cannot write WCF's SOAP-shaped fault ("The namespace '' is not
// defined") and the exception ends the whole host process. On endpoints without an envelope
// (webHttpBinding) this handler hands the encoder the fault's reason as a JSON string instead.
using System;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace AspNetCompatHost
{
    public class JsonFaultHandler : IErrorHandler
    {
        public bool HandleError(Exception error)
        {
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            fault = Message.CreateMessage(version, null, error.Message, new DataContractJsonSerializer(typeof(string)));
            fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
            var response = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.InternalServerError };
            response.Headers[HttpResponseHeader.ContentType] = "application/json; charset=utf-8";
            fault.Properties.Add(HttpResponseMessageProperty.Name, response);
        }
    }
}
