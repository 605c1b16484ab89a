/*
 * Supplies fixed text keys for the interface. Every member is a static, get-only property whose
 * getter returns a string literal, and in all but one case that literal spells the property's own
 * name. Nothing here stores state, reads resources or translates anything. A caller reads a
 * property such as Common.Connect, receives "Connect" and passes that key on to whatever resolves
 * the displayed text. The values come from property getters rather than const fields, so each read
 * runs the getter in this assembly, and editing a literal changes what every caller receives
 * without those callers being rebuilt.
 */
using System;

namespace GallaRia.DotNet.Safari.Language
{
    /// <summary>
    /// The class holds no fields and no instance members, so every key is read through the type
    /// name, as in Common.Save. The class is not marked static, so new Common() compiles, but the
    /// object it makes exposes nothing the type does not. No member depends on another, so
    /// properties can be added, removed or reordered independently. Removing one turns each use of
    /// it into a compile error in any code compiled against this class, which finds every caller
    /// before a key is deleted.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Does nothing and sets nothing. No property reads instance data or relies on
        /// construction, so each key can be read whether or not an instance is ever made.
        /// </summary>
        public Common()
        {
        } 

        #region All SG TA Language Properties
	    
	    /// <summary>
	    /// Shows the shape every member follows: a getter whose only statement returns a literal.
	    /// It has no side effects, cannot throw, never returns null or an empty string, and yields
	    /// the same value on every call. The runtime interns identical string literals, so repeated
	    /// reads of About also return the same string instance, and there is nothing to gain from
	    /// caching it.
	    /// </summary>
	    public static string About { get{ return "About"; }}
        /// <summary>
        /// ActivationSuccess, ActivationTimeout, ActivatingDevice and ActivationPending are four
        /// separate keys despite their shared stem. Nothing in this class relates one to another or
        /// selects among them by state, so choosing the right one is the caller's job.
        /// DevActivated, UnableToActivate and ActivateStateChange, declared elsewhere, are likewise
        /// independent keys rather than variants of these.
        /// </summary>
        public static string ActivationSuccess { get{ return "ActivationSuccess"; }}
    	public static string ActivationTimeout { get{ return "ActivationTimeout"; }}
	    public static string ActivatingDevice { get{ return "ActivatingDevice"; }}
   	    public static string ActivationPending { get{ return "ActivationPending"; }}
    	public static string Address { get{ return "Address"; }} 
        /// <summary>
        /// AdHoc returns "AdHoc" and Ad_Hoc returns "Ad_Hoc", so they are two different keys even
        /// though they differ only by an underscore. Folding them into one property would change
        /// the key that callers of the removed property receive. Any text kept under the dropped
        /// key would then no longer be asked for.
        /// </summary>
        public static string AdHoc { get{ return "AdHoc"; }} 
        public static string Ad_Hoc { get{ return "Ad_Hoc"; }} 
    	public static string Administrator { get{ return "Administrator"; }} 
	    public static string AdminLogon { get{ return "AdminLogon"; }} 
	    public static string AdminLogoff { get{ return "AdminLogoff"; }} 
	    /// <summary>
	    /// AdminPwd_Msg and AdminPwd_MsgDesc are paired only by name. The Desc suffix is part of
	    /// the literal, and nothing here requires the two to be used together or in a given order.
	    /// </summary>
	    public static string AdminPwd_Msg { get{ return "AdminPwd_Msg"; }} 
	    public static string AdminPwd_MsgDesc { get{ return "AdminPwd_MsgDesc"; }} 
	    public static string Add_SMSCNo { get{ return "Add_SMSCNo"; }} 
	    public static string Add_SIMTelNo { get{ return "Add_SIMTelNo"; }} 
	    public static string AddToShortcutBar { get{ return "AddToShortcutBar"; }} 
	    public static string ApplicationName { get{ return "ApplicationName"; }} 
	    public static string Applications { get{ return "Applications"; }} 
	    public static string ApplicationsButtons { get{ return "ApplicationsButtons"; }} 
	    /// <summary>
	    /// SetMultiLangSMS sits among keys it shares no stem with. The declaration order of static
	    /// properties has no effect on behaviour, so the loose alphabetical runs in this class
	    /// carry no meaning the code relies on. A new key may be placed anywhere without changing
	    /// any other key.
	    /// </summary>
	    public static string SetMultiLangSMS { get{ return "SetMultiLangSMS"; }} 
    	public static string AlreadyConnected { get{ return "AlreadyConnected"; }} 
	    public static string AmendSMSSettings { get{ return "AmendSMSSettings"; }} 
	    public static string Answer { get{ return "Answer"; }} 
	    public static string ApplicationManager { get{ return "ApplicationManager"; }} 
	    public static string APN { get{ return "APN"; }} 
	    public static string AppOnStart { get{ return "AppOnStart"; }} 
	    public static string AskCreateCon {	get{ return "AskCreateCon";	}} 
	    public static string AskCloseCon { get{ return "AskCloseCon"; }} 
    	public static string AskExit { get{	return "AskExit";	}} 
	    public static string AskLocAtStartup { get{ return "AskLocAtStartup"; }} 
	    public static string AuthType { get{ return "AuthType"; }} 
	    public static string Authenticating { get{ return "Authenticating"; }} 
	    public static string Authentication	{ get{ return "Authentication";	}} 
	    public static string AuthenticationMode { get{ return "AuthenticationMode"; }} 
	    public static string Automatic { get{ return "Automatic"; }} 
	    public static string AutoUpdates { get{ return "AutoUpdates"; }} 
	    public static string AutoDNS { get{ return "AutoDNS"; }} 
    	public static string AutoWINSEnable { get{ return "AutoWINSEnable"; }} 
	    public static string AutoVPN { get{ return "AutoVPN"; }} 
	    public static string Back { get{ return "Back"; }} 
	    /// <summary>
	    /// Band_Selection and the three Band_Sel_ keys are plain properties with no shared base or
	    /// selector. A caller that reports an outcome picks the matching property itself, because
	    /// there is no method here that maps an outcome to a key.
	    /// </summary>
	    public static string Band_Sel_Successfully { get{ return "Band_Sel_Successfully"; }} 
        public static string Band_Sel_NetStatFail { get{ return "Band_Sel_NetStatFail"; }} 
        public static string Band_Sel_Error { get{ return "Band_Sel_Error"; }} 
        public static string Band_Selection { get{ return "Band_Selection"; }} 
	    public static string Bearer { get{ return "Bearer"; }} 
        public static string BeforeConSelProfile { get{ return "BeforeConSelProfile"; }} 
	    public static string Bespoke { get{ return "Bespoke"; }} 
	    public static string Browse	{ get{ return "Browse";	}} 
	    public static string Browser { get{ return "Browser"; }} 
	    public static string Bytes { get{ return "Bytes"; }} 
	    public static string BytesPerSec { get{ return "BytesPerSec"; }} 
    	public static string Change	{ get{ return "Change";	}} 
	    public static string Change_PIN_Codes { get{ return "Change_PIN_Codes"; }} 
	    public static string Change_Safari_Password { get{ return "Change_Safari_Password"; }} 
	    public static string CheckSelectedProfile { get{ return "CheckSelectedProfile"; }} 
	    public static string Close {get{ return "Close"; }} 
	    public static string ComposeSMS { get{ return "ComposeSMS"; }} 
	    public static string CompanyDet { get{ return "CompanyDet"; }} 
	    public static string ConfigGSM { get{ return "ConfigGSM"; }} 
	    public static string ConfigGPRS { get{ return "ConfigGPRS"; }} 
	    public static string ConfigSMS { get{ return "ConfigSMS"; }} 
	    public static string ConfigSIM { get{ return "ConfigSIM"; }} 
	    public static string Confirm { get{ return "Confirm"; }} 
	    public static string ConfirmSIMPIN { get{ return "ConfirmSIMPIN"; }} 
	    public static string Connect { get{ return "Connect"; }} 
	    public static string Connected { get{ return "Connected"; }} 
	    public static string Connecting { get{ return "Connecting"; }} 
	    public static string Connection { get{ return "Connection"; }} 
	    public static string ConnectionManager { get{ return "ConnectionManager"; }} 
	    public static string ConnectToServers { get{ return "ConnectToServers"; }} 
	    public static string ConnectToGPRS { get{ return "ConnectToGPRS"; }} 
	    public static string ConnectToLAN { get{ return "ConnectToLAN"; }} 
	    public static string ConnectToUMTS { get{ return "ConnectToUMTS"; }} 
	    public static string ConnectToWLAN { get{ return "ConnectToWLAN"; }} 
	    public static string ConnectToDIALUP { get{ return "ConnectToDIALUP"; }} 
	    public static string ConTimeout { get{ return "ConTimeout"; }} 
	    public static string ConCantBeMade { get{ return "ConCantBeMade"; }} 
    	/// <summary>
    	/// The Contacts_From_ and Contacts_To_ properties come in source and target pairs, one key
    	/// per direction per contact store. A caller offering an import or export choice reads one
    	/// property per entry. A new direction or store needs its own new property, as a later
    	/// Contacts_From_ key declared on its own shows.
    	/// </summary>
    	public static string Contacts_From_File {get{ return "Contacts_From_File"; }} 
    	public static string Contacts_From_Lotus_Notes { get{ return "Contacts_From_Lotus_Notes"; }} 
	    public static string Contacts_From_Outlook { get{ return "Contacts_From_Outlook"; }} 
	    public static string Contacts_From_SIM_Card { get{ return "Contacts_From_SIM_Card"; }} 
	    public static string Contacts_To_File { get{ return "Contacts_To_File"; }} 
	    public static string Contacts_To_Lotus_Notes { get{ return "Contacts_To_Lotus_Notes"; }} 
	    public static string Contacts_To_Outlook { get{ return "Contacts_To_Outlook"; }} 
	    public static string Contacts_To_SIM_Card { get{ return "Contacts_To_SIM_Card"; }} 
	    public static string Copy {get{ return "Copy"; }} 
	    public static string Copyright { get{ return "Copyright"; }} 
    	public static string Corporate { get{ return "Corporate"; }} 
	    /// <summary>
	    /// CouldNotAttachGPRS and CouldNotAttachGPRSMsg differ only by the Msg suffix, a pattern
	    /// also seen in AdminPwd_Msg, Email_LogMsg and Critical_Msg. Nothing here builds one key
	    /// from the other. A caller that appended "Msg" to a key itself would bypass these
	    /// properties and lose the compile-time check that the key exists.
	    /// </summary>
	    public static string CouldNotAttachGPRS { get{ return "CouldNotAttachGPRS"; }} 
	    public static string CouldNotAttachGPRSMsg { get{ return "CouldNotAttachGPRSMsg"; }} 
	    public static string Current_Log { get{ return "Current_Log"; }} 
	    public static string Current_Month { get{ return "Current_Month"; }} 
	    public static string Current_Session { get{ return "Current_Session"; }} 
	    public static string Cut {get{ return "Cut"; }} 
	    public static string Daily { get{ return "Daily"; }} 
	    public static string DefaultGateway { get{ return "DefaultGateway"; }} 
	    public static string DefConProfile { get{ return "DefConProfile"; }} 
	    public static string DefLocCon { get{ return "DefLocCon"; }} 
	    public static string Delete { get{ return "Delete"; }} 
	    public static string Device { get{ return "Device"; }} 
	    public static string DeviceType { get{ return "DeviceType"; }} 
	    public static string DeviceDriverVer { get{ return "DeviceDriverVer"; }} 
    	public static string DevActivated { get{ return "DevActivated"; }} 
	    public static string DevNotInitForGPRS { get{ return "DevNotInitForGPRS"; }} 
	    public static string DevNotInitForWLAN { get{ return "DevNotInitForWLAN"; }} 
	    public static string DHCPEnabled { get{ return "DHCPEnabled"; }} 
	    public static string DHCPServerAddress { get{ return "DHCPServerAddress"; }} 
    	public static string DialupInformation { get{ return "DialupInformation"; }} 
	    public static string Diagnostics { get{ return "Diagnostics"; }} 
	    public static string DiagInfoRetrieved { get{ return "DiagInfoRetrieved"; }} 
	    public static string DiagInfoSaved { get{ return "DiagInfoSaved"; }} 
	    public static string Dialup { get{ return "Dialup"; }} 
	    public static string Disable { get{ return "Disable"; }} 
	    public static string Disconnect { get{ return "Disconnect"; }} 
	    public static string Disconnected { get{ return "Disconnected"; }} 
	    public static string Disconnecting { get{ return "Disconnecting"; }} 
	    public static string DNSInformation { get{ return "DNSInformation"; }} 
	    public static string Domain { get{ return "Domain"; }} 
	    /// <summary>
	    /// DoUClose and DoUDisconnect are kept under these exact names. Here, as almost everywhere
	    /// in this class, the literal equals the identifier. That match is held only by convention,
	    /// because the compiler does not tie a property's name to the string its getter returns.
	    /// </summary>
	    public static string DoUClose {	get{	return "DoUClose";	}} 
	    public static string DoUDisconnect { get{ return "DoUDisconnect"; }} 
	    public static string Down { get{ return "Down"; }} 
	    public static string DUNConnectionError { get{ return "DUNConnectionError"; }} 
    	public static string Edit	{ get{ return "Edit";	}} 
	    public static string Edit_Bespoke_Applications { get{ return "Edit_Bespoke_Applications"; }} 
	    public static string Edit_Standard_Applications	{ get{ return "Edit_Standard_Applications";	}} 
    	public static string Edit_Shortcut_Bar { get{ return "Edit_Shortcut_Bar"; }} 
	    public static string Email_LogMsg { get{ return "Email_LogMsg"; }} 
	    public static string Email { get{ return "Email"; }} 
	    public static string EmptyAppPath { get{ return "EmptyAppPath"; }} 
	    public static string Enable { get{ return "Enable"; }} 
	    public static string Enable8021x { get{ return "Enable8021x"; }} 
	    public static string EnableAutoUpdates { get{ return "EnableAutoUpdates"; }} 
	    public static string EnableErrorLog { get{ return "EnableErrorLog"; }} 
	    public static string EnableDataCompression { get{ return "EnableDataCompression"; }} 
	    public static string EnableHeaderCompression { get{ return "EnableHeaderCompression"; }} 
	    /// <summary>
	    /// EnablePassword, EnableSessionLogs, EnableUsageStats and the other Enable keys are labels
	    /// only. They switch nothing on, and there is no setting behind them in this class to read
	    /// or change.
	    /// </summary>
	    public static string EnablePassword { get{ return "EnablePassword"; }} 
	    public static string EnableSessionLogs { get{ return "EnableSessionLogs"; }} 
	    public static string EnableUsageStats { get{ return "EnableUsageStats"; }} 
	    public static string Enter { get{ return "Enter"; }} 
	    /// <summary>
	    /// EnterSimPin, EnterNewSimPin, ConfirmSIMPIN, SIM_Pin and the later SIM_En_PIN write SIM
	    /// and PIN in different cases, and the literals keep each form. "EnterSimPin" and
	    /// "SIM_En_PIN" are therefore unrelated strings, and each prompt is resolved on its own.
	    /// </summary>
	    public static string EnterSimPin { get{ return "EnterSimPin"; }} 
	    public static string EnterMandatoryProfDet { get{ return "EnterMandatoryProfDet"; }} 
	    public static string EnterNewSimPin { get{ return "EnterNewSimPin"; }} 
	    public static string Error { get{ return "Error"; }} 
	    public static string ErrorWhileCon { get{ return "ErrorWhileCon"; }} 
	    public static string ErrorWhileConWLAN { get{ return "ErrorWhileConWLAN"; }} 
	    public static string ErrorInEmailLog { get{ return "ErrorInEmailLog"; }} 
	    public static string ErrorInGPRSCon { get{ return "ErrorInGPRSCon"; }} 
	    public static string ErrorInUMTSCon { get{ return "ErrorInUMTSCon"; }} 
	    public static string ErrorInProfileSave { get{ return "ErrorInProfileSave"; }} 
	    public static string ErrorInPrinting { get{ return "ErrorInPrinting"; }} 
    	public static string Error_Log_Msg { get{ return "Error_Log_Msg"; }} 
	    public static string Exit {get{ return "Exit"; }} 
	    public static string File { get{ return "File"; }} 
	    public static string FirmWare	{ get{ return "FirmWare"; }} 
	    public static string ForgotPwd { get{ return "ForgotPwd"; }} 
	    /// <summary>
	    /// Like every member, FoundNLocs takes no arguments. Any value the displayed text needs
	    /// must be supplied by the caller after the key is resolved, because nothing here formats
	    /// or substitutes.
	    /// </summary>
	    public static string FoundNLocs { get{ return "FoundNLocs"; }} 
    	public static string FrameWork { get{ return "FrameWork"; }} 
	    public static string FriendlyName { get{ return "FriendlyName"; }} 
	    public static string General { get{ return "General"; }} 
	    public static string GeneralSettings { get{ return "GeneralSettings"; }} 
	    public static string GenSearch { get{ return "GenSearch"; }} 
	    public static string GSMNotFoundZMSearching { get{ return "GSMNotFoundZMSearching"; }} 
	    public static string GPRS { get{ return "GPRS"; }} 
	    public static string GPRSRelSettings { get{ return "GPRSRelSettings"; }} 
	    public static string GPRS_UMTS { get{ return "GPRS_UMTS"; }} 
	    public static string GPRSInformation { get{ return "GPRSInformation"; }} 
	    /// <summary>
	    /// GPRS and UMTS each have three radio key families: the RUSure_ confirmations, the Switch_
	    /// labels and these _Suc results. When a radio or a step is added, each family needs its
	    /// own property, because none is generated from another.
	    /// </summary>
	    public static string GPRS_RadioOff_Suc { get{ return "GPRS_RadioOff_Suc"; }} 
	    public static string GPRS_RadioOn_Suc { get{ return "GPRS_RadioOn_Suc"; }} 
	    public static string UMTS_RadioOff_Suc { get{ return "UMTS_RadioOff_Suc"; }} 
	    public static string UMTS_RadioOn_Suc { get{ return "UMTS_RadioOn_Suc"; }} 
	    /// <summary>
	    /// The four GSM band keys are separate literals. A caller that presents them as a list
	    /// reads each property in turn, and each is resolved by its exact literal, underscores
	    /// included.
	    /// </summary>
	    public static string GSM850_GSM1900_USA { get{ return "GSM850_GSM1900_USA"; }} 
	    public static string GSM850_GSM900_USA { get{ return "GSM850_GSM900_USA"; }} 
	    public static string GSM900_DCS1800_Europe { get{ return "GSM900_DCS1800_Europe"; }} 
	    public static string GSM900_GSM1900_USA { get{ return "GSM900_GSM1900_USA"; }} 
	    public static string GUI_Help { get{ return "GUI_Help"; }} 
	    public static string Help {get{ return "Help"; }} 
	    public static string HelpSupport { get{ return "HelpSupport"; }} 
	    public static string SpeakWithHelpDesk { get{ return "SpeakWithHelpDesk"; }} 
	    public static string HiberDisCon { get{ return "HiberDisCon"; }} 
	    public static string HiberPref { get{ return "HiberPref"; }} 
	    public static string Home {	get{ return "Home";	}} 
	    public static string HomePage { get{ return "HomePage"; }} 
	    public static string Hours { get{ return "Hours"; }} 
	    public static string IM { get{ return "IM"; }} 
	    public static string IMEINo { get{ return "IMEINo"; }} 
	    public static string Import { get{ return "Import"; }} 
	    public static string Infrastructure { get{ return "Infrastructure"; }} 
	    public static string InitStatus { get{ return "InitStatus"; }} 
	    public static string InitializingDev { get{ return "InitializingDev"; }} 
	    public static string Internet { get{ return "Internet"; }} 
	    public static string InternetNotAvailable {	get{ return "InternetNotAvailable";	}} 
	    public static string Intranet { get{ return "Intranet"; }} 
	    public static string InvalidAppPath { get{ return "InvalidAppPath"; }} 
	    public static string InvalidOldPwd { get{ return "InvalidOldPwd"; }} 
	    public static string IPAddress { get{ return "IPAddress"; }} 
	    public static string IPAddressInformation {	get{ return "IPAddressInformation";	}} 
	    public static string IssuedBy {	get{ return "IssuedBy";	}} 
	    public static string IssuedTo {	get{ return "IssuedTo";	}} 
	    public static string IT_Support	{ get{ return "IT_Support"; }} 
	    public static string KB { get{ return "KB"; }} 
	    public static string KeyIndex {	get{ return "KeyIndex";	}} 
	    public static string KeyType { get{ return "KeyType"; }} 
	    public static string KeyValue { get{ return "KeyValue"; }} 
    	public static string LAN { get{ return "LAN"; }} 
	    public static string LastSession { get{ return "LastSession"; }} 
	    public static string LaunchOnWinStart { get{ return "LaunchOnWinStart"; }} 
	    public static string Location {	get{ return "Location";	}} 
	    public static string Locations { get{ return "Locations"; }} 
	    public static string LocSummary { get{ return "LocSummary"; }} 
	    public static string LocType {	get{ return "LocType";	}} 
	    public static string LicenseTerms {	get{	return "LicenseTerms";	}} 
	    public static string LoadingPlugins { get{ return "LoadingPlugins"; }} 
    	public static string LoadingUI { get{ return "LoadingUI"; }} 
	    public static string Loc_ProfileAlreadySelected { get{ return "Loc_ProfileAlreadySelected"; }} 
	    public static string Loc_ProfileMsg	{ get{ return "Loc_ProfileMsg";	}} 
	    public static string Location_Profiles { get{ return "Location_Profiles"; }} 
	    public static string Login { get{ return "Login"; }} 
	    public static string Log_Files { get{ return "Log_Files"; }} 
	    public static string Manual { get{ return "Manual"; }} 
	    public static string Messaging { get{ return "Messaging"; }} 
	    public static string MessagingButtons { get{ return "MessagingButtons"; }} 
	    /// <summary>
	    /// Minutes and Mins are two keys rather than one. So are MACAddr and MACAddress just below,
	    /// and UserName and User_Name further on. Each pair returns different literals, so they
	    /// stay separate lookups. Replacing one member of a pair with the other changes what every
	    /// caller of the replaced one receives.
	    /// </summary>
	    public static string Minutes { get{ return "Minutes"; }} 
	    public static string Mins { get{ return "Mins"; }} 
	    public static string MismatchedPwd { get{ return "MismatchedPwd"; }} 
	    public static string Modify	{ get{ return "Modify";	}} 
	    public static string Monthly { get{ return "Monthly"; }} 
	    public static string More { get{ return "More"; }} 
	    public static string MoreDevsPresent { get{ return "MoreDevsPresent"; }} 
	    public static string MsgClass {	get{ return "MsgClass";	}} 
	    public static string MsgValidOpt { get{ return "MsgValidOpt"; }} 
	    public static string MachineName { get{ return "MachineName"; }} 
 	    public static string MACAddr { get{ return "MACAddr"; }} 
	    public static string MACAddress { get{ return "MACAddress"; }} 
	    public static string MB { get{ return "MB"; }} 
	    public static string MMS { get{ return "MMS"; }} 
	    public static string Name {	get{ return "Name";	}} 
	    public static string Network_Selection { get{ return "Network_Selection"; }} 
	    public static string NetworkSel_ModeIs { get{ return "NetworkSel_ModeIs"; }} 
	    public static string New { get{ return "New"; }} 
	    public static string New_Messages {	get{ return "New_Messages";	}} 
	    public static string Next { get{ return "Next"; }} 
	    public static string OEMNotSupportedDevice { get{ return "OEMNotSupportedDevice"; }} 
	    public static string Office { get{ return "Office"; }} 
	    public static string Old { get{ return "Old"; }} 
	    public static string OneHour { get{ return "OneHour"; }} 
	    public static string OneDay { get{ return "OneDay"; }} 
	    public static string OneWeek { get{ return "OneWeek"; }} 
	    public static string OneMonth { get{ return "OneMonth"; }} 
	    public static string Online { get{ return "Online"; }} 
	    public static string Online_Support { get{ return "Online_Support"; }} 
	    public static string OpenMessages {	get{ return "OpenMessages";	}} 
	    public static string OperatingSystem { get{ return "OperatingSystem"; }} 
	    public static string OpMode { get{ return "OpMode"; }} 
	    public static string Optional {	get{ return "Optional";	}} 
	    public static string Packets { get{ return "Packets"; }} 
	    public static string Password {	get{ return "Password";	}} 
	    public static string PasswordChanged { get{ return "PasswordChanged"; }} 
	    public static string Paste { get{ return "Paste"; }} 
	    public static string PleaseEnterAgain {	get{ return "PleaseEnterAgain";	}} 
	    public static string PleaseEnterUName {	get{ return "PleaseEnterUName";	}} 
	    public static string PleaseEnterValidAnswers { get{ return "PleaseEnterValidAnswers"; }} 
	    public static string PleaseEnterValidLogin { get{ return "PleaseEnterValidLogin"; }} 
	    public static string PleaseEnterValidValue { get{ return "PleaseEnterValidValue"; }} 
	    public static string PleaseEnterProfName { get{ return "PleaseEnterProfName"; }} 
	    public static string PleaseEnterPwd { get{ return "PleaseEnterPwd"; }} 
	    public static string PleaseEnterAns1 { get{ return "PleaseEnterAns1"; }} 
	    public static string PleaseEnterAns2 { get{ return "PleaseEnterAns2"; }} 
	    public static string PleaseEnterAppName { get{ return "PleaseEnterAppName"; }} 
	    /// <summary>
	    /// Each of the five Please_Sel*_Profile prompts names one bearer. There is no lookup by
	    /// bearer, so code holding a bearer value maps it to a property itself; for example, a WLAN
	    /// case reads Please_SelWLAN_Profile and gets "Please_SelWLAN_Profile".
	    /// Please_SelLan_Profile writes Lan in mixed case, unlike LAN and ConnectToLAN, and its
	    /// literal keeps that spelling.
	    /// </summary>
	    public static string Please_SelGPRS_Profile { get{ return "Please_SelGPRS_Profile"; }} 
	    public static string Please_SelUMTS_Profile { get{ return "Please_SelUMTS_Profile"; }} 
	    public static string Please_SelWLAN_Profile { get{ return "Please_SelWLAN_Profile"; }} 
	    public static string Please_SelDialup_Profile { get{ return "Please_SelDialup_Profile"; }} 
	    public static string Please_SelLan_Profile { get{ return "Please_SelLan_Profile"; }} 
	    /// <summary>
	    /// PleaseSelectProvider and PleaseSelectBearer are spread over several lines but are the
	    /// same kind of member as the one-line properties: a single getter that returns its
	    /// literal.
	    /// </summary>
	    public static string PleaseSelectProvider
        {
            get { return "PleaseSelectProvider"; }
        }
        public static string PleaseSelectBearer
        {
            get { return "PleaseSelectBearer"; }
        }


