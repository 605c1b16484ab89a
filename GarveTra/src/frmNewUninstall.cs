/*
 * Confirms and carries out removal of the installed suite: the user picks complete or
 * program-files-only removal, and the Yes button runs UninstallServices with that choice.
 * UninstallServices first runs the external uninstallers: two MSI products, two driver packages
 * found in the registry, and a modem driver removed through a native call. It then stops and
 * deletes the service through native exports. Next it reads Uninstall.Lst in the install folder
 * twice, once for files and once for folders, after sizing the progress bar from the same list.
 * Last it clears registry keys and shortcuts and starts a batch script, and the form waits for
 * that script only when opened from within the application.
 */
using System;
using GallaRia.DotNet.Safari.SafariGUILib;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using GallaRia.DotNet.Safari.Language;
using Microsoft.Win32;

namespace GarveTra
{
	/// <summary>
	/// Skinned confirmation form whose constructor arguments, the install path and the
	/// in-application flag, drive every later step.
	/// </summary>
	public class frmNewUninstall:RoundForm 
	{
		#region DLL IMPORT
		/// <summary>
		/// Takes a hardware ID as an ANSI string and reports success as a bool;
		/// StartNovaTelUnInstall calls it once.
		/// </summary>
		[DllImport("NwtSetup.dll", CharSet=CharSet.Auto)] 
		public static extern bool NwtUninstallDriver([MarshalAs(UnmanagedType.LPStr)]string lpszHarwareID); 
		/// <summary>
		/// The int results of StopSrv and DeleteSrv pass through the wrappers below, and
		/// UninstallServices ignores them.
		/// </summary>
		[DllImport("zSrvMgr.dll")]
		public static extern int StopSrv();

		[DllImport("zSrvMgr.dll")]
		public static extern int DeleteSrv();
		#endregion

		#region Local Variables
		private RadioButton optRemoveComplete;
		private RadioButton optProgramFiles;
		private System.Windows.Forms.ProgressBar pBar;
		/// <summary>
		/// True when opened from within the running application: the form then stays off the
		/// taskbar, waits for the final batch script, and opens the mobile operator form after
		/// closing.
		/// </summary>
		bool blnInternallyCalled=false;
		/// <summary>
		/// Install folder; it must hold Uninstall.Lst and is also the base for locating the final
		/// batch script.
		/// </summary>
		string strAlreadyInstallPath="";
		private System.Windows.Forms.Label lblMessage;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonHelp;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonNext;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBack;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.Label lblRemove;
		#endregion
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmNewUninstall(string strInstallPath,bool blnWithinApplication)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			strAlreadyInstallPath=strInstallPath;
			this.ShowInTaskbar=!blnWithinApplication;
			blnInternallyCalled=blnWithinApplication;

			// Automatic scaling is off, so the designer's pixel layout is kept; captions and fonts
			// below come from the active language and skin and replace the designer defaults.
			this.AutoScale=false;
			this.lblMessage.Visible=false;
			this.optProgramFiles.Text=GUIContext.ActiveLang.getString(Common.RemoveProgramFiles); 
			this.Text=GUIContext.objDefaultValues.UnInstallerVersionString;

			GUIFuncLib.initFormImages(this,true);
			
			this.optRemoveComplete.Font=GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.optRemoveComplete.ForeColor=GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT; 

			this.lblRemove.Font=GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblRemove.ForeColor=GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT; 

			this.optProgramFiles.Font=GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.optProgramFiles.ForeColor=GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT; 

			GUIFuncLib.initImgButton(this.imgButtonNext);
			GUIFuncLib.initImgButton(this.imgButtonCancel);
		
