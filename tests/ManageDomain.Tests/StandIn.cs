using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Ixronor.Domains.Sdk.ManageDomain;
using ManageDomainStub;

namespace ManageDomain.Tests
{
    /// <summary>
    /// The stand-in service of stubs/, started in the test process on a free port with its own
    /// seed, and stopped on Dispose.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public const string Admin = "admin@contoso.example";
        public const string AdminPassword = "Contoso#2026";
        public const string Domain = "contoso.example";
        public const string RefusingDomain = "fabrikam.example";

        readonly StubServer server;
        public readonly string Url;

        /// <param name="extraMembers">Members user0000@contoso.example on, added to the seed.</param>
        public StandIn(int extraMembers = 0)
        {
            string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml");
            if (extraMembers > 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(seed);
                XmlNode domain = doc.SelectSingleNode("//domain[@name='" + Domain + "']");
                ((XmlElement)domain).SetAttribute("maxUsers", "5000");
                for (int i = 0; i < extraMembers; i++)
                {
                    XmlElement member = doc.CreateElement("member");
                    member.SetAttribute("name", string.Format("user{0:0000}@{1}", i, Domain));
                    domain.AppendChild(member);
                }
                seed = Path.GetTempFileName();
                doc.Save(seed);
            }

            int port = FreePort();
            server = new StubServer(port, seed);
            server.Start();
            Url = string.Format("http://localhost:{0}/service/managedomain2.asmx", port);
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// A service signed in as the seeded administrator, to look at the stand-in's state.
        /// </summary>
        public ManageDomainService Service()
        {
            return new ManageDomainService(Url, Admin, AdminPassword);
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }
}
