/*
 * Client proxy for a SOAP web service that supplies the content manifest, project data sets, file
 * searches and file bytes. Each operation has a blocking form and a Begin/End pair that issues the
 * same request asynchronously. The credentials in AuthHeaderValue travel as a SOAP header on each
 * operation, so they should be set before calling. Each reply arrives as an object array whose
 * first element is cast to the declared return type.
 */
namespace BRANELOR.ProjectService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BRANELORProjectServiceSoap", Namespace="http://www.vendor.example/")]
    public class BRANELORProjectService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Holds the credentials that the SoapHeader attributes below attach to each request.
        /// </summary>
        private AuthHeader authHeaderValueField;
        
        /// <summary>
        /// Fixes the default endpoint address. The inherited Url property can be reassigned
        /// afterwards to reach another server.
        /// </summary>
        public BRANELORProjectService() {
            this.Url = "https://www.vendor.example/BRANELOR2ProjectService/BRANELORProjectService.asmx";
        }
        
        public AuthHeader AuthHeaderValue {
            get {
                return this.authHeaderValueField;
            }
            set {
                this.authHeaderValueField = value;
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetManifest", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetManifest() {
            // The operation takes no arguments, so an empty parameter array is sent, and the reply
            // is returned as raw XML.
            object[] results = this.Invoke("GetManifest", new object[0]);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <summary>
        /// Starts the same call without blocking. The callback and asyncState are carried by the
        /// returned IAsyncResult, which EndGetManifest takes to produce the XML.
        /// </summary>
        public System.IAsyncResult BeginGetManifest(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetManifest", new object[0], callback, asyncState);
        }
        
        public System.Xml.XmlNode EndGetManifest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetProject", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FSDataSet GetProject(System.Guid project) {
            // The project's Guid is the only request argument, and the reply is deserialized into
            // an FSDataSet.
            object[] results = this.Invoke("GetProject", new object[] {
                        project});
            return ((FSDataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetProject(System.Guid project, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProject", new object[] {
                        project}, callback, asyncState);
        }
        
        public FSDataSet EndGetProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((FSDataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetFile", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FSDataSet GetFile(string searchString) {
            // Sends the search text unchanged and returns the matches as an FSDataSet.
            object[] results = this.Invoke("GetFile", new object[] {
                        searchString});
            return ((FSDataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetFile(string searchString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFile", new object[] {
                        searchString}, callback, asyncState);
        }
        
        public FSDataSet EndGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((FSDataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/DownloadFile", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DownloadFile(string filename) {
            // The file content arrives base64-encoded in the XML, as the return attribute
            // declares, and is decoded into a byte array.
            object[] results = this.Invoke("DownloadFile", new object[] {
                        filename});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginDownloadFile(string filename, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DownloadFile", new object[] {
                        filename}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BeginDownloadFile and blocks until the decoded bytes are
        /// available.
        /// </summary>
        public byte[] EndDownloadFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
    }
    
    /// <summary>
    /// SOAP header carrying a user name and a password as plain string properties, serialized in
    /// the same XML namespace as the service operations.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/", IsNullable=false)]
    public class AuthHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string usernameField;
        
        private string passwordField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <summary>
        /// Collects any attributes on the header element that do not map to a named property, so
        /// they survive deserialization and are written back out.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