			this.optRemoveComplete.Text=GUIContext.ActiveLang.getString(Common.RemoveComplete);
			this.imgButtonHelp.Caption=GUIContext.ActiveLang.getString(Common.Help);
			this.imgButtonNext.Caption=GUIContext.ActiveLang.getString(Common.Yes);
			this.imgButtonCancel.Caption=GUIContext.ActiveLang.getString(Common.No);
			this.lblRemove.Text=GUIContext.ActiveLang.getString(Common.Remove_Zafari);
			this.imgButtonHelp.Caption=GUIContext.ActiveLang.getString(Common.Help);


		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmNewUninstall));
			this.optRemoveComplete = new System.Windows.Forms.RadioButton();
			this.optProgramFiles = new System.Windows.Forms.RadioButton();
			this.pBar = new System.Windows.Forms.ProgressBar();
			this.lblMessage = new System.Windows.Forms.Label();
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblRemove = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// optRemoveComplete
			// 
			this.optRemoveComplete.BackColor = System.Drawing.Color.Transparent;
			this.optRemoveComplete.Checked = true;
			this.optRemoveComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.optRemoveComplete.Location = new System.Drawing.Point(240, 88);
			this.optRemoveComplete.Name = "optRemoveComplete";
			this.optRemoveComplete.Size = new System.Drawing.Size(376, 32);
			this.optRemoveComplete.TabIndex = 1;
			this.optRemoveComplete.TabStop = true;
			this.optRemoveComplete.Text = "Remove Completely";
			// 
			// optProgramFiles
			// 
			this.optProgramFiles.BackColor = System.Drawing.Color.Transparent;
			this.optProgramFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.optProgramFiles.Location = new System.Drawing.Point(240, 136);
			this.optProgramFiles.Name = "optProgramFiles";
			this.optProgramFiles.Size = new System.Drawing.Size(376, 40);
			this.optProgramFiles.TabIndex = 2;
			this.optProgramFiles.Text = "Remove Program Files";
			// 
			// pBar
			// 
			this.pBar.Location = new System.Drawing.Point(240, 192);
			this.pBar.Name = "pBar";
			this.pBar.Size = new System.Drawing.Size(352, 23);
			this.pBar.TabIndex = 5;
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessage.Location = new System.Drawing.Point(240, 232);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(280, 16);
			this.lblMessage.TabIndex = 6;
			this.lblMessage.Visible = false;
			// 
			// imgButtonHelp
			// 
			this.imgButtonHelp.AutoSize = false;
			this.imgButtonHelp.Caption = "";
			this.imgButtonHelp.CaptionAtBottom = false;
			this.imgButtonHelp.ImageOff = null;
			this.imgButtonHelp.ImageOn = null;
			this.imgButtonHelp.Location = new System.Drawing.Point(296, 376);
			this.imgButtonHelp.Name = "imgButtonHelp";
			this.imgButtonHelp.ShowFocusRect = true;
			this.imgButtonHelp.Size = new System.Drawing.Size(80, 24);
			this.imgButtonHelp.TabIndex = 11;
			this.imgButtonHelp.Visible = false;
			// 
			// imgButtonNext
			// 
			this.imgButtonNext.AutoSize = false;
			this.imgButtonNext.Caption = "";
			this.imgButtonNext.CaptionAtBottom = false;
			this.imgButtonNext.ImageOff = null;
			this.imgButtonNext.ImageOn = null;
			this.imgButtonNext.Location = new System.Drawing.Point(504, 376);
			this.imgButtonNext.Name = "imgButtonNext";
			this.imgButtonNext.ShowFocusRect = true;
			this.imgButtonNext.Size = new System.Drawing.Size(80, 24);
			this.imgButtonNext.TabIndex = 10;
			this.imgButtonNext.Click += new System.EventHandler(this.imgButtonNext_Click);
			this.imgButtonNext.Load += new System.EventHandler(this.imgButtonNext_Load);
			// 
			// imgButtonBack
			// 
			this.imgButtonBack.AutoSize = false;
			this.imgButtonBack.Caption = "";
			this.imgButtonBack.CaptionAtBottom = false;
			this.imgButtonBack.ImageOff = null;
			this.imgButtonBack.ImageOn = null;
			this.imgButtonBack.Location = new System.Drawing.Point(408, 376);
			this.imgButtonBack.Name = "imgButtonBack";
			this.imgButtonBack.ShowFocusRect = true;
			this.imgButtonBack.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBack.TabIndex = 9;
			this.imgButtonBack.Visible = false;
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(200, 376);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCancel.TabIndex = 8;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			this.imgButtonCancel.Load += new System.EventHandler(this.imgButtonCancel_Load);
			// 
			// lblRemove
			// 
			this.lblRemove.BackColor = System.Drawing.Color.Transparent;
			this.lblRemove.Location = new System.Drawing.Point(240, 56);
			this.lblRemove.Name = "lblRemove";
			this.lblRemove.Size = new System.Drawing.Size(312, 16);
			this.lblRemove.TabIndex = 12;
			// 
			// frmNewUninstall
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(635, 432);
			this.Controls.Add(this.lblRemove);
			this.Controls.Add(this.imgButtonHelp);
			this.Controls.Add(this.imgButtonNext);
			this.Controls.Add(this.imgButtonBack);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pBar);
			this.Controls.Add(this.optProgramFiles);
			this.Controls.Add(this.optRemoveComplete);
			this.DockPadding.Top = 22;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewUninstall";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "UNINSTALL ZAFARI";
			this.Load += new System.EventHandler(this.frmNewUninstall_Load);
			this.Controls.SetChildIndex(this.optRemoveComplete, 0);
			this.Controls.SetChildIndex(this.optProgramFiles, 0);
			this.Controls.SetChildIndex(this.pBar, 0);
			this.Controls.SetChildIndex(this.lblMessage, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonBack, 0);
			this.Controls.SetChildIndex(this.imgButtonNext, 0);
			this.Controls.SetChildIndex(this.imgButtonHelp, 0);
			this.Controls.SetChildIndex(this.lblRemove, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnUninstall_Click(object sender, System.EventArgs e)
		{
			if(DisplayMessage.Show("Are you Sure to Un-install Zafari Now ?",this.Text,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.Yes)
			{
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Centers the form when it loads.
		/// </summary>
		private void frmNewUninstall_Load(object sender, System.EventArgs e)
		{
			this.CenterToScreen();
		}

		/// <summary>
		/// Counts lines of Uninstall.Lst when intCountType is 1: every line after the first [file]
		/// or [dir] marker is counted, later markers included, so [dir], two folders, [file], three
		/// files and [end] give 7. Lines are lowercased, so markers match in any case.
		/// </summary>
		private int GetCount(int intCountType,string strInstalledPath)
		{
			int intCount=0;
			
			bool blnstart=false;
			bool blnFlag=true;
			
			TextReader objUninstallFileRead;
			objUninstallFileRead=File.OpenText(strInstalledPath+"\\Uninstall.Lst");
			string strString="";
			while(blnFlag)
			{
				if((objUninstallFileRead.Peek())!=-1)
				{
					strString=objUninstallFileRead.ReadLine().ToLower();
					if(blnstart)
						intCount++;
					if( strString=="[file]"  && intCountType==1)
						blnstart=true;

					if( strString=="[dir]" && intCountType==1 )
						blnstart=true;
				}
				else
					blnFlag=false;
			}
			objUninstallFileRead.Close();
			objUninstallFileRead=null;
			return intCount;
		}
		#region ForStarting sync and WWAN Uninstall from .exes entire process

		/// <summary>
		/// Runs msiexec with /q/x and a product code, a silent MSI uninstall started from the
		/// system directory; blocks until it exits and returns its exit code, or -1 if starting or
		/// waiting throws.
		/// </summary>
		public int StartOptionUninstall()
		{
			int exitCode=0;

			try
			{
				Process p=new System.Diagnostics.Process();
				ProcessStartInfo pInfo=new ProcessStartInfo();
				pInfo.Arguments="/q/x{FEF37D4E-4DD2-4F58-B491-6EC28C6506A7}";
				pInfo.UseShellExecute=true;
				pInfo.FileName="msiexec.exe";
				pInfo.WorkingDirectory=System.Environment.SystemDirectory;
				p.StartInfo=pInfo;

				p.Start();
				p.WaitForExit();
				exitCode=p.ExitCode;
				
				p.Close();

				return exitCode;
			}
			catch (Exception Ex)
			{
				Ex.ToString();
				return -1;
			}

		}

		/// <summary>
		/// Removes two driver packages in turn. For each it reads QuietUninstallString from its
		/// Uninstall entry, keeps the text after the first space as arguments, and runs a fixed
		/// executable from the system directory. For "X.exe /s /u" the arguments are "/s /u"; with
		/// no space, IndexOf gives -1, so Substring(0) passes the whole string. It returns 14 when
		/// an entry is missing, which also skips the second package.
		/// </summary>
		public int StartSEUninstall()
		{
			int exitCode=0;
			try
			{
				RegistryKey clsKey=Registry.LocalMachine;
				if(clsKey==null)
					return 13;

				RegistryKey clsSubKey=clsKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Broadcom 802.11b Network Adapter",false);
				if(clsSubKey==null)
				{	
					clsKey.Close();
					return 14;
				}
				string strUnistall=clsSubKey.GetValue("QuietUninstallString").ToString();
				string strParams=strUnistall.Substring(strUnistall.IndexOf(@" ")+1);
				clsSubKey.Close();

				Process p=new System.Diagnostics.Process();
				ProcessStartInfo pInfo=new ProcessStartInfo();
				pInfo.Arguments=strParams;
				pInfo.UseShellExecute=true;
				pInfo.FileName="BCMWLU00.exe";
				pInfo.WorkingDirectory=System.Environment.SystemDirectory;
				p.StartInfo=pInfo;
				
				p.Start();
				p.WaitForExit();
				
				// The first exit code is overwritten; only the second package's code is returned.
				exitCode=p.ExitCode;
				p.Close();
				
				//---Now the EricSon Part
				clsKey=Registry.LocalMachine;

				if(clsKey==null)
					return 13;

				clsSubKey=clsKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Sony Ericsson Wireless Modem Driver",false);
				if(clsSubKey==null)
				{	
					clsKey.Close();
					return 14;
				}
				strUnistall=clsSubKey.GetValue("QuietUninstallString").ToString();
				strParams=strUnistall.Substring(strUnistall.IndexOf(@" ")+1);
				clsSubKey.Close();

				p=new System.Diagnostics.Process();
				pInfo=new ProcessStartInfo();
				pInfo.Arguments=strParams;
				pInfo.UseShellExecute=true;
				pInfo.FileName="GC75DU.exe";
				pInfo.WorkingDirectory=System.Environment.SystemDirectory;
				p.StartInfo=pInfo;
				
				p.Start();
				p.WaitForExit();
				
				exitCode=p.ExitCode;
				p.Close();
				
				return exitCode;
			}
			catch (Exception)
			{
				return -1;
			}

		}
		/// <summary>
		/// Thin wrapper; callers get the native int result unchanged.
		/// </summary>
		public int StopService()
		{
			int result=StopSrv();
			return result;
		}	
		public int DeleteService()
		{
			int result=DeleteSrv();
			return result;
		}
		#endregion
		/// <summary>
		/// Walks Uninstall.Lst in one of two modes. With intDeleteType 1 it deletes each path after
		/// [file] up to and including the [end] line, and the bar advances once per line whether or
		/// not the file existed. With intDeleteType 0 it gathers the paths between [dir] and [file]
		/// and removes them afterwards, and intDeleteSubType 1 keeps any folder that still holds
		/// files or subfolders.
		/// </summary>
		private void DeleteFilesDirectories(int intDeleteType, int intDeleteSubType,string strInstalledPath)
		{
			TextReader objUninstallFileRead=null;
			
			try
			{
				string[] strSplit;
				string strArrayValue=""; 

				bool blnstart=false;
				bool blnFlag=true;

				objUninstallFileRead=File.OpenText(strInstalledPath+"\\Uninstall.Lst");
				string strString="";
				string strLine="";
		
				while(blnFlag)
				{		
					if((objUninstallFileRead.Peek())!=-1)
					{
						// Markers are matched lower-cased; paths are used as written, as file
						// names keep their case.
						strLine=objUninstallFileRead.ReadLine();
						strString=strLine.ToLower();
			
						if(blnstart && intDeleteType==1)
						{
							if (File.Exists(strLine))
							{
								try
								{
									File.Delete(strLine);
								}
								catch
								{}
							}
							// Sleep and DoEvents let the bar repaint, because the whole loop runs
							// on the UI thread.
							pBar.Value=pBar.Value+1;
							Thread.Sleep(10);
							Application.DoEvents();
						}

				        // Folders are buffered as one "~"-joined string because they are deleted
				        // only after the whole section is read.
				        if(blnstart && intDeleteType==0 && (strString!="[file]"))
							strArrayValue=strArrayValue+((strArrayValue.Length==0)?"":"~")+strLine;

						// Files start after [file] and stop at [end]; folders start after [dir]
						// and stop at [file], and the [file] marker is kept out of the buffer.
						if((strString=="[file]" && intDeleteType==1) || (strString=="[dir]" && intDeleteType==0))
							blnstart=true;
		
						if((strString=="[end]" && intDeleteType==1) || (strString=="[file]" && intDeleteType==0))	
							blnFlag=false;
					}
					else
						blnFlag=false;
				}
				
				bool blnDel=true;
				if(intDeleteType==0)
				{
					strSplit=strArrayValue.Split("~".ToCharArray());
					// Walks the list backwards so folders listed after their parents go first:
					// with "c:\a" then "c:\a\b", c:\a\b is removed before c:\a, which lets the
					// non-recursive delete of c:\a succeed.
					for (int j=(strSplit.Length-1) ; j!=-1 ; j--)
					{
						blnDel=true;
						if(intDeleteSubType==1)
						{
							blnDel=Directory.Exists(strSplit.GetValue(j).ToString()) && (Directory.GetDirectories(strSplit.GetValue(j).ToString()).Length==0);
							if(blnDel)
								blnDel=(Directory.GetFiles(strSplit.GetValue(j).ToString()).Length==0);
						}
					
						if(blnDel)
						{
							if (Directory.Exists(strSplit.GetValue(j).ToString()))
							{
								try
								{
									// recursive false: a non-empty folder throws, and the empty
									// catch skips it.
									Directory.Delete(strSplit.GetValue(j).ToString(),false);
								}
								catch{}
							}
							// In program-files-only mode the bar advances only for folders that
							// passed the emptiness check.
							pBar.Value=pBar.Value+1;
							Thread.Sleep(10);
							Application.DoEvents();
						}
					}
				}
				
			}
			catch(Exception)
			{
			}
			finally
			{
				objUninstallFileRead.Close();
				objUninstallFileRead=null;
			}
		}

		#region ForLSUninstall
		/// <summary>
		/// Same silent msiexec removal as StartOptionUninstall, with a different product code;
		/// returns the exit code or -1.
		/// </summary>
		private int StartLSUninstall()
		{
			int exitCode=0;
			string strTemp="";

			try
			{
				Process p=new System.Diagnostics.Process();
				ProcessStartInfo pInfo=new ProcessStartInfo();
				pInfo.Arguments="/q/x{924B4120-180A-4AB1-98DE-9C871ACDDCB8}";
				pInfo.UseShellExecute=true;
				pInfo.FileName="msiexec.exe";
				pInfo.WorkingDirectory=System.Environment.SystemDirectory;
				p.StartInfo=pInfo;
				
				p.Start();
				p.WaitForExit();
				exitCode=p.ExitCode;
				
				p.Close();

				return exitCode;
			}
			catch (Exception)
			{
				return -1;
			}


		}
		#endregion
		/// <summary>
		/// intDeleteSubType 0 means complete removal and 1 program files only. It locks every
		/// control, runs the external uninstallers, stops the service and waits two seconds before
		/// deleting it, then deletes files, folders, registry keys and shortcuts, and finally
		/// starts the batch script. Everything runs on the UI thread, so the form repaints only
		/// through Refresh and the DoEvents calls in DeleteFilesDirectories.
		/// </summary>
		public void UninstallServices(int intDeleteSubType,string strInstalledPath)
		{
			lblMessage.Text="Uninstalling Zafari ("+((intDeleteSubType==0?"Completely":"Program Files Only"))+")";
			lblMessage.Refresh();
			this.Visible=true;
			this.Refresh();
			pBar.Visible=true;
 
			imgButtonBack.Enabled=false;
			imgButtonNext.Enabled=false;
			imgButtonCancel.Enabled=false;
			imgButtonHelp.Enabled=false;
			optProgramFiles.Enabled=false;
			optRemoveComplete.Enabled=false;

			string strTempInstalledPath=strInstalledPath;
			
			//---- Added To Stop Agent Service And RemovSe Agent Service
			StartOptionUninstall();
			StartSEUninstall();
			StartLSUninstall();
			StartNovaTelUnInstall( );
			System.Threading.Thread.Sleep(500);

 
			StopService();
            System.Threading.Thread.Sleep(2000);
            
			DeleteService();
			
			// Maximum becomes the sum of both counts, and each deletion step adds 1 to Value;
			// ProgressBar rejects a Value above Maximum.
			pBar.Maximum=0;
 
			int intFileCount=GetCount(0,strInstalledPath);
 
			int intDirCount=GetCount(1,strInstalledPath);

			pBar.Maximum=intDirCount+intFileCount;
 
			DeleteFilesDirectories(1,0,strInstalledPath);

		 
			DeleteFilesDirectories(0,intDeleteSubType,strInstalledPath);
 

			RemoveRegistryEntries();

			// Removing the last folder of the path leaves the parent: C:\Apps\ followed by the
			// product folder gives C:\Apps\, which is then quoted.
			strTempInstalledPath=strTempInstalledPath.TrimEnd('\\','/');
			strTempInstalledPath=strTempInstalledPath.Substring(0,strTempInstalledPath.LastIndexOfAny(new char[]{'\\','/'})+1);
 
			strTempInstalledPath="\"" + strTempInstalledPath + "\"";
 
			try
			{
			 
				if(intDeleteSubType==0 && strTempInstalledPath.Trim().Length>0)
				{
					Process p=new System.Diagnostics.Process(); 
					// Complete removal runs Uninstall.bat and program-files-only removal runs
					// puninst.bat, both from the product folder. Each gets the quoted parent, a
					// comma and the two-character drive prefix, e.g. "C:\Apps\",C: .
					p.StartInfo.FileName = strTempInstalledPath.Replace("\"","") + "\\Zafari\\Uninstall.bat"; 
					p.StartInfo.Arguments=strTempInstalledPath+"," + strInstalledPath.Substring(0,2);
					p.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
					p.Start(); 

					// The form blocks on the script only when opened from within the application;
					// standalone, it hides and closes while the script keeps running.
					if(blnInternallyCalled)
						p.WaitForExit(); 
				}

				if(intDeleteSubType==1 && strTempInstalledPath.Trim().Length>0)
				{ 
					Process p=new System.Diagnostics.Process(); 
					p.StartInfo.FileName = strTempInstalledPath.Replace("\"","") + "Zafari\\puninst.bat";
					p.StartInfo.Arguments=strTempInstalledPath+"," + strInstalledPath.Substring(0,2);
					p.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
					p.Start(); 

					if(blnInternallyCalled)
						p.WaitForExit(); 
				}
 
			}
			catch(Exception ex)
			{
				// Errors from starting the script are shown as the message and then the stack
				// trace; the finally block still hides the form.
				MessageBox.Show(ex.Message);
				MessageBox.Show(ex.StackTrace);
				
			}
			finally
			{
				this.Hide();
				
			}

			this.Hide();

		}
 
		/// <summary>
		/// Deletes the uninstall entry and the product's key tree under SOFTWARE\Microsoft in HKLM,
		/// then the desktop and Start-menu shortcuts and the Start-menu folder. Keys are first
		/// matched by name, in any case as registry names are, in GetSubKeyNames, because
		/// DeleteSubKey and DeleteSubKeyTree throw on a missing key. The names come back as an
		/// array, so deleting inside the loop does not disturb the enumeration.
		/// </summary>
		private void RemoveRegistryEntries()
		{
			System.Threading.Thread.Sleep(200);
			 
			RegistryKey clsKey=Registry.LocalMachine;
			RegistryKey objSubValue;
			if(clsKey!=null)
			{
			 
				objSubValue=clsKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",true); 
				if(objSubValue!=null)
				{
					foreach(string strSubKeyName  in objSubValue.GetSubKeyNames())
					{ 
						if(strSubKeyName.ToLower()=="zafari mobile")
							objSubValue.DeleteSubKey("Zafari Mobile"); 
					} 
					objSubValue.Close();
				}
			
			 
				objSubValue=clsKey.OpenSubKey(@"SOFTWARE\Microsoft",true); 
				if(objSubValue!=null)
				{ 
					foreach(string strSubKeyName  in objSubValue.GetSubKeyNames())
					{ 
						if(strSubKeyName.ToLower()=="zafari")
							objSubValue.DeleteSubKeyTree("Zafari"); 
					} 
					objSubValue.Close();
				}
			 
					
				clsKey.Close();
			}

			System.Threading.Thread.Sleep(200);

			string strTemp="";
			 
			strTemp=Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			 
			if(File.Exists(strTemp+"\\Zafari Mobile.lnk"))
				File.Delete(strTemp+"\\Zafari Mobile.lnk" ); 

			strTemp=Environment.GetFolderPath(Environment.SpecialFolder.Programs)+"\\Zafari";
				
			if(File.Exists(strTemp+ "\\Zafari Mobile.lnk"))
				File.Delete(strTemp+ "\\Zafari Mobile.lnk" ); 


			if(File.Exists(strTemp+ "\\Uninstall.lnk"))
				File.Delete(strTemp+ "\\Uninstall.lnk" ); 

			// A non-recursive Directory.Delete succeeds only on an empty folder, which is why both
			// shortcuts are deleted first.
			if(Directory.Exists(strTemp))
			{
				try
				{
					Directory.Delete(strTemp); 
				}
				catch(IOException)
				{}
			}

								
			System.Threading.Thread.Sleep(200);
		}
		/// <summary>
		/// Calls the native driver uninstall once with a fixed hardware ID and returns 0 when it
		/// returns true; returns -1 when it returns false or throws, for example when the DLL
		/// cannot be loaded.
		/// </summary>
		public static int StartNovaTelUnInstall()
		{
			bool IsUninstalled=false;
			try
			{
				if(!IsUninstalled)
				{
				IsUninstalled=NwtUninstallDriver("NOVATEL_WIRELESS-MERLIN_UMTS_MODEM");
				}								
			}
			catch
			{
				return -1;
			}
			if(IsUninstalled==false)
				return -1;
			else
				return 0;
		}	

		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			// Complete removal maps to 0 and program files only to 1. After removal the form
			// closes, and when it was opened from the application the mobile operator form then
			// opens modally.
			UninstallServices((optRemoveComplete.Checked==true?0:1),strAlreadyInstallPath);
			this.Close();
			if(blnInternallyCalled)
			{
				FrmMobileOperator objFrmMobileOperator=new FrmMobileOperator();
				objFrmMobileOperator.ShowDialog();
			}
		}


		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Asks for confirmation with the Abort text and closes the form only on Yes.
			DialogResult objResult=DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Abort),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.YesNo,MessageBoxIcon.Stop);
			if(objResult==DialogResult.No)
				return;
			this.Close();
		}

		private void imgButtonNext_Load(object sender, System.EventArgs e)
		{
		
		}

		private void imgButtonCancel_Load(object sender, System.EventArgs e)
		{
		
		}

	}
}
