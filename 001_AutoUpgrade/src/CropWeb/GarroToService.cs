namespace AutoUpgrade.CropWeb {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GarroToServiceSoap", Namespace="http://tempuri.org/")]
    public class GarroToService : Upgrade.CropWeb.GarroToService {
        
        public HttpSOAPHeader HttpSOAPHeaderValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("HttpSOAPHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UserCredentials", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UserCredentials(string UserName, string PassWord, string UserNodeName, out string sError) {
            object[] results = this.Invoke("UserCredentials", new object[] {
                        UserName,
                        PassWord,
                        UserNodeName});
            sError = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("HttpSOAPHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSoftVer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSoftVer(string UserNodeName, string PhotoNo, out string sError) {
            object[] results = this.Invoke("GetSoftVer", new object[] {
                        UserNodeName,
                        PhotoNo});
            sError = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/", IsNullable=false)]
    public partial class HttpSOAPHeader : System.Web.Services.Protocols.SoapHeader {
        
        public string USE;
        
        public string PWD;
    }
}
