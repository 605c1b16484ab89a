/*
 * The installer's shared hub. Main creates it once the language is chosen: it holds the active
 * language and skin, the startup settings (DefaultValues, handed over by Main) and the wizard's
 * answers (InstallerConfig, filled by FrmInstall), and does the Windows work the pages ask for:
 * the security keys for AppData.xml, the service, the driver packages, the shortcuts, the
 * Add/Remove entry and the product's registry keys. Setup.Lst, the files to install and the
 * installer's skin (Skins\default) sit in the setup source folder named by the FolderSetupSource
 * setting, taken beside the program unless it is a full path.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Security;

namespace GarveTra
{
	public class GUIContext : ApplicationContext
	{
		/// <summary>
		/// The service the main program starts and the uninstaller (zSrvMgr) stops and deletes.
		/// </summary>
		private const string STR_SERVICE_NAME = "ZPopSrv";
		private const int CSIDL_PROGRAMS = 0x0002;
		private const int CSIDL_DESKTOPDIRECTORY = 0x0010;
		private const uint SC_MANAGER_ALL_ACCESS = 0xF003F;
		private const uint SERVICE_ALL_ACCESS = 0xF01FF;
		private const uint SERVICE_WIN32_OWN_PROCESS = 0x10;
		private const uint SERVICE_AUTO_START = 0x2;
		private const uint SERVICE_DEMAND_START = 0x3;
		private const uint SERVICE_ERROR_NORMAL = 0x1;

		[DllImport("advapi32.dll")]
		private static extern IntPtr OpenSCManager(string strMachine, string strDatabase, uint intAccess);
		[DllImport("advapi32.dll")]
		private static extern IntPtr CreateService(IntPtr hSCManager, string strServiceName, string strDisplayName, uint intAccess, uint intServiceType, uint intStartType, uint intErrorControl, string strBinaryPath, string strLoadOrderGroup, IntPtr pTagId, string strDependencies, string strStartName, string strPassword);
		[DllImport("advapi32.dll")]
		private static extern bool CloseServiceHandle(IntPtr hService);
		[DllImport("shell32.dll")]
		private static extern int SHGetFolderPath(IntPtr hwndOwner, int intFolder, IntPtr hToken, uint intFlags, StringBuilder strPath);

		private static SkinResources m_objSkinRes;
		private static LanguageManager m_objLangMgr;
		public static DefaultValues objDefaultValues;
		public static InstallerConfig objInstallerConfig;
		/// <summary>
		/// The setup source folder, from the FolderSetupSource setting.
		/// </summary>
		public static string strSetupSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationSettings.AppSettings["FolderSetupSource"] ?? "");

		/// <summary>
		/// Takes the language chosen in frmLanguageSelection and reads the installer's skin. The
		/// skin can be read once per process, so a later context keeps the one already read.
		/// </summary>
		public GUIContext()
		{
			m_objLangMgr = LanguageManager.getLanguageManager();
			m_objLangMgr.SelectedCulture = new CultureInfo(InstallStart.strLanguageCulture);
			if (SkinResources.getSkin() == null)
				SkinResources.readSkin(Path.Combine(strSetupSource, "Skins", "default"));
			m_objSkinRes = SkinResources.getSkin();
		}

		internal static SkinResources ActiveSkin
		{
			get {return m_objSkinRes;}
		}

		internal static LanguageManager ActiveLang
		{
			get {return m_objLangMgr;}
		}

		/// <summary>
		/// Opens the installer help of the chosen language from the setup source.
		/// </summary>
		internal static void ShowHelp()
		{
			Help.ShowHelp(Form.ActiveForm, Path.Combine(strSetupSource, InstallStart.strLanguageCulture + "zm_help.chm"));
		}

		/// <summary>
		/// Sets the key and IV SecurityHandler encrypts AppData.xml with, derived as the main
		/// program derives them to read it.
		/// </summary>
		internal static void initSecurity()
		{
			byte[] arrIV;
			SecurityHandler.SecurityEncoding = Encoding.UTF8.GetType();
			SecurityHandler.HashEncoding = Encoding.Unicode.GetType();
			SecurityHandler.SecurityKey = SecurityHandler.generateKeyIV_SHA1("<SECURITY_IV_16>", "<SECURITY_SALT>", "<SECURITY_APP_ID>", out arrIV);
			SecurityHandler.InitializationVector = arrIV;
		}

		/// <summary>
		/// Registers the ZPopSrv service of the installed program; blnAutoStart makes it start
		/// with the system, otherwise on demand.
		/// </summary>
		internal static void CreateService(bool blnAutoStart)
		{
			IntPtr hSCManager = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);
			if (hSCManager == IntPtr.Zero)
				return;
			IntPtr hService = CreateService(hSCManager, STR_SERVICE_NAME, STR_SERVICE_NAME, SERVICE_ALL_ACCESS, SERVICE_WIN32_OWN_PROCESS,
				blnAutoStart ? SERVICE_AUTO_START : SERVICE_DEMAND_START, SERVICE_ERROR_NORMAL,
				objInstallerConfig[9].PropertyValue + "\\Zafari\\" + STR_SERVICE_NAME + ".exe", null, IntPtr.Zero, null, null, null);
			if (hService != IntPtr.Zero)
				CloseServiceHandle(hService);
			CloseServiceHandle(hSCManager);
		}

		/// <summary>
		/// The driver packages in the setup source, installed quietly by msiexec when InStartup.XML
		/// asks for them; each returns msiexec's exit code, or -1 when it cannot be started.
		/// </summary>
		internal static int StartLSInstall(string strSource)
		{
			return runPackage(strSource + "LS.msi");
		}

		internal static int StartNovaTelInstall(string strSource)
		{
			return runPackage(strSource + "NovaTel.msi");
		}

		internal static int StartOptionInstall(string strSource)
		{
			return runPackage(strSource + "Option.msi");
		}

		internal static int StartSEInstall(string strSource, int intPart)
		{
			return runPackage(strSource + "SE" + intPart + ".msi");
		}

		private static int runPackage(string strPackage)
		{
			try
			{
				Process p = Process.Start("msiexec.exe", "/q/i \"" + strPackage + "\"");
				p.WaitForExit();
				return p.ExitCode;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// ZmInit.exe gets "Zafari Mobile" on the desktop and in the Programs\Zafari menu folder;
		/// UnInstall.exe gets "Uninstall" in that menu folder: the shortcuts the uninstaller
		/// deletes.
		/// </summary>
		internal static void CreateShortcuts(string strFolder, string strExe)
		{
			string strTarget = strFolder + "\\" + strExe;
			string strPrograms = getFolderPath(CSIDL_PROGRAMS) + "\\Zafari";
			Directory.CreateDirectory(strPrograms);
			if (strExe.ToLower() == "uninstall.exe")
				writeShortcut(strPrograms + "\\Uninstall.lnk", strTarget, strFolder);
			else
			{
				writeShortcut(getFolderPath(CSIDL_DESKTOPDIRECTORY) + "\\Zafari Mobile.lnk", strTarget, strFolder);
				writeShortcut(strPrograms + "\\Zafari Mobile.lnk", strTarget, strFolder);
			}
		}

		private static string getFolderPath(int intFolder)
		{
			StringBuilder strPath = new StringBuilder(260);
			SHGetFolderPath(IntPtr.Zero, intFolder, IntPtr.Zero, 0, strPath);
			return strPath.ToString();
		}

		/// <summary>
		/// Writes a shell link (.lnk): the 76-byte header, then the target and the working folder
		/// as counted UTF-16 strings.
		/// </summary>
		private static void writeShortcut(string strLink, string strTarget, string strWorkDir)
		{
			BinaryWriter objWriter = new BinaryWriter(File.Create(strLink));
			objWriter.Write(0x4C);
			objWriter.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
			objWriter.Write(0x08 | 0x10 | 0x80);		// HasRelativePath, HasWorkingDir, IsUnicode
			objWriter.Write(new byte[36]);				// attributes, times, size, icon index
			objWriter.Write(1);							// shown normal
			objWriter.Write(new byte[12]);				// hot key, reserved
			foreach (string strValue in new string[] {strTarget, strWorkDir})
			{
				objWriter.Write((ushort)strValue.Length);
				objWriter.Write(Encoding.Unicode.GetBytes(strValue));
			}
			objWriter.Close();
		}

		/// <summary>
		/// The Add/Remove Programs entry "Zafari Mobile" that the uninstaller deletes.
		/// </summary>
		internal static void AddToAddRemove(string strFolder, string strExe)
		{
			RegistryKey rkEntry = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Zafari Mobile");
			rkEntry.SetValue("DisplayName", objDefaultValues.InstallerVersionString);
			rkEntry.SetValue("UninstallString", strFolder + "\\" + strExe);
			rkEntry.SetValue("InstallLocation", strFolder);
			rkEntry.Close();
		}

		/// <summary>
		/// Writes HKLM\SOFTWARE\Microsoft\Zafari\Product, whose InstallPath (the Zafari folder
		/// under the install root, where Uninstall.lst lies) tells a later run of the installer
		/// that the product is installed. strAppFilePath and the restart choice are not kept.
		/// </summary>
		public static void WriteRegEntries(string strApplicationName, string strInstallRoot, string strVersion, string strAppFilePath, int intRestart)
		{
			RegistryKey rkProduct = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Zafari\Product");
			rkProduct.SetValue("Name", strApplicationName);
			rkProduct.SetValue("Version", strVersion);
			rkProduct.SetValue("InstallPath", Path.Combine(strInstallRoot, "Zafari"));
			rkProduct.Close();
		}
	}
}
