using System;
using System.Windows.Forms;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    /// <summary>
    /// Event args for the soap call logging event.  This event is raised whenever a SOAP call is established with the remote service.
    /// </summary>
    public class SoapCallEventArgs : EventArgs
    {
        private readonly HttpWebRequest webRequest;
        private readonly String rawRequestXml;
        private readonly HttpWebResponse webResponse;
        private readonly String rawResponseXml;

        /// <summary>
        /// The arguments are stored as given, with nothing checked or copied, so any of them can be
        /// null for a caller to handle.
        /// </summary>
        public SoapCallEventArgs(HttpWebRequest webRequest, String requestXml, HttpWebResponse webResponse, String responseXml)
        {
            this.webRequest = webRequest;
            this.rawRequestXml = requestXml;
            this.webResponse = webResponse;
            this.rawResponseXml = responseXml;
        }

        /// <summary>
        /// This is the live request object, so reading it after the call has finished is only safe
        /// for fields that are already set.
        /// </summary>
        public HttpWebRequest WebRequest
        {
            get { return webRequest; }
        }

        public String RawRequestXml
        {
            get { return rawRequestXml; }
        }

        public HttpWebResponse WebResponse
        {
            get { return webResponse; }
        }

        public String RawResponseXml
        {
            get { return rawResponseXml; }
        }
    }
}
