/*
 * Entry point of the installer: Main runs a fixed sequence of gates and stops at the first one
 * that fails. It rejects a second copy of itself, records whether the companion app is running and
 * asks for a language. After creating the GUI context and default values, it rejects a running
 * app, low memory and non-administrator accounts. Only then does it show the background form, kept
 * in frmMdi, and, when the first argument asks for it, the install wizard; any exception is shown
 * in a message box and ends Main.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Security;		//Custom Security Class for  Database Security
using System.Resources;
using System.Runtime.InteropServices;

namespace GarveTra
{
	/// <summary>
	/// Summary description for InstallStart.
	/// </summary>
	public class InstallStart:ApplicationContext
	{
		
		public static string strLanguageCulture = "";
		public static string strSelectedLanguage = "English";
		private static Form frmm_Mdi;

		[DllImport("ExtractFiles.dll")]
		public static extern bool ExtractCabFiles(string strDestination, string strCurrentDirectory);

		public InstallStart()
		{
		}
		[STAThread]
		static void Main(string[] strArgs)
		{
			
			try 
			{
				//Check if installer is already running
				Process[] prcsSystemProcesses;
				int i = 0;
				prcsSystemProcesses = System.Diagnostics.Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
				if (prcsSystemProcesses.Length > 0) 
				{
					// The loop breaks at the first process with another Id, so i ends below Length
					// only when a second copy exists; with just this process, one entry, i reaches
					// 1 and the check below passes.
					for(i=0;i<prcsSystemProcesses.Length;i++)
					{
						if (prcsSystemProcesses[i].Id != Process.GetCurrentProcess().Id) 
						{
							break;
						}
					}
				}
				if(i < prcsSystemProcesses.Length)
				{
					MessageBox.Show("Installer Instance is already Running !!!","Installer Error");
					return;
				}
				//Check if Zafari process is running (2 Instances not allowed)
				prcsSystemProcesses = System.Diagnostics.Process.GetProcesses() ;
				if(prcsSystemProcesses.Length > 0)
				{
					// This scan only stops at a match and leaves i and the array as they are until
					// the check after the language dialog, so nothing may reuse them in between.
					for(i = 0 ;i < prcsSystemProcesses.Length;i++)
						if (prcsSystemProcesses[i].ProcessName.ToLower()=="zminit" || prcsSystemProcesses[i].ProcessName.ToLower()=="zafari")
						{
							break;
						}
				}
				frmLanguageSelection objlanguages = new frmLanguageSelection();
				objlanguages.ShowDialog();
				
				// A blank culture after the dialog closes ends the installer before any further
				// check.
				if(strLanguageCulture.Trim().Length == 0)
				{
					
					Application.Exit();
					return;
				}
			
				GUIContext guiPath = new GUIContext();
				DefaultValues objDefaultValues = new DefaultValues();
				GUIContext.objDefaultValues = objDefaultValues;

				System.Threading.Thread.Sleep(100);
				if (i < prcsSystemProcesses.Length)
				{
					DisplayMessage.Show("Zafari Instance is already Running !!! Cannot Run Installer Right Now", "Installer Error");
					return;
				}
				
				bool blnIsAdmin = true;
				if (!SysReq.GetMemory()) 
				{
					MessageBox.Show("Insufficient RAM. Cannot Continue with Installation." + Environment.NewLine + "Zafari requires minimum 128 MB of RAM",GUIContext.objDefaultValues.InstallerVersionString);
					return;
				}
				// Only NT platforms check the Administrator role; elsewhere blnIsAdmin stays true
				// and installation continues.
				if(Environment.OSVersion.Platform.ToString().IndexOf("NT") >= 0)
				{
					System.Security.Principal.WindowsPrincipal wu = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
					blnIsAdmin = wu.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
					if(blnIsAdmin==false)
					{
						DisplayMessage.Show("Insufficient Rights. Only  Administrator can Install Zafari",GUIContext.objDefaultValues.InstallerVersionString);
						return;
					}
				}

				frmBackGround frmMdi = new frmBackGround();
				InstallStart.frmMdi = frmMdi;
				frmMdi.ShowInTaskbar = false;
				frmMdi.Show();
				//Ask user to remove the card before proceeding
				if( strArgs.Length > 0 && strArgs[0].ToLower().IndexOf("install") >= 0)
				{
					DisplayMessage.Show(GUIContext.ActiveLang.getString("CardRemoval"),objDefaultValues.InstallerVersionString);
					FrmInstall frmInstObj = new FrmInstall();
					frmInstObj.ShowDialog();
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message,"Zafari Mobile");

			}
			
			
			
		}//End of Main() function

		public static Form frmMdi
		{
			set
			{
				frmm_Mdi = value;
			}
			get
			{
				return frmm_Mdi;
			}
		}

		#region Code to Read Registry did not find in Terminator but there in the Standalone Installer
		/// <summary>
		/// Returns a status code instead of throwing: 13 without a LocalMachine key, 0 when the
		/// product key is missing, -1 with strInstallPath filled, and 98 for any exception,
		/// including a missing Product subkey or InstallPath value, which both end in the catch.
		/// </summary>
		public static int ReadRegEntries(ref string strInstallPath)
		{
			try
			{
				Microsoft.Win32.RegistryKey rkLocalMachine = Microsoft.Win32.Registry.LocalMachine;
				if (rkLocalMachine == null)
					return 13;		//No read privileges
				Microsoft.Win32.RegistryKey rkZafari = rkLocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Zafari", false);
				if (rkZafari == null)
				{
					rkLocalMachine.Close();
					return 0;		//Invalid registry
				}
				Microsoft.Win32.RegistryKey rkZafariVersions = rkZafari.OpenSubKey("Product");
				try
				{
					if (rkZafariVersions != null)
						strInstallPath = rkZafariVersions.GetValue("InstallPath").ToString();
				
					rkZafariVersions.Close();
				}
				finally
				{
					if (rkZafariVersions != null)
						rkZafariVersions.Close();
					rkZafari.Close();
					rkLocalMachine.Close();
				}
				return -1;		//Everything OK
			}
			catch
			{
				return 98;		//Unexpected error
			}
		}//End of ReadRegEntries() Function
		#endregion

	}//End of Class
}//End of Namespace
