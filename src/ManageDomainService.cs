using System;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    /// <summary>
    /// Provides access to the Manage Domain 2.0 service.
    /// </summary>
	public class ManageDomainService : IDisposable
	{
        private ManageDomain2SoapProxy webService;
        private string membername;
        private string password;
        private string authenticationTicket;
        private DateTime lastLogin = DateTime.MinValue;
        private HttpWebRequest lastRequest;
        private bool disposed;
        private EventHandler<SoapCallEventArgs> SoapApiCalledEvent;

        /// <summary>
        /// Raised when a call to the Soap API has completed, successfully
        /// or otherwise.
        /// </summary>
        public event EventHandler<SoapCallEventArgs> SoapApiCalled
        {
            add { SoapApiCalledEvent += value; }
            remove { SoapApiCalledEvent -= value; }
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ManageDomainService"/>
        /// class.
        /// </summary>
        /// <param name="url">The URL of the Manage Domain 2.0 service.</param>
        public ManageDomainService(string url)
        {
            // Empty credentials are stored, so Membername and Password must be set before any
            // operation that needs a Passport sign-in.
            InternalConstructor(url, string.Empty, string.Empty);
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ManageDomainService"/>
        /// class.
        /// </summary>
        /// <param name="url">The URL of the Manage Domain 2.0 service.</param>
        /// <param name="membername">A PUID that has the required privileges
        /// to perform Manage Domains operations</param>
        /// <param name="password">The password for the
        /// <paramref name="membername"/></param>
        public ManageDomainService(string url, string membername,
            string password)
        {
            InternalConstructor(url, membername, password);
        }

        /// <summary>
        /// Gets or sets the membername used when signing in and performing
        /// Manage Domain 2.0 operations.
        /// </summary>
        public string Membername
        {
            get { return membername; }
            set
            {
                if (string.Compare(value, membername) != 0)
                {
                    membername = value;
                    // Changing the membername drops the cached ticket so the next operation signs
                    // in with the new credentials. Assigning the same value keeps the ticket.
                    authenticationTicket = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the password used when signing in and performing Manage
        /// Domain 2.0 operations.
        /// </summary>
        public string Password
        {
            get { return password; }
            set
            {
                if (string.Compare(value, password) != 0)
                {
                    password = value;
                    // Same rule as Membername: a new password forces a fresh sign-in, and an
                    // unchanged one keeps the current ticket.
                    authenticationTicket = null;
                }
            }
        }

        /// <summary>
        /// Gets whether the current set of credentials have been authenticated
        /// with Manage Domains.
        /// </summary>
        public bool IsAdminAuthenticated
        {
            get
            {
                switch (webService.ManageDomain2AuthorizationValue.authorizationType)
                {
                    case ManageDomain2AuthorizationType.PassportTicket:
                        // A Passport ticket counts as valid for one hour after the last successful
                        // sign-in, measured in local time. A ticket signed in at 10:00 is reused
                        // until 11:00; after that the next operation signs in again.
                        if (authenticationTicket != null &&
                            lastLogin > (DateTime.Now.AddHours(-1)))
                        {
                            return true;
                        }

                        return false;

                    case ManageDomain2AuthorizationType.Certificate:
                        // Certificate authorization never needs a ticket, so this always reports
                        // true and operations skip sign-in entirely.
                        return true;

                    default:
                        // This getter runs before every operation, so an unknown authorization
                        // type makes every operation throw here before any request is sent.
                        throw new ServiceException(
                            string.Format(
                                "Unexpected authorization type: {0}", 
                                webService.ManageDomain2AuthorizationValue.
                                authorizationType.ToString()));
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of authorization to use when making Manage
        /// Domain calls.
        /// </summary>
        /// <remarks>
        /// This library defaults to using <see
        /// cref="ManageDomain2AuthorizationType.PassportTicket"/> but allows
        /// the use of <see cref="ClientCertificate"/>.
        /// </remarks>
        public ManageDomain2AuthorizationType AuthorizationType
        {
            get
            {
                return webService.ManageDomain2AuthorizationValue.
                    authorizationType;
            }
            set
            {
                // Changing the type does not clear the cached ticket or the client certificates.
                webService.ManageDomain2AuthorizationValue.authorizationType
                    = value;
            }
        }

        /// <summary>
        /// Gets or sets the timeout (in milliseconds) of the HTTP request the 
        /// SDK makes to the IXRONOR Hosted Domains Service.
        /// </summary>
        public int Timeout
        {
            get { return webService.Timeout; }
            set { webService.Timeout = value; }

        }

        /// <summary>
        /// The <see cref="X509Certificate2"/> being used to authenticate with
        /// the Manage Domain 2.0 service.
        /// </summary>
        /// <remarks>
        /// This property will only return a certificate when certificate
        /// authentication is being used.
        /// </remarks>
        public X509Certificate2 ClientCertificate
        {
            get
            {
                // An empty list yields null, even when AuthorizationType is Certificate.
                if (webService.ClientCertificates.Count > 0)
                {
                    // This returns a new X509Certificate2 built from the first certificate in the
                    // list. Any further certificates are not reported.
                    return new X509Certificate2(webService.ClientCertificates[0]);
                }

                return null;
            }
        }

        /// <summary>
        /// Signs in as the administrator.
        /// </summary>
        public void SignInAdministrator()
        {
            SignInAdministrator(membername, password);
        }

        /// <summary>
        /// Enumerates the managed domains.
        /// </summary>
        /// <returns>Details of each managed domain.</returns>
        public DomainInfo[] EnumerateDomains()
        {
            if (!IsAdminAuthenticated)
            {
                // Sign-in uses the stored credentials. If sign-in throws, the operation itself is
                // never called and no event is raised for it.
                SignInAdministrator(membername, password);
            }
            
            try
            {
                return webService.EnumDomains();
            }
            finally
            {
                // The event is raised in finally so listeners see the exchange whether the call
                // succeeds or throws. lastRequest is captured by the ModifyWebRequest hook.
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Creates a new managed address.
        /// </summary>
        /// <param name="membername">The membername of the address to create.</param>
        /// <param name="password">The password for this address.</param>
        /// <param name="forceChangePassword">Whether the user must change their
        /// password at next sign-in.</param>
        public void AddNewMember(string membername, string password, bool forceChangePassword)
        {
            if (!IsAdminAuthenticated)
            {
                // this. is required because the parameter with the same name is the account being
                // created, not the administrator.
                SignInAdministrator(this.membername, this.password);
            }

            try
            {
                // The password is sent XML-escaped, so "a&b" goes out as "a&amp;b". An empty
                // property array is passed rather than null.
                webService.CreateMemberWithProperties(membername, SecurityElement.Escape(password), forceChangePassword, new Property[]{});
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Creates a new managed address.
        /// </summary>
        /// <param name="membername">The membername of the address to create.</param>
        /// <param name="password">The password for this address.</param>
        /// <param name="forceChangePassword">Whether the user must change their
        /// password at next sign-in.</param>
        /// <param name="properties">A set of properties used to initialize
        /// the address.</param>
        public void AddNewMemberWithProperties(string membername, string password,
            bool forceChangePassword, Property[] properties)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(this.membername, this.password);
            }

            try
            {
                // Escaping replaces each Value in the caller's own array, so after the call the
                // caller's properties hold escaped text. A null array is skipped.
                EscapeProperties(properties);
                webService.CreateMemberWithProperties(membername, SecurityElement.Escape(password), forceChangePassword, properties);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Enumerates the managed addresses on a particular domain.
        /// </summary>
        /// <param name="domain">The domain to enumerate the managed
        /// addresses from.</param>
        /// <returns>An array of the managed addresses.</returns>
        public string[] EnumerateMembers(string domain)
        {
            // A null start begins the enumeration from the first member.
            return EnumerateMembers(domain, null);
        }

        /// <summary>
        /// Enumerates the managed addresses on a particular domain.
        /// </summary>
        /// <param name="domain">The domain to enumerate the managed
        /// addresses from.</param>
        /// <param name="start">A membername to start the enumeration from.</param>
        /// <returns>An array of the managed addresses.</returns>
        public string[] EnumerateMembers(string domain, string start)
        {
            // The default page size is 500 membernames.
            return EnumerateMembers(domain, start, 500);
        }

        /// <summary>
        /// Enumerates the managed addresses on a particular domain.
        /// </summary>
        /// <param name="domain">The domain to enumerate the managed
        /// addresses from.</param>
        /// <param name="start">A membername to start the enumration from.</param>
        /// <param name="count">The number of membernames to return.</param>
        /// <returns>An array of the managed addresses.</returns>
        public string[] EnumerateMembers(string domain, string start, int count)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            // This stays null if the call throws; the exception then propagates after the event is
            // raised.
            string[] result = null;

            try
            {
                result = webService.EnumMembers(domain, start, count);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }

            return result;
        }

        /// <summary>
        /// Deletes a managed address.
        /// </summary>
        /// <param name="membername">The membername to delete.</param>
        public void DeleteMember(string membername)
        {
            if (!IsAdminAuthenticated)
            {
                // this.membername is the administrator; the parameter is the account being
                // deleted.
                SignInAdministrator(this.membername, password);
            }

            try
            {
                webService.DeleteMember(membername);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Imports an unmanaged address.
        /// </summary>
        /// <param name="membername">The membername to import.</param>
        public void ImportMember(string membername)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(this.membername, password);
            }

            try
            {
                webService.ImportUnmanagedMember(membername);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Evicts a managed address.
        /// </summary>
        /// <param name="membername">The member to evict.</param>
        public void EvictMember(string membername)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(this.membername, password);
            }

            try
            {
                webService.EvictUnmanagedMember(membername);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Gets the state of a membername.
        /// </summary>
        /// <param name="membername">The membername to get the state of.</param>
        /// <returns>The state of the membername.</returns>
        public MemberNameState GetMemberState(string membername)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(this.membername, password);
            }

            try
            {
                return webService.GetMemberNameState(membername);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Gets the number of members under a particular domain.
        /// </summary>
        /// <param name="domain">The domain to get the member count of.</param>
        /// <returns>The member count of the domain.</returns>
        public int GetMemberCount(string domain)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                return webService.GetMemberCount(domain);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Resets the password for a member.
        /// </summary>
        /// <param name="memberName">The member to reset the password for.</param>
        /// <param name="newPassword">The new password for the member.</param>
        /// <param name="requirePasswordChange">Whether the member should be 
        /// forced to change their password at next sign-in.</param>
        public void ResetPassword(string memberName, string newPassword, bool requirePasswordChange)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                webService.ResetMemberPassword(memberName, newPassword, requirePasswordChange);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Sets the email access options for a member.
        /// </summary>
        /// <param name="memberName">The member to set the email access for.</param>
        /// <param name="value">Whether the member has email access.</param>
        public void SetMemberEmailAccess(string memberName, bool value)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                webService.SetMemberEmailAccess(memberName, value);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Provisions a member to subscribe to an offer.
        /// </summary>
        /// <param name="memberName">The membername of the member to subscribe to an offer.</param>
        /// <param name="offerName">The name of the offer to provision</param>
        public void ProvisionOffer(string memberName, string offerName)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                webService.ProvisionMemberSubscription(memberName, offerName);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Deprovisions a member to unsubscribe.
        /// </summary>
        /// <param name="memberName">The membername of the member to unsubscribe.</param>
        /// <param name="offerName">The name of the offer to remove.</param>
        public void DeprovisionOffer(string memberName, string offerName)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                webService.DeprovisionMemberSubscription(memberName, offerName);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Converts a membername into a NetID, a unique representation of a
        /// Passport account.
        /// </summary>
        /// <param name="memberName">The membername to convert</param>
        /// <returns>A Passport net ID, or null if the account doesn't
        /// have one associated.</returns>
        public string MemberNameToNetId(string memberName)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                return webService.MemberNameToNetId(memberName);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Determines whether a member has a particular plan.
        /// </summary>
        /// <param name="memberName">The membername.</param>
        /// <param name="offerName">The plan name.</param>
        /// <returns>Whether the member has the plan.</returns>
        public bool MemberHasSubscription(string memberName, string offerName)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }
            
            try
            {
                return webService.MemberHasSubscription(memberName, offerName);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Gets information about a member.
        /// </summary>
        /// <param name="memberName">The member to get information about.</param>
        /// <returns>Information about the member.</returns>
        public MemberInfo GetMemberInfo(string memberName)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                return webService.GetMemberInfo(memberName);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Tests the connection to the Manage Domain 2.0 service.
        /// </summary>
        /// <param name="input">Info to send to the test connection method.</param>
        /// <returns>Output from the service.</returns>
        public string TestConnection(string input)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }
            try
            {
                return webService.TestConnection(input);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Converts the subscription a member has from an old offer to
        /// a new offer.
        /// </summary>
        /// <param name="memberName">The member to convert the subscription of.</param>
        /// <param name="oldOffer">The old subscription the member has.</param>
        /// <param name="newOffer">The new subscription to convert the member 
        /// to.</param>
        public void ConvertSubscription(string memberName, string oldOffer, string newOffer)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                webService.ConvertMemberSubscription(memberName, oldOffer, newOffer);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Gets information about a domain.
        /// </summary>
        /// <param name="domain">The domain to get information about.</param>
        /// <returns><see cref="DomainInfo"/> containing information about the
        /// domain.</returns>
        public DomainInfo GetDomainInfo(string domain)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                return webService.GetDomainInfo(domain);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Renames a member.
        /// </summary>
        /// <param name="oldMemberName">Old member name.</param>
        /// <param name="newMemberName">New member name.</param>
        public void RenameMember(string oldMemberName, string newMemberName)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                webService.RenameMember(oldMemberName, newMemberName);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml,
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Sets member properties.  This can also be used to clear member properties
        /// from the member account.
        /// </summary>
        /// <param name="memberName">Member to set the properties to.</param>
        /// <param name="properties">Properties to set.</param>
        /// <remarks>In order to clear a property, set its value to an empty
        /// string.</remarks>
        public void SetMemberProperties(string memberName, Property[] properties)
        {
            if (!IsAdminAuthenticated)
            {
                SignInAdministrator(membername, password);
            }

            try
            {
                webService.SetMemberProperties(memberName, properties);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml,
                   webService.LastHttpResponse, webService.SoapResponseXml);
            }
        }

        /// <summary>
        /// Posts some XML to a URL.
        /// </summary>
        /// <param name="url">The URL to post to.</param>
        /// <param name="request">The data to post.</param>
        /// <returns>Anything the service returned.</returns>
        public static string PostWebData(string url, string request)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse webResponse = null;
            string output = string.Empty;
            
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(request);
                // ContentLength must be set before GetRequestStream is called; it is the UTF-8
                // byte count, not the character count.
                webRequest.ContentLength = data.Length;
                webRequest.ContentType = "text/xml";
                // KeepAlive is false, so each post opens a new connection.
                webRequest.KeepAlive = false;
                webRequest.Method = "POST";
                // 30000 ms is 30 seconds. This is fixed for this static method and does not follow
                // the Timeout property.
                webRequest.Timeout = 30000;
                webRequest.UserAgent = "Manage Domain Client v2.0";

                using (Stream requestStream = webRequest.GetRequestStream())
                {
                    requestStream.Write(data, 0, data.Length);
                }

                webResponse = (HttpWebResponse)webRequest.GetResponse();
                using (StreamReader reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                {
                    output = reader.ReadToEnd();
                }
            }
            catch (WebException we)
            {
                // A protocol error still carries a response body, for example a SOAP fault, so
                // that body is returned instead of throwing. Timeouts and connection failures are
                // rethrown.
                if(we.Status == WebExceptionStatus.ProtocolError)
                {
                    // Assigning the error response here lets the finally block close it as well.
                    webResponse = (HttpWebResponse)we.Response;

                    using (StreamReader reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                    {
                        output = reader.ReadToEnd();
                    }
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (webResponse != null)
                {
                    webResponse.Close();
                }
            }

            return output;
        }

        /// <summary>
        /// Sets the certificate to use when authenticating with Manage Domains.
        /// </summary>
        /// <param name="cert">Certificate to use for authentication.</param>
        /// <remarks>Make sure to set <see cref="AuthorizationType"/> to
        /// <see cref="ManageDomain2AuthorizationType.Certificate"/> to
        /// use certificate authentication</remarks>
        public void SetClientCertificate(X509Certificate2 cert)
        {
            // Add appends to the list, so setting a second certificate leaves the first in place,
            // and ClientCertificate keeps returning the first. Call ClearClientCertificates first
            // to replace it.
            webService.ClientCertificates.Add(cert);
        }

        /// <summary>
        /// Clears the client certificate list.
        /// </summary>
        public void ClearClientCertificates()
        {
            webService.ClientCertificates.Clear();
        }

        /// <summary>
        /// Clears any authentication tickets being used to authenticate with
        /// Manage Domains.
        /// </summary>
        public void ClearPassportTicket()
        {
            // This clears only what is sent with requests. The cached ticket and lastLogin are
            // kept, so IsAdminAuthenticated can still return true and no new sign-in happens.
            webService.ManageDomain2AuthorizationValue.authorizationData = String.Empty;
        }

        /// <summary>
        /// Restores a cached Passport ticket, originally retrieved by 
        /// <see cref="SignInAdministrator()"/>
        /// </summary>
        public void RestoreCachedPassportTicket()
        {
            // Puts the cached ticket back after ClearPassportTicket. Before any sign-in the cached
            // ticket is null.
            webService.ManageDomain2AuthorizationValue.authorizationData = 
                authenticationTicket;
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Dispose object from derived classes
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls do nothing after the first.
            if (!this.disposed)
            {
                // The proxy is released only on an explicit Dispose, not from a finalizer.
                if (disposing)
                {
                    if (webService != null)
                    {
                        webService.Dispose();
                    }
                }
                this.disposed = true;
            }
        }

        /// <summary>
        /// Raises the SoapApiCalled event.
        /// </summary>
        /// <param name="request">The HTTP request that was sent.</param>
        /// <param name="requestXml">The SOAP request XML.</param>
        /// <param name="response">The HTTP response that was received.</param>
        /// <param name="responseXml">The SOAP response XML.</param>
        protected void OnSoapApiCalled(HttpWebRequest request, string requestXml, HttpWebResponse response, string responseXml)
        {
            // Does nothing when no handler is attached.
            if (SoapApiCalledEvent != null)
            {
                SoapApiCalledEvent(this,
                    new SoapCallEventArgs(request, requestXml, response, responseXml));
            }
        }

        // Handles signing in as the administrator and storing their Passport
        // authentication ticket.
        private void SignInAdministrator(string membername, string password)
        {
            string url;
            
            // Get the login URL
            try
            {
                // Each sign-in step raises SoapApiCalled in its own finally block, so one sign-in
                // produces up to three events, and each step still reports even when it throws.
                url = webService.GetLoginUrl(membername);
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }
           
            string postData;
            try
            {
                postData = webService.GetLoginDataTemplate();
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }

            postData = postData.Replace("%NAME%", membername);
            // The template is filled by plain text replacement, so the password is XML-escaped to
            // keep the posted XML well-formed. For example, "a<b" becomes "a&lt;b". The name is
            // inserted as given.
            postData = postData.Replace("%PASSWORD%", SecurityElement.Escape(password));

            // PostWebData returns the response body even for an HTTP error status, so success is
            // decided only by VerifyAuthData below, not by the HTTP result.
            string response = PostWebData(url, postData);
            try
            {
                if (!webService.VerifyAuthData(response))
                {
                    // The trimmed response body is passed to MapLoginError to build the message
                    // shown for the failed sign-in.
                    throw new ServiceException(
                        string.Format(
                            "Error signing in administrator '{0}'.\r\n\r\n{1}",
                            membername, ExceptionDetail.MapLoginError(response.Trim())));
                }
            }
            finally
            {
                OnSoapApiCalled(lastRequest, webService.SoapRequestXml, 
                    webService.LastHttpResponse, webService.SoapResponseXml);
            }

            // The ticket is stored only after verification passes, so a failed sign-in leaves the
            // previous ticket and lastLogin untouched.
            webService.ManageDomain2AuthorizationValue.authorizationData = response;
            authenticationTicket = response;
            // lastLogin starts the one-hour window that IsAdminAuthenticated checks.
            lastLogin = DateTime.Now;
        }

        private void webService_ModifyWebRequest(object sender, ModifyWebRequestEventArgs e)
        {
            // Keeps the most recent request the proxy built so that OnSoapApiCalled can pass it to
            // listeners. It is overwritten by every call.
            lastRequest = e.WebRequest;
        }

        // Escapes the properties that may contain invalid XML characters.
        private static void EscapeProperties(Property[] properties)
        {
            // A null array is allowed and left alone; an empty array loops zero times.
            if (properties != null)
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    properties[i].Value =
                        SecurityElement.Escape(properties[i].Value);
                }
            }
        }

        // Common code for initializing service object.
        private void InternalConstructor(string url, string membername, string password)
        {
            webService = new ManageDomain2SoapProxy();
            webService.ManageDomain2AuthorizationValue = 
                new ManageDomain2Authorization();
            // Passport ticket authorization is the default until AuthorizationType is set.
            webService.ManageDomain2AuthorizationValue.authorizationType = 
                ManageDomain2AuthorizationType.PassportTicket;
            // Without this hook lastRequest stays null and SoapApiCalled listeners never receive
            // the HTTP request.
            webService.ModifyWebRequest += new EventHandler<ModifyWebRequestEventArgs>(webService_ModifyWebRequest);
            webService.Url = url;
            // The default proxy timeout is 30 seconds; the Timeout property can change it later.
            webService.Timeout = 30000;

            this.membername = membername;
            this.password = password;
        }
	}
}
