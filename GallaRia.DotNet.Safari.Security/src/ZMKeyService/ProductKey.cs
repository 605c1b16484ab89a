/*
 * Client proxy for a SOAP licensing service over HTTP. Each remote operation comes in three forms:
 * a blocking method that packs its arguments into an object array for Invoke and, where the
 * operation returns a value, casts the first result element, plus a Begin/End pair that starts the
 * same call in the background and collects it later. The target address is fixed once per instance
 * by the constructor from the application configuration, with a service on the local machine as
 * the fallback. ZMProdKey is the only complex type sent, as the item type of the key array passed
 * to ReleaseProductKeys.
 */
namespace GallaRia.DotNet.Safari.Security.ZMKeyService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;

    /// <summary>
    /// These attributes tie the proxy to the service's SOAP binding: the binding name and namespace
    /// here, together with the action and namespaces on each method, shape every request envelope,
    /// so changing them breaks calls to the existing service. DebuggerStepThrough makes the
    /// debugger step over these methods instead of into them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ProductKeySoap", Namespace="http://www.vendor.example")]
    public class ProductKey : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Chooses the endpoint: a configured value wins whenever the key exists, even when it is
        /// empty, and the built-in local address is used only when the key is missing entirely.
        /// </summary>
        public ProductKey() {
			// AppSettings returns null for a key that is absent from the appSettings section of
			// the application's configuration file.
			string strWebServiceUrl = System.Configuration.ConfigurationSettings.AppSettings["ZMSecurity.ZMKeyService.ProductKey"];
			
			// Appending an empty string leaves the configured address unchanged; Url can still be
			// reassigned on the instance before any call is made.
			if(strWebServiceUrl != null)
				this.Url = strWebServiceUrl + "";
			else
				this.Url = "http://localhost/ZMKeyHandler/ProductKey.asmx";
        }
        
        /// <summary>
        /// Document/literal wrapped style: the request body is one element named after the
        /// operation in the vendor namespace, with one child element per parameter named after that
        /// parameter, so renaming a parameter changes what the service receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/ReleaseProductKeys", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ReleaseProductKeys([System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ZMProdKey[] objArr) {
            // Server faults surface as SoapException and transport failures as WebException;
            // because the array items are marked non-nullable, null entries in objArr are left out
            // of the message rather than sent as empty elements.
            this.Invoke("ReleaseProductKeys", new object[] {
                        objArr});
        }
        
        /// <summary>
        /// Starts ReleaseProductKeys without blocking; callback runs when the response arrives, and
        /// asyncState comes back as the AsyncState of the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginReleaseProductKeys(ZMProdKey[] objArr, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReleaseProductKeys", new object[] {
                        objArr}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginReleaseProductKeys; it waits for completion and
        /// rethrows any fault the call raised.
        /// </summary>
        public void EndReleaseProductKeys(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetLastProductId", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLastProductId(string strPrefix, int intDistMode, int intLicenseLimit, int intTrialCode) {
            // The four values travel in this order; Invoke matches array positions to the
            // parameters of this method, so the arrays here and in BeginGetLastProductId must keep
            // the same order as the signature.
            object[] results = this.Invoke("GetLastProductId", new object[] {
                        strPrefix,
                        intDistMode,
                        intLicenseLimit,
                        intTrialCode});
            // Invoke returns the response values in an array whose first element is the
            // operation's return value, already deserialized as the declared string type.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes the same four arguments in the same order as GetLastProductId, plus the callback
        /// and state that BeginInvoke hands back on completion.
        /// </summary>
        public System.IAsyncResult BeginGetLastProductId(string strPrefix, int intDistMode, int intLicenseLimit, int intTrialCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLastProductId", new object[] {
                        strPrefix,
                        intDistMode,
                        intLicenseLimit,
                        intTrialCode}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the string from a call started with BeginGetLastProductId; calling it before
        /// the response arrives blocks until it does.
        /// </summary>
        public string EndGetLastProductId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/UpgradeTrial", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpgradeTrial(string strProductKey) {
            // Sends only the key; the operation has no return value, so success is simply the
            // absence of an exception.
            this.Invoke("UpgradeTrial", new object[] {
                        strProductKey});
        }
        
        public System.IAsyncResult BeginUpgradeTrial(string strProductKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpgradeTrial", new object[] {
                        strProductKey}, callback, asyncState);
        }
        
        public void EndUpgradeTrial(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/ActivateProductKey", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ActivateProductKey(string strProductKey, string strMachineHash, string strOSVersion) {
            // Sends the key, the machine hash and the operating system version string in that
            // order; any failure comes back as an exception rather than a result.
            this.Invoke("ActivateProductKey", new object[] {
                        strProductKey,
                        strMachineHash,
                        strOSVersion});
        }
        
        public System.IAsyncResult BeginActivateProductKey(string strProductKey, string strMachineHash, string strOSVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ActivateProductKey", new object[] {
                        strProductKey,
                        strMachineHash,
                        strOSVersion}, callback, asyncState);
        }
        
        public void EndActivateProductKey(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/DropReleasedKey", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DropReleasedKey(string strProductKey) {
            // Acts on one product key, while DropReleasedKeys below sends a prefix string instead.
            this.Invoke("DropReleasedKey", new object[] {
                        strProductKey});
        }
        
        public System.IAsyncResult BeginDropReleasedKey(string strProductKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DropReleasedKey", new object[] {
                        strProductKey}, callback, asyncState);
        }
        
        public void EndDropReleasedKey(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/DropReleasedKeys", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DropReleasedKeys(string strPrefix) {
            // Sends a prefix rather than a full key; which keys it affects is decided by the
            // service.
            this.Invoke("DropReleasedKeys", new object[] {
                        strPrefix});
        }
        
        public System.IAsyncResult BeginDropReleasedKeys(string strPrefix, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DropReleasedKeys", new object[] {
                        strPrefix}, callback, asyncState);
        }
        
        public void EndDropReleasedKeys(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/RegisterViaCD", RequestNamespace="http://www.vendor.example", ResponseNamespace="http://www.vendor.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RegisterViaCD(string strProductKey, string strFirstName, string strLastName, string strAddress1, string strAddress2, string strCity, string strPostCode, string strCountry, string strOffPhone, string strEmail, string strCompany, string strUserID, string strPassword, string strZMType, string strZMVersion, bool blnActivated, bool blnRegistered, int intActivationType, string strCartId, string strDesc, decimal decAmount, string strCurrency, string strTransID, System.DateTime dtTrans) {
            // All 24 values are packed in signature order, mixing contact fields, the key, two
            // flags, an activation type and transaction details; Invoke maps them by position, so
            // adding or reordering a parameter needs the same change in BeginRegisterViaCD.
            this.Invoke("RegisterViaCD", new object[] {
                        strProductKey,
                        strFirstName,
                        strLastName,
                        strAddress1,
                        strAddress2,
                        strCity,
                        strPostCode,
                        strCountry,
                        strOffPhone,
                        strEmail,
                        strCompany,
                        strUserID,
                        strPassword,
                        strZMType,
                        strZMVersion,
                        blnActivated,
                        blnRegistered,
                        intActivationType,
                        strCartId,
                        strDesc,
                        decAmount,
                        strCurrency,
                        strTransID,
                        dtTrans});
        }
        
        /// <summary>
        /// Carries the same 24 values in the same order as RegisterViaCD; only the trailing
        /// callback and state are extra.
        /// </summary>
        public System.IAsyncResult BeginRegisterViaCD(string strProductKey, string strFirstName, string strLastName, string strAddress1, string strAddress2, string strCity, string strPostCode, string strCountry, string strOffPhone, string strEmail, string strCompany, string strUserID, string strPassword, string strZMType, string strZMVersion, bool blnActivated, bool blnRegistered, int intActivationType, string strCartId, string strDesc, decimal decAmount, string strCurrency, string strTransID, System.DateTime dtTrans, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RegisterViaCD", new object[] {
                        strProductKey,
                        strFirstName,
                        strLastName,
                        strAddress1,
                        strAddress2,
                        strCity,
                        strPostCode,
                        strCountry,
                        strOffPhone,
                        strEmail,
                        strCompany,
                        strUserID,
                        strPassword,
                        strZMType,
                        strZMVersion,
                        blnActivated,
                        blnRegistered,
                        intActivationType,
                        strCartId,
                        strDesc,
                        decAmount,
                        strCurrency,
                        strTransID,
                        dtTrans}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the RegisterViaCD call and rethrows its fault, if any; there is no result to
        /// return.
        /// </summary>
        public void EndRegisterViaCD(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }

    /// <summary>
    /// Serialized in the vendor namespace as the item type of the array sent by ReleaseProductKeys;
    /// XmlSerializer writes its public fields and needs the public parameterless constructor to
    /// build instances.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example")]
    public class ZMProdKey {
        
        /// <summary>
        /// The only data sent per item; a null value is left out of the item's XML.
        /// </summary>
        public string ProductKey;
        
        public ZMProdKey() {
        }
    }
}
