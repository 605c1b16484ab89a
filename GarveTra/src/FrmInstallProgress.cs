/*
 * Does the file part of the install when the form is activated. CreateDirectories opens a new
 * Uninstall.lst under the chosen folder's Zafari subfolder, reads the [DIR] section of the setup
 * list and creates each folder. CreateFiles then reads the [FILE] section of the same list and
 * copies each file out of the temp folder. Both passes append what they made to the shared
 * objWriter, which the Activated handler frames with [FILE] and [END] before closing it. Service
 * registration and driver installs follow, and then the completion page is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmInstallProgress.
	/// </summary>
	public class FrmInstallProgress : RoundForm
	{ 
		/// <summary>
		/// The uninstall log writer. It is created in CreateDirectories, written by both passes and
		/// closed in the Activated handler, so CreateDirectories must run first.
		/// </summary>
		TextWriter objWriter;
		System.Windows.Forms.Label lblMessage;
		System.Windows.Forms.ProgressBar pBar;

		private System.ComponentModel.Container components = null;
		
		public FrmInstallProgress()
		{
			InitializeComponent();
			GUIFuncLib.initFormImages(this, true);
			this.Text=GUIContext.objDefaultValues.InstallerVersionString;
			this.lblMessage.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblMessage.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			lblMessage = new System.Windows.Forms.Label();
			pBar = new System.Windows.Forms.ProgressBar();
			SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(32, 64);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(544, 24);
			this.lblMessage.TabIndex = 4;
			this.lblMessage.Text = "lblCaption";
			// 
			// pBar
			// 
			this.pBar.Location = new System.Drawing.Point(32, 112);
			this.pBar.Name = "pBar";
			this.pBar.Size = new System.Drawing.Size(544, 24);
			this.pBar.TabIndex = 5;
			// 
			// FrmInstallProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(592, 205);
			Controls.Add(this.pBar);
			Controls.Add(this.lblMessage);
			DockPadding.Top = 22;
			Location = new System.Drawing.Point(0, 0);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FrmInstallProgress";
			Text = "FrmInstallProgress";
			Load += new System.EventHandler(this.FrmInstallProgress_Load);
			Activated += new System.EventHandler(this.FrmInstallProgress_Activated);
			Controls.SetChildIndex(this.lblMessage, 0);
			Controls.SetChildIndex(this.pBar, 0);
			ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Reads the setup list from its start up to the [FILE] line. Every line after [DIR] is
		/// turned into a folder path, created and logged. It always returns 0.
		/// </summary>
		private int CreateDirectories()
		{
			TextReader objFile;
			bool Exists = true;
			bool blnPast = false;
			string strPath = GUIContext.objInstallerConfig[9].PropertyValue + "\\Zafari";
			string strSource;
			
			System.IO.Directory.CreateDirectory(strPath);
			// The log header is a timestamp, the install root, configuration entry 29 and the
			// [ROOT] and [DIR] markers. The directory lines follow it.
			objWriter = File.CreateText(GUIContext.objInstallerConfig[9].PropertyValue + "\\Zafari\\Uninstall.lst");
			objWriter.WriteLine(DateTime.Now);
			objWriter.WriteLine(GUIContext.objInstallerConfig[9].PropertyValue + "\\Zafari\\");
			objWriter.WriteLine(GUIContext.objInstallerConfig[29].PropertyValue);
			objWriter.WriteLine("[ROOT]");
			objWriter.WriteLine("[DIR]");

			string strTemp =GUIContext.strSetupSource + "\\Setup.Lst";			
			// The list is opened outside the try block, so a missing list throws out of this
			// method instead of being swallowed.
			objFile = File.OpenText(strTemp);

			try
			{
				while(Exists)
				{
					if(objFile.Peek()!=-1)
					{
						strSource = objFile.ReadLine();

						if(strSource.ToLower()== "[file]")
						{
							break;
						}

						if(strSource.ToLower() == "[dir]")
							blnPast = true;
						if(blnPast && strSource.ToLower() != "[file]" && strSource.ToLower()!= "[dir]")
						{
							// Plain lines drop their first two characters and are added to the
							// install folder, so "..\Bin" with folder D:\Apps gives D:\Apps\Bin.
							// Lines with a marker drop 14 characters and go under the temp folder
							// or the system directory. A line with a "$" but neither marker keeps
							// the previous line's path.
							if(strSource.IndexOf("$")<0)  
								strPath = GUIContext.objInstallerConfig[9].PropertyValue + strSource.Substring(2, strSource.Length - 2); 
							else if(strSource.ToLower().IndexOf("$app_path$")>=0)
								strPath = GUIContext.strSetupSource + "\\" + strSource.Substring(14, strSource.Length - 14); 
							else if(strSource.ToLower().IndexOf("$sys_path$")>=0)
								strPath = System.Environment.SystemDirectory + "\\" + strSource.Substring(14, strSource.Length- 14); 

							lblMessage.Text = GUIContext.ActiveLang.getString(Common.Copy_Files) + strPath;
							lblMessage.Refresh();
                            System.IO.Directory.CreateDirectory(strPath); 
							// Folders inside the temp folder are created but never logged.
							if(strPath.ToLower().IndexOf("zafaritemp")<0)
								objWriter.WriteLine(strPath);
							pBar.Value = pBar.Value + 1;
						}
					}
					else // Terminator for the loop
						Exists = false;
				}
			}
			catch(Exception e)
            { 
                // Any exception, including one from the progress bar, ends the pass and is
                // thrown on to the caller once the list is closed.
                e.ToString();
                objFile.Close();
                throw;
			}// End of try
			objFile.Close();
			objFile = null;
			return 0;
		}

		/// <summary>
		/// Reads the list again from its start and copies each line after [FILE] up to [END]. Each
		/// line holds a source and a destination split by a tab.
		/// </summary>
		private int CreateFiles()
		{
			TextReader objFile;
			bool Exists = true;
			string strDest="";
			string strSource="";
			string strLine;
			bool blnPast = false;
			int iError = 0;

			string strTemp =GUIContext.strSetupSource + "\\Setup.Lst";			
			objFile = File.OpenText(strTemp);

			try
			{
				while(Exists)
				{
					if(objFile.Peek()!=-1)
					{
						strLine = objFile.ReadLine();

						if(strLine.ToLower() == "[end]")
							break;
						if(strLine.ToLower() == "[file]")							
							blnPast = true;
						if(blnPast && strLine.ToLower() != "[file]" && strLine.ToLower()!= "[end]")
						{
							if(strLine.ToLower().IndexOf("$")<0)
							{
								// With "..\a.dll<TAB>..\Bin\a.dll" the tab is at index 8, so the
								// source is <setup source>\a.dll. The destination skips the tab and
								// the next two characters, giving the install folder plus
								// \Bin\a.dll. Marker lines skip 12 characters after the tab
								// instead.
								strSource = GUIContext.strSetupSource + strLine.Substring(2, strLine.IndexOf("\t") - 2);
								strDest = GUIContext.objInstallerConfig[9].PropertyValue + strLine.Substring(strLine.IndexOf("\t") + 3, strLine.Length - (strLine.IndexOf("\t") + 3) );
							}
							else if(strLine.ToLower().IndexOf("$app_path$")>=0)
							{
								strSource = GUIContext.strSetupSource + strLine.Substring(2, strLine.IndexOf("\t") - 2);
								strDest = GUIContext.strSetupSource + strLine.Substring(strLine.IndexOf("\t") + 12, strLine.Length - (strLine.IndexOf("\t") + 12) );
							}
							else if(strLine.ToLower().IndexOf("$sys_path$")>=0)
							{
								strSource = GUIContext.strSetupSource + strLine.Substring(2, strLine.IndexOf("\t") - 2);
								strDest = System.Environment.SystemDirectory + strLine.Substring(strLine.IndexOf("\t") + 12, strLine.Length - (strLine.IndexOf("\t") + 12) );
							}

							lblMessage.Text = GUIContext.ActiveLang.getString(Common.Copy_Files) + " " + strSource;
							lblMessage.Refresh();					 

							try
							{
								// Help files are copied only when the destination holds the
								// current culture prefix right before the file name, so only the
								// active language's help is installed.
								if(strDest.ToLower().IndexOf("zm_help.chm")>=0)
								{
									if(strDest.ToLower().IndexOf(GUIContext.objDefaultValues.LanguageCulture.ToLower() + "zm_help.chm")>0)
                                    {
                                    	File.Copy(strSource, strDest, true);
										System.Threading.Thread.Sleep(100);
										// Temp-folder targets and the uninstall program, batch and
										// config files are never written to the log, though they
										// are still copied.
										if(strDest.ToLower().IndexOf("zafaritemp")<0 && strDest.ToLower().EndsWith("uninstall.exe")== false && strDest.ToLower().EndsWith("uninstall.bat")==false && strDest.ToLower().EndsWith("uninstall.exe.config")==false && strDest.ToLower().EndsWith("puninst.bat")==false)
											objWriter.WriteLine(strDest);

									}
                                
								}
								else if(strDest.ToLower().IndexOf("guidecontent.htm")>=0)
								{
									if(strDest.ToLower().IndexOf(GUIContext.objDefaultValues.LanguageCulture.ToLower() + "guidecontent.htm")>0)
                                    {
										// The culture prefix is removed from the target name, so
										// culture "en" turns ...\enguidecontent.htm into
										// ...\guidecontent.htm.
										strDest = strDest.Remove(strDest.ToLower().IndexOf(GUIContext.objDefaultValues.LanguageCulture.ToLower() + "guidecontent.htm"), GUIContext.objDefaultValues.LanguageCulture.Length);
										File.Copy(strSource, strDest, true);
										if(strDest.ToLower().IndexOf("zafaritemp")<0 && strDest.ToLower().EndsWith("uninstall.exe")== false && strDest.ToLower().EndsWith("uninstall.bat")==false && strDest.ToLower().EndsWith("uninstall.exe.config")==false && strDest.ToLower().EndsWith("puninst.bat")==false)
											objWriter.WriteLine(strDest);

									}

								}
								else
								{
									File.Copy(strSource, strDest, true);
									if(strDest.ToLower().IndexOf("zafaritemp")<0 && strDest.ToLower().EndsWith("uninstall.exe")== false && strDest.ToLower().EndsWith("uninstall.bat")==false && strDest.ToLower().EndsWith("uninstall.exe.config")==false && strDest.ToLower().EndsWith("puninst.bat")==false)
										objWriter.WriteLine(strDest);

								}
							}
							catch(Exception)
							{
                                // A failed copy is caught here, so the loop moves on to the next
                                // line and one bad file does not stop the install.
                                iError += iError + 1;
							}

							// All the work runs inside the Activated handler on the UI thread, so
							// explicit Refresh calls are what repaint the bar and label between
							// files.
							pBar.Value = pBar.Value + 1;
							pBar.Refresh();
							this.Refresh();
						}
					}
					else // Terminator for the loop
						Exists = false;
				}
			}
			catch(Exception e)
			{
                e.ToString();
                objFile.Close();
                throw;
			}// End of try

			objFile.Close();
			objFile = null;
			return 0;
		}

		private void FrmInstallProgress_Load(object sender, System.EventArgs e)
		{
			this.CenterToScreen();
			this.Refresh();
		}

		private void InstallServices()
		{
			lblMessage.Text = GUIContext.ActiveLang.getString(Common.Create_Service);
			lblMessage.Refresh();

			// The label changes to the start-service text only after CreateService returns.
			GUIContext.CreateService(true);

			lblMessage.Text = GUIContext.ActiveLang.getString(Common.Start_Service);
			lblMessage.Refresh();
		}

		private void InstallDrivers()
		{
			string strSource = GUIContext.strSetupSource + "\\";

			// Each enabled driver flag runs its installer from the temp folder in turn. More than
			// one can run, and SE is called twice with different arguments.
			if(GUIContext.objDefaultValues.InstallLS)
			{
				lblMessage.Text = GUIContext.ActiveLang.getString(Common.Install_Driver);
				lblMessage.Refresh();
				GUIContext.StartLSInstall(strSource);
			}

			if(GUIContext.objDefaultValues.InstallNovatel)
			{
				lblMessage.Text = GUIContext.ActiveLang.getString(Common.Install_Driver);
				lblMessage.Refresh();
				GUIContext.StartNovaTelInstall(strSource);
			}

			if(GUIContext.objDefaultValues.InstallOption)
			{
				lblMessage.Text = GUIContext.ActiveLang.getString(Common.Install_Driver);
				lblMessage.Refresh();
				GUIContext.StartOptionInstall(strSource);
			}

			if(GUIContext.objDefaultValues.InstallSE)
			{
				lblMessage.Text = GUIContext.ActiveLang.getString(Common.Install_Driver);
				lblMessage.Refresh();
				GUIContext.StartSEInstall(strSource, 1);
				GUIContext.StartSEInstall(strSource, 2);
			}
		}

		/// <summary>
		/// Runs the whole install: log setup with directories, files, closing the log, the service,
		/// then drivers. The order matters because objWriter exists only after CreateDirectories.
		/// </summary>
		private void FrmInstallProgress_Activated(object sender, System.EventArgs e)
		{
			pBar.Value = 0;
			// Every directory and file line adds 1 to the bar. A total above 1100 would throw, and
			// that exception would end the current pass and be thrown on out of it.
			pBar.Maximum = 1100;
			pBar.Minimum = 0;
			CreateDirectories();
			objWriter.WriteLine("[FILE]");
			CreateFiles();
			objWriter.WriteLine("[END]");
			objWriter.Close();

			lblMessage.Text = GUIContext.ActiveLang.getString(Common.Create_Service);
			lblMessage.Refresh();
			InstallServices();
			lblMessage.Text = GUIContext.ActiveLang.getString(Common.Install_Driver);
			InstallDrivers();

			pBar.Value = 1100;
			this.Refresh();
			// The bar is filled to its maximum and this form is closed before the MDI form and the
			// modal completion page are shown.
			this.Hide();
			this.Close();
			FrmComplete objComplete = new FrmComplete();
			InstallStart.frmMdi.Show();
			objComplete.ShowDialog();
		}
	}
}