        /// <summary>
        /// Please_Wait is the one member whose literal does not match its name. It returns
        /// "Please_wait" with a lower-case w, so that is the key callers receive. Code that derived
        /// keys from property names would arrive at "Please_Wait" here, a different string from the
        /// one the getter returns.
        /// </summary>
        public static string Please_Wait { get{ return "Please_wait"; }} 
	    public static string PostCode {	get{ return "PostCode";	}} 
	    public static string PredefSearch {	get{ return "PredefSearch";	}} 
	    public static string Preferences { get{ return "Preferences"; }} 
	    public static string PrevHiber { get{ return "PrevHiber"; }} 
	    public static string Previous_Logs { get{ return "Previous_Logs"; }} 
	    public static string PrevCons {	get{ return "PrevCons";	}} 
	    public static string Previous_Month { get{ return "Previous_Month"; }} 
	    public static string PRF_Startup { get{ return "PRF_Startup"; }} 
	    /// <summary>
	    /// PrimaryDNS and PrimaryWINS have counterparts, SecondaryDNS and SecondaryWINS, declared
	    /// much later. Position in the class has no effect, so the primary and secondary keys of
	    /// each pair are read independently.
	    /// </summary>
	    public static string PrimaryDNS { get{ return "PrimaryDNS"; }} 
	    public static string PrimaryWINS { get{ return "PrimaryWINS"; }} 
	    public static string PrintResults {	get{ return "PrintResults";	}} 
	    public static string ProductID { get{ return "ProductID"; }} 
	    public static string Professional { get{ return "Professional"; }} 
	    public static string Profile { get{ return "Profile"; }} 
	    public static string ProfileName { get{ return "ProfileName"; }} 
	    public static string ProfileAlreadyExists {	get{ return "ProfileAlreadyExists";	}} 
	    public static string Profile_Manager { get{ return "Profile_Manager"; }} 
	    public static string Provider {	get{ return "Provider";	}} 
	    public static string PublicWiFiCon { get{ return "PublicWiFiCon"; }} 
	    /// <summary>
	    /// Enter_PUK is one of several PUK keys, alongside SIM_PUK_Reqd, SIM_PUK_Digit_4,
	    /// SIM_En_PUK and SIM_Inv_Pin_Puk further down. They return distinct literals, so the text
	    /// shown for a PUK prompt depends on which property the caller reads.
	    /// </summary>
	    public static string Enter_PUK { get{ return "Enter_PUK"; }} 
	    public static string EnumDevs { get{ return "EnumDevs"; }} 
	    public static string Environment { get{ return "Environment"; }} 
	    public static string Query { get{ return "Query"; }} 
	    public static string QueryingNetworks { get{ return "QueryingNetworks"; }} 
	    public static string Question {	get{	return "Question";	}} 
	    public static string Rate {	get{ return "Rate";	}} 
	    public static string Receive { get{ return "Receive"; }} 
	    public static string ReconfSimEnable { get{ return "ReconfSimEnable"; }} 
	    public static string ReconfSimDisable { get{ return "ReconfSimDisable"; }} 
	    public static string ReconfSimChange { get{ return "ReconfSimChange"; }} 
	    public static string ReqSIMAuth { get{ return "ReqSIMAuth"; }} 
	    public static string ReqStatus { get{ return "ReqStatus"; }} 
	    public static string Roaming { get{ return "Roaming"; }} 
	    /// <summary>
	    /// The six RUSure_ keys pair an Off and an On variant for each radio. The suffix is part of
	    /// the literal, so turning a radio on or off means reading a different property, not
	    /// passing a flag.
	    /// </summary>
	    public static string RUSure_GPRSRadOff { get{ return "RUSure_GPRSRadOff"; }} 
	    public static string RUSure_GPRSRadOn {	get{ return "RUSure_GPRSRadOn";	}} 
	    public static string RUSure_UMTSRadOff { get{ return "RUSure_UMTSRadOff"; }} 
	    public static string RUSure_UMTSRadOn {	get{ return "RUSure_UMTSRadOn";	}} 
	    public static string RUSure_WLANRadOff { get{ return "RUSure_WLANRadOff"; }} 
	    public static string RUSure_WLANRadOn {	get{ return "RUSure_WLANRadOn";	}} 
	    public static string Save {	get{ return "Save";	}} 
	    public static string StdAppMsg { get{ return "StdAppMsg"; }} 
	    public static string Select	{ get{ return "Select";	}} 
	    public static string Select_All	{ get{ return "Select_All";	}} 
	    public static string SelSearchMode { get{ return "SelSearchMode"; }} 
    	public static string Sent { get{ return "Sent"; }} 
	    public static string Settings {	get{ return "Settings";	}} 
	    public static string Shortcut_Bar {	get{ return "Shortcut_Bar";	}} 
	    public static string Signature { get{ return "Signature"; }} 
	    public static string SignalStrength { get{ return "SignalStrength"; }} 
	    public static string SSID {	get{ return "SSID";	}} 
	    public static string SIM_Pin { get{ return "SIM_Pin"; }} 
	    public static string SIM_PIN_Reqd { get{ return "SIM_PIN_Reqd"; }} 
	    public static string SIM_PUK_Reqd {	get{ return "SIM_PUK_Reqd";	}} 
	    public static string SIM_Not_Found { get{ return "SIM_Not_Found"; }} 
	    public static string SMS { get{ return "SMS"; }} 
	    public static string SMSCNo { get{ return "SMSCNo"; }} 
	    public static string Standard {	get{ return "Standard";	}} 
	    public static string StandDisCon { get{ return "StandDisCon"; }} 
	    public static string StandardProfSel { get{ return "StandardProfSel"; }} 
	    public static string ProfessionalProfSel { get{ return "ProfessionalProfSel"; }} 
	    public static string State { get{ return "State"; }} 
	    public static string StayInZone { get{ return "StayInZone"; }} 
	    public static string StreetAddr { get{ return "StreetAddr"; }} 
	    /// <summary>
	    /// The STR_ERR_ keys carry the suffixes BOOL, INT, FLOAT and ENUM, and like the rest they
	    /// are just strings. No parsing or validation happens here. Choosing the key that matches a
	    /// failed conversion is left to the code doing the conversion.
	    /// </summary>
	    public static string STR_ERR_BOOL {	get{ return "STR_ERR_BOOL";	}} 
	    public static string STR_ERR_INT { get{ return "STR_ERR_INT"; }} 
	    public static string STR_ERR_FLOAT { get{ return "STR_ERR_FLOAT"; }} 
	    public static string STR_ERR_ENUM {	get{ return "STR_ERR_ENUM";	}} 
	    public static string SubnetMask { get{ return "SubnetMask"; }} 
	    public static string Support { get{ return "Support"; }} 
	    /// <summary>
	    /// The Switch_ label keys name the radios in a longer form than the RUSure_ keys do for the
	    /// same radios. For example, Switch_WLAN_802_11_Radio_Off sits beside RUSure_WLANRadOff, so
	    /// the two families cannot be derived from one another by string substitution.
	    /// </summary>
	    public static string Switch_GSM_GPRS_Radio_off { get{ return "Switch_GSM_GPRS_Radio_off"; }} 
	    public static string Switch_GSM_GPRS_Radio_on {	get{ return "Switch_GSM_GPRS_Radio_on";	}} 
	    public static string Switch_Locations { get{ return "Switch_Locations"; }} 
	    public static string SwitchNetworks	{ get{ return "SwitchNetworks";	}} 
	    public static string Switch_UMTS_Radio_off { get{ return "Switch_UMTS_Radio_off"; }} 
	    public static string Switch_UMTS_Radio_on {	get{ return "Switch_UMTS_Radio_on";	}} 
	    public static string Switch_WLAN_802_11_Radio_Off {	get{ return "Switch_WLAN_802_11_Radio_Off";	}} 
	    public static string Switch_WLAN_802_11_Radio_On { get{ return "Switch_WLAN_802_11_Radio_On"; }} 
	    public static string TCPIP { get{ return "TCPIP"; }} 
	    public static string TCPIPSettings {	get{ return "TCPIPSettings";	}} 
	    public static string Telephone { get{ return "Telephone"; }} 
	    public static string Time_Connected { get{ return "Time_Connected"; }} 
	    public static string Topics { get{ return "Topics"; }} 
	    public static string Total { get{ return "Total"; }} 
	    public static string Undo {	get{ return "Undo";	}} 
	    public static string Upgrade { get{ return "Upgrade"; }} 
	    public static string UpgradeTrial {	get{ return "UpgradeTrial";	}} 
	    public static string Usage_Data { get{ return "Usage_Data"; }} 
	    public static string UsageExported { get{ return "UsageExported"; }} 
	    public static string UseClientCert { get{ return "UseClientCert"; }} 
	    public static string UseDef_SMSCNo { get{ return "UseDef_SMSCNo"; }} 
	    public static string UseDifUserName { get{ return "UseDifUserName"; }} 
	    public static string UseSimCertSel {get{ return "UseSimCertSel"; }} 
	    public static string UseMySmartCard { get{ return "UseMySmartCard"; }} 
	    public static string User_Domain { get{ return "User_Domain"; }} 
	    public static string User_Guide { get{ return "User_Guide"; }} 
	    public static string UserName {	get{ return "UserName";	}} 
	    public static string User_Name { get{ return "User_Name"; }} 
	    public static string UserSecurityInformation { get{ return "UserSecurityInformation"; }} 
        public static string View { get { return "View"; } } 
	    public static string Volume { get{ return "Volume"; }} 
        public static string Version { get { return "Version"; } } 
	    public static string VersionExpired { get{ return "VersionExpired"; }} 
	    public static string Value { get{ return "Value"; }} 
	    public static string ValidServerCert { get{ return "ValidServerCert"; }} 
	    public static string VPN { get{ return "VPN"; }} 
	    public static string Web { get{ return "Web"; }} 
	    public static string WebAct { get{ return "WebAct"; }} 
	    public static string Weekly { get{ return "Weekly"; }} 
	    public static string WhenConnecting	{ get{ return "WhenConnecting";	}} 
	    public static string WiFiFinder { get{ return "WiFiFinder"; }} 
	    public static string WINSInformation { get{ return "WINSInformation"; }} 
	    public static string WLAN {	get{ return "WLAN";	}} 
	    public static string WLANInformation { get{ return "WLANInformation"; }} 
	    /// <summary>
	    /// WLAN_ProfErr_1 to WLAN_ProfErr_7 are seven separate properties, not an indexed set. Code
	    /// holding an error number must map it itself: number 3 goes to WLAN_ProfErr_3 and yields
	    /// "WLAN_ProfErr_3", and a number outside 1 to 7 has no property here. Building the key as
	    /// "WLAN_ProfErr_" plus the number gives the same strings but bypasses the compile-time
	    /// check.
	    /// </summary>
	    public static string WLAN_ProfErr_1	{ get{ return "WLAN_ProfErr_1";	}} 
	    public static string WLAN_ProfErr_2 { get{ return "WLAN_ProfErr_2"; }} 
	    public static string WLAN_ProfErr_3	{ get{ return "WLAN_ProfErr_3";	}} 
	    public static string WLAN_ProfErr_4 { get{ return "WLAN_ProfErr_4"; }} 
	    public static string WLAN_ProfErr_5 { get{ return "WLAN_ProfErr_5"; }} 
	    public static string WLAN_ProfErr_6 { get{ return "WLAN_ProfErr_6"; }} 
	    public static string WLAN_ProfErr_7 { get{ return "WLAN_ProfErr_7"; }} 
	    public static string You_have {	get{ return "You_have";	}} 
	    public static string Zafari	{ get{ return "Zafari";	}} 
	    public static string Zafari_Prefs {	get{ return "Zafari_Prefs";	}} 
	    public static string Zafari_Toolkit	{ get{ return "Zafari_Toolkit";	}} 
	    public static string ZipCode { get{ return "ZipCode"; }}
    	public static string Yes { get{ return "Yes"; }}
        public static string No { get { return "No"; } }
        public static string NoDefSelected { get { return "NoDefSelected"; } }
		/// <summary>
		/// The NTS_ keys are read one at a time like every other member. The shared prefix is only
		/// part of each literal and groups nothing in code. Short of reflecting over property
		/// names, there is no way here to list all NTS_ keys.
		/// </summary>
		public static string NetBeforeWLANLocator { get{ return "NetBeforeWLANLocator"; }}
		public static string No_Signal { get{ return "No_Signal"; }}
		public static string NTS_NetNm { get{ return "NTS_NetNm"; }}
		public static string NTS_ShtNm { get{ return "NTS_ShtNm"; }}
		public static string NTS_Status { get{ return "NTS_Status"; }}
		public static string NTS_MCC { get{ return "NTS_MCC"; }}
		public static string NTS_MNC { get{ return "NTS_MNC"; }}
		public static string NTS_Network { get{ return "NTS_Network"; }}
		public static string NetAuth { get{ return "NetAuth"; }}
		public static string Network { get{ return "Network"; }}
		public static string NetworkMode { get{ return "NetworkMode"; }}
		public static string NetCLRVer { get{ return "NetCLRVer"; }}
		public static string NTS_Error_LstNw { get{ return "NTS_Error_LstNw"; }}
		public static string NTS_Error_SelNw { get{ return "NTS_Error_SelNw"; }}
		public static string NTS_Error_SelNwMd { get{ return "NTS_Error_SelNwMd"; }}
		public static string NTS_Forbidden { get{ return "NTS_Forbidden"; }}
		public static string NTS_Unknown { get{ return "NTS_Unknown"; }}
		public static string NTS_Weak { get{ return "NTS_Weak"; }}
		public static string NTS_Error_NoNetworkSelected { get{ return "NTS_Error_NoNetworkSelected"; }}
		public static string NTS_Selected { get{ return "NTS_Selected"; }}

