// HOST STAND-IN (not part of the product). Under IIS, WCF's ASP.NET compatibility mode runs every
// service call inside the ASP.NET request: HttpContext.Current, Request.ServerVariables and a
// Session are there for the operation and its message inspectors. Mono's WCF hosting dispatches
// on its own thread with HttpContext.Current null and gives the .svc handler no session. This
// behavior supplies that part of the host: each call gets an HttpContext built from the WCF request
// (caller's address from RemoteEndpointMessageProperty, headers such as X-Forwarded-For from
// HttpRequestMessageProperty) with a session of its own, set as HttpContext.Current before the
// service's own inspectors run and again before the operation and before the reply inspectors.
// It also applies the service class's IServiceBehavior attributes, which .NET's ServiceHost applies
// and Mono's skips. Registered from Web.config as a (service) behavior extension; the service's code
// does not change for it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Web;
using System.Web.SessionState;

namespace AspNetCompatHost
{
    /// <summary>Config element: &lt;add name="aspNetCompatHost" type="AspNetCompatHost.AspNetCompatBehaviorElement, AspNetCompatHost"/&gt;.</summary>
    public class AspNetCompatBehaviorElement : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get { return typeof(AspNetCompatBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new AspNetCompatBehavior();
        }
    }

    /// <summary>
    /// Usable as a service or an endpoint behavior. Its inspector goes first in every endpoint's
    /// inspector list, so it runs before the service's inspectors whichever behavior is applied first.
    /// </summary>
    public class AspNetCompatBehavior : IServiceBehavior, IEndpointBehavior
    {
        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase cdb in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher cd = cdb as ChannelDispatcher;
                if (cd == null)
                    continue;
                foreach (EndpointDispatcher ed in cd.Endpoints)
                    Apply(ed.DispatchRuntime);
                if (cd.MessageVersion == MessageVersion.None)
                    cd.ErrorHandlers.Add(new JsonFaultHandler());
            }
            foreach (IServiceBehavior b in SkippedAttributeBehaviors(serviceDescription))
                b.ApplyDispatchBehavior(serviceDescription, serviceHostBase);
        }

        void IServiceBehavior.AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            foreach (IServiceBehavior b in SkippedAttributeBehaviors(serviceDescription))
                b.AddBindingParameters(serviceDescription, serviceHostBase, endpoints, bindingParameters);
        }

        void IServiceBehavior.Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (IServiceBehavior b in SkippedAttributeBehaviors(serviceDescription))
                b.Validate(serviceDescription, serviceHostBase);
        }

        /// <summary>
        /// .NET's ServiceHost adds every IServiceBehavior attribute of the service class to the
        /// description (e.g. [CustomBehavior]); Mono's adds only ServiceBehaviorAttribute. The
        /// others are applied here, once, after this behavior's own inspector is in place.
        /// </summary>
        List<IServiceBehavior> SkippedAttributeBehaviors(ServiceDescription serviceDescription)
        {
            if (skipped == null)
            {
                skipped = new List<IServiceBehavior>();
                if (serviceDescription.ServiceType != null)
                    foreach (object a in serviceDescription.ServiceType.GetCustomAttributes(true))
                        if (a is IServiceBehavior && !serviceDescription.Behaviors.Contains(a.GetType()))
                            skipped.Add((IServiceBehavior)a);
            }
            return skipped;
        }

        List<IServiceBehavior> skipped;

        void IEndpointBehavior.ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            Apply(endpointDispatcher.DispatchRuntime);
        }

        static void Apply(DispatchRuntime runtime)
        {
            foreach (IDispatchMessageInspector i in runtime.MessageInspectors)
                if (i is AspNetCompatInspector)
                    return;
            runtime.MessageInspectors.Insert(0, new AspNetCompatInspector());
            foreach (DispatchOperation op in runtime.Operations)
                op.CallContextInitializers.Add(new AspNetCompatCallContextInitializer());
        }

        void IEndpointBehavior.AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        void IEndpointBehavior.ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        void IEndpointBehavior.Validate(ServiceEndpoint endpoint) { }
    }

    /// <summary>The call's HttpContext, kept with the OperationContext for the whole call.</summary>
    public class AspNetCompatCallContext : IExtension<OperationContext>
    {
        public HttpContext HttpContext;

        public void Attach(OperationContext owner) { }
        public void Detach(OperationContext owner) { }

        /// <summary>Sets HttpContext.Current to this call's context, if the current operation has one.</summary>
        public static HttpContext Restore()
        {
            OperationContext oc = OperationContext.Current;
            AspNetCompatCallContext c = oc == null ? null : oc.Extensions.Find<AspNetCompatCallContext>();
            if (c != null)
                HttpContext.Current = c.HttpContext;
            return c == null ? null : c.HttpContext;
        }
    }

    public class AspNetCompatInspector : IDispatchMessageInspector
    {
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            LeaveStrayTransaction();
            HttpContext context = CreateContext(request);
            HttpContext.Current = context;
            if (!(request is PositionedBodyMessage))
                request = new PositionedBodyMessage(request);
            if (OperationContext.Current != null)
                OperationContext.Current.Extensions.Add(new AspNetCompatCallContext { HttpContext = context });
            return context;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // WCF may send the reply from another thread than the one that received the request.
            LeaveStrayTransaction();
            HttpContext context = correlationState as HttpContext;
            if (context != null)
                HttpContext.Current = context;
        }

        /// <summary>
        /// A call without transaction flow runs outside any ambient transaction, as under IIS. Mono's
        /// WCF leaves a TransactionScope (over a CommittableTransaction that is never completed) as
        /// Transaction.Current on the thread that opened a channel; a call dispatched later on that
        /// thread would run its database work inside it, never committed, holding its locks.
        /// </summary>
        internal static void LeaveStrayTransaction()
        {
            if (System.Transactions.Transaction.Current != null)
                System.Transactions.Transaction.Current = null;
        }

        static HttpContext CreateContext(Message request)
        {
            string remoteAddress = "";
            int remotePort = 0;
            object prop;
            if (request.Properties.TryGetValue(RemoteEndpointMessageProperty.Name, out prop) && prop is RemoteEndpointMessageProperty)
            {
                remoteAddress = ((RemoteEndpointMessageProperty)prop).Address;
                remotePort = ((RemoteEndpointMessageProperty)prop).Port;
            }
            HttpRequestMessageProperty http = null;
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out prop))
                http = prop as HttpRequestMessageProperty;
            Uri uri = request.Properties.Via ?? request.Headers.To ?? new Uri("http://127.0.0.1/");

            HttpContext context = new HttpContext(new WcfWorkerRequest(uri, http, remoteAddress, remotePort));
            HttpSessionStateContainer session = new HttpSessionStateContainer(
                Guid.NewGuid().ToString("N").Substring(0, 24), new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            return context;
        }
    }

    /// <summary>Sets the call's HttpContext again on the thread that runs the operation.</summary>
    public class AspNetCompatCallContextInitializer : ICallContextInitializer
    {
        public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
        {
            AspNetCompatInspector.LeaveStrayTransaction();
            AspNetCompatCallContext.Restore();
            return null;
        }

        public void AfterInvoke(object correlationState)
        {
            // The context stays set: the reply inspectors still need it after the operation.
        }
    }
}
