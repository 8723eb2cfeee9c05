/*
 * Logs each WCF request and reply to the web-service log, and carries user credentials from client
 * to service in a custom SOAP header. On the service, AfterReceiveRequest reads the header into a
 * ServerContext, writes a "Processed" log row holding the raw body, and stores the row id in
 * SessionHelper. BeforeSendReply reads that id back, because the correlation state it receives is
 * always null, and rewrites the row from the log model held in SessionHelper. On the client,
 * BeforeSendRequest adds the static ClientContext credentials to each outgoing request.
 * CustomBehavior registers the inspector, either as a service attribute or as an endpoint
 * behavior.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Xml;
using System.Xml.Serialization;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.Collections.ObjectModel;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Repository;
using CalvoVio.Model.Helper;
using CalvoVio.Model.DTO;

namespace CalvoVio.Webservice
{
    /// <summary>
    /// Has no fields. The service-side pair passes the log id from request to reply through
    /// SessionHelper, and the client-side pair reads only ClientContext.
    /// </summary>
    public class CustomMessageInspector : IClientMessageInspector, IDispatchMessageInspector
    {

        #region IDispatchMessageInspector Members

        public object AfterReceiveRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
        {
            // A Message body can be read only once, so the request is buffered into two copies.
            // One copy replaces the request passed on to the operation, and the other is consumed
            // below to capture the body.
            MessageBuffer buffer = request.CreateBufferedCopy(Int32.MaxValue);

            request = buffer.CreateMessage();
            Message messageCopy = buffer.CreateMessage();

            // Store credintail in context
            Credentials Credintial = CustomHeader.ReadHeader(request);
            // This is added to the incoming message properties under the key "Credintial" even
            // when no header arrived, in which case UserName and Password stay null. It is not
            // placed in OperationContext.Extensions.
            ServerContext context = new ServerContext();

            if (Credintial != null)
            {
                context.UserName = Credintial.UserName;
                context.Password = Credintial.Password;
            }

            OperationContext.Current.IncomingMessageProperties.Add("Credintial", context);

            // Reads the whole body element, including its wrapper, as one string from the second
            // copy.
            XmlDictionaryReader bodyReader = messageCopy.GetReaderAtBodyContents();
            String bodyXML = bodyReader.ReadOuterXml();
            bodyReader.Dispose();
            buffer.Close();

            if (bodyXML != null)
            {
                //Add new entry in webserivce log
                IWebServiceLogRepository iWebserviceRep = new WebServiceLogRepository();
                try
                {
                    // The first row records only the raw body, the caller IP and the time. Action,
                    // messages and email start empty and are filled in by BeforeSendReply.
                    WebserviceLogModel Model = new WebserviceLogModel();
                    Model.OriginalMessage = bodyXML;
                    Model.IPAddress = CommanHelper.GetIPAddress();
                    Model.Status = "Processed";
                    Model.CreatedDate = DateTime.Now;
                    Model.ActionName = "";
                    Model.SystemMessage = "";
                    Model.CustomMessage = "";
                    Model.EmailAddress = "";


                    int webServiceLogId = iWebserviceRep.AddNewWebserviceLog(Model);

                    // If the repository returns 0, SessionWebServiceLogId is left unchanged.
                    if (webServiceLogId != 0)
                    {
                        SessionHelper.SessionWebServiceLogId = webServiceLogId;
                    }
                    Model = null;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    iWebserviceRep = null;
                }
            }
            context = null;
            return null;
        }

        public void BeforeSendReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
            IWebServiceLogRepository iWebserviceRep = new WebServiceLogRepository();

            // An id of 0 skips the update, but the extension removal at the end still runs.
            int webServiceLogId = SessionHelper.SessionWebServiceLogId;

            if (webServiceLogId != 0)
            {
                // The log model in SessionHelper supplies the action, messages, email and error
                // type. If it is null, or its ActionName is null or empty, no update is made.
                WebserviceLogModel _webserviceLogModel = SessionHelper.WebServiceLogLogSession;
                try
                {
                    //Add new entry in webserivce log
                    WebserviceLogModel objWebserviceLogModel = new WebserviceLogModel();

                    objWebserviceLogModel.LogID = webServiceLogId;


                    string[] words = null;
                    if (_webserviceLogModel != null)
                    {
                        if (_webserviceLogModel.ActionName != "" && _webserviceLogModel.ActionName != null)
                        {
                            // Contains("/") ensures that Split returns at least two parts, so
                            // words[1] exists. For "Service/GetWebServiceUserLogin", words[1]
                            // matches and OriginalMessage becomes empty. For "a/b/c", only "b" is
                            // compared.
                            if (_webserviceLogModel.ActionName.Contains("/") == true)
                            {
                                words = _webserviceLogModel.ActionName.Split('/');
                            }
                            if (words != null)
                            {
                                if (words[1] == "GetWebServiceUserLogin")
                                {
                                    objWebserviceLogModel.OriginalMessage = "";    // For GetWebServiceUserLogin, WebServiceLogMessages Table Entry will not be done.
                                }
                                else
                                {
                                    objWebserviceLogModel.OriginalMessage = "OriginalMessage";
                                }
                            }
                            else
                            {
                                objWebserviceLogModel.OriginalMessage = "OriginalMessage";
                            }

                            objWebserviceLogModel.IPAddress = CommanHelper.GetIPAddress();
                            // Any ErrorType other than the empty string, null included, marks the
                            // row "Error".
                            if (_webserviceLogModel.ErrorType != "")
                            {
                                objWebserviceLogModel.Status = "Error";
                            }
                            else
                            {
                                objWebserviceLogModel.Status = "Processed";
                            }
                            objWebserviceLogModel.CreatedDate = DateTime.Now;
                            objWebserviceLogModel.ActionName = _webserviceLogModel.ActionName;
                            objWebserviceLogModel.SystemMessage = _webserviceLogModel.SystemMessage;
                            objWebserviceLogModel.CustomMessage = _webserviceLogModel.CustomMessage;
                            objWebserviceLogModel.EmailAddress = _webserviceLogModel.EmailAddress;
                            objWebserviceLogModel.ErrorType = _webserviceLogModel.ErrorType;
                            // LogID selects the row written on request. Every other field is
                            // overwritten with reply-time values, including a new CreatedDate.
                            iWebserviceRep.UpdateWebserviceLog(objWebserviceLogModel, false);
                        }
                    }
                    objWebserviceLogModel = null;
                }
                catch (Exception ex)
                {

                    throw ex;

                }

                _webserviceLogModel = null;
            }

            iWebserviceRep = null;
            GC.Collect();
            // Looks up a ServerContext in the current operation's extensions and removes it. This
            // relies on OperationContext.Current being set while the reply is sent.
            OperationContext.Current.Extensions.Remove(ServerContext.Current);
        }
        #endregion

        #region IClientMessageInspector Members

        /// <summary>
        /// ClientContext's static fields are read when the request is sent, so every call in the
        /// process sends whichever credentials were assigned there last.
        /// </summary>
        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel)
        {
            MessageBuffer buffer = request.CreateBufferedCopy(Int32.MaxValue);

            request = buffer.CreateMessage();

            // Create new Headers
            CustomHeader header = new CustomHeader(
                new Credentials { UserName = ClientContext.UserName, Password = ClientContext.Password }
                );

            // Add custom header

            request.Headers.Add(header);

            return null;

        }

        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
        }
        #endregion
    }

    /// <summary>
    /// AttributeTargets.Class lets this decorate the service class, where WCF applies it as a
    /// service behavior. It can also be added to an endpoint's behaviors.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomBehavior : Attribute, IServiceBehavior, IEndpointBehavior
    {
        #region IEndpointBehavior Members

        void IEndpointBehavior.AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// Adds one inspector to the proxy runtime, which makes BeforeSendRequest run for every
        /// call through that endpoint.
        /// </summary>
        void IEndpointBehavior.ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            CustomMessageInspector inspector = new CustomMessageInspector();

            clientRuntime.MessageInspectors.Add(inspector);
        }

        /// <summary>
        /// Registers an inspector on every endpoint of the owning channel dispatcher, not only on
        /// the endpoint passed in. An endpoint reached by both this path and the service path gets
        /// two inspectors.
        /// </summary>
        void IEndpointBehavior.ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            ChannelDispatcher dispatcher = endpointDispatcher.ChannelDispatcher;
            if (dispatcher != null)
            {
                foreach (EndpointDispatcher ed in dispatcher.Endpoints)
                {
                    // Add inspector
                    CustomMessageInspector inspector = new CustomMessageInspector();
                    ed.DispatchRuntime.MessageInspectors.Add(inspector);
                }
            }
        }

        void IEndpointBehavior.Validate(ServiceEndpoint endpoint)
        {
        }
        #endregion

        #region IServiceBehavior Members

        void IServiceBehavior.AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// Adds a separate inspector to each endpoint of each channel dispatcher on the host. The
        /// cast throws InvalidCastException for any dispatcher that is not a ChannelDispatcher.
        /// </summary>
        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription desc, ServiceHostBase host)
        {
            foreach (ChannelDispatcherBase cdb in host.ChannelDispatchers)
            {
                ChannelDispatcher cd = (ChannelDispatcher)cdb;
                foreach (EndpointDispatcher ed in cd.Endpoints)
                {
                    // Add inspector every Endpoint
                    ed.DispatchRuntime.MessageInspectors.Add(new CustomMessageInspector());
                }
            }
        }

        void IServiceBehavior.Validate(ServiceDescription desc, ServiceHostBase host)
        {
        }
        #endregion
    }
}