	    /// <summary>
	    /// Ok, Cancel, Retry, Abort and Ignore are scattered through this block rather than kept
	    /// together. They return independent keys, so code that builds a dialog from them reads
	    /// each property by name and sets the button order itself.
	    /// </summary>
	    public static string Ok	{ get{ return "Ok"; }}
	    public static string FAQ { get{ return "FAQ"; }}
	    public static string FetchDevInfo { get{ return "FetchDevInfo"; }}
	    public static string SysInfo { get{ return "SysInfo"; }}
	    public static string License { get{ return "License"; }}
	    public static string BuyNow	{ get{ return "BuyNow";	}}
	    public static string Ignore	{ get{ return "Ignore";	}}
	    public static string ResetConnectivity { get{ return "ResetConnectivity"; }}
	    public static string Retry { get{ return "Retry"; }}
	    public static string RetrievingDiag { get{ return "RetrievingDiag"; }}
	    public static string Abort {get{ return "Abort"; }}
	    /// <summary>
	    /// ContactAlreadyExists, NewContactAlreadyExists and ExportContacts_AlreadyExists are three
	    /// distinct keys with similar stems. Whichever one a caller reads decides the entry used.
	    /// They are not interchangeable at the key level, even if the texts behind them happen to
	    /// match.
	    /// </summary>
	    public static string ContactAlreadyExists { get{ return "ContactAlreadyExists"; }}
	    public static string ImportFailed { get{ return "ImportFailed"; }}
	    public static string ContactsSaved { get{ return "ContactsSaved"; }}
	    public static string UnableToActivate { get{ return "UnableToActivate"; }}
	    public static string UMTS { get{ return "UMTS"; }}
	    public static string UnRecognizedFormat { get{ return "UnRecognizedFormat"; }}
	    public static string ImportExportTitle { get{ return "ImportExportTitle"; }}
	    public static string Cancel	{ get{ return "Cancel";	}}
	    public static string Call {	get{ return "Call";	}}
	    public static string CanNotImport { get{ return "CanNotImport"; }}
	    public static string Category {	get{ return "Category";	}}
	    public static string City {	get{ return "City";	}}
	    public static string Country { get{ return "Country"; }}
	    public static string Coverage {	get{ return "Coverage";	}}
	    public static string StartTransfer { get{ return "StartTransfer"; }}
	    public static string ExpiresOn {	get{ return "ExpiresOn";	}}
	    public static string Export	{ get{ return "Export";	}}
	    public static string ExportButton {	get{ return "ExportButton";	}}
	    public static string ContactsList { get{ return "ContactsList"; }}
	    public static string AtleastOneContact { get{ return "AtleastOneContact"; }}
	    public static string AttachingToNetwork { get{ return "AttachingToNetwork"; }}
	    /// <summary>
	    /// ExportSuccessfull and ExportFailed are returned exactly as written. Renaming a property
	    /// updates every caller at compile time and leaves the key alone. Changing the literal
	    /// changes the key every caller receives while everything still compiles.
	    /// </summary>
	    public static string ExportSuccessfull { get{ return "ExportSuccessfull"; }}
	    public static string ExportFailed {	get{ return "ExportFailed";	}}
	    public static string SalesForce { get{ return "SalesForce"; }}
	    /// <summary>
	    /// SMS_SendSMS, SMS_Send, Send_SMS and SENDSMS_Send are four different keys about sending,
	    /// declared in different places. Their literals differ in word order and case, so they are
	    /// four lookups, and a caller that switches from one to another changes the text it shows.
	    /// </summary>
	    public static string SMS_SendSMS {get{ return "SMS_SendSMS";	}}
        public static string SMS_Inbox { get{ return "SMS_Inbox"; }}
        public static string SMS_Outbox { get{ return "SMS_Outbox"; }}
        public static string SMS_Draft { get{ return "SMS_Draft"; }}
        public static string SMS_SentItems { get{ return "SMS_SentItems"; }}
        public static string SMS_DeleteItems { get{ return "SMS_DeleteItems"; }}
        public static string SMS_Updates { get{ return "SMS_Updates"; }}
    	public static string SMS_Shortcuts { get{ return "SMS_Shortcuts"; }}
	    public static string SMS_From {	get{ return "SMS_From";	}}
	    public static string SMS_To { get{ return "SMS_To"; }}
    	public static string SearchingGSM {	get{ return "SearchingGSM";	}}
	    public static string SecondaryDNS {	get{ return "SecondaryDNS";	}}
	    public static string SecondaryWINS { get{ return "SecondaryWINS"; }}
	    public static string Security {	get{ return "Security";	}}
	    public static string SecurityRelSettings { get{ return "SecurityRelSettings"; }}
	    public static string SelAppProfileOption { get{ return "SelAppProfileOption"; }}
	    public static string SelBearerCreateProfile { get{ return "SelBearerCreateProfile"; }}
	    public static string SelDevs { get{ return "SelDevs"; }}
	    public static string SelectingNetwork {	get{ return "SelectingNetwork";	}}
	    public static string SelectLocation { get{ return "SelectLocation"; }}
	    public static string SelLogBeforeEmail { get{ return "SelLogBeforeEmail"; }}
	    /// <summary>
	    /// The SENDSMS_ keys use an upper-case prefix distinct from the SMS_ keys. SENDSMS_Outbox
	    /// and SMS_Outbox return "SENDSMS_Outbox" and "SMS_Outbox", so they remain separate
	    /// entries.
	    /// </summary>
	    public static string SENDSMS_Message { get{ return "SENDSMS_Message"; }}
	    public static string SENDSMS_New { get{ return "SENDSMS_New"; }}
	    public static string SENDSMS_Save { get{ return "SENDSMS_Save"; }}
	    public static string SENDSMS_FolderList { get{ return "SENDSMS_FolderList"; }}
	    public static string SENDSMS_Title { get{ return "SENDSMS_Title"; }}
	    public static string SENDSMS_SendMsgTo { get{ return "SENDSMS_SendMsgTo"; }}
	    public static string SENDSMS_Send {	get{ return "SENDSMS_Send";	}}
	    public static string SENDSMS_SentQuestion {	get{ return "SENDSMS_SentQuestion";	}}
	    public static string SENDSMS_Outbox	{ get{ return "SENDSMS_Outbox";	}}
	    public static string Services {	get{ return "Services";	}}
	    public static string Session { get{ return "Session"; }}
	    public static string SessionLogs { get{ return "SessionLogs"; }}
	    public static string SetAsDefault {	get{ return "SetAsDefault";	}}
	    public static string SetPriority { get{ return "SetPriority"; }}
       
