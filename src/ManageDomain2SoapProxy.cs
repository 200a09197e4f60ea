namespace Ixronor.Domains.Sdk.ManageDomain {

  using System;
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Xml.Serialization;
  using System.Web.Services;
  using System.Web.Services.Description;
  using System.Web.Services.Protocols;
  [GeneratedCode("WsdlPlus", "1.0.0.0")]
  [DebuggerStepThrough()]
  [DesignerCategory("code")]
  [WebServiceBinding(Name="ManageDomain2Soap", Namespace="http://domains.live.com/Service/ManageDomain/V1.0")]
  public class ManageDomain2SoapProxy : SoapHttpClientProtocolEx {
    public ManageDomain2Authorization ManageDomain2AuthorizationValue;
    public ManageDomain2SoapProxy() {
      this.Url = "https://domains.live.com/service/managedomain2.asmx";
    }
    
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/GetLoginUrl", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string GetLoginUrl(string memberNameIn) {
      object[] ObjResults = Invoke("GetLoginUrl", new object[1] {memberNameIn}); return (string) ObjResults[0];
    }
    
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/GetLoginDataTemplate", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string GetLoginDataTemplate() {
      object[] ObjResults = Invoke("GetLoginDataTemplate", new object[0]);
      return (string)ObjResults[0];
    }
    
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/VerifyAuthData", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public bool VerifyAuthData(string authData) {
      object[] ObjResults = Invoke("VerifyAuthData", new object[1] {authData}); return (bool) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/TestConnection", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string TestConnection(string name) {
      object[] ObjResults = Invoke("TestConnection", new object[1] {name});
      return (string)ObjResults[0];
    }
    
    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/CreateMember", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string CreateMember(string memberNameIn, string password, bool resetPassword, string firstName, string lastName, string lcid) {
      object[] ObjResults = Invoke("CreateMember", new object[6] {memberNameIn, password, resetPassword, firstName, lastName, lcid}); return (string) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/CreateMemberWithProperties", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string CreateMemberWithProperties(string memberNameIn, string password, bool resetPassword, [XmlArrayItem(IsNullable=false)] Property[] properties) {
      object[] ObjResults = Invoke("CreateMemberWithProperties", new object[4] {memberNameIn, password, resetPassword, properties}); return (string) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/CreateMemberWithPropertiesEx", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string CreateMemberWithPropertiesEx(string memberNameIn, string password, bool resetPassword, string sq, string sa, bool resetSQ, string alternateEmail, [XmlArrayItem(IsNullable=false)] Property[] properties) {
      object[] ObjResults = Invoke("CreateMemberWithPropertiesEx", new object[8] {memberNameIn, password, resetPassword, sq, sa, resetSQ, alternateEmail, properties}); return (string) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/SetMemberProperties", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void SetMemberProperties(string memberNameIn, [XmlArrayItem(IsNullable=false)] Property[] properties) {
      Invoke("SetMemberProperties", new object[2] {memberNameIn, properties});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/ResetMemberPassword", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void ResetMemberPassword(string memberNameIn, string password, bool resetPassword) {
      Invoke("ResetMemberPassword", new object[3] {memberNameIn, password, resetPassword});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/GetSLT", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string GetSLT(string memberNameIn, int loginSeconds) {
      object[] ObjResults = Invoke("GetSLT", new object[2] {memberNameIn, loginSeconds}); return (string) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/SetMemberEmailAccess", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void SetMemberEmailAccess(string memberNameIn, bool value) {
      Invoke("SetMemberEmailAccess", new object[2] {memberNameIn, value});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/GetMemberNameState", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public MemberNameState GetMemberNameState(string memberNameIn) {
      object[] ObjResults = Invoke("GetMemberNameState", new object[1] {memberNameIn}); return (MemberNameState) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/GetMemberInfo", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public MemberInfo GetMemberInfo(string memberNameIn) {
      object[] ObjResults = Invoke("GetMemberInfo", new object[1] {memberNameIn});
      return (MemberInfo) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/DeleteMember", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void DeleteMember(string memberNameIn) {
      Invoke("DeleteMember", new object[1] {memberNameIn});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/EvictUnmanagedMember", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void EvictUnmanagedMember(string memberNameIn) {
      Invoke("EvictUnmanagedMember", new object[1] {memberNameIn});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/ImportUnmanagedMember", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void ImportUnmanagedMember(string memberNameIn) {
      Invoke("ImportUnmanagedMember", new object[1] {memberNameIn});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/RenameMember", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void RenameMember(string memberNameOldIn, string memberNameNewIn) {
      Invoke("RenameMember", new object[2] {memberNameOldIn, memberNameNewIn});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/MemberNameToNetId", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string MemberNameToNetId(string memberNameIn) {
      object[] ObjResults = Invoke("MemberNameToNetId", new object[1] {memberNameIn});
      return (string)ObjResults[0];
    }
    
    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/NetIdToMemberName", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string NetIdToMemberName(string netIdIn) {
      object[] ObjResults = Invoke("NetIdToMemberName", new object[1] {netIdIn});
      return (string)ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/ProvisionMemberSubscription", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void ProvisionMemberSubscription(string memberNameIn, string offerName) {
      Invoke("ProvisionMemberSubscription", new object[2] {memberNameIn, offerName});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/DeprovisionMemberSubscription", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void DeprovisionMemberSubscription(string memberNameIn, string offerName) {
      Invoke("DeprovisionMemberSubscription", new object[2] {memberNameIn, offerName});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/ConvertMemberSubscription", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void ConvertMemberSubscription(string memberNameIn, string offerNameOld, string offerNameNew) {
      Invoke("ConvertMemberSubscription", new object[3] {memberNameIn, offerNameOld, offerNameNew});
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/MemberHasSubscription", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public bool MemberHasSubscription(string memberNameIn, string offerName) {
      object[] ObjResults = Invoke("MemberHasSubscription", new object[2] {memberNameIn, offerName});
      return (bool)ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/GetMemberCount", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public int GetMemberCount(string domainName) {
      object[] ObjResults = Invoke("GetMemberCount", new object[1] {domainName});
      return (int)ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/EnumMembers", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string[] EnumMembers(string domainName, string start, int num) {
      object[] ObjResults = Invoke("EnumMembers", new object[3] {domainName, start, num}); return (string[]) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/EnumDomains", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    [return: XmlArrayItem(IsNullable=false)]
    public DomainInfo[] EnumDomains() {
      object[] ObjResults = Invoke("EnumDomains", new object[0]);
      return (DomainInfo[]) ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/GetDomainInfo", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public DomainInfo GetDomainInfo(string domainName) {
      object[] ObjResults = Invoke("GetDomainInfo", new object[1] {domainName});
      return (DomainInfo)ObjResults[0];
    }

    [SoapHeader("ManageDomain2AuthorizationValue")]
    [SoapDocumentMethod("http://domains.live.com/Service/ManageDomain/V1.0/ResetMemberAccrualInfo", RequestNamespace="http://domains.live.com/Service/ManageDomain/V1.0", ResponseNamespace="http://domains.live.com/Service/ManageDomain/V1.0", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public void ResetMemberAccrualInfo(string memberNameIn) {
      Invoke("ResetMemberAccrualInfo", new object[1] {memberNameIn});
    }
  }

  [GeneratedCode("WsdlPlus", "1.0.0.0")]
  [Serializable]
  [XmlType(Namespace="http://domains.live.com/Service/ManageDomain/V1.0")]
  [XmlRoot(Namespace="http://domains.live.com/Service/ManageDomain/V1.0", IsNullable=false)]
  [DebuggerStepThrough()]
  [DesignerCategory("code")]
  public class ManageDomain2Authorization : SoapHeader {
    
    public ManageDomain2AuthorizationType authorizationType;
    
    public string authorizationData;

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr;
  }

  [GeneratedCode("WsdlPlus", "1.0.0.0")]
  [Serializable]
  [XmlType(Namespace="http://domains.live.com/Service/ManageDomain/V1.0")]
  public enum ManageDomain2AuthorizationType {
    
    PassportTicket,
    
    Certificate,
  }

  [GeneratedCode("WsdlPlus", "1.0.0.0")]
  [Serializable]
  [XmlType(Namespace="http://domains.live.com/Service/ManageDomain/V1.0")]
  public enum MemberNameState {
    
    Available,
    
    ManagedMember,
    
    UnmanagedMember,
  }

  [GeneratedCode("WsdlPlus", "1.0.0.0")]
  [Serializable]
  [XmlType(Namespace="http://domains.live.com/Service/ManageDomain/V1.0")]
  [DebuggerStepThrough()]
  [DesignerCategory("code")]
  public class DomainInfo {
    
    public string domainName;
    
    public bool active;
    
    public int numUsers;
    
    public int maxUsers;
  }

  [GeneratedCode("WsdlPlus", "1.0.0.0")]
  [Serializable]
  [XmlType(Namespace="http://domains.live.com/Service/ManageDomain/V1.0")]
  [DebuggerStepThrough()]
  [DesignerCategory("code")]
  public class MemberInfo {
    
    public string memberName;
    
    public bool IsBlockedMail;
  }

  [GeneratedCode("WsdlPlus", "1.0.0.0")]
  [Serializable]
  [XmlType(Namespace="http://domains.live.com/Service/ManageDomain/V1.0")]
  [DebuggerStepThrough()]
  [DesignerCategory("code")]
  public class Property {
    
    public string Name;
    
    public string Value;
  }

  [SerializableAttribute]
  public class WorkerThreadException : Exception {
    public WorkerThreadException() { }
    public WorkerThreadException(string message) : base(message) { }
    public WorkerThreadException(string message, Exception innerException) : base (message, innerException) { }
    protected WorkerThreadException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
  }  

  [SerializableAttribute]
  public class ServiceException : Exception {
    public ServiceException(string message) : base(message) { }
  }

  [SerializableAttribute]
  public class CsvParseException : Exception {
    private readonly string input;
    public CsvParseException(string message, string input) : base(message) { this.input = input; }
    public string Input { get { return input; } }
  }
}
