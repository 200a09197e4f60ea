// A stand-in for the hosted Manage Domain 2.0 service and its Passport sign-in page, which no
// longer exist. It answers the SOAP operations the client's ManageDomainService calls, from
// state held in memory and seeded from seed.xml, and signs administrators in with tickets of its
// own. It is not the real service: only the rules the client relies on are kept.
//
//   mono ManageDomainStub.exe [port] [seed file]      (port 8642, seed.xml beside the program)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace ManageDomainStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
            string seed = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml");
            StubServer server = new StubServer(port, seed);
            server.Start();
            Console.WriteLine("Manage Domain stand-in listening on http://localhost:{0}/service/managedomain2.asmx", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// A SOAP fault the service answers with: HTTP 500 and a detail of ErrorCode, ErrorEnum,
    /// ErrorDescription and ErrorSource.
    /// </summary>
    public class Fault : Exception
    {
        public readonly int Code;
        public readonly string Enum;

        public Fault(int code, string errorEnum, string description) : base(description)
        {
            Code = code;
            Enum = errorEnum;
        }
    }

    public class Member
    {
        public string Name;
        public bool BlockedMail;
        public string NetId;
        public List<string> Offers = new List<string>();
    }

    public class Domain
    {
        public string Name;
        public int MaxUsers;
        public List<string> Offers;
        public List<string> Refuses;
        public Dictionary<string, Member> Members = new Dictionary<string, Member>(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> Unmanaged = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    public class Administrator
    {
        public string Name;
        public string Password;
        public List<Domain> Domains = new List<Domain>();
    }

    /// <summary>
    /// The HTTP side: POST /service/managedomain2.asmx takes SOAP 1.1 requests, POST /login takes
    /// the filled login template. Requests are handled one at a time.
    /// </summary>
    public class StubServer : IDisposable
    {
        const string Ns = "http://domains.live.com/Service/ManageDomain/V1.0";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        readonly HttpListener listener = new HttpListener();
        readonly DomainService service;
        Thread thread;

        public StubServer(int port, string seedPath)
        {
            service = new DomainService(seedPath);
            listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.Abort();
                }
            }
        }

        void Handle(HttpListenerContext context)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
            int status = 200;
            string answer;

            if (context.Request.HttpMethod == "POST" && path == "/login")
            {
                answer = service.Login(body);
            }
            else if (context.Request.HttpMethod == "POST" && path == "/service/managedomain2.asmx")
            {
                string loginUrl = string.Format("http://{0}/login", context.Request.Url.Authority);
                try
                {
                    answer = Soap(body, loginUrl);
                }
                catch (Fault fault)
                {
                    status = 500;
                    answer = SoapFault(fault);
                }
            }
            else
            {
                status = 404;
                answer = "Not found";
            }

            byte[] data = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        string Soap(string body, string loginUrl)
        {
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager names = new XmlNamespaceManager(doc.NameTable);
            names.AddNamespace("s", SoapNs);
            names.AddNamespace("m", Ns);
            XmlElement request;
            try
            {
                doc.LoadXml(body);
                request = (XmlElement)doc.SelectSingleNode("/s:Envelope/s:Body/*", names);
            }
            catch (XmlException e)
            {
                throw new Fault(1000, "InvalidRequest", "The request is not well-formed XML: " + e.Message);
            }
            if (request == null || request.NamespaceURI != Ns)
            {
                throw new Fault(1000, "InvalidRequest", "The request holds no Manage Domain operation.");
            }
            XmlNode type = doc.SelectSingleNode("/s:Envelope/s:Header/m:ManageDomain2Authorization/m:authorizationType", names);
            XmlNode data = doc.SelectSingleNode("/s:Envelope/s:Header/m:ManageDomain2Authorization/m:authorizationData", names);
            Call call = new Call(request, type == null ? null : type.InnerText, data == null ? null : data.InnerText);

            object result = service.Invoke(call, loginUrl);

            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNs);
                writer.WriteStartElement("Body", SoapNs);
                writer.WriteStartElement(call.Operation + "Response", Ns);
                if (result != null)
                {
                    writer.WriteStartElement(call.Operation + "Result", Ns);
                    WriteValue(writer, result);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + text;
        }

        static void WriteValue(XmlWriter writer, object value)
        {
            if (value is bool)
            {
                writer.WriteString((bool)value ? "true" : "false");
            }
            else if (value is string[])
            {
                foreach (string item in (string[])value)
                {
                    writer.WriteElementString("string", Ns, item);
                }
            }
            else if (value is Domain[])
            {
                foreach (Domain domain in (Domain[])value)
                {
                    writer.WriteStartElement("DomainInfo", Ns);
                    WriteValue(writer, domain);
                    writer.WriteEndElement();
                }
            }
            else if (value is Domain)
            {
                Domain domain = (Domain)value;
                writer.WriteElementString("domainName", Ns, domain.Name);
                writer.WriteElementString("active", Ns, "true");
                writer.WriteElementString("numUsers", Ns, domain.Members.Count.ToString());
                writer.WriteElementString("maxUsers", Ns, domain.MaxUsers.ToString());
            }
            else if (value is Member)
            {
                Member member = (Member)value;
                writer.WriteElementString("memberName", Ns, member.Name);
                writer.WriteElementString("IsBlockedMail", Ns, member.BlockedMail ? "true" : "false");
            }
            else
            {
                writer.WriteString(value.ToString());
            }
        }

        static string SoapFault(Fault fault)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNs);
                writer.WriteStartElement("Body", SoapNs);
                writer.WriteStartElement("Fault", SoapNs);
                writer.WriteElementString("faultcode", "", "soap:Client");
                writer.WriteElementString("faultstring", "", fault.Message);
                writer.WriteStartElement("detail", "");
                writer.WriteElementString("ErrorCode", "", fault.Code.ToString());
                writer.WriteElementString("ErrorEnum", "", fault.Enum);
                writer.WriteElementString("ErrorDescription", "", fault.Message);
                writer.WriteElementString("ErrorSource", "", "ManageDomain2");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + text;
        }
    }

    /// <summary>
    /// One SOAP request: the operation, its parameters by name and the authorization header.
    /// </summary>
    public class Call
    {
        const string Ns = "http://domains.live.com/Service/ManageDomain/V1.0";

        public readonly string Operation;
        public readonly string AuthorizationType;
        public readonly string AuthorizationData;
        readonly XmlElement request;

        public Call(XmlElement request, string authorizationType, string authorizationData)
        {
            this.request = request;
            Operation = request.LocalName;
            AuthorizationType = authorizationType;
            AuthorizationData = authorizationData;
        }

        /// <summary>
        /// A string parameter, or null when the client left it out (a null string).
        /// </summary>
        public string Text(string name)
        {
            XmlElement element = request[name, Ns];
            return element == null ? null : element.InnerText;
        }

        public bool Bool(string name)
        {
            return XmlConvert.ToBoolean(Text(name) ?? "false");
        }

        public int Int(string name)
        {
            return XmlConvert.ToInt32(Text(name) ?? "0");
        }
    }

    /// <summary>
    /// The service's state and rules. Each operation checks, in this order, the authorization and
    /// the domain's permission, then the offer, then the member.
    /// </summary>
    public class DomainService
    {
        const string LoginTemplate = "<LoginRequest><Name>%NAME%</Name><Password>%PASSWORD%</Password></LoginRequest>";

        readonly List<Administrator> administrators = new List<Administrator>();
        readonly Dictionary<string, Administrator> tickets = new Dictionary<string, Administrator>();
        int nextNetId = 1;

        public DomainService(string seedPath)
        {
            XmlDocument seed = new XmlDocument();
            seed.Load(seedPath);
            foreach (XmlElement a in seed.SelectNodes("/seed/administrator"))
            {
                Administrator admin = new Administrator { Name = a.GetAttribute("name"), Password = a.GetAttribute("password") };
                foreach (XmlElement d in a.SelectNodes("domain"))
                {
                    Domain domain = new Domain
                    {
                        Name = d.GetAttribute("name"),
                        MaxUsers = int.Parse(d.GetAttribute("maxUsers")),
                        Offers = Words(d.GetAttribute("offers")),
                        Refuses = Words(d.GetAttribute("refuses"))
                    };
                    foreach (XmlElement m in d.SelectNodes("member"))
                    {
                        Member member = NewMember(m.GetAttribute("name"));
                        member.BlockedMail = m.GetAttribute("blocked") == "true";
                        member.Offers = Words(m.GetAttribute("offers"));
                        domain.Members.Add(member.Name, member);
                    }
                    foreach (XmlElement u in d.SelectNodes("unmanaged"))
                    {
                        domain.Unmanaged.Add(u.GetAttribute("name"));
                    }
                    admin.Domains.Add(domain);
                }
                administrators.Add(admin);
            }
        }

        static List<string> Words(string text)
        {
            return new List<string>(text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        Member NewMember(string name)
        {
            return new Member { Name = name, NetId = string.Format("{0:X16}", 0x0003BFFD00000000L + nextNetId++) };
        }

        /// <summary>
        /// Checks the posted login template against the administrators and answers the
        /// LoginResponse XML: a fresh ticket, or the error code for a wrong name or password.
        /// </summary>
        public string Login(string body)
        {
            lock (this)
            {
                Administrator admin = null;
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(body);
                    string name = doc.SelectSingleNode("/LoginRequest/Name").InnerText;
                    string password = doc.SelectSingleNode("/LoginRequest/Password").InnerText;
                    admin = administrators.FirstOrDefault(x =>
                        string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && x.Password == password);
                }
                catch (Exception)
                {
                    return "<LoginResponse Success=\"false\"><Error Code=\"e1\"/></LoginResponse>";
                }
                if (admin == null)
                {
                    return "<LoginResponse Success=\"false\"><Error Code=\"e5a\"/></LoginResponse>";
                }
                string ticket = Guid.NewGuid().ToString("N");
                tickets[ticket] = admin;
                return string.Format("<LoginResponse Success=\"true\"><Ticket>{0}</Ticket></LoginResponse>", ticket);
            }
        }

        /// <summary>
        /// The administrator whose ticket the authorization data holds, or null.
        /// </summary>
        Administrator TicketHolder(string authData)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(authData);
                XmlNode ticket = doc.SelectSingleNode("/LoginResponse[@Success='true']/Ticket");
                Administrator admin;
                if (ticket != null && tickets.TryGetValue(ticket.InnerText, out admin))
                {
                    return admin;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public object Invoke(Call call, string loginUrl)
        {
            lock (this)
            {
                switch (call.Operation)
                {
                    case "GetLoginUrl": return loginUrl;
                    case "GetLoginDataTemplate": return LoginTemplate;
                    case "VerifyAuthData": return TicketHolder(call.Text("authData") ?? "") != null;
                }

                Administrator admin = Authorize(call);
                switch (call.Operation)
                {
                    case "TestConnection":
                        return string.Format("Hello {0}; signed in as {1}.", call.Text("name"), admin.Name);
                    case "EnumDomains":
                        return admin.Domains.ToArray();
                    case "GetDomainInfo":
                        return DomainOf(admin, call.Text("domainName"), call.Operation);
                    case "GetMemberCount":
                        return DomainOf(admin, call.Text("domainName"), call.Operation).Members.Count;
                    case "EnumMembers":
                        return EnumMembers(DomainOf(admin, call.Text("domainName"), call.Operation), call.Text("start"), call.Int("num"));
                }

                string name = call.Text("memberNameIn") ?? call.Text("memberNameOldIn");
                Domain domain = DomainOf(admin, DomainPart(name), call.Operation);
                switch (call.Operation)
                {
                    case "CreateMemberWithProperties":
                        return Create(domain, name);
                    case "GetMemberNameState":
                        return domain.Members.ContainsKey(name ?? "") ? "ManagedMember"
                            : domain.Unmanaged.Contains(name ?? "") ? "UnmanagedMember" : "Available";
                    case "ImportUnmanagedMember":
                        Unmanaged(domain, name);
                        if (domain.Members.Count >= domain.MaxUsers)
                        {
                            throw new Fault(2005, "MaxMembershipLimit", "The domain has reached its maximum number of members.");
                        }
                        domain.Unmanaged.Remove(name);
                        Member imported = NewMember(name);
                        domain.Members.Add(name, imported);
                        return null;
                    case "EvictUnmanagedMember":
                        Unmanaged(domain, name);
                        domain.Unmanaged.Remove(name);
                        return null;
                }

                string offer = call.Text("offerName") ?? call.Text("offerNameOld");
                string newOffer = call.Text("offerNameNew");
                if (call.Operation.Contains("Subscription"))
                {
                    Offer(domain, offer);
                    if (call.Operation == "ConvertMemberSubscription")
                    {
                        Offer(domain, newOffer);
                    }
                }

                Member member = MemberOf(domain, name);
                switch (call.Operation)
                {
                    // Member passwords and profile properties are not kept: nothing the
                    // client calls reads them back.
                    case "SetMemberProperties":
                    case "ResetMemberPassword":
                        return null;
                    case "SetMemberEmailAccess":
                        member.BlockedMail = !call.Bool("value");
                        return null;
                    case "GetMemberInfo":
                        return member;
                    case "DeleteMember":
                        domain.Members.Remove(name);
                        return null;
                    case "MemberNameToNetId":
                        return member.NetId;
                    case "RenameMember":
                        string newName = call.Text("memberNameNewIn");
                        Named(newName);
                        Domain target = DomainOf(admin, DomainPart(newName), call.Operation);
                        if (target.Members.ContainsKey(newName) || target.Unmanaged.Contains(newName))
                        {
                            throw new Fault(2001, "ManagedMemberExists", string.Format("The membername {0} is already taken.", newName));
                        }
                        domain.Members.Remove(name);
                        member.Name = newName;
                        target.Members.Add(newName, member);
                        return null;
                    case "MemberHasSubscription":
                        return Has(member, offer);
                    case "ProvisionMemberSubscription":
                        Provision(member, offer);
                        return null;
                    case "DeprovisionMemberSubscription":
                        Deprovision(member, offer);
                        return null;
                    case "ConvertMemberSubscription":
                        if (Has(member, newOffer))
                        {
                            throw OwnershipExceeded();
                        }
                        Deprovision(member, offer);
                        Provision(member, newOffer);
                        return null;
                }
                throw new Fault(1000, "InvalidRequest", string.Format("Unknown operation {0}.", call.Operation));
            }
        }

        Administrator Authorize(Call call)
        {
            if (call.AuthorizationType == "Certificate")
            {
                throw new Fault(1001, "AuthorizationFailed",
                    "Certificate authorization needs a TLS client certificate; this stand-in serves plain HTTP.");
            }
            Administrator admin = call.AuthorizationType == "PassportTicket" ? TicketHolder(call.AuthorizationData ?? "") : null;
            if (admin == null)
            {
                throw new Fault(1001, "AuthorizationFailed", "The call carries no valid Passport ticket.");
            }
            return admin;
        }

        static string DomainPart(string membername)
        {
            int at = membername == null ? -1 : membername.LastIndexOf('@');
            return at < 0 ? "" : membername.Substring(at + 1);
        }

        static Domain DomainOf(Administrator admin, string domainName, string operation)
        {
            Domain domain = admin.Domains.FirstOrDefault(d => string.Equals(d.Name, domainName, StringComparison.OrdinalIgnoreCase));
            if (domain == null)
            {
                throw new Fault(1003, "DomainNotAdministered",
                    string.Format("{0} is not an administrator of the domain '{1}'.", admin.Name, domainName));
            }
            if (domain.Refuses.Contains(operation))
            {
                throw new Fault(1002, "NotPermittedForDomain",
                    string.Format("{0} is not permitted for the domain {1}.", operation, domain.Name));
            }
            return domain;
        }

        static void Named(string membername)
        {
            if (membername != null && membername.LastIndexOf('@') == 0)
            {
                throw new Fault(2010, "InvalidMemberName", string.Format("The membername '{0}' has no name before the '@'.", membername));
            }
        }

        static void Offer(Domain domain, string offer)
        {
            if (!domain.Offers.Contains(offer ?? "", StringComparer.OrdinalIgnoreCase))
            {
                throw new Fault(3020, "InvalidOffer", string.Format("The offer '{0}' is not associated with the domain {1}.", offer, domain.Name));
            }
        }

        static Member MemberOf(Domain domain, string name)
        {
            Member member;
            if (!domain.Members.TryGetValue(name ?? "", out member))
            {
                throw new Fault(2002, "ManagedMemberNotExists", string.Format("The member {0} does not exist.", name));
            }
            return member;
        }

        static void Unmanaged(Domain domain, string name)
        {
            if (!domain.Unmanaged.Contains(name ?? ""))
            {
                throw new Fault(2003, "UnmanagedMemberNotExists", string.Format("{0} is not an unmanaged account of the domain.", name));
            }
        }

        static bool Has(Member member, string offer)
        {
            return member.Offers.Contains(offer, StringComparer.OrdinalIgnoreCase);
        }

        static void Provision(Member member, string offer)
        {
            if (Has(member, offer))
            {
                throw OwnershipExceeded();
            }
            member.Offers.Add(offer);
        }

        static Fault OwnershipExceeded()
        {
            return new Fault(9005, "SubscriptionError",
                "Subscription provisioning failed. &lt;ErrorMessage&gt;Cannot exceed max ownership for the offering&lt;/ErrorMessage&gt;");
        }

        static void Deprovision(Member member, string offer)
        {
            if (!Has(member, offer))
            {
                throw new Fault(9001, "SubscriptionError", string.Format("The member {0} is not provisioned for {1}.", member.Name, offer));
            }
            member.Offers.RemoveAll(x => string.Equals(x, offer, StringComparison.OrdinalIgnoreCase));
        }

        object Create(Domain domain, string name)
        {
            Named(name);
            if (domain.Members.ContainsKey(name) || domain.Unmanaged.Contains(name))
            {
                throw new Fault(2001, "ManagedMemberExists", string.Format("The membername {0} is already taken.", name));
            }
            if (domain.Members.Count >= domain.MaxUsers)
            {
                throw new Fault(2005, "MaxMembershipLimit", "The domain has reached its maximum number of members.");
            }
            Member member = NewMember(name);
            domain.Members.Add(name, member);
            return member.NetId;
        }

        static string[] EnumMembers(Domain domain, string start, int num)
        {
            return domain.Members.Keys
                .Where(n => start == null || StringComparer.OrdinalIgnoreCase.Compare(n, start) > 0)
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .Take(Math.Min(num, 500))
                .ToArray();
        }
    }
}