        /// <summary>
        /// The ImportStatus_ keys share a prefix, but nothing in the code orders or links them. A
        /// caller that shows them in sequence keeps track of that sequence itself.
        /// </summary>
        public static string ImportStatus_Procesing { get{ return "ImportStatus_Procesing"; }}
        public static string ImportStatus_Title { get{ return "ImportStatus_Title"; }}
        public static string ImportStatus_Comparing { get{ return "ImportStatus_Comparing"; }}
        public static string ImportStatus_Importing { get{ return "ImportStatus_Importing"; }}
        public static string ImportStatus_Start { get{ return "ImportStatus_Start"; }}
        public static string ImportStatus_Cancel { get{ return "ImportStatus_Cancel"; }}
        public static string ImportStatus_Before_Start { get{ return "ImportStatus_Before_Start"; }}
       
        /// <summary>
        /// The PhoneBookUpdate_ keys are independent of the ImportStatus_ and ExportContacts_ keys
        /// around them. Each prefix is only text inside the literals, and no code here treats a
        /// prefix as a group.
        /// </summary>
        public static string PhoneBookUpdate_Title { get{ return "PhoneBookUpdate_Title"; }}
        public static string PhoneBookUpdate_Out_Update { get{ return "PhoneBookUpdate_Out_Update"; }}
        public static string PhoneBookUpdate_SIM_Update { get{ return "PhoneBookUpdate_SIM_Update"; }}
        public static string PhoneBookUpdate_LNUpdate { get{ return "PhoneBookUpdate_LNUpdate"; }}
       
