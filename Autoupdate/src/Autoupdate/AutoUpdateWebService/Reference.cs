/*
 * Exposes three operations of the remote update service as typed method calls: opening a session,
 * listing the available updates and downloading one package. Each operation has a blocking form
 * and a Begin/End pair, and each End method must get the IAsyncResult that its own Begin call
 * returned. All calls go to the Url property of the base class, which the constructor sets.
 * InitSession and GetUpdate use RPC-style encoded SOAP, while GetAvailableUpdates uses literal
 * wrapped messages and hands back raw XML.
 */
#pragma warning disable 1591

namespace Autoupdate.AutoUpdateWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AutoUpdateWebServiceSoap", Namespace="http://www.cyrezo.com")]
    public class AutoUpdateWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public AutoUpdateWebService() {
            // This default points at the local machine, so callers must assign Url before the
            // first call to reach any other server.
            this.Url = "http://localhost/TalvaRex/AutoUpdate.asmx";
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.cyrezo.com/InitSession", RequestNamespace="http://www.cyrezo.com", ResponseNamespace="http://www.cyrezo.com")]
        public void InitSession(InitSessionData objData) {
            // Nothing comes back on success, so a failed session start shows up only as an
            // exception thrown from Invoke.
            this.Invoke("InitSession", new object[] {
                        objData});
        }
        
        public System.IAsyncResult BeginInitSession(InitSessionData objData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InitSession", new object[] {
                        objData}, callback, asyncState);
        }
        
        public void EndInitSession(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cyrezo.com/GetAvailableUpdates", RequestNamespace="http://www.cyrezo.com/literalTypes", ResponseNamespace="http://www.cyrezo.com/literalTypes", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetAvailableUpdates(System.Xml.XmlNode objXNodeClient, string strEdition, string strOEMFlag, string strCulture) {
            // The string passed to Invoke must name a method carrying a SOAP method attribute, and
            // the array must list the arguments in parameter order; Invoke returns the response
            // values with the return value at index 0.
            object[] results = this.Invoke("GetAvailableUpdates", new object[] {
                        objXNodeClient,
                        strEdition,
                        strOEMFlag,
                        strCulture});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAvailableUpdates(System.Xml.XmlNode objXNodeClient, string strEdition, string strOEMFlag, string strCulture, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAvailableUpdates", new object[] {
                        objXNodeClient,
                        strEdition,
                        strOEMFlag,
                        strCulture}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndGetAvailableUpdates(System.IAsyncResult asyncResult) {
            // If the call has not finished, EndInvoke waits for it, and it rethrows any exception
            // that the call raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.cyrezo.com/GetUpdate", RequestNamespace="http://www.cyrezo.com", ResponseNamespace="http://www.cyrezo.com")]
        [return: System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] GetUpdate(int intUpdateId) {
            object[] results = this.Invoke("GetUpdate", new object[] {
                        intUpdateId});
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetUpdate(int intUpdateId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdate", new object[] {
                        intUpdateId}, callback, asyncState);
        }
        
        public byte[] EndGetUpdate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
    }
    
    /// <summary>
    /// The serializer maps these public fields to SOAP elements by their names, so renaming a field
    /// changes what is sent to the service.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("InitSessionData", "http://www.cyrezo.com")]
    public class InitSessionData {
        
        public string ProductKey;
        
        public string Edition;
        
        public string Culture;
        
        public string OEMCARD;
    }
}

#pragma warning restore 1591
