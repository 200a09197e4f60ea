/*
 * Checks how ExceptionDetail turns a SOAP fault's detail element, or any other exception, into a
 * message and an error match, and how MapLoginError turns a login response into readable text.
 * Fault builds each SoapException from a detail fragment wrapped in a detail element.
 */
using System;
using System.Web.Services.Protocols;
using System.Xml;
using Ixronor.Domains.Sdk.ManageDomain;
using Xunit;

namespace ManageDomain.Tests
{
    public class ExceptionDetailTests
    {
        static SoapException Fault(string detail)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<detail>" + detail + "</detail>");
            return new SoapException("fault", SoapException.ClientFaultCode, "", doc.DocumentElement);
        }

        [Fact]
        public void SoapFaultDetailGivesMessageAndErrorMatch()
        {
            ExceptionDetail detail = new ExceptionDetail(Fault(
                "<ErrorCode>3020</ErrorCode><ErrorEnum>invalidoffer</ErrorEnum><ErrorDescription>No such offer</ErrorDescription><ErrorSource>Svc</ErrorSource>"));

            Assert.True(detail.IsSoapException);
            // With a source, the message reads description, space colon space, source, then a
            // blank line, the code and the enum; the lower-case enum text still matches
            // InvalidOffer.
            Assert.Equal("No such offer : Svc \r\n\r\nError Code: 3020\r\nError Enum: invalidoffer", detail.Message);
            Assert.True(detail.IsError(DomainError.InvalidOffer));
            Assert.False(detail.IsError(DomainError.ManagedMemberExists));
        }

        [Fact]
        public void FaultsWithoutSourceOrEnumAndOtherErrors()
        {
            ExceptionDetail noSource = new ExceptionDetail(Fault("<ErrorCode>9001</ErrorCode><ErrorDescription>Not provisioned</ErrorDescription>"));
            // Without ErrorSource the colon part is left out, and without ErrorEnum the last line
            // ends empty and no error matches.
            Assert.Equal("Not provisioned\r\n\r\nError Code: 9001\r\nError Enum: ", noSource.Message);
            Assert.False(noSource.IsError(DomainError.InvalidOffer));

            ExceptionDetail plain = new ExceptionDetail(new InvalidOperationException("boom"));
            Assert.False(plain.IsSoapException);
            // For an exception that is not a SOAP fault, the message is the exception's own
            // message.
            Assert.Equal("boom", plain.Message);
        }

        [Fact]
        public void LoginErrorsMapToReadableText()
        {
            // The code here is padded and upper case, so codes are trimmed and compared without
            // regard to case.
            Assert.Contains("username or password is incorrect",
                ExceptionDetail.MapLoginError("<LoginResponse Success=\"false\"><Error Code=\" E5A \"/></LoginResponse>"));
            Assert.Contains("appears to be locked",
                ExceptionDetail.MapLoginError("<LoginResponse Success=\"false\"><Error Code=\"e10\"/></LoginResponse>"));

            string other = "<LoginResponse Success=\"false\"><Error Code=\"e99\"/></LoginResponse>";
            // An unknown code falls back to text that quotes the whole response.
            Assert.Contains("Passport Login Response: " + other, ExceptionDetail.MapLoginError(other));

            // Input that is not well-formed XML gets the generic advice instead of an exception.
            Assert.Equal("Verify that the membername and password are correct and try again.",
                ExceptionDetail.MapLoginError("<LoginResponse Success="));
        }
    }
}