        public static string ExportContact_ExportinProgress { get{ return "ExportContact_ExportinProgress"; }}



        /// <summary>
        /// This block leaves out the spaces around braces used elsewhere, which changes nothing.
        /// WLAN_Connected and WLAN_Disconnected are separate from the general Connected and
        /// Disconnected keys, so WLAN text and other bearer text come from different entries.
        /// </summary>
        public static string WLAN_Double_Click{get{ return "WLAN_Double_Click";}}
        public static string WLAN_Scan_Button{get{ return "WLAN_Scan_Button";}}
        public static string WLAN_Scan_Progress{get{ return "WLAN_Scan_Progress";}}
        public static string WLAN_Prof_AP{get{ return "WLAN_Prof_AP";}}
        public static string WLAN_Scanning{get{ return "WLAN_Scanning";}}
        public static string WLAN_ConnectTO{get{ return "WLAN_ConnectTO";}}
        public static string WLAN_AP_Problem{get{ return "WLAN_AP_Problem";}}
        public static string WLAN_Connected{get{ return "WLAN_Connected";}}
        public static string WLAN_Default{get{ return "WLAN_Default";}}
        /// <summary>
        /// WLAN_Mbps, DataMB and DataKB return keys only. No unit conversion or number formatting
        /// happens in this class. They are distinct from the plain Bytes and BytesPerSec keys, so
        /// switching which one a caller reads changes the entry used, not any arithmetic.
        /// </summary>
        public static string WLAN_Mbps{get{ return "WLAN_Mbps";}}
        public static string WLAN_Disconnected{get{ return "WLAN_Disconnected";}}
        public static string WLAN_Locate { get { return "WLAN_Locate"; } }
        public static string WLANLocator { get { return "WLANLocator"; } }
        public static string WLANSecurity { get { return "WLANSecurity"; } }
        public static string DataEncr { get { return "DataEncr"; } }
        public static string DataMB{get{ return "DataMB";}}
        public static string DataKB{get{ return "DataKB";}}


        /// <summary>
        /// SMS_Save and the three SMS_ error keys are separate properties. The caller chooses among
        /// the error keys itself, since nothing here inspects an outcome.
        /// </summary>
        public static string SMS_Save { get { return "SMS_Save"; } }
        public static string SMS_Validity_Error { get { return "SMS_Validity_Error";}}
        public static string SMS_Setting_Error { get { return "SMS_Setting_Error";}}
        public static string SMS_Getting_Error { get { return "SMS_Getting_Error";}}


