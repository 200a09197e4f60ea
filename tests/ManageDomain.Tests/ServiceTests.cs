/*
 * Tests ManageDomainService against a local StubServer that StandIn starts on a free port from
 * seed.xml, so every test begins from the same seeded domain. xUnit builds a new class instance
 * for each test, so each test gets its own server, service and call log. Every SOAP exchange is
 * recorded through SoapApiCalled into calls, which lets tests check both returned values and the
 * raw request and response XML. Faults are captured by Fault and read through ExceptionDetail for
 * their ErrorEnum or ErrorCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using Ixronor.Domains.Sdk.ManageDomain;
using Xunit;

namespace ManageDomain.Tests
{
    public class ServiceTests : IDisposable
    {
        readonly StandIn standIn = new StandIn();
        readonly ManageDomainService service;
        /// <summary>
        /// Holds the exchanges in the order they were made, including those of the sign-in the
        /// service performs by itself, so counts such as 5 or 4 include the sign-in exchanges.
        /// </summary>
        readonly List<SoapCallEventArgs> calls = new List<SoapCallEventArgs>();

        public ServiceTests()
        {
            service = standIn.Service();
            // The handler is attached before any call, so the first sign-in is recorded too.
            service.SoapApiCalled += (sender, e) => calls.Add(e);
        }

        public void Dispose()
        {
            // The service is disposed before the server it talks to.
            service.Dispose();
            standIn.Dispose();
        }

        /// <summary>
        /// Assert.Throws matches the exact type, so a fault surfacing as a subclass or as
        /// ServiceException fails here; the exception is returned for ExceptionDetail to parse.
        /// </summary>
        static SoapException Fault(Action call)
        {
            return Assert.Throws<SoapException>(() => call());
        }

        [Fact]
        public void SignsInOnceAndAgainForNewCredentials()
        {
            service.GetMemberCount(StandIn.Domain);
            service.GetMemberCount(StandIn.Domain);
            // GetLoginUrl, GetLoginDataTemplate and VerifyAuthData, then the two calls.
            Assert.Equal(5, calls.Count);
            Assert.Contains("<VerifyAuthData", calls[2].RawRequestXml);

            // Assigning the same password again adds only the one call, 5 to 6, so an unchanged
            // password keeps the current sign-in.
            service.Password = StandIn.AdminPassword;
            service.GetMemberCount(StandIn.Domain);
            Assert.Equal(6, calls.Count);

            // A wrong password fails during sign-in, which surfaces as ServiceException rather
            // than as a SOAP fault.
            service.Password = "wrong";
            ServiceException error = Assert.Throws<ServiceException>(() => service.GetMemberCount(StandIn.Domain));
            Assert.Contains("The specified username or password is incorrect", error.Message);

            service.Password = StandIn.AdminPassword;
            calls.Clear();
            service.GetMemberCount(StandIn.Domain);
            // After the failure, the correct password costs a full sign-in again: three sign-in
            // exchanges plus the call give 4.
            Assert.Equal(4, calls.Count);
        }

        [Fact]
        public void ClearedTicketIsRefusedUntilRestored()
        {
            service.TestConnection("a");
            // Dropping the ticket does not trigger a new sign-in; the next call goes out without
            // it and is refused.
            service.ClearPassportTicket();
            Assert.Equal("AuthorizationFailed", new ExceptionDetail(Fault(() => service.TestConnection("b"))).ErrorEnum);

            // The cached ticket is put back without any new sign-in, and the reply still names the
            // signed-in administrator.
            service.RestoreCachedPassportTicket();
            Assert.Equal("Hello c; signed in as admin@contoso.example.", service.TestConnection("c"));
        }

        [Fact]
        public void SoapApiCalledCarriesTheExchangeForResultsAndFaults()
        {
            service.GetMemberCount(StandIn.Domain);
            SoapCallEventArgs ok = calls.Last();
            Assert.Contains("<domainName>contoso.example</domainName>", ok.RawRequestXml);
            Assert.Contains("<GetMemberCountResult>5</GetMemberCountResult>", ok.RawResponseXml);
            Assert.Equal(standIn.Url, ok.WebRequest.RequestUri.ToString());
            // A result comes back with 200, while a fault below comes back with 500, as SOAP 1.1
            // over HTTP does.
            Assert.Equal(HttpStatusCode.OK, ok.WebResponse.StatusCode);

            Fault(() => service.GetMemberInfo("nobody@contoso.example"));
            SoapCallEventArgs fault = calls.Last();
            Assert.Contains("<memberNameIn>nobody@contoso.example</memberNameIn>", fault.RawRequestXml);
            Assert.Contains("<ErrorEnum>ManagedMemberNotExists</ErrorEnum>", fault.RawResponseXml);
            Assert.Equal(HttpStatusCode.InternalServerError, fault.WebResponse.StatusCode);
        }

        [Fact]
        public void AddedMemberIsListedAndCannotBeAddedTwice()
        {
            service.AddNewMember("zoe@contoso.example", "a&b", true);
            // The service escapes "a&b" to "a&amp;b" before sending it, and XML serialization
            // escapes that text once more, giving a&amp;amp;b on the wire.
            Assert.Contains("<password>a&amp;amp;b</password>", calls.Last().RawRequestXml);
            Assert.Contains("zoe@contoso.example", service.EnumerateMembers(StandIn.Domain));

            // The second add fails on the existing name, whatever its password or flag.
            ExceptionDetail twice = new ExceptionDetail(Fault(() => service.AddNewMember("zoe@contoso.example", "x", false)));
            Assert.True(twice.IsError(DomainError.ManagedMemberExists));

            service.DeleteMember("zoe@contoso.example");
            Assert.DoesNotContain("zoe@contoso.example", service.EnumerateMembers(StandIn.Domain));
        }

        [Fact]
        public void AddWithPropertiesSendsEscapedValues()
        {
            Property[] properties = { new Property { Name = "Personal2_CS.Name.Last", Value = "O'Neil <Sales>" } };

            service.AddNewMemberWithProperties("yan@contoso.example", "pw", false, properties);

            // The caller's Property array is rewritten in place with the escaped value, so reusing
            // it would escape it a second time.
            Assert.Equal("O&apos;Neil &lt;Sales&gt;", properties[0].Value);
            Assert.Contains("<Value>O&amp;apos;Neil &amp;lt;Sales&amp;gt;</Value>", calls.Last().RawRequestXml);
            Assert.Equal(MemberNameState.ManagedMember, service.GetMemberState("yan@contoso.example"));
        }

        [Fact]
        public void MemberPageAsksForTheRowsStillMissingUntilItsCapacity()
        {
            // Adds user0000 to user1299 to the five seeded members and raises maxUsers to 5000, so
            // the domain holds more members than one page holds.
            using (StandIn large = new StandIn(1300))
            using (ManageDomainService big = large.Service())
            {
                List<string> asked = new List<string>();
                big.SoapApiCalled += (sender, e) =>
                {
                    // Keeps the text between the first <num> and the next tag, that is, the row
                    // count each EnumMembers request asks for.
                    if (e.RawRequestXml.Contains("<EnumMembers")) asked.Add(e.RawRequestXml.Split(new[] { "<num>" }, 2, StringSplitOptions.None)[1].Split('<')[0]);
                };

                string[] page = new MemberPage(1, 1200).GetMembers(big, StandIn.Domain);

                Assert.Equal(1200, page.Length);
                // Each request asks for the rows still missing: 1200, then 700 after 500 rows came
                // back, then 200 after another 500, which fills the page.
                Assert.Equal(new[] { "1200", "700", "200" }, asked);
                Assert.Equal(page.Length, page.Distinct().Count());
                // Later requests continue after the last name received, so the joined page has no
                // repeats and stays in ordinal case-insensitive order.
                Assert.Equal(page.OrderBy(n => n, StringComparer.OrdinalIgnoreCase), page);
            }
        }

        [Fact]
        public void DomainAndMemberQueries()
        {
            DomainInfo info = service.GetDomainInfo(StandIn.Domain);
            Assert.Equal(5, info.numUsers);
            Assert.Equal(100, info.maxUsers);
            Assert.Equal(5, service.GetMemberCount(StandIn.Domain));

            // The start name itself is left out; the two names after alice are returned.
            Assert.Equal(new[] { "bob@contoso.example", "carol@contoso.example" },
                service.EnumerateMembers(StandIn.Domain, "alice@contoso.example", 2));

            Assert.Equal(MemberNameState.Available, service.GetMemberState("new@contoso.example"));
            // Distinguishes a name known but not managed by the domain from a free one.
            Assert.Equal(MemberNameState.UnmanagedMember, service.GetMemberState("erin@contoso.example"));

            Assert.True(service.GetMemberInfo("bob@contoso.example").IsBlockedMail);
            Assert.False(service.GetMemberInfo("alice@contoso.example").IsBlockedMail);

            // The administrator manages only contoso.example, so another domain is refused with
            // DomainNotAdministered.
            Assert.Equal("DomainNotAdministered", new ExceptionDetail(Fault(() => service.GetMemberCount("other.example"))).ErrorEnum);
        }

        [Fact]
        public void RenameKeepsTheNetIdAndPropertiesAreSet()
        {
            string netId = service.MemberNameToNetId("dave@contoso.example");
            Assert.Equal(netId, service.MemberNameToNetId("dave@contoso.example"));
            Assert.NotEqual(netId, service.MemberNameToNetId("carol@contoso.example"));

            // The NetId stays with the member across the rename, and the old name becomes
            // available again.
            service.RenameMember("dave@contoso.example", "david@contoso.example");
            Assert.Equal(netId, service.MemberNameToNetId("david@contoso.example"));
            Assert.Equal(MemberNameState.Available, service.GetMemberState("dave@contoso.example"));

            service.SetMemberProperties("david@contoso.example", new[] { new Property { Name = "Personal2_CS.Name.First", Value = "David" } });
            // Plain values are sent without escaped entities.
            Assert.Contains("<Name>Personal2_CS.Name.First</Name><Value>David</Value>", calls.Last().RawRequestXml);
            // Setting properties on the old name fails even with no properties to set.
            Assert.True(new ExceptionDetail(Fault(() => service.SetMemberProperties("dave@contoso.example", new Property[0])))
                .IsError(DomainError.ManagedMemberNotExists));
        }

        [Fact]
        public void OffersAreProvisionedConvertedAndDeprovisioned()
        {
            service.ProvisionOffer("dave@contoso.example", "MailPlus");
            Assert.True(service.MemberHasSubscription("dave@contoso.example", "MailPlus"));
            // Provisioning an offer the member already holds fails with code 9005.
            Assert.Equal("9005", new ExceptionDetail(Fault(() => service.ProvisionOffer("dave@contoso.example", "MailPlus"))).ErrorCode);

            // Conversion leaves the member with the target offer only.
            service.ConvertSubscription("dave@contoso.example", "MailPlus", "MailPremium");
            Assert.False(service.MemberHasSubscription("dave@contoso.example", "MailPlus"));
            Assert.True(service.MemberHasSubscription("dave@contoso.example", "MailPremium"));

            service.DeprovisionOffer("dave@contoso.example", "MailPremium");
            Assert.False(service.MemberHasSubscription("dave@contoso.example", "MailPremium"));
            // Removing an offer the member no longer holds fails with code 9001.
            Assert.Equal("9001", new ExceptionDetail(Fault(() => service.DeprovisionOffer("dave@contoso.example", "MailPremium"))).ErrorCode);

            Assert.True(new ExceptionDetail(Fault(() => service.ProvisionOffer("dave@contoso.example", "NoSuchOffer")))
                .IsError(DomainError.InvalidOffer));
        }

        [Fact]
        public void CertificateAuthorizationSkipsSignInAndSaysCertificate()
        {
            // The certificate has no private key, so no client authentication can succeed with it.
            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(TestCertificate));
            service.AuthorizationType = ManageDomain2AuthorizationType.Certificate;
            service.SetClientCertificate(cert);
            Assert.Equal(cert.Thumbprint, service.ClientCertificate.Thumbprint);

            ExceptionDetail refused = new ExceptionDetail(Fault(() => service.TestConnection("x")));

            // Certificate authorization skips the three sign-in exchanges; the single recorded
            // call is TestConnection, which the server refuses.
            Assert.Single(calls);
            Assert.Contains("<authorizationType>Certificate</authorizationType>", calls[0].RawRequestXml);
            Assert.Equal("AuthorizationFailed", refused.ErrorEnum);

            service.ClearClientCertificates();
            // Clearing the certificates leaves ClientCertificate null.
            Assert.Null(service.ClientCertificate);
        }

        // A self-signed certificate made for these tests, with no private key.
        const string TestCertificate =
            "MIICNDCCAZ2gAwIBAgIUBwY8MHcSUkQ1O7DJw4wWSMHBDMcwDQYJKoZIhvcNAQELBQAwKzEpMCcGA1UEAwwgTWFuYWdlIERvbWFp" +
            "biB0ZXN0IGFkbWluaXN0cmF0b3IwIBcNMjYxMjEzMTEyNzQwWhgPMjEyNjExMTkxMTI3NDBaMCsxKTAnBgNVBAMMIE1hbmFnZSBE" +
            "b21haW4gdGVzdCBhZG1pbmlzdHJhdG9yMIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCsO7N4jLm0uz87jq0Iv3yR1NlluVTF" +
            "HONste1FqPcg9eOPX8QMubd2d6kCRLD9pPRCVBNp/2WkqcQMPpUsNNDeJ6xn8LUaiXVYqaBH/oUVx3q7vQPBarVPr++fb7GK+2Ei" +
            "ghzjye8hNLzL6wVRuWTDyN6NrSPW05nn5RXnCqCrtQIDAQABo1MwUTAdBgNVHQ4EFgQU9soHly7KATJhnI+JcTNZUbq3ALgwHwYD" +
            "VR0jBBgwFoAU9soHly7KATJhnI+JcTNZUbq3ALgwDwYDVR0TAQH/BAUwAwEB/zANBgkqhkiG9w0BAQsFAAOBgQByA/un1Kf5lhmk" +
            "reWCa39EWvu/KEV2cgCn4zzj2wiDmi6J/MTtIDw86VPfre1CQhV3VsjngmLVrhEblI6dNLeOm+rUHYtl967P6aGRJWL6NuIZztqm" +
            "4cJuNpcfw93ko6fECnqKOcCMl/CgfdGf3GbFZXEF0mfPstV4LyAlRQovdw==";
    }
}
