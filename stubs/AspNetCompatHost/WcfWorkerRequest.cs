// HOST STAND-IN (not part of the product): the HttpWorkerRequest behind the HttpContext that
// AspNetCompatBehavior builds for each WCF call. It answers from the WCF request (URI, verb,
// headers, caller's address), so Request.ServerVariables["REMOTE_ADDR"] and
// ["HTTP_X_FORWARDED_FOR"] read as they would under IIS. Whatever the call writes to the
// Response is dropped: the WCF reply is the answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel.Channels;
using System.Web;

namespace AspNetCompatHost
{
    public class WcfWorkerRequest : HttpWorkerRequest
    {
        readonly Uri uri;
        readonly string verb;
        readonly string remoteAddress;
        readonly int remotePort;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public WcfWorkerRequest(Uri uri, HttpRequestMessageProperty http, string remoteAddress, int remotePort)
        {
            this.uri = uri;
            this.verb = http != null && !string.IsNullOrEmpty(http.Method) ? http.Method : "POST";
            this.remoteAddress = remoteAddress ?? "";
            this.remotePort = remotePort;
            if (http != null)
                foreach (string name in http.Headers.AllKeys)
                    headers[name] = http.Headers[name];
        }

        public override string GetUriPath() { return uri.AbsolutePath; }

        // The file is the .svc; the rest of the path (e.g. "/soap") is the path info.
        public override string GetFilePath()
        {
            string path = uri.AbsolutePath;
            int svc = path.IndexOf(".svc", StringComparison.OrdinalIgnoreCase);
            return svc < 0 ? path : path.Substring(0, svc + 4);
        }

        public override string GetPathInfo() { return uri.AbsolutePath.Substring(GetFilePath().Length); }
        public override string GetFilePathTranslated() { return MapPath(GetFilePath()); }

        public override string MapPath(string virtualPath)
        {
            string appPath = GetAppPath();
            string relative = virtualPath ?? "";
            if (relative.StartsWith(appPath, StringComparison.OrdinalIgnoreCase))
                relative = relative.Substring(appPath.Length);
            return Path.Combine(GetAppPathTranslated(), relative.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }
        public override string GetQueryString() { return uri.Query.TrimStart('?'); }
        public override string GetRawUrl() { return uri.PathAndQuery; }
        public override string GetHttpVerbName() { return verb; }
        /// <summary>
        /// The version is always HTTP/1.1 whatever the request used, while IIS reports the protocol
        /// version the client actually sent.
        /// </summary>
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetRemoteAddress() { return remoteAddress; }
        public override int GetRemotePort() { return remotePort; }
        public override string GetLocalAddress() { return uri.Host; }
        public override int GetLocalPort() { return uri.Port; }
        public override string GetServerName() { return uri.Host; }
        public override string GetProtocol() { return uri.Scheme; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath ?? "/"; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory; }

        public override string GetKnownRequestHeader(int index)
        {
            string value;
            return headers.TryGetValue(GetKnownRequestHeaderName(index), out value) ? value : null;
        }

        public override string GetUnknownRequestHeader(string name)
        {
            string value;
            return headers.TryGetValue(name, out value) ? value : null;
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> unknown = new List<string[]>();
            foreach (KeyValuePair<string, string> h in headers)
                if (GetKnownRequestHeaderIndex(h.Key) < 0)
                    unknown.Add(new[] { h.Key, h.Value });
            return unknown.ToArray();
        }

        public override string GetServerVariable(string name)
        {
            // Only REMOTE_ADDR, REMOTE_HOST and names starting with HTTP_ get an answer; every
            // other server variable, such as SERVER_NAME or REMOTE_PORT, gives null here, while
            // IIS fills them in.
            if (name == "REMOTE_ADDR" || name == "REMOTE_HOST")
                return remoteAddress;
            if (name.StartsWith("HTTP_", StringComparison.Ordinal))
                return GetUnknownRequestHeader(name.Substring(5).Replace('_', '-'));
            return null;
        }

        public override void SendStatus(int statusCode, string statusDescription) { }
        public override void SendKnownResponseHeader(int index, string value) { }
        public override void SendUnknownResponseHeader(string name, string value) { }
        public override void SendResponseFromMemory(byte[] data, int length) { }
        public override void SendResponseFromFile(string filename, long offset, long length) { }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { }
    }
}