        /// <summary>
        /// The SIM_ block holds success and error pairs such as SIM_PIN_En_Suc and
        /// SIM_PIN_En_Error, or SIM_PIN_Ds_Suc and SIM_PIN_Ds_Error. Each pair is two properties,
        /// so code reporting an outcome branches to read one or the other. SIM_Digit and
        /// SIM_Digit_4 return different literals too, and the 4 is only part of the key text.
        /// </summary>
        public static string SIM_Digit { get { return "SIM_Digit"; } }
        public static string SIM_Digit_4 { get { return "SIM_Digit_4"; } }
        public static string SIM_PUK_Digit_4 { get { return "SIM_PUK_Digit_4"; } }
        public static string SIM_PIN_MissMtch { get { return "SIM_PIN_MissMtch"; } }
        public static string SIM_Enabled { get { return "SIM_Enabled"; } }
        public static string SIM_Enable_Error { get { return "SIM_Enable_Error"; } }
        public static string SIM_Enter_Error { get { return "SIM_Enter_Error"; } }
        public static string SIM_Enter_Valid_Pin { get { return "SIM_Enter_Valid_Pin"; } }
        public static string SIM_Ivalid_Pin { get { return "SIM_Ivalid_Pin"; } }
        public static string SIM_PIN_En_Error { get { return "SIM_PIN_En_Error"; } }
        public static string SIM_PIN_Ds_Error { get { return "SIM_PIN_Ds_Error"; } }
        public static string SIM_PIN_Ds_Suc { get { return "SIM_PIN_Ds_Suc"; } }
        public static string SIM_PIN_En_Suc { get { return "SIM_PIN_En_Suc"; } }
        public static string SIM_PIN_CH_Suc { get { return "SIM_PIN_CH_Suc"; } }
        public static string SIM_PIN_CH_Error { get { return "SIM_PIN_CH_Error"; } }
        public static string SIM_En_PUK { get { return "SIM_En_PUK"; } }
        public static string SIM_En_PIN { get { return "SIM_En_PIN"; } }
        public static string SIM_Inv_Pin_Puk { get { return "SIM_Inv_Pin_Puk"; } }

        //pwdRetrieve
        public static string YrBirthDate { get { return "YrBirthDate"; } }
        /// <summary>
        /// The Yr keys are thirteen independent properties with no collection over them. Code that
        /// offers them as choices lists each property by name. Adding another choice means a new
        /// property here and a change to any list that offers them.
        /// </summary>
        public static string YrDrvLicense { get { return "YrDrvLicense"; } }
        public static string YrFavActor { get { return "YrFavActor"; } }
        public static string YrFavActress { get { return "YrFavActress"; } }
        public static string YrFavAnimal { get { return "YrFavAnimal"; } }
        public static string YrFavCity { get { return "YrFavCity"; } }
        public static string YrFavColor { get { return "YrFavColor"; } }
        public static string YrFavFlower { get { return "YrFavFlower"; } }
        public static string YrFavSong { get { return "YrFavSong"; } }
        public static string YrFirstCar { get { return "YrFirstCar"; } }
        public static string YrMotherName { get { return "YrMotherName"; } }
        public static string YrPlaceBirth { get { return "YrPlaceBirth"; } }
        public static string YrSecNumber { get { return "YrSecNumber"; } }
      
        public static string ExportContacts_AlreadyExists{get{ return "ExportContacts_AlreadyExists"; }}

        /// <summary>
        /// ExportContacts_CN_Overflow, ExportContacts_CP_Overflow and ExportContacts_SIM_Overflow
        /// keep their short tags inside each literal. A caller reads the matching property. Nothing
        /// here checks capacity or counts entries.
        /// </summary>
        public static string ExportContacts_CN_Overflow { get { return "ExportContacts_CN_Overflow"; } }
        public static string ExportContacts_CP_Overflow { get { return "ExportContacts_CP_Overflow"; } }
        public static string ExportContacts_SIM_Overflow { get { return "ExportContacts_SIM_Overflow"; } }
        public static string ExportingContacts { get { return "ExportingContacts"; } }

        
        public static string Send_Email { get { return "Send_Email"; } }

        public static string Send_SMS { get { return "Send_SMS"; } }
        public static string SendSMS_Close { get { return "SendSMS_Close"; } }
        public static string SMS_Delete { get { return "SMS_Delete"; } }
        public static string SMS_Forward { get { return "SMS_Forward"; } }
        public static string SMS_All { get { return "SMS_All"; } }
        public static string SMS_DeleteAll_Message { get { return "SMS_DeleteAll_Message"; } }
        /// <summary>
        /// WScan_Scan, WScan_ReScan and WiFiSearch have no link to each other in code. These WScan_
        /// keys and the WScan_ column keys further down share only the prefix text.
        /// WLAN_Scanning_ERROR keeps its upper-case suffix in the literal.
        /// </summary>
        public static string WScan_Scan { get { return "WScan_Scan"; } }
        public static string WiFiSearch { get { return "WiFiSearch"; } }
        public static string WScan_ReScan { get { return "WScan_ReScan"; } }
        public static string WLAN_Scanning_ERROR { get { return "WLAN_Scanning_ERROR"; } }
        public static string WLAN_Radio { get { return "WLAN_Radio"; } }
        public static string WLAN_Scanning_Connect { get { return "WLAN_Scanning_Connect"; } }
        

        /// <summary>
        /// The Aboutus_ keys return identifiers only. None of them holds contact details, so the
        /// texts shown under them are not stored in this class, and changing those texts needs no
        /// change here.
        /// </summary>
        public static string Aboutus_ContactInfo_Title { get { return "Aboutus_ContactInfo_Title"; } }
        public static string Aboutus_Internet { get { return "Aboutus_Internet"; } }
        public static string Aboutus_Email { get { return "Aboutus_Email"; } }
        

        public static string Aboutus_PostalAddress_Title { get { return "Aboutus_PostalAddress_Title"; } }
        public static string Aboutus_PostalAddress_Detail { get { return "Aboutus_PostalAddress_Detail"; } }
        /// <summary>
        /// Encryption, EncryptionRelSettings and EncryptionLength are separate from the WEP_ keys
        /// declared later. A label for an encryption length has two distinct keys available,
        /// EncryptionLength and WEP_EncLength, and callers get a different literal from each.
        /// </summary>
        public static string Encryption { get { return "Encryption"; } }
        public static string EncryptionRelSettings { get { return "EncryptionRelSettings"; } }
        public static string EncryptionLength { get { return "EncryptionLength"; } }

        /// <summary>
        /// End_User_Licence and LicenseTerms spell the same word differently inside their literals,
        /// and both differ from License. Each is its own key, so a caller uses the property it
        /// means rather than building one from another.
        /// </summary>
        public static string End_User_Licence { get { return "End_User_Licence"; } }
        public static string System_Info { get { return "System_Info"; } }
        public static string Zafari_Licence_Copy { get { return "Zafari_Licence_Copy"; } }
        public static string Reg_No { get { return "Reg_No"; } }

       

        /// <summary>
        /// The help-topic keys from here to Overview are separate properties with no order or
        /// hierarchy in code. A help menu built from them sets its own order. Search and
        /// SearchResults are general keys that nothing here ties to help.
        /// </summary>
        public static string GUIHelpSupportCenter { get { return "GUIHelpSupportCenter"; } }
        public static string Search { get { return "Search"; } }
        public static string SearchResults { get { return "SearchResults"; } }
        public static string ZafariMobileProfessional { get { return "ZafariMobileProfessional"; } }
        public static string ZafariMobileStandard { get { return "ZafariMobileStandard"; } }
        public static string ZafariMobileCallabex { get { return "ZafariMobileCallabex"; } }
        public static string ZafariMobileVersion { get { return "ZafariMobileVersion"; } }
        public static string ZafariMobileCloud { get { return "ZafariMobileCloud"; } }
        public static string ZafariMobileLightspeed { get { return "ZafariMobileLightspeed"; } }

        public static string PickHelpTopic { get { return "PickHelpTopic"; } }
        public static string ZafariProfessionalIntroduction { get { return "ZafariProfessionalIntroduction"; } }
        public static string ZafariMobileBasics { get { return "ZafariMobileBasics"; } }
        public static string ZafariMobileCom { get { return "ZafariMobileCom"; } }
        public static string SecurityPrivacy { get { return "SecurityPrivacy"; } }
        public static string AdditionalInformation { get { return "AdditionalInformation"; } }
        /// <summary>
        /// The trial keys hold no dates or durations. They are fixed keys, and the getters take no
        /// arguments, so any remaining time shown with them must be supplied by the caller.
        /// </summary>
        public static string TrialUpgradeSuccess { get { return "TrialUpgradeSuccess"; } }
        public static string TrialUpgradeFailure { get { return "TrialUpgradeFailure"; } }
        public static string TrialWillExpire { get { return "TrialWillExpire"; } }
        public static string TrialWillExpireNextTwentyFour { get { return "TrialWillExpireNextTwentyFour"; } }
        public static string Troubleshooting { get { return "Troubleshooting"; } }
        public static string TrustedCAs { get { return "TrustedCAs"; } }
        public static string Using_Zafari_Mobile { get { return "Using_Zafari_Mobile"; } }
        public static string Glossary { get { return "Glossary"; } }
        public static string Installation { get { return "Installation"; } }
        public static string InstanceRunning { get { return "InstanceRunning"; } }
        public static string GettingProfInfo { get { return "GettingProfInfo"; } }
        public static string Getting_Started { get { return "Getting_Started"; } }
        public static string Overview { get { return "Overview"; } }



