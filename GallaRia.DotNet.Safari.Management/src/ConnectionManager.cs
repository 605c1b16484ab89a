/*
 * Manages plug-in device wrappers for a connectivity client. Setting PluginPath loads every Device
 * subclass found in the directory's DLLs into a table keyed by device name, and DetectDevices asks
 * each wrapper to find hardware, collecting the results through detection events. An
 * ActivateDevice overload makes one wrapper the active device: it moves the connected,
 * disconnected and error subscriptions to that wrapper and runs its initialization. Connect,
 * disconnect, SIM, contacts and SMS calls are forwarded to the active device by casting it to the
 * matching capability interface, most of them under a Monitor lock on the device object. The
 * m_blnConnected flag is set by PerformConnect and the device events, and IsInternetConnected
 * reports true only while it is set. StatusOfMonitor must be assigned before any call that
 * suspends, resumes or resets it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Net;
using System.Reflection;
using System.Net.NetworkInformation;

using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Management.Ras;

namespace GallaRia.DotNet.Safari.Management
{
	/// <summary>
	/// Summary description for ConnectionManager.
	/// </summary>
	public class ConnectionManager : System.ComponentModel.Component
	{
		/// <summary>
		/// Designer container created by InitializeComponent and disposed in Dispose; this class
		/// adds nothing to it.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private const string typeConnection = "GallaRia.DotNet.Safari.Management.IConnection";
        private string pluginPath;
        /// <summary>
        /// Target of every forwarded call; it is null before activation and after an ActivateDevice
        /// whose initialization fails, so callers must activate a device successfully before using
        /// the forwarding methods.
        /// </summary>
        private Device activeDevice;//current device in the Device started or hooked
        /// <summary>
        /// Device wrappers keyed by Device.Name and filled only by LoadPlugins; being a Hashtable,
        /// its enumeration order in PluginNames, Bearers and getDevWrapper does not follow load
        /// order.
        /// </summary>
        private Hashtable deviceWrappers = new Hashtable();

        /// <summary>
        /// Status monitor supplied by the caller; it is suspended around some device operations and
        /// has its statistics reset on every Disconnected event, so it must be set before those
        /// run.
        /// </summary>
        private ActiveStatus monitor;
        private SafariProfile activeProfile;

        #region investment dept hi-jacked for rasis

        /// <summary>
        /// Logging helper fetched in both constructors; exceptions caught in this class are logged
        /// through it instead of being rethrown.
        /// </summary>
        private BugsHandler m_objBug;
        private bool m_blnDetectingDevice;
        /// <summary>
        /// Hardware entries reported by the wrappers' DeviceDetectSuccess events; cleared at the
        /// start of each DetectDevices run.
        /// </summary>
        private ArrayList m_arrlstDevices;
        /// <summary>
        /// True between a connect and the next Disconnected or Error event; it gates Disconnect and
        /// PerformDisconnect and is ANDed into the result of IsInternetConnected.
        /// </summary>
        private bool m_blnConnected = false;
        /// <summary>
        /// Host name resolved by IsInternetConnected as its first reachability test.
        /// </summary>
        private string strURL;
        #endregion
        /// <summary>
        /// Registers the component with the given container so that disposing the container also
        /// disposes this manager.
        /// </summary>
        public ConnectionManager(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
            m_objBug = BugsHandler.getHandler();
            m_arrlstDevices = new ArrayList();
            m_blnConnected = false;
		}
		public ConnectionManager()
		{
			InitializeComponent();
             m_objBug = BugsHandler.getHandler();
            m_arrlstDevices = new ArrayList();
            m_blnConnected = false;
		}

        /// <summary>
        /// Reports the flag as last set by PerformConnect or the device events; the device itself
        /// is not queried.
        /// </summary>
        public bool IsNetworkConnected
        {
            get
            {
                return m_blnConnected;
            }
        }
        /// <summary>
        /// used for chking internet connectivity
        /// </summary>
        public string URL
        {
            get { return strURL; }
            set { strURL = value; }
        }
        /// <summary>
        /// This interface will be used for getting the signal strength and battery
        /// </summary>
        public ActiveStatus StatusOfMonitor
        {
            get { return monitor; }
            set { monitor = value; }
        }
        /// <summary>
        /// activeDevice profile
        /// </summary>
        public SafariProfile ActiveProfile
        {
            get
            {
                return activeProfile;
            }
            set
            {
                activeProfile = value;
                // Pushes the new profile's session details into the active device, so a device
                // must already be active when this setter runs.
                setProfileSessionDetails();
            }
        }
        /// <summary>
        /// the bearers list(not the details but just the bearer names)
        /// used to detect which all bearers physically present on the device
        /// </summary>
        public ArrayList Devices
        {
            get
            {
                return (m_arrlstDevices);
            }
        }
        /// <summary>
        /// Indicates if there is any device which is currently getting devices on the system
        /// useful in deferring device destruction when one is going on
        /// </summary>
        /// <returns></returns>
        public bool IsDetectingDevice
        {
            get
            {
                // blnResult is a constant true compared with each wrapper's flag; the loop returns
                // true as soon as any wrapper is detecting, and an empty table gives false.
                bool blnResult = true, blnReturn = false;
                Device dev;
                foreach (string str in deviceWrappers.Keys)
                {
                    m_objBug.Log("ConnectionManager IsDetectingDevice", "Checking device detection status...");
                    dev = (Device)deviceWrappers[str];
                    m_objBug.Log("ConnectionManager IsDetectingDevice", "Current wrapper is " + dev.Name);
                    m_objBug.Log("ConnectionManager IsDetectingDevice", "Result: " + (dev.IsDetectingDevice == blnResult));
                    if (dev.IsDetectingDevice == blnResult)
                    {
                        blnReturn = true;
                        break;
                    }
                }
                return (blnReturn);
            }

        }
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)components.Dispose();
			}
			base.Dispose( disposing );
		}
        /// <summary>
        /// other plugins that wer loaded to support the device underlined this directory
        /// </summary>
        public string PluginPath
        {
            get
            {
                return pluginPath;
            }
            set
            {
                pluginPath = value;
                // Loading runs on every assignment and existing wrappers are kept, so reassigning
                // a path re-adds names already in the table, which makes Hashtable.Add throw and
                // ends the load of that file.
                LoadPlugins();
            }
        }
        /// <summary>
        /// Lists all the friendly names of the devices that are loaded
        /// to populate a list a device user can choose to work on ...
        /// </summary>
        public string[] PluginNames
        {
            get
            {
                int i = 0;
                // Sized to the table count and filled in Hashtable enumeration order, so the names
                // come back unsorted.
                string[] plugins = new string[deviceWrappers.Count];
                foreach (DictionaryEntry de in deviceWrappers)
                {
                    plugins[i] = (string)de.Key;
                    i++;
                }
                return plugins;
            }
        }
        /// <summary>
        /// Gets the list of bearers supported by registered devices
        /// (already loaded plugins which are the device specific libraries) 
        /// not the bearers available on the system
        /// </summary>
        public string[] Bearers
        {
            get
            {
                int i = 0;
                ArrayList arrBearers = new ArrayList();
                string strCurrentBearer;
                foreach (DictionaryEntry de in deviceWrappers)
                {
                    // Bearers are upper-cased before the duplicate check, so wrappers reporting
                    // "wlan" and "WLAN" give a single "WLAN" entry.
                    strCurrentBearer = (((Device)de.Value).Bearer).ToUpper();
                    if (!(arrBearers.Contains(strCurrentBearer))) 
                        arrBearers.Add(strCurrentBearer);
                }
                // The distinct bearers are copied out in the order they were first seen.
                string[] bearers = new string[arrBearers.Count];
                foreach (string strCurBearer in arrBearers) bearers[i++] = strCurBearer;
                return bearers;
                
            }
        }
        /// <summary>
        /// the currently active Device
        /// </summary>
        public Device ActiveDevice
        {
            get
            {
                return activeDevice;
            }
        }
        /// <summary>
        /// gets the devices(they were populated with details like name , bearer, and a reference to object) 
        /// they are constructed already when the file was loaded
        /// </summary>
        public Hashtable DeviceWrappers
        {
            get
            {
                return deviceWrappers;
            }
        }

        /// <summary>
        /// Makes the named wrapper active without calling InitializeDevice. An unknown name sets
        /// the active device to null without throwing, and the method still returns true. False
        /// comes only from an exception, for example when the wrapper does not implement
        /// IConnection and the hooking cast fails.
        /// </summary>
        public bool ActivateDeviceWithoutInit(string strName)
        {
            bool blnReturn = true;
            try
            {
                // Unhooking before reassignment stops the previous device's events from reaching
                // this manager's handlers.
                unhookFromConnectionEvents();
                activeDevice = (Device)this.deviceWrappers[strName];
                hookToConnectionEvents();
            }
            catch (Exception ex)
            {
                m_objBug.TraceException(ex);
                blnReturn = false;
            }
            return blnReturn;
        }
        /// <summary>
        /// Sets the profile to be used with the device / connection
        /// </summary>
        /// <param name="objProfile"></param>
        public void setActiveProfile(SafariProfile objProfile)
        {
            // Only the device's Profile is set; the activeProfile field and the session details
            // stay unchanged, unlike with the ActiveProfile setter.
            if (activeDevice != null)
                activeDevice.Profile = objProfile;
        }
        /// <summary>
        /// Sets the active device( device for which connection is established)
        /// this activates the device after it is clicked in the sample application
        /// which is there for testing, here a device listener can be added.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ActivateDevice(string name)
        {

            // The old device is unhooked first; the name must be a key of deviceWrappers, because
            // the looked-up wrapper is dereferenced for InitializeDevice without a null check.
            unhookFromConnectionEvents();
            bool doInit = false;
            activeDevice = (Device)this.deviceWrappers[name];
            doInit = activeDevice.InitializeDevice();
            // A failed initialization clears the active device, so the hook call that follows
            // subscribes to nothing and the method returns false.
            if (!doInit) activeDevice = null;
            hookToConnectionEvents();
            return doInit;
        }
        /// <summary>
        /// Same sequence as the name overload, for a Device instance the caller already holds,
        /// which need not be in deviceWrappers.
        /// </summary>
        public bool ActivateDevice(Device dev)
        {
            unhookFromConnectionEvents();
            bool doInit = false;
            activeDevice = dev;
            doInit = activeDevice.InitializeDevice();
            if (!doInit) activeDevice = null;
            hookToConnectionEvents();
            return doInit;
        }
        /// <summary>
        /// Hands activeProfile to the active device; used by the ActiveProfile setter and by the
        /// profile overloads of ActivateDevice, and it needs activeDevice to be non-null.
        /// </summary>
        private void setProfileSessionDetails()
        {
            activeDevice.SetSessionProfileDetails(activeProfile);
        }
        /// <summary>
        /// Profile overload: the profile is stored, assigned to the device and its session details
        /// applied before InitializeDevice, so initialization already sees them.
        /// </summary>
        public bool ActivateDevice(string name, SafariProfile pf)
        {
            unhookFromConnectionEvents();
            // Assigns the field rather than the ActiveProfile property, because the property
            // setter would push the session details into the previous device before activeDevice
            // is replaced.
            activeProfile = pf;
            bool doInit = false;
            activeDevice = (Device)this.deviceWrappers[name];
            ActiveDevice.Profile = activeProfile;
            setProfileSessionDetails();
            doInit = activeDevice.InitializeDevice();
            if (!doInit) activeDevice = null;
            hookToConnectionEvents();
            return doInit;
        }
        /// <summary>
        /// Same profile sequence as the name overload, for a Device instance passed in directly.
        /// </summary>
        public bool ActivateDevice(Device dev, SafariProfile pf)
        {
            unhookFromConnectionEvents();
            activeProfile = pf;
            bool doInit = false;
            activeDevice = dev;
            activeDevice.Profile = activeProfile;
            setProfileSessionDetails();
            doInit = activeDevice.InitializeDevice();
            if (!doInit) activeDevice = null;
            hookToConnectionEvents();
            return doInit;
        }
        /// <summary>
        /// performs the actual connect on the device depending upon the type of device
        /// the device is responsible ofr performing this operation
        /// this is mostly an internal call --> but public because other modules have to make use
        /// of this method as and when required
        /// </summary>
        /// <remarks>the IConnection interface is merely typecasting</remarks>
        public bool PerformConnect()
        {
            bool blnReturn = false;
            try
            {
                // Locking on the device object serializes this call with the other locked
                // forwarders on the same device, such as the contact and SIM-lock calls.
                Monitor.Enter(activeDevice);
                ((IConnection)this.activeDevice).PerformConnect();
                blnReturn = true;
                // Unlike Connect, this sets the flag as soon as the device call returns, without
                // waiting for the Connected event.
                m_blnConnected = true;
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                // Released in finally so the lock is freed even when the device call throws.
                Monitor.Exit(activeDevice);
            }
            return blnReturn;
        }
        /// <summary>
        /// Performs the same operations as Performconnect 
        /// but this function is usually called from a thread call from the caller
        /// modules --> refer others
        /// </summary>
        public bool Connect()
        {
            // Returns true when the device call does not throw; setting the connected flag is left
            // to the device's Connected event.
            bool blnReturn = false;
            try
            {
                Monitor.Enter(activeDevice);
                ((IConnection)this.activeDevice).Connect();
                blnReturn = true;
            }
            catch (Exception ex)
            {
                // Any exception, including a cast failure for a device without IConnection, is
                // logged and reported as false.
                m_objBug.Log(ex, true);
            }
            finally
            {
                Monitor.Exit(activeDevice);
            }
            return blnReturn;
        }
        /// <summary>
        /// Calls teh Disconnect on the Device in the same thread as the caller
        /// this function is usually called from a thread inside the device plugin modules
        /// refer others for more info
        /// </summary>
        public bool Disconnect()
        {
            bool blnReturn = false;
            // When no connection is recorded, the device is not called and the result is true; the
            // flag itself is cleared only by the Disconnected or Error events.
            if (!m_blnConnected) { blnReturn = true; return (blnReturn); }
            try
            {
                Monitor.Enter(activeDevice);
                ((IConnection)this.activeDevice).Disconnect();
                blnReturn = true;
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                Monitor.Exit(activeDevice);
            }
            return blnReturn;
        }
        /// <summary>
        /// Calls teh disconnect in the current thread
        /// that invokes the Device level disconnect
        /// </summary>
        public bool PerformDisconnect()
        {
            bool blnReturn = false;
            // Same short-circuit as Disconnect: with nothing to disconnect the call counts as a
            // success.
            if (!m_blnConnected) { blnReturn = true; return (blnReturn); }
            try
            {

                Monitor.Enter(activeDevice);
                ((IConnection)this.activeDevice).PerformDisconnect();
                blnReturn = true;
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                Monitor.Exit(activeDevice);
            }
            return blnReturn;
        }
        /// <summary>
        /// invokes device level deinit on the device
        /// </summary>
        public void deInitializeDevice()
        {
            // Does nothing while no device is active; activeDevice stays set after
            // deinitialization.
            if (activeDevice != null)
                activeDevice.DeInitializeDevice();
        }
        /// <summary>
        /// Allows any bearer to auto scan. (in demo we have not sed this ,but just to show the abiity
        /// of the api)
        /// currently only WLAN Device supports this.
        /// </summary>
        /// <param name="blnAllow"></param>
        public void AllowAutoScan(bool blnAllow)
        {
            // Takes the first wrapper whose Bearer is exactly "WLAN" (case-sensitive); if none
            // exists the call does nothing.
            Device dev = (Device)getDevWrapper("WLAN");
            if (dev != null)
                ((IAutoScanForNetworks)dev).CanAutoScan = blnAllow;
        }
        /// <summary>
        /// gets a list of networks available to a device
        /// </summary>
        /// <returns></returns>
        public BearerNetwork[] getListOfNetworks()
        {
            BearerNetwork[] lstNetworks = null;
            try
            {
                // Null is returned for any failure, including an active device that does not
                // implement INetworkSelection.
                lstNetworks = ((INetworkSelection)this.activeDevice).getListOfNetworks();
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            return (lstNetworks);
        }
        /// <summary>
        /// Collects the ProfileType of every wrapper whose upper-cased bearer equals bearerName.
        /// The argument is not upper-cased, so it must be passed in capitals: "GPRS" can match,
        /// while "gprs" returns an empty array.
        /// </summary>
        public Type[] GetProfileType(string bearerName)
        {
            ArrayList arr = new ArrayList();
            foreach (DictionaryEntry de in deviceWrappers)
            {
                if (((Device)de.Value).Bearer.ToUpper() == bearerName)
                {
                    Type t = ((Device)de.Value).ProfileType;
                    arr.Add(t);
                }
            }
            Type[] t1 = new Type[arr.Count];
            // ToArray builds a new array that replaces the one allocated on the line above.
            t1 = (Type[])arr.ToArray(typeof(Type));
            return (t1);
        }
        /// <summary>
        /// current device has SMS Capability
        /// </summary>
        /// <remarks>this method checks the instance type of Device to see 
        /// if it can handle SMS or Not</remarks>
        public bool HasSMSCapability
        {
            get
            {
                // Every Has...Capability property returns false while no device is active, and
                // otherwise tests the device's runtime type.
                bool bRet = false;
                if (activeDevice == null)
                    bRet = false;
                else
                {
                    Type activeDeviceType = activeDevice.GetType();
                    Type isim = typeof(ISMS);
                    // Matches by simple name through GetInterface, so any implemented interface
                    // named ISMS counts.
                    if (activeDeviceType.GetInterface(isim.Name.ToString()) != null)
                        bRet = true;
                    else
                        bRet = false;
                }
                return bRet;
            }
        }
        /// <summary>
        /// current device has Contacts capability
        /// </summary>
        public bool HasContactsCapability
        {
            get
            {
                bool bRet = false;
                if (activeDevice == null)
                    bRet = false;
                else
                {
                    Type activeDeviceType = activeDevice.GetType();
                    // IsAssignableFrom tests against the actual IContacts type, unlike the name
                    // lookups used for SMS, SIM and network selection.
                    if (typeof(IContacts).IsAssignableFrom(activeDeviceType))
                        bRet = true;
                    else
                        bRet = false;

                }
                return bRet;
            }
        }
        /// <summary>
        /// current device has Connection capability
        /// </summary>
        public bool HasConnectionCapaility
        {
            get
            {
                bool bRet = false;
                if (activeDevice == null)
                    bRet = false;
                else
                {
                    Type activeDeviceType = activeDevice.GetType();
                    if (typeof(IConnection).IsAssignableFrom(activeDeviceType))
                        bRet = true;
                    else
                        bRet = false;
                }
                return bRet;
            }
        }
        /// <summary>
        /// current device has NW seln capability
        /// </summary>
        public bool HasNetworkSelectionCapability
        {
            get
            {
                bool bRet = false;
                if (activeDevice == null)
                    bRet = false;
                else
                {
                    Type activeDeviceType = activeDevice.GetType();
                    // The true argument makes the name lookup ignore case.
                    if (activeDeviceType.GetInterface("INetworkSelection", true) != null)
                        bRet = true;
                    else
                        bRet = false;
                }
                return bRet;
            }
        }
        /// <summary>
        /// current device has SIM capability
        /// </summary>
        public bool HasSIMCapability
        {
            get
            {
                bool bRet = false;
                if (activeDevice == null)
                    bRet = false;
                else
                {
                    Type activeDeviceType = activeDevice.GetType();
                    Type isim = typeof(ISIM);
                    if (activeDeviceType.GetInterface(isim.Name.ToString()) != null)
                        bRet = true;
                    else
                        bRet = false;
                }
                return bRet;
            }
        }
        public void TempInitializeModem()
        {
        }
        /// <summary>
        /// before performin any operations nless t(the security)
        /// this function checks if the Simlock is enabled or not
        /// </summary>
        /// <param name="strPinStatus"></param>
        /// <returns>returns if the sympin lock is enabled or not</returns>
        /// <remarks>when sim pin lock is enabled, the device method to do any other operations
        /// these operations include netwk region selection, messaging etc ..</remarks>
        public int NeedSimPin(ref string strPinStatus)
        {
            // The plain SIM and network calls cast directly, so a missing capability or a null
            // device raises an exception to the caller; the Has...Capability properties can be
            // checked first.
            return ((ISIM)activeDevice).NeedSimPin(ref strPinStatus);
        }
        /// <summary>
        /// gets the Device network selection mode( Auto region seln.manual n etc vrs)
        /// </summary>
        /// <returns></returns>
        public NetworkSelMode getNetworkSelectionMode()
        {
            return ((INetworkSelection)activeDevice).NetworkSelectionMode;
        }
        /// <summary>
        /// selects a network in the region that is within signal range 
        /// to do any operations over the network
        /// </summary>
        /// <param name="objNetwork"></param>
        /// <returns></returns>
        public void SelectNetwork(BearerNetwork objNetwork)
        {
            ((INetworkSelection)activeDevice).selectNetwork(objNetwork);
        }
        /// <summary>
        /// Changes the device access pin ( different from sim pin)
        /// </summary>
        /// <param name="strOldPin"></param>
        /// <param name="strNewPin"></param>
        /// <returns></returns>
        public int ChangePin(string strOldPin, string strNewPin)
        {
            return ((ISIM)activeDevice).ChangePin(strOldPin, strNewPin);
        }
        /// <summary>
        /// allows the device to lok the sim pin preventin unauthorised users access to the device
        /// </summary>
        /// <param name="bEnable"></param>
        /// <param name="strPinNum"></param>
        /// <returns></returns>
        public int EnableSimLock(bool bEnable, string strPinNum)
        {
            // Exceptions are logged and turned into 0, so a 0 result can be either the device's
            // own code or a failure.
            int lReturn = 0;
            try
            {
                Monitor.Enter(activeDevice);
                lReturn = ((ISIM)activeDevice).EnableSimLock(bEnable, strPinNum);
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                Monitor.Exit(activeDevice);
            }
            return lReturn;
        }
        /// <summary>
        /// Enters Device level pin before accessing the Device
        /// </summary>
        /// <param name="strPinNum1"></param>
        /// <param name="strPinNum2"></param>
        /// <returns></returns>
        public int EnterPin(string strPinNum1, string strPinNum2)
        {
            return ((ISIM)activeDevice).EnterPin(strPinNum1, strPinNum2);
        }
        /// <summary>
        /// Gets the SIM status of the device
        /// </summary>
        /// <returns></returns>
        public SIMStatus GetSIMStatus()
        {
            return ((ISIM)activeDevice).GetSIMStatus();
        }
        /// <summary>
        /// Gets the Device level SMS center number
        /// </summary>
        /// <param name="strSCNo"></param>
        /// <returns></returns>
        public int GetServiceCentreNumber(ref string strSCNo)
        {
            // strSCNo is passed by reference so the device can write the number into the caller's
            // variable; the int is the device's result code.
            return ((ISIM)activeDevice).GetServiceCentreNumber(ref strSCNo);
        }
        /// <summary>
        /// Sets the Device level SMS center number
        /// </summary>
        /// <param name="strSCNo"></param>
        /// <returns></returns>
        public int SetServiceCentreNumber(string strSCNo)
        {
            return ((ISIM)activeDevice).SetServiceCentreNumber(strSCNo);
        }
        /// <summary>
        /// Sets the validity period of validity of an messgae before reaching the destination(service center)
        /// </summary>
        /// <param name="uintValue"></param>
        /// <param name="blnReport"></param>
        /// <param name="intMessageClass"></param>
        /// <returns></returns>
        public int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass)
        {
            return ((ISIM)activeDevice).SetSMSValidity(uintValue, blnReport, intMessageClass);
        }
        /// <summary>
        /// Gets the error reported by the device
        /// </summary>
        /// <returns></returns>
        public string GetError()
        {
            return ((ISIM)activeDevice).GetError();
        }
        /// <summary>
        /// Sets the Phone book memory in the SIM to the memory in the Device(phone)
        /// usually supported by many GSM devices
        /// </summary>
        /// <param name="strStorageName"></param>
        /// <returns></returns>
        public int SetPhoneBookMemory(string strStorageName)
        {
            // SetPhoneBookMemory and DeleteContact run without the device lock, unlike the other
            // contact calls.
            return (((IContacts)activeDevice).SetPhoneBookMemory(strStorageName));
        }
        /// <summary>
        /// Gets the max contacts limit uptill to which a GSM Phone or GPRS dev can store
        /// </summary>
        /// <returns></returns>
        public int GetMaximumContactsLimit()
        {
            // The locked contact calls return 0 after a logged failure, as EnableSimLock does.
            int lReturn = 0;
            try
            {
                Monitor.Enter(activeDevice);
                lReturn = ((IContacts)activeDevice).GetMaximumContactsLimit();
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                Monitor.Exit(activeDevice);
            }
            return lReturn;
        }
        /// <summary>
        /// Gets the list of all the Contacts saved so far
        /// </summary>
        /// <returns></returns>
        public int GetListofContacts()
        {
            int lReturn = 0;
            try
            {
                Monitor.Enter(activeDevice);
                lReturn = ((IContacts)activeDevice).GetListofContacts();
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                Monitor.Exit(activeDevice);
            }
            return lReturn;
        }
        /// <summary>
        /// Gets the max limit(number of chars allowed) in the name field of the Contacts in SIM
        /// </summary>
        /// <returns></returns>
        public int GetContactsDescLimit()
        {
            int lReturn = 0;
            try
            {
                Monitor.Enter(activeDevice);
                lReturn = ((IContacts)activeDevice).GetContactsDescLimit();
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                Monitor.Exit(activeDevice);
            }
            return lReturn;
        }
        /// <summary>
        /// Saves a Contact to a GSM Phone(Handset or Sim or GPRS dev) etc
        /// </summary>
        /// <param name="intContactNumber"></param>
        /// <param name="strNumber"></param>
        /// <param name="strName"></param>
        /// <returns></returns>
        public int SaveContact(uint intContactNumber, string strNumber, string strName)
        {
            int lReturn = 0;
            try
            {
                // The status monitor is suspended before the device lock is taken and resumed in
                // finally, so it stays paused for the whole write; StatusOfMonitor must be set.
                this.StatusOfMonitor.Suspend();
                Monitor.Enter(activeDevice);
                lReturn = ((IContacts)activeDevice).SaveContact(intContactNumber, strNumber, strName);
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                this.StatusOfMonitor.Resume();
                Monitor.Exit(activeDevice);
            }
            return lReturn;
        }
        /// <summary>
        /// Deletes a Contact from the GSM Phone list 
        /// </summary>
        /// <param name="intContactNumber"></param>
        /// <returns></returns>
        public int DeleteContact(uint intContactNumber)
        {
            return (((IContacts)activeDevice).DeleteContact(intContactNumber));
        }
        /// <summary>
        /// Configures the settings specified in teh configuration file
        /// this is used throughout for devices and bearers etc
        /// </summary>
        /// <returns></returns>
        public int ConfigureSMS()
        {
            // Forwarded through ISMS with no lock and no monitor pause.
            return (((ISMS)activeDevice).ConfigureSMS());
        }

        /// <summary>
        /// Returns the first wrapper, in Hashtable order, whose Bearer equals strBearer exactly, or
        /// null if there is none. Case matters here, unlike in Bearers and GetProfileType.
        /// </summary>
        public Device getDevWrapper(string strBearer)
        {
            Device dev = null;
            Device candidate;
            foreach (string str in deviceWrappers.Keys)
            {
                candidate = (Device)this.deviceWrappers[str];
                if (candidate.Bearer == strBearer)
                {
                    dev = candidate;
                    break;
                }
            }

            return dev;
        }
        /// <summary>
        /// Sends the SMS on the specified device level
        /// </summary>
        /// <remarks>the logic used for checking if for GsM or CDMA might wannt 
        /// a little tweaking in terms of CDMA Devices
        /// good thing about our API is that if the workings are made on the device level only
        /// we are not tied to a device(gsm or cdma or anyother)
        /// this is done to cater to CDMA device which also supports messaging.</remarks>
        public int SendSMS(string szText, string szAddress, ref uint uintRefNo)
        {
            int iRet = 0;
            Device dev = null;


            try
            {

                // A device without an interface named ISIM hands the message to the first "GPRS"
                // wrapper. For example, an active LAN device sends through the GPRS plug-in, while
                // a GPRS device that has ISIM sends the message itself.
                if (activeDevice.GetType().GetInterface("ISIM") == null)
                    dev = getDevWrapper("GPRS");
                else
                    dev = activeDevice;

                // The lock is taken on the device that is actually used, which may differ from
                // activeDevice.
                Monitor.Enter(dev);
                iRet = ((ISMS)dev).SendSMS(szText, szAddress, ref uintRefNo);
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                // Exit runs on the same dev that was entered, so the chosen device is released,
                // not activeDevice; with no device found nothing was entered.
                if (dev != null)
                    Monitor.Exit(dev);
            }
            return iRet;
        }
        public int DeleteSMS(uint uintSMS)
        {
            int lReturn = 0;
            try
            {
                // The delete is forwarded through ISIM, and the monitor is paused around it as in
                // SaveContact.
                this.StatusOfMonitor.Suspend();
                Monitor.Enter(activeDevice);
                lReturn = ((ISIM)activeDevice).DeleteSMS(uintSMS);
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                this.StatusOfMonitor.Resume();
                Monitor.Exit(activeDevice);
            }
            return lReturn;
        }
        /// <summary>
        /// Both ref arguments pass through to the device, so the count and the message array come
        /// back as the device fills them; failures give 0.
        /// </summary>
        public int SaveUnreadMails(ref int intUnreadMails, ref ShortMessage[] objShortMessages)
        {
            int ret = 0;
            try
            {
                Monitor.Enter(activeDevice);
                ret= (((ISMS)activeDevice).SaveUnreadMails(ref intUnreadMails, ref objShortMessages));
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                Monitor.Exit(activeDevice);
            }
            return ret;
        }
        private int GetSMSCount(ref uint uintCurrentSMSCount, uint uintTotalSMS)
        {
            int lReturn = 0;
            try
            {
                this.StatusOfMonitor.Suspend();
                Monitor.Enter(activeDevice);
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                this.StatusOfMonitor.Resume();
                Monitor.Exit(activeDevice);
            }
            return lReturn;
        }
        /// <summary>
        /// Reads the mail(SMS ) and gets the sender name and other details
        /// and reads the body of the message to display in the UI whereever present
        /// </summary>
        /// <param name="uintIndex"></param>
        /// <param name="strDateTime"></param>
        /// <param name="strMobileNum"></param>
        /// <param name="strData"></param>
        /// <returns></returns>
        private int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobileNum,
        ref string strData)
        {
            int lReturn = 0;
            return lReturn;
        }
        /// <summary>
        /// hooks the local device connected / disconnected / error events
        /// </summary>
        private void hookToConnectionEvents()
        {
            // A null device is skipped, which is how a failed activation ends with nothing hooked.
            if (activeDevice != null)
            {
                ((IConnection)this.activeDevice).Connected += new EventHandler(OnConnected);
                ((IConnection)this.activeDevice).Disconnected += new EventHandler(OnDisconnected);
                // Error is declared on Device itself, so it needs no interface cast.
                activeDevice.Error += new DeviceErrorEventHandler(OnConnectionError);
            }
        }
        /// <summary>
        /// unhooks the local device connected / disconnected / error events
        /// </summary>
        private void unhookFromConnectionEvents()
        {
            if (activeDevice != null)
            {
                ((IConnection)this.activeDevice).Connected -= new EventHandler(OnConnected);
                ((IConnection)this.activeDevice).Disconnected -= new EventHandler(OnDisconnected);
                // Removal works with new delegate instances because delegate equality compares
                // target and method, so these match the ones added in hookToConnectionEvents.
                activeDevice.Error -= new DeviceErrorEventHandler(OnConnectionError);
            }
        }
        /// <summary>
        /// considered the Device connected when the plugin module calls it 
        ///  tellin COnn Oper was completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConnected(object sender, EventArgs e)
        {
            // All three handlers lock the same object, the Type of bool, so their flag updates
            // from device threads are serialized with each other.
            lock (this.m_blnConnected.GetType())
            {
                m_blnConnected = true;
            }
        }
        /// <summary>
        /// Device not connected(duh)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDisconnected(object sender, EventArgs e)
        {
            // Statistics are reset before the flag is cleared; a null StatusOfMonitor makes this
            // throw inside the device's event.
            monitor.resetStats();
            lock (this.m_blnConnected.GetType())
            {
                m_blnConnected = false;
            }
        }
        /// <summary>
        /// any network related error
        /// </summary>
        /// <param name="intError"></param>
        /// <param name="strError"></param>
        private void OnConnectionError(int intError, string strError)
        {
            lock (this.m_blnConnected.GetType())
            {
                // Any device error counts as a lost connection, whatever its code.
                m_blnConnected = false;
            }
        }
        /// <summary>
        /// loads the plugins that were added to the directory structure
        /// </summary>
        private void LoadPlugins()
        {
            // Only the top level of the directory is scanned, and these two calls sit outside the
            // try, so a missing directory throws out of the PluginPath setter.
            DirectoryInfo di = new DirectoryInfo(pluginPath);
            FileInfo[] files = di.GetFiles("*.dll");
            // Each file has its own try. A failure, such as a duplicate device name or an
            // unloadable assembly, is written to debug output and ends loading of that file's
            // remaining types only.
            string depPath;
            bool bRet;
            foreach (FileInfo of in files)
            {
                try
                {
                    // LoadFile loads the assembly by full path into the current application
                    // domain, where it stays for the life of the process.
                    Assembly asm = Assembly.LoadFile(of.FullName);
                    Type[] asmTypes = asm.GetTypes();
                    foreach (Type t in asmTypes)
                    {
                        // Every type deriving from Device is instantiated through CreateInstance,
                        // which uses its public parameterless constructor.
                        if (t.IsSubclassOf(typeof(Device)))
                        {
                            Device dev = (Device)asm.CreateInstance(t.FullName);
                            // The device's Name becomes its key; a second plug-in reporting the
                            // same Name makes Add throw.
                            this.deviceWrappers.Add(dev.Name, dev);
                            depPath = dev.DepFilesPath;
                            // Each loaded device appends its dependency folder to the process
                            // PATH, which Windows searches when resolving DLLs; the folders
                            // accumulate, one per device, on every load.
                            bRet = WIN32_API.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + depPath);
                        }
                    }
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine(e.StackTrace);
                }
            }
        }
        public void EnableDevice()
        {
            try
            {
                // The monitor is paused while the device is switched and resumed in finally;
                // failures are only logged.
                monitor.Suspend();
                activeDevice.EnableDevice();
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                monitor.Resume();
            }
        }
        /// <summary>
        /// Disables the  Device like putting it in Airplane mode
        /// this can also be done through api calls by the sys administer
        /// </summary>
        public void DisableDevice()
        {
            try
            {
                monitor.Suspend();
                // Same pattern as EnableDevice, so StatusOfMonitor must be set for both.
                activeDevice.DisableDevice();
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, true);
            }
            finally
            {
                monitor.Resume();
            }
        }
        /// <summary>
        /// detects the devices available to the system using this API
        /// </summary>
        public void DetectDevices()
        {
            // The list is cleared first, so it holds only what this run's success events add.
            m_arrlstDevices.Clear();
            Device dev;
            foreach (string str in deviceWrappers.Keys)
            {
                dev = (Device)this.deviceWrappers[str];
                // Removing before adding keeps one subscription per handler when DetectDevices
                // runs repeatedly; removing a handler that was never added does nothing.
                dev.DeviceDetectError -= new DeviceDetectEventHandler(OnDeviceDetectError);
                dev.DeviceDetectSuccess -= new DeviceDetectEventHandler(OnDeviceDetectSuccess);
                dev.DeviceDetectError += new DeviceDetectEventHandler(OnDeviceDetectError);
                dev.DeviceDetectSuccess += new DeviceDetectEventHandler(OnDeviceDetectSuccess);
                // Detection results come back through the events hooked above, not as a return
                // value.
                dev.GetHardwareDevices();
            }
        }
        /// <summary>
        /// Checks reachability in two stages and then ANDs the result with the connection flag.
        /// </summary>
        public bool IsInternetConnected()
        {
            bool blnResult = false;
            try
            {
                blnResult = true;
                // Resolving strURL is the first test; an unset or unresolvable host throws, and
                // the check drops to the fallback.
                IPHostEntry entry = Dns.Resolve(strURL);
            }
            catch (Exception ex)
            {
                m_objBug.Log(ex, false);
                blnResult = false;
            }
            if (!blnResult)
            {
                try
                {
                    if (activeDevice != null)
                    {
                        // The SensAPI fallback is tried only for LAN and WLAN bearers, so a failed
                        // lookup on any other bearer stays false.
                        if (activeDevice.Bearer == "LAN" || activeDevice.Bearer == "WLAN")
                        {
                            int i = 0;
                            // The SensAPI call's return value replaces the failed DNS result.
                            blnResult = WIN32_API.IsNetworkAlive(out i);
                            if (i == WIN32_API.INT_INTERNET_CONNECTION_LAN) blnResult = true;
                        }
                    }

                }
                catch (Exception e)
                {
                    m_objBug.Log(e, false);
                }
            }
            m_objBug.Log("ConnectionManager IsInternetConnected", "Internet connection state is " + ((blnResult) & (m_blnConnected)));
            // Example: the host resolves but no connect has been recorded, so true & false gives
            // false; reachability alone is not enough.
            return ((blnResult) & (m_blnConnected));
        }
        /// <summary>
        /// its called after detecting devices has an error
        /// </summary>
        /// <param name="e"></param>
        private void OnDeviceDetectError(DeviceDetectEventArgs e)
        {
            // Detection errors are only logged; nothing is added to the devices list for that
            // bearer.
            m_objBug.Log("ConnectionManager dev_DeviceDetectError", "Error in device detection for bearer " + e.Bearer + ".");

        }
        /// <summary>
        /// invoked once detecting devices complete syccessfully
        /// </summary>
        /// <param name="e"></param>
        private void OnDeviceDetectSuccess(DeviceDetectEventArgs e)
        {
            // Null or empty arrays add nothing; every entry of a non-empty array is appended, so
            // results from all bearers accumulate in one list.
            if (e.Devices != null)
            {
                m_objBug.Log("ConnectionManager dev_DeviceDetectSuccess", "Device detection complete for bearer " + e.Bearer + ".");
                if (e.Devices.Length > 0)
                {
                    for (int intI = 0; intI < e.Devices.Length; intI++)
                        m_arrlstDevices.Add(e.Devices[intI]);
                }
            }
        }
        /// <summary>
        /// UI creation by VS.net for LI
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// indexer for quick access to the device table using the name of the device
        /// </summary>
        public Device this[string name]
        {
            // An unknown name gives null, as the Hashtable indexer does.
            get { return ((Device)deviceWrappers[name]); }
        }
	}
}
