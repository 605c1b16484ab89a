/*
 * Client proxy for a SOAP session-logging service, together with the data types it sends.
 * BeginSessionLog posts a SessionBeginData and returns an integer, while EndSessionLog posts a
 * SessionEndData and returns nothing. Each operation also has an asynchronous pair whose Begin/End
 * prefix belongs to the .NET asynchronous pattern, not to the session, so BeginEndSessionLog
 * starts the end-of-session call. Every request goes out on a fresh connection because the request
 * factory turns off keep-alive.
 */
namespace GallaRia.DotNet.Safari.Security.ZMSessionService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;    
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SessionLogsSoap", Namespace="http://www.vendor.example")]
    public class SessionLogs : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Takes the address from appSettings whenever the key exists, even if its value is empty,
        /// and otherwise uses a fixed built-in address.
        /// </summary>
        public SessionLogs() {
			string strWebServiceUrl = System.Configuration.ConfigurationSettings.AppSettings["ZMSecurity.ZMSessionService.SessionLogs"];
			
			if(strWebServiceUrl != null)
				this.Url = strWebServiceUrl + "";
			else
				this.Url = "http://203.0.113.10/zmSessionLogs/SessionLogs.asmx";
        }
        
        /// <summary>
        /// Runs for every call before it is sent; the cast assumes an http or https Url, so any
        /// other scheme fails with InvalidCastException.
        /// </summary>
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
            System.Net.HttpWebRequest request = ((System.Net.HttpWebRequest)(base.GetWebRequest(uri)));
            // With keep-alive off, the connection is closed after each response instead of being
            // pooled for the next call.
            request.KeepAlive = false;
            return request;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/BeginSessionLog", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int BeginSessionLog(SessionBeginData beginningData) {
            object[] results = this.Invoke("BeginSessionLog", new object[] {
                        beginningData});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts BeginSessionLog asynchronously; finish it with EndBeginSessionLog to get the
        /// integer result.
        /// </summary>
        public System.IAsyncResult BeginBeginSessionLog(SessionBeginData beginningData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BeginSessionLog", new object[] {
                        beginningData}, callback, asyncState);
        }
        
        public int EndBeginSessionLog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/EndSessionLog", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndSessionLog(SessionEndData endData) {
            this.Invoke("EndSessionLog", new object[] {
                        endData});
        }
        
        /// <summary>
        /// Starts EndSessionLog asynchronously; EndEndSessionLog waits for it and rethrows any
        /// fault.
        /// </summary>
        public System.IAsyncResult BeginEndSessionLog(SessionEndData endData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EndSessionLog", new object[] {
                        endData}, callback, asyncState);
        }
        
        public void EndEndSessionLog(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }

    /// <summary>
    /// XmlSerializer writes each public field as a child element in the vendor namespace; null
    /// strings, a null array and a null Profile are left out, while value fields such as IsRoaming
    /// and SessionBeganOn are always written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example")]
    public class SessionBeginData {
        
        public string ProductKey;
        
        public string MachineHash;
        
        public string AlternateKey;
        
        public TypeOfNetwork NetworkType;
        
        public string HomeNetwork;
        
        public bool IsRoaming;
        
        public System.DateTime SessionBeganOn;
        
        public string VolumeUnit;
        
        /// <summary>
        /// Each network name becomes a repeated element inside a single wrapper element.
        /// </summary>
        public string[] AvailableNetworks;
        
        public SessionProfile Profile;
        
        public SessionBeginData() {
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example")]
    public class SessionProfile {
        
        public string Network;
        
        public string Phone;
        
        public string Domain;
        
        public SessionProfile() {
        }
    }

    /// <summary>
    /// SessionId and the two volume counts are 32-bit integers and are always written, even when
    /// zero.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example")]
    public class SessionEndData {
        
        public int SessionId;
        
        public System.DateTime SessionEndedOn;
        
        public int VolumeSent;
        
        public int VolumeReceived;
        
        public string[] UsedApplications;
        
        public SessionEndData() {
        }
    }
}