        /// <summary>
        /// The phone-book keys pair an action with its outcome: NewContact with NewContactSuccess,
        /// and UpdateContact with ContactUpdateSuccess. Appending "Success" to "NewContact" gives
        /// the first outcome key. Appending it to "UpdateContact" gives "UpdateContactSuccess",
        /// which is not the second, so outcome keys are read from their own properties.
        /// </summary>
        public static string Phone { get { return "Phone"; } }
        public static string PhoneBook { get { return "PhoneBook"; } }
        public static string Up { get { return "Up"; } }
        public static string Update { get { return "Update"; } }
        public static string NewContact { get { return "NewContact"; } }
        public static string UpdateContact { get { return "UpdateContact"; } }
        public static string DeleteContact { get { return "DeleteContact"; } }
        public static string DetectDevs { get { return "DetectDevs"; } }
        public static string ContactUpdateSuccess { get { return "ContactUpdateSuccess"; } }
        public static string NewContactSuccess { get { return "NewContactSuccess"; } }
        public static string NewSearch { get { return "NewSearch"; } }
        /// <summary>
        /// ContactNameMust, ContactPhoneMust, InvalidContactEmail and InvalidContactPhoneNo are
        /// message keys only. No contact field is checked in this class.
        /// </summary>
        public static string ContactNameMust { get { return "ContactNameMust"; } }
        public static string ContactPhoneMust { get { return "ContactPhoneMust"; } }
        public static string InvalidContactEmail { get { return "InvalidContactEmail"; } }
        public static string InvalidContactPhoneNo { get { return "InvalidContactPhoneNo"; } }
        public static string NewContactAlreadyExists { get { return "NewContactAlreadyExists"; } }

        

        /// <summary>
        /// SMS_Grid_Column and SMS_Grid_Resize write Grid in mixed case, while the SMS_GRID_ keys
        /// further down use upper case. A prefix match on "SMS_Grid_" therefore finds only these
        /// two. SMS_DRAFT_OUTBOX and SMS_DRAFT_OUTBOXConcat differ only by the Concat suffix and
        /// are two lookups.
        /// </summary>
        public static string SMS_Send { get { return "SMS_Send"; } }
        public static string SMS_DRAFT_OUTBOX { get { return "SMS_DRAFT_OUTBOX"; } }
        public static string SMS_DRAFT_OUTBOXConcat { get { return "SMS_DRAFT_OUTBOXConcat"; } }
        public static string SMS_REPLY { get { return "SMS_REPLY"; } }
        public static string Create_Connection_Message { get { return "Create_Connection_Message"; } }
        public static string Critical_Msg { get { return "Critical_Msg"; } }
        public static string SMS_Grid_Column { get { return "SMS_Grid_Column"; } }
        public static string SMS_Grid_Resize { get { return "SMS_Grid_Resize"; } }

       
        public static string AdHoc_Wifi_Preference { get { return "AdHoc_Wifi_Preference"; } }
        public static string AdHoc_Error { get { return "AdHoc_Error"; } }
       
        /// <summary>
        /// Custom, Custom1 and Custom2 are three separate keys. The digits are literal text, not an
        /// index, so a third variant would need a property of its own.
        /// </summary>
        public static string Custom { get { return "Custom"; } }
        public static string Custom1 { get { return "Custom1"; } }
        public static string Custom2 { get { return "Custom2"; } }
        
        public static string VPNConfig { get { return "VPNConfig"; } }
        public static string VPNError { get { return "VPNError"; } }
        

        /// <summary>
        /// WLanWEPError, like WLan_Device_Enabled and WLan_Device_Disabled later, writes WLan in
        /// mixed case, while most WLAN keys use upper case. The literals keep these spellings, so
        /// "WLanWEPError" never shares a prefix with a key that starts "WLAN".
        /// </summary>
        public static string WLanWEPError { get { return "WLanWEPError"; } }
        
        public static string Contacts_From_Outlook_Express { get { return "Contacts_From_Outlook_Express"; } }
        

        /// <summary>
        /// WEP_KeyIndex, WEP_KeyValue and WEP_KeyType are distinct from the earlier KeyIndex,
        /// KeyValue and KeyType keys. They return "WEP_KeyIndex" rather than "KeyIndex", so each
        /// group of labels is resolved on its own entries.
        /// </summary>
        public static string WEP_Caption { get { return "WEP_Caption"; } }
        public static string WEP_EnableEncryption { get { return "WEP_EnableEncryption"; } }
        public static string WEP_EncLength { get { return "WEP_EncLength"; } }
        public static string WEP_AuthType { get { return "WEP_AuthType"; } }
        public static string WEP_KeyIndex { get { return "WEP_KeyIndex"; } }
        public static string WEP_KeyValue { get { return "WEP_KeyValue"; } }
        public static string WEP_KeyType { get { return "WEP_KeyType"; } }
        public static string WEP_EnterKeyValue { get { return "WEP_EnterKeyValue"; } }
        public static string WEP_EnterKeyIndex { get { return "WEP_EnterKeyIndex"; } }
        

        /// <summary>
        /// These WEP_ option keys have no values attached. The digits in WEP_64bit and WEP_128bit
        /// are part of the text only, and nothing here converts or validates key material.
        /// </summary>
        public static string WEP_64bit { get { return "WEP_64bit"; } }
        public static string WEP_128bit { get { return "WEP_128bit"; } }
        public static string WEP_Open { get { return "WEP_Open"; } }
        public static string WEP_Shared { get { return "WEP_Shared"; } }
        public static string WEP_Ascii { get { return "WEP_Ascii"; } }
        public static string WEP_Hexadecimal { get { return "WEP_Hexadecimal"; } }

        
        /// <summary>
        /// ActivateStateChange and SearchStateChange carry no state. Each call returns the same
        /// literal, so they can be read at any time and on any thread without affecting anything.
        /// </summary>
        public static string ActivateStateChange { get { return "ActivateStateChange"; } }
        public static string SearchStateChange { get { return "SearchStateChange"; } }
        public static string Reset { get { return "Reset"; } }

        
        /// <summary>
        /// ResetUsageCounters returns a key and resets nothing. No counters are held in this class,
        /// which has no fields at all.
        /// </summary>
        public static string ResetUsageCounters { get { return "ResetUsageCounters"; } }

        
        /// <summary>
        /// WantToSaveProfile and the later Profile_ConfirmSave are two separate keys with similar
        /// stems. They return different literals, so each prompt is resolved on its own.
        /// </summary>
        public static string WantToSaveProfile { get { return "WantToSaveProfile"; } }
        public static string WiFiMacAddressFails { get { return "WiFiMacAddressFails"; } }

        
        /// <summary>
        /// WEPKeyASCII64 and WEPKeyASCII128 are ordinary keys despite the blank lines between them.
        /// Their numbers are literal text, and this class checks no key lengths against them.
        /// </summary>
        public static string WEPKeyASCII64 { get { return "WEPKeyASCII64"; } }
        
        public static string WEPKeyASCII128 { get { return "WEPKeyASCII128"; } }
        
        public static string WEPSearching { get { return "WEPSearching"; } }

        
        /// <summary>
        /// Profile_Close, Profile_Cancel and Profile_Save are separate from Close, Cancel and Save
        /// and have different literals. A button that reads Profile_Save gets "Profile_Save" and
        /// can show wording unlike the general Save key.
        /// </summary>
        public static string Profile_Close { get { return "Profile_Close"; } }
        public static string Profile_Cancel { get { return "Profile_Cancel"; } }
        public static string Profile_Save { get { return "Profile_Save"; } }


        
        /// <summary>
        /// AutoUpdateAvailable, AutoUpdatesDownloaded and AutoUpdatesApplied mix singular and
        /// plural Update in their literals, and AutoUpdates and EnableAutoUpdates are separate keys
        /// again. A caller reads the property rather than rebuilding the name from its parts.
        /// </summary>
        public static string Property { get { return "Property"; } }
        public static string Bespoke_Applications { get { return "Bespoke_Applications"; } }
        public static string Bespoke_Applications_Message { get { return "Bespoke_Applications_Message"; } }
        public static string Public_WIFI { get { return "Public_WIFI"; } }
        public static string Profile_ConfirmSave { get { return "Profile_ConfirmSave"; } }
        public static string AutoUpdateAvailable { get { return "AutoUpdateAvailable"; } }
        public static string AutoUpdatesDownloaded { get { return "AutoUpdatesDownloaded"; } }
        public static string AutoUpdatesApplied { get { return "AutoUpdatesApplied"; } }
        

        /// <summary>
        /// ZipPostCode is a third key alongside ZipCode and PostCode. The three return different
        /// literals, so a form picks one of them by property, and switching to another changes
        /// which entry is shown.
        /// </summary>
        public static string ZipPostCode { get { return "ZipPostCode"; } }
        /// <summary>
        /// ZMSearchingGSM is separate from SearchingGSM and from the earlier
        /// GSMNotFoundZMSearching. The ZM tag is part of each literal as written, so the three are
        /// independent lookups.
        /// </summary>
        public static string ZMSearchingGSM { get { return "ZMSearchingGSM"; } }
        

        public static string ZMDetectExtraDev { get { return "ZMDetectExtraDev"; } }

        /// <summary>
        /// Dialup_Error, DUNConnectionError and Lan_Connect_Error follow different naming patterns.
        /// The error key for a bearer cannot be built from the bearer's name, so each one is
        /// reached through its own property.
        /// </summary>
        public static string Dialup_Error { get{ return "Dialup_Error"; } }
       
        public static string DigitalCertificates { get { return "DigitalCertificates"; } }
        public static string Lan_Connect_Error { get { return "Lan_Connect_Error"; } }
        
        public static string WLan_Device_Enabled { get { return "WLan_Device_Enabled"; } }
        public static string WLan_Device_Disabled { get { return "WLan_Device_Disabled"; } }

        /// <summary>
        /// Msg_Eng_Char, SIMCardNo and the capability keys only name text. No device or SIM state
        /// is queried here, so reading them touches no hardware.
        /// </summary>
        public static string Msg_Eng_Char { get { return "Msg_Eng_Char"; } }
        public static string SIMCardNo { get { return "SIMCardNo"; } }
        public static string SIM_Not_Present { get { return "SIM_Not_Present"; } }
        public static string SIM_Device_Capable{ get { return "SIM_Device_Capable"; } }
        public static string GPRS_Capable { get { return "GPRS_Capable"; } }
        /// <summary>
        /// SMS_Concatanate_Cant_Delete, SMS_Concatanate_Cant_Forward and SMS_Concatanate_Cant_Reply
        /// are three separate keys, one for each action, so a caller refusing an action reads the
        /// one that matches it.
        /// </summary>
        public static string SMS_Concatanate { get { return "SMS_Concatanate"; } }
        public static string SMS_Concatanate_Delete { get { return "SMS_Concatanate_Delete"; } }
        public static string SMS_Concatanate_Cant_Delete { get { return "SMS_Concatanate_Cant_Delete"; } }
        public static string SMS_Concatanate_Cant_Forward { get { return "SMS_Concatanate_Cant_Forward"; } }
        public static string SMS_Concatanate_Cant_Reply { get { return "SMS_Concatanate_Cant_Reply"; } }

