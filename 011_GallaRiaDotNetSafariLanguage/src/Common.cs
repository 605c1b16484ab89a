/*
 * Defines the lookup keys for texts as static string properties. Each property in Common returns a
 * fixed literal equal to its own name, so the set of keys is just the set of property names.
 * DUNError works differently: it derives a key for a dial-up error code from the number alone.
 * Neither class keeps state or performs any lookup. A key only produces text once it is handed to
 * LanguageManager.getString, which needs a resource entry of exactly that name.
 */
namespace GallaRia.DotNet.Safari.Language
{
	#region Interface for Language Mgr Library
	/// <summary>
	/// All members are static getters with no backing fields, so reading one never touches the
	/// resources and cannot fail or depend on the selected culture.
	/// </summary>
	public class Common
	{
		/// <summary>
		/// The public constructor does nothing and no member uses an instance, so an object of this
		/// class carries nothing.
		/// </summary>
		public Common() {}

		/// <summary>
		/// Each literal, not the property name, is what reaches the resources. Renaming a property
		/// alone keeps the key, but editing a literal means the matching resource entry must be
		/// renamed too, or the lookup comes back null.
		/// </summary>
		public static string	About 					{get {return "About";}}
		public static string	Answer					{get {return "Answer";}}
		public static string	Back 					{get {return "Back";}}
		public static string	Next 					{get {return "Next";}}
		public static string	Browse 					{get {return "Browse";}}
		public static string	Close 					{get {return "Close";}}
		public static string	Abort 					{get {return "Abort";}}
		public static string	Retry 					{get {return "Retry";}}
		public static string	Cancel 					{get {return "Cancel";}}
		public static string	Yes 					{get {return "Yes";}}
		public static string	No 						{get {return "No";}}
		public static string	Ignore 					{get {return "Ignore";}}
		/// <summary>
		/// Keys are matched case-sensitively by the resource lookup, so Ok must keep exactly this
		/// casing to find its entry.
		/// </summary>
		public static string	Ok 						{get {return "Ok";}}
		public static string	InstanceRunning			{get {return "InstanceRunning";}}
		public static string	Installer				{get {return "Installer";}}
		public static string	Delete					{get {return "Delete";}}
		public static string	StatusExtract			{get {return "StatusExtract";}}
		public static string	StatusReadingDefault	{get {return "StatusReadingDefault";}}
		public static string	Help					{get {return "Help";}}	
		public static string	Home_Country			{get {return "Home_Country";}}
		public static string	Language				{get {return "Language";}}
		public static string	Mobile_Operator			{get {return "Mobile_Operator";}}
		/// <summary>
		/// VersionProfessional, VersionStandard, VersionOEM and VersionCallabex are separate keys
		/// from Professional, Standard, OEM and Callabex further down, so each pair needs its own
		/// resource entry even if their texts read alike.
		/// </summary>
		public static string	VersionProfessional		{get {return "VersionProfessional";}}
		public static string	VersionStandard			{get {return "VersionStandard";}}
		public static string	VersionOEM				{get {return "VersionOEM";}}
		public static string	VersionCallabex			{get {return "VersionCallabex";}}
		public static string	Select_Country			{get {return "Select_Country";}}
		public static string	Select_GPRSCard			{get {return "Select_GPRSCard";}}
		public static string	Select_WLANCard			{get {return "Select_WLANCard";}}
		public static string	Select_UMTSCard			{get {return "Select_UMTSCard";}}
		public static string	PC_Card					{get {return "PC_Card";}}
		public static string	WLAN_Device				{get {return "WLAN_Device";}}
		public static string	Service_Provider		{get {return "Service_Provider";}}
		public static string	CardRemoval				{get {return "CardRemoval";}}
		public static string	Default					{get {return "Default";}}
		public static string	Other					{get {return "Other";}}
		public static string	Select_Folder			{get {return "Select_Folder";}}
		public static string	Check_System			{get {return "Check_System";}}
		public static string	Operating_System		{get {return "Operating_System";}}
		public static string	Screen_Resolution		{get {return "Screen_Resolution";}}
		public static string	Color_Depth				{get {return "Color_Depth";}}
		public static string	Adequate_HardDisk_Space	{get {return "Adequate_HardDisk_Space";}}
		public static string	Adequate_RAM			{get {return "Adequate_RAM";}}
		public static string	Failed					{get {return "Failed";}}
		public static string	Error					{get {return "Error";}}
		public static string	Fill_Details			{get {return "Fill_Details";}}
		public static string	Username				{get {return "Username";}}
		public static string	Zafari_Product_Key		{get {return "Zafari_Product_Key";}}
		public static string	Email					{get {return "Email";}}
		public static string	Password				{get {return "Password";}}
		public static string	Confirm_Password		{get {return "Confirm_Password";}}
		/// <summary>
		/// Security1 and Security2 differ only by the trailing digit, which is part of the key, so
		/// each needs its own entry.
		/// </summary>
		public static string	Security1				{get {return "Security1";}}
		public static string	Security2				{get {return "Security2";}}
		public static string	Mandatory				{get {return "Mandatory";}}
		public static string	Invalid_Directory		{get {return "Invalid_Directory";}}
		public static string	Enter_Username			{get {return "Enter_Username";}}
		public static string	Enter_Key				{get {return "Enter_Key";}}
		public static string	Enter_Email				{get {return "Enter_Email";}}
		public static string	Enter_SecurityQ			{get {return "Enter_SecurityQ";}}
		public static string	Enter_SecurityA			{get {return "Enter_SecurityA";}}
		public static string	Critical_Issue			{get {return "Critical_Issue";}}
		public static string	NonCritical_Issue		{get {return "NonCritical_Issue";}}
		public static string	Password_Not_Matched	{get {return "Password_Not_Matched";}}
		public static string	Invalid_Email			{get {return "Invalid_Email";}}
		public static string	Default_Client			{get {return "Default_Client";}}
		public static string	Agree					{get {return "Agree";}}
		public static string	Disagree				{get {return "Disagree";}}
		public static string	Invalid_Key				{get {return "Invalid_Key";}}
		public static string	Install					{get {return "Install";}}
		public static string	Read_License			{get {return "Read_License";}}
		public static string	Congratulations			{get {return "Congratulations";}}
		public static string	Setup_Wizard			{get {return "Setup_Wizard";}}
		public static string	Successfully_Installed	{get {return "Successfully_Installed";}}
		public static string	Configure				{get {return "Configure";}}
		public static string	Select_Browser			{get {return "Select_Browser";}}
		public static string	UseDefault_Browser		{get {return "UseDefault_Browser";}}
		public static string	Select_MessageClient	{get {return "Select_MessageClient";}}
		public static string	No_MessageClient		{get {return "No_MessageClient";}}
		/// <summary>
		/// Email, Select_Email, Default_Email, Enter_Email and Invalid_Email are five independent
		/// keys; nothing links them, so updating one text leaves the others unchanged.
		/// </summary>
		public static string	Select_Email			{get {return "Select_Email";}}
		public static string	Default_Email			{get {return "Default_Email";}}
		public static string	Webmail					{get {return "Webmail";}}
		public static string	Select_VPN				{get {return "Select_VPN";}}
		public static string	No_VPN					{get {return "No_VPN";}}
		public static string	Specified_VPN			{get {return "Specified_VPN";}}
		public static string	Salesforce				{get {return "Salesforce";}}
		public static string	Install_Message			{get {return "Install_Message";}}
		public static string	Act						{get {return "Act";}}
		public static string	ActIP_Address			{get {return "ActIP_Address";}}
		public static string	Example					{get {return "Example";}}
		public static string	Configuration_Done		{get {return "Configuration_Done";}}
		public static string	Edition					{get{return "Edition";}}
		public static string	Zafari_Version			{get {return "Zafari_Version";}}
		public static string	Reboot					{get {return "Reboot";}}
		public static string	Finish					{get {return "Finish";}}
		public static string	Restart_Now				{get {return "Restart_Now";}}
		public static string	Restart_Detail			{get {return "Restart_Detail";}}
		public static string	Continue_Working		{get {return "Continue_Working";}}
		public static string	Restart_Save			{get {return "Restart_Save";}}
		public static string	Copy_Files				{get {return "Copy_Files";}}
		public static string	Error_Copy_Files		{get {return "Error_Copy_Files";}}
		public static string	Install_Driver			{get {return "Install_Driver";}}
		public static string	Start_Service			{get {return "Start_Service";}}
		public static string	Stop_Service			{get {return "Stop_Service";}}
		public static string	Create_Service			{get {return "Create_Service";}}
		/// <summary>
		/// English is a key like any other, so its text also comes from the resources for the
		/// current UI culture rather than being fixed.
		/// </summary>
		public static string	English					{get {return "English";}}
		public static string	Standard				{get {return "Standard";}}
		public static string	Professional			{get {return "Professional";}}
		public static string	OEM						{get {return "OEM";}}
		public static string	Callabex					{get {return "Callabex";}}
		public static string	Remove_Cards			{get {return "Remove_Cards";}}
		public static string	AbortConfig				{get {return "AbortConfig";}}
		public static string	RemoveProgramFiles		{get {return "RemoveProgramFiles";}}
		public static string	RemoveComplete			{get {return "RemoveComplete";}}
		public static string	Select_HomeCountry		{get {return "Select_HomeCountry";}}
		public static string	Select_Language			{get {return "Select_Language";}}
		public static string	Select_Operator			{get {return "Select_Operator";}}
		public static string	Invalid_File			{get {return "Invalid_File";}}
		public static string	Invalid_Link			{get {return "Invalid_Link";}}
		public static string	Uninstall_Confirm		{get {return "Uninstall_Confirm";}}
		public static string	Admin_Rights			{get {return "Admin_Rights";}}
		public static string	Remove_Zafari			{get {return "Remove_Zafari";}}
		/// <summary>
		/// Keys mix run-together words such as UnInstallationAbort with underscore-separated ones
		/// such as Remove_Zafari; each resource name must match its literal character for
		/// character.
		/// </summary>
		public static string	UnInstallationAbort		{get {return "UnInstallationAbort";}}
		public static string	CopyRight				{get {return "CopyRight";}}
        /// <summary>
        /// Last key in the list; a new key added here needs a property returning its own name and a
        /// matching entry in the string resources.
        /// </summary>
        public static string    AllRightsReserved       { get { return "AllRightsReserved"; } }
	}
	#endregion	
	#region Interface for Dialup Error Codes
	/// <summary>
	/// Turns a dial-up error code into a resource key from a format rather than a fixed list, so
	/// any int gives a key whether or not an entry for it exists.
	/// </summary>
	public class DUNError
	{
		public DUNError() {}

		/// <summary>
		/// Builds the key by putting an underscore before the code's decimal digits: 5 gives "_5"
		/// and -3 gives "_-3". Despite sharing its name with LanguageManager.getString, it returns
		/// only the key, and the text still has to be fetched there.
		/// </summary>
		public static string getString(int intErrorCode)
		{
			return "_" + intErrorCode.ToString();
		}	
	}
	#endregion
}
