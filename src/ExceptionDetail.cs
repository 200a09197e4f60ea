using System;
using System.Web;
using System.Windows.Forms;

using System.Web.Services.Protocols;
using System.Xml;

namespace Ixronor.Domains.Sdk.ManageDomain 
{
	/// <summary>
	/// This class encapsulates the details of an exception that is raised by XDomains.  
	/// The SOAP API gives detailed error information, and this class makes it easier to use.
	/// </summary>
	public class ExceptionDetail
	{
		private Exception error;
		private bool isSoapException;

		private string errorCode;
		private string errorEnum;
		private string errorDescription;
		private string errorSource;

		/// <summary>
		/// Constructor of ExceptionDetail takes one exception and parse it into a better readable one.
		/// </summary>
		/// <param name="error">The exception receiving from call WebServices</param>
		public ExceptionDetail(Exception error)
		{
			this.error = error;
			SoapException	soapEx = error as SoapException;
			if( soapEx != null )
			{
				this.isSoapException = true;
				if( soapEx.Detail != null )
				{
					// Each detail element is optional; a missing node leaves its field null rather
					// than failing construction.
					XmlNode node = soapEx.Detail.SelectSingleNode("ErrorCode");
					if( node != null )
					{
						this.errorCode = node.InnerText; 
					}
					node = soapEx.Detail.SelectSingleNode("ErrorEnum");
					if( node != null )
					{
						this.errorEnum = node.InnerText;
					}
					node = soapEx.Detail.SelectSingleNode("ErrorDescription");
					if( node != null )
					{
						this.errorDescription = node.InnerText;
					}
					node = soapEx.Detail.SelectSingleNode("ErrorSource");
					if( node != null )
					{
						this.errorSource = node.InnerText;
					}
				}
			}
			else
			{
				// Non-SOAP errors keep all detail fields null, so IsError always returns false for
				// them.
				this.isSoapException = false;
			}
		}

		/// <summary>
		/// Message property returns better readable message
		/// </summary>
		public string Message
		{
			get
			{
				if( this.isSoapException )
				{
					// With no ErrorSource the source and its separator are dropped; null code or
					// enum values are formatted as empty text.
					if( string.IsNullOrEmpty(this.errorSource) )
						return string.Format("{0}\r\n\r\nError Code: {1}\r\nError Enum: {2}", this.errorDescription, this.errorCode, this.errorEnum);
					else
						return string.Format("{0} : {1} \r\n\r\nError Code: {2}\r\nError Enum: {3}",
							this.errorDescription, this.errorSource, this.errorCode, this.errorEnum);
				}
				else
					return this.error.Message;
			}
		}

		/// <summary>
		/// Error property returns underline error
		/// </summary>
		public Exception Error 
		{
			get { return this.error; }
		}

		/// <summary>
		/// IsSoapException property indicates whether an exception is one SoapException.
		/// </summary>
		public bool IsSoapException 
		{
			get { return this.isSoapException; }
		}

		/// <summary>
		/// ErrorCode property returns error code
		/// </summary>
		public string ErrorCode 
		{
			get { return this.errorCode; }
		}

		/// <summary>
		/// ErrorEnum property returns error enum
		/// </summary>
		public string ErrorEnum 
		{
			get { return this.errorEnum; }
		}

		/// <summary>
		/// ErrorSource property returns Error Source.
		/// </summary>
		public string ErrorSource
		{
			get { return this.errorSource; }
		}

		/// <summary>
		/// ErrorDescription property returns Error Description.
		/// </summary>
		public string ErrorDescription
		{
			get { return this.errorDescription; }
		}

		/// <summary>
		/// Verify whether the exception is one specific SoapException
		/// </summary>
		/// <param name="errorToMatch">Error enum to match</param>
		public bool IsError( DomainError errorToMatch )
		{
			try
			{
				// Enum.Parse is case-insensitive here; a null, empty or unknown ErrorEnum throws
				// ArgumentException (or its subclass for null), so the method returns false
				// instead of throwing.
				DomainError error = (DomainError) Enum.Parse(typeof(DomainError), this.errorEnum, true );
				return (error == errorToMatch);
			}
			catch( ArgumentException )
			{
				return false;
			}
		}

		/// <summary>
		/// Static method to maps a passport login error to a plain text error.  A response that cannot be parsed
		/// yields the generic message.
		/// </summary>
		/// <param name="loginServerResponse">Login response from Passport</param>
		/// <returns>User-readable error associated with the response</returns>
		public static string MapLoginError( string loginServerResponse )
		{
			try 
			{
				if( !string.IsNullOrEmpty(loginServerResponse))
				{
					// 1.  parse the XML returned from the server
					XmlDocument doc = new System.Xml.XmlDocument();
					// With no resolver, LoadXml never fetches external DTDs or entities named in
					// the server's response.
					doc.XmlResolver = null;
					doc.LoadXml(loginServerResponse);

					// 2.  first get the Success="" result
					XmlNode node = doc.SelectSingleNode("LoginResponse/@Success");
					// Only an explicit Success="false" is mapped; a missing attribute or any other
					// value falls through to the generic message.
					if( node != null && node.Value.Equals("false", StringComparison.InvariantCultureIgnoreCase))
					{
						// 3.  The login failed, map the second-level error to something useful
						node = doc.SelectSingleNode("LoginResponse/Error/@Code");
						if( node != null ) 
						{
							string errorString = node.Value.Trim();
							// Error codes are trimmed and compared case-insensitively, so " E5A "
							// counts as a bad username or password.
							if( errorString.Equals("e5a", StringComparison.InvariantCultureIgnoreCase ) || errorString.Equals("e5b", StringComparison.InvariantCultureIgnoreCase )  )
							{
								return "The specified username or password is incorrect; please try again.";
							}
							else if( errorString.Equals("e10", StringComparison.InvariantCultureIgnoreCase ) )
							{
								return "The specified username appears to be locked; please try again later.";
							}
							else
							{
								// An unrecognised code keeps the full raw response in the message
								// so the user can report it.
								return String.Format("Verify that the membername and password are correct and try again.\r\n\r\nPassport Login Response: {0}\r\n", loginServerResponse );	
							}
						}
					}
				}
			}
			catch( XmlException ) 
			{
			}

			// Reached for null or empty input, malformed XML, a successful or unflagged response,
			// and a failure without an Error/@Code attribute.
			return "Verify that the membername and password are correct and try again.";
		}
	}
}