        /// <summary>
        /// The SMS_GRID_ column keys are separate from SMS_From, SMS_To and SMS_Sent. SMS_GRID_From
        /// returns "SMS_GRID_From" while SMS_From returns "SMS_From", so column headers and other
        /// labels are resolved independently.
        /// </summary>
        public static string SMS_GRID_To { get { return "SMS_GRID_To"; } }
        public static string SMS_GRID_From { get { return "SMS_GRID_From"; } }
        public static string SMS_GRID_ID { get { return "SMS_GRID_ID"; } }
        public static string SMS_GRID_Message { get { return "SMS_GRID_Message"; } }
        public static string SMS_GRID_Received { get { return "SMS_GRID_Received"; } }
        public static string SMS_GRID_Sent { get { return "SMS_GRID_Sent"; } }
        public static string ExportContacts_Done  { get { return "ExportContacts_Done"; } }
        /// <summary>
        /// The WScan_ column keys work the same way. WScan_SignalStrength returns
        /// "WScan_SignalStrength", not "SignalStrength", and WScan_SSID differs from SSID in the
        /// same way.
        /// </summary>
        public static string WScan_SSID { get { return "WScan_SSID"; } }
        public static string WScan_MAC { get { return "WScan_MAC"; } }
        public static string WScan_Network { get { return "WScan_Network"; } }
        public static string WScan_Channel { get { return "WScan_Channel"; } }
        public static string WScan_TransmitRate { get { return "WScan_TransmitRate"; } }
        public static string WScan_SignalStrength { get { return "WScan_SignalStrength"; } }
        /// <summary>
        /// WEP_ONE to WEP_FOUR spell their numbers as words, unlike WLAN_ProfErr_1 to
        /// WLAN_ProfErr_7. A caller mapping a number to one of these cannot append a digit; 2 must
        /// be mapped to WEP_TWO explicitly. The closing brace of WEP_FOUR on its own line is layout
        /// only.
        /// </summary>
        public static string WEP_ONE { get { return "WEP_ONE"; } }
       
        public static string WEP_TWO { get { return "WEP_TWO"; } }
        public static string WEP_THREE { get { return "WEP_THREE"; } }
        public static string WEP_FOUR { get { return "WEP_FOUR"; } 
        }

        /// <summary>
        /// Profile_Error is separate from ErrorInProfileSave and the WLAN_ProfErr_ keys. Whichever
        /// of them a caller reads decides the entry used.
        /// </summary>
        public static string Profile_Error { get { return "Profile_Error"; } }

        /// <summary>
        /// DownLoad and DownLoadAvailable keep the capital L inside their literals, so "DownLoad"
        /// is the key callers get. NormalUpdates and CriticalUpdates are distinct from
        /// Critical_Msg.
        /// </summary>
        public static string Later { get { return "Later"; } }
        public static string DownLoad { get { return "DownLoad"; } }
        public static string DownLoadAvailable { get { return "DownLoadAvailable"; } }
        public static string NormalUpdates { get { return "NormalUpdates"; } }
        public static string CriticalUpdates { get { return "CriticalUpdates"; } }

        /// <summary>
        /// AutoUpdateReboot and the final restart key are, like every member, static getters that
        /// return fixed literals. They trigger no reboot or restart and read no update state.
        /// </summary>
        public static string AutoUpdateReboot { get { return "AutoUpdateReboot"; } }
        public static string RestartZafari { get { return "RestartZafari"; } }


        #endregion

        #region Installer Language Properties
        /// <summary>
        /// Keys of the installer and uninstaller texts, read through the same Strings resources.
        /// </summary>
        public static string Installer { get { return "Installer"; } }
        public static string StatusExtract { get { return "StatusExtract"; } }
        public static string StatusReadingDefault { get { return "StatusReadingDefault"; } }
        public static string Home_Country { get { return "Home_Country"; } }
        public static string Language { get { return "Language"; } }
        public static string Mobile_Operator { get { return "Mobile_Operator"; } }
        public static string VersionProfessional { get { return "VersionProfessional"; } }
        public static string VersionStandard { get { return "VersionStandard"; } }
        public static string VersionOEM { get { return "VersionOEM"; } }
        public static string VersionCallabex { get { return "VersionCallabex"; } }
        public static string Select_Country { get { return "Select_Country"; } }
        public static string Select_GPRSCard { get { return "Select_GPRSCard"; } }
        public static string Select_WLANCard { get { return "Select_WLANCard"; } }
        public static string Select_UMTSCard { get { return "Select_UMTSCard"; } }
        public static string PC_Card { get { return "PC_Card"; } }
        public static string WLAN_Device { get { return "WLAN_Device"; } }
        public static string Service_Provider { get { return "Service_Provider"; } }
        public static string CardRemoval { get { return "CardRemoval"; } }
        public static string Default { get { return "Default"; } }
        public static string Other { get { return "Other"; } }
        public static string Select_Folder { get { return "Select_Folder"; } }
        public static string Check_System { get { return "Check_System"; } }
        public static string Operating_System { get { return "Operating_System"; } }
        public static string Screen_Resolution { get { return "Screen_Resolution"; } }
        public static string Color_Depth { get { return "Color_Depth"; } }
        public static string Adequate_HardDisk_Space { get { return "Adequate_HardDisk_Space"; } }
        public static string Adequate_RAM { get { return "Adequate_RAM"; } }
        public static string Failed { get { return "Failed"; } }
        public static string Fill_Details { get { return "Fill_Details"; } }
        public static string Username { get { return "Username"; } }
        public static string Zafari_Product_Key { get { return "Zafari_Product_Key"; } }
        public static string Confirm_Password { get { return "Confirm_Password"; } }
        public static string Security1 { get { return "Security1"; } }
        public static string Security2 { get { return "Security2"; } }
        public static string Mandatory { get { return "Mandatory"; } }
        public static string Invalid_Directory { get { return "Invalid_Directory"; } }
        public static string Enter_Username { get { return "Enter_Username"; } }
        public static string Enter_Key { get { return "Enter_Key"; } }
        public static string Enter_Email { get { return "Enter_Email"; } }
        public static string Enter_SecurityQ { get { return "Enter_SecurityQ"; } }
        public static string Enter_SecurityA { get { return "Enter_SecurityA"; } }
        public static string Critical_Issue { get { return "Critical_Issue"; } }
        public static string NonCritical_Issue { get { return "NonCritical_Issue"; } }
        public static string Password_Not_Matched { get { return "Password_Not_Matched"; } }
        public static string Invalid_Email { get { return "Invalid_Email"; } }
        public static string Default_Client { get { return "Default_Client"; } }
        public static string Agree { get { return "Agree"; } }
        public static string Disagree { get { return "Disagree"; } }
        public static string Invalid_Key { get { return "Invalid_Key"; } }
        public static string Install { get { return "Install"; } }
        public static string Read_License { get { return "Read_License"; } }
        public static string Congratulations { get { return "Congratulations"; } }
        public static string Setup_Wizard { get { return "Setup_Wizard"; } }
        public static string Successfully_Installed { get { return "Successfully_Installed"; } }
        public static string Configure { get { return "Configure"; } }
        public static string Select_Browser { get { return "Select_Browser"; } }
        public static string UseDefault_Browser { get { return "UseDefault_Browser"; } }
        public static string Select_MessageClient { get { return "Select_MessageClient"; } }
        public static string No_MessageClient { get { return "No_MessageClient"; } }
        public static string Select_Email { get { return "Select_Email"; } }
        public static string Default_Email { get { return "Default_Email"; } }
        public static string Webmail { get { return "Webmail"; } }
        public static string Select_VPN { get { return "Select_VPN"; } }
        public static string No_VPN { get { return "No_VPN"; } }
        public static string Specified_VPN { get { return "Specified_VPN"; } }
        public static string Salesforce { get { return "Salesforce"; } }
        public static string Install_Message { get { return "Install_Message"; } }
        public static string Act { get { return "Act"; } }
        public static string ActIP_Address { get { return "ActIP_Address"; } }
        public static string Example { get { return "Example"; } }
        public static string Configuration_Done { get { return "Configuration_Done"; } }
        public static string Edition { get { return "Edition"; } }
        public static string Zafari_Version { get { return "Zafari_Version"; } }
        public static string Reboot { get { return "Reboot"; } }
        public static string Finish { get { return "Finish"; } }
        public static string Restart_Now { get { return "Restart_Now"; } }
        public static string Restart_Detail { get { return "Restart_Detail"; } }
        public static string Continue_Working { get { return "Continue_Working"; } }
        public static string Restart_Save { get { return "Restart_Save"; } }
        public static string Copy_Files { get { return "Copy_Files"; } }
        public static string Error_Copy_Files { get { return "Error_Copy_Files"; } }
        public static string Install_Driver { get { return "Install_Driver"; } }
        public static string Start_Service { get { return "Start_Service"; } }
        public static string Stop_Service { get { return "Stop_Service"; } }
        public static string Create_Service { get { return "Create_Service"; } }
        public static string English { get { return "English"; } }
        public static string OEM { get { return "OEM"; } }
        public static string Callabex { get { return "Callabex"; } }
        public static string Remove_Cards { get { return "Remove_Cards"; } }
        public static string AbortConfig { get { return "AbortConfig"; } }
        public static string RemoveProgramFiles { get { return "RemoveProgramFiles"; } }
        public static string RemoveComplete { get { return "RemoveComplete"; } }
        public static string Select_HomeCountry { get { return "Select_HomeCountry"; } }
        public static string Select_Language { get { return "Select_Language"; } }
        public static string Select_Operator { get { return "Select_Operator"; } }
        public static string Invalid_File { get { return "Invalid_File"; } }
        public static string Invalid_Link { get { return "Invalid_Link"; } }
        public static string Uninstall_Confirm { get { return "Uninstall_Confirm"; } }
        public static string Admin_Rights { get { return "Admin_Rights"; } }
        public static string Remove_Zafari { get { return "Remove_Zafari"; } }
        public static string UnInstallationAbort { get { return "UnInstallationAbort"; } }
        public static string CopyRight { get { return "CopyRight"; } }
        public static string AllRightsReserved { get { return "AllRightsReserved"; } }
        #endregion
    }
}
