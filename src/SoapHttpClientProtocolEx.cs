using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    /// <summary>
    /// A SOAP client protocol that records each exchange: the HTTP request it builds, the SOAP XML
    /// it sends, the HTTP response and the SOAP XML it receives, for a fault as for a result. Each
    /// call starts a new record of its own thread, so the members describe the last call that the
    /// reading thread made, while workers call at once.
    /// </summary>
    public class SoapHttpClientProtocolEx : SoapHttpClientProtocol
    {
        private readonly ThreadLocal<MemoryStream> requestCopy = new ThreadLocal<MemoryStream>();
        private readonly ThreadLocal<HttpWebResponse> lastHttpResponse = new ThreadLocal<HttpWebResponse>();
        private readonly ThreadLocal<string> soapResponseXml = new ThreadLocal<string>();

        /// <summary>
        /// Raised with every HttpWebRequest the proxy makes, before anything is sent.
        /// </summary>
        public event EventHandler<ModifyWebRequestEventArgs> ModifyWebRequest;

        /// <summary>
        /// The SOAP request XML of the last call, or null before it was written.
        /// </summary>
        public string SoapRequestXml
        {
            get { return requestCopy.Value == null ? null : Encoding.UTF8.GetString(requestCopy.Value.ToArray()); }
        }

        /// <summary>
        /// The SOAP response XML of the last call, or null when no answer was read.
        /// </summary>
        public string SoapResponseXml
        {
            get { return soapResponseXml.Value; }
        }

        /// <summary>
        /// The HTTP response of the last call, or null when none arrived.
        /// </summary>
        public HttpWebResponse LastHttpResponse
        {
            get { return lastHttpResponse.Value; }
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            requestCopy.Value = null;
            lastHttpResponse.Value = null;
            soapResponseXml.Value = null;

            WebRequest request = base.GetWebRequest(uri);
            HttpWebRequest httpRequest = request as HttpWebRequest;
            if (httpRequest != null && ModifyWebRequest != null)
            {
                ModifyWebRequest(this, new ModifyWebRequestEventArgs(httpRequest));
            }
            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);
            lastHttpResponse.Value = response as HttpWebResponse;
            return response;
        }

        protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
        {
            requestCopy.Value = new MemoryStream();
            Encoding encoding = RequestEncoding != null ? RequestEncoding : new UTF8Encoding(false);
            return new XmlTextWriter(new RecordingStream(message.Stream, requestCopy.Value), encoding);
        }

        protected override XmlReader GetReaderForMessage(SoapClientMessage message, int bufferSize)
        {
            MemoryStream copy = new MemoryStream();
            message.Stream.CopyTo(copy);
            copy.Position = 0;
            soapResponseXml.Value = new StreamReader(copy, Encoding.UTF8, true).ReadToEnd();

            copy.Position = 0;
            XmlTextReader reader = new XmlTextReader(copy);
            reader.DtdProcessing = DtdProcessing.Prohibit;
            return reader;
        }

        /// <summary>
        /// Writes through to the request stream and keeps a copy of every byte written.
        /// </summary>
        private class RecordingStream : Stream
        {
            private readonly Stream target;
            private readonly Stream copy;

            public RecordingStream(Stream target, Stream copy)
            {
                this.target = target;
                this.copy = copy;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                target.Write(buffer, offset, count);
                copy.Write(buffer, offset, count);
            }

            public override void Flush() { target.Flush(); }
            public override void Close() { target.Close(); base.Close(); }
            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return copy.Length; } }
            public override long Position { get { return copy.Length; } set { throw new NotSupportedException(); } }
            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }

    /// <summary>
    /// Argument of SoapHttpClientProtocolEx.ModifyWebRequest.
    /// </summary>
    public class ModifyWebRequestEventArgs : EventArgs
    {
        private readonly HttpWebRequest webRequest;

        public ModifyWebRequestEventArgs(HttpWebRequest webRequest)
        {
            this.webRequest = webRequest;
        }

        public HttpWebRequest WebRequest
        {
            get { return webRequest; }
        }
    }
}
