/*
 * Shows a closing dialog that sums up the edition, version and language, and on Finish or Cancel
 * saves the collected installer settings. Both buttons call XMLWrite and then SetProfile, in that
 * order. XMLWrite reads the install folder from installer config entry 9 into strInstallPath, and
 * SetProfile builds its profile paths from that field. XMLWrite copies config entries into
 * AppData.xml, derives registration and trial keys from the product key, saves the file, then
 * creates shortcuts and an uninstall entry. The form then hides and opens FrmRestart modally.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.Language;

namespace GarveTra
{
	/// <summary>
	/// Summary description for frmConfigDone.
	/// </summary>
	public class FrmConfigDone : RoundForm
	{
		#region Declaration
		/// <summary>
		/// Caption labels (lblEdition, lblVersion, lblLanguage) get fixed localized text in the
		/// constructor; the matching "1" labels get their values in FrmConfigDone_Load.
		/// </summary>
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblEdition;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonHelp;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.Label lblLanguage1;
		private System.Windows.Forms.Label lblVersion1;
		private System.Windows.Forms.Label lblEdition1;
		private System.Windows.Forms.Label lblReboot;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonFinish;
		/// <summary>
		/// Localized edition name chosen in FrmConfigDone_Load and shown in lblVersion1.
		/// </summary>
		private string strVersion;
		/// <summary>
		/// Install folder taken from config entry 9 in XMLWrite and read by SetProfile, so
		/// SetProfile depends on XMLWrite having run first.
		/// </summary>
		private string strInstallPath;
		/// <summary>
		/// Designer component container, disposed in Dispose when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion Declaration
		/// <summary>
		/// This Function constructs the FrmConfigDone class.
		/// </summary>
		public FrmConfigDone()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Skin images are applied before any control is styled below.
			GUIFuncLib.initDialogImages(this, true);
			// The window title is the installer version string, the same caption every message box
			// on this form uses.
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;

			// Each button is initialised before its caption is set, and each caption comes from
			// the active language.
			GUIFuncLib.initImgButton(imgButtonCancel); 
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel); 
			GUIFuncLib.initImgButton(imgButtonFinish); 
			imgButtonFinish.Caption = GUIContext.ActiveLang.getString(Common.Finish); 
			GUIFuncLib.initImgButton(imgButtonHelp); 
			imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);

			// Caption labels get both the skin's font and color and localized text.
			lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblHead.Text = GUIContext.ActiveLang.getString(Common.Configuration_Done);
			
			lblEdition.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblEdition.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblEdition.Text = GUIContext.ActiveLang.getString(Common.Edition);

			lblVersion.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblVersion.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblVersion.Text = GUIContext.ActiveLang.getString(Common.Zafari_Version);

			lblLanguage.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblLanguage.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblLanguage.Text = GUIContext.ActiveLang.getString(Common.Language) ;

			// Value labels get only font and color here; FrmConfigDone_Load sets their text.
			lblEdition1.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblEdition1.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

			lblVersion1.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblVersion1.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

			lblLanguage1.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblLanguage1.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components stays null unless the designer adds components, so the check avoids a
			// null dereference.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This function is used to setting the position of the child controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblEdition = new System.Windows.Forms.Label();
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonFinish = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblHead = new System.Windows.Forms.Label();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.lblLanguage1 = new System.Windows.Forms.Label();
			this.lblVersion1 = new System.Windows.Forms.Label();
			this.lblEdition1 = new System.Windows.Forms.Label();
			this.lblReboot = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblVersion
			// 
			this.lblVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblVersion.Location = new System.Drawing.Point(184, 160);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(216, 24);
			this.lblVersion.TabIndex = 71;
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEdition
			// 
			this.lblEdition.BackColor = System.Drawing.Color.Transparent;
			this.lblEdition.Location = new System.Drawing.Point(184, 112);
			this.lblEdition.Name = "lblEdition";
			this.lblEdition.Size = new System.Drawing.Size(216, 24);
			this.lblEdition.TabIndex = 70;
			this.lblEdition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imgButtonHelp
			// 
			this.imgButtonHelp.AutoSize = false;
			this.imgButtonHelp.Caption = "";
			this.imgButtonHelp.CaptionAtBottom = false;
			this.imgButtonHelp.ImageOff = null;
			this.imgButtonHelp.ImageOn = null;
			this.imgButtonHelp.Location = new System.Drawing.Point(296, 360);
			this.imgButtonHelp.Name = "imgButtonHelp";
			this.imgButtonHelp.ShowFocusRect = false;
			this.imgButtonHelp.Size = new System.Drawing.Size(80, 24);
			this.imgButtonHelp.TabIndex = 67;
			this.imgButtonHelp.Click += new System.EventHandler(this.imgButtonHelp_Click);
			// 
			// imgButtonFinish
			// 
			this.imgButtonFinish.AutoSize = false;
			this.imgButtonFinish.Caption = "";
			this.imgButtonFinish.CaptionAtBottom = false;
			this.imgButtonFinish.ImageOff = null;
			this.imgButtonFinish.ImageOn = null;
			this.imgButtonFinish.Location = new System.Drawing.Point(496, 360);
			this.imgButtonFinish.Name = "imgButtonFinish";
			this.imgButtonFinish.ShowFocusRect = false;
			this.imgButtonFinish.Size = new System.Drawing.Size(80, 24);
			this.imgButtonFinish.TabIndex = 69;
			this.imgButtonFinish.Click += new System.EventHandler(this.imgButtonFinish_Click);
			this.imgButtonFinish.Load += new System.EventHandler(this.imgButtonFinish_Load);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(200, 360);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCancel.TabIndex = 66;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(184, 40);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(384, 32);
			this.lblHead.TabIndex = 65;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLanguage
			// 
			this.lblLanguage.BackColor = System.Drawing.Color.Transparent;
			this.lblLanguage.Location = new System.Drawing.Point(184, 208);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(216, 24);
			this.lblLanguage.TabIndex = 72;
			this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLanguage1
			// 
			this.lblLanguage1.BackColor = System.Drawing.Color.Transparent;
			this.lblLanguage1.Location = new System.Drawing.Point(424, 208);
			this.lblLanguage1.Name = "lblLanguage1";
			this.lblLanguage1.Size = new System.Drawing.Size(176, 24);
			this.lblLanguage1.TabIndex = 75;
			this.lblLanguage1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblVersion1
			// 
			this.lblVersion1.BackColor = System.Drawing.Color.Transparent;
			this.lblVersion1.Location = new System.Drawing.Point(424, 160);
			this.lblVersion1.Name = "lblVersion1";
			this.lblVersion1.Size = new System.Drawing.Size(176, 24);
			this.lblVersion1.TabIndex = 74;
			this.lblVersion1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEdition1
			// 
			this.lblEdition1.BackColor = System.Drawing.Color.Transparent;
			this.lblEdition1.Location = new System.Drawing.Point(424, 112);
			this.lblEdition1.Name = "lblEdition1";
			this.lblEdition1.Size = new System.Drawing.Size(176, 24);
			this.lblEdition1.TabIndex = 73;
			this.lblEdition1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblReboot
			// 
			this.lblReboot.BackColor = System.Drawing.Color.Transparent;
			this.lblReboot.Location = new System.Drawing.Point(176, 272);
			this.lblReboot.Name = "lblReboot";
			this.lblReboot.Size = new System.Drawing.Size(384, 32);
			this.lblReboot.TabIndex = 76;
			this.lblReboot.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FrmConfigDone
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.lblReboot);
			this.Controls.Add(this.lblLanguage1);
			this.Controls.Add(this.lblVersion1);
			this.Controls.Add(this.lblEdition1);
			this.Controls.Add(this.lblLanguage);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblEdition);
			this.Controls.Add(this.imgButtonHelp);
			this.Controls.Add(this.imgButtonFinish);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.lblHead);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmConfigDone";
			this.Text = "FrmConfigDone";
			this.Load += new System.EventHandler(this.FrmConfigDone_Load);
			this.Controls.SetChildIndex(this.lblHead, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonFinish, 0);
			this.Controls.SetChildIndex(this.imgButtonHelp, 0);
			this.Controls.SetChildIndex(this.lblEdition, 0);
			this.Controls.SetChildIndex(this.lblVersion, 0);
			this.Controls.SetChildIndex(this.lblLanguage, 0);
			this.Controls.SetChildIndex(this.lblEdition1, 0);
			this.Controls.SetChildIndex(this.lblVersion1, 0);
			this.Controls.SetChildIndex(this.lblLanguage1, 0);
			this.Controls.SetChildIndex(this.lblReboot, 0);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// This Function used to perform constructor activities
		/// </summary>
		/// <param name="sender">Object</param> 
		/// <param name="e">EventArgs</param>
		private void FrmConfigDone_Load(object sender, System.EventArgs e)
		{	
			// Maps the installer edition to a localized name. Any edition not listed, such as
			// Callabex or Cloud, falls back to the Standard text.
			if(GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Standard)							
				strVersion = GUIContext.ActiveLang.getString(Common.Standard);				

			else if(GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Professional)			
				strVersion = GUIContext.ActiveLang.getString(Common.Professional);

			else if(GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.OEM)				
				strVersion = GUIContext.ActiveLang.getString(Common.OEM);
			
			else
				strVersion = GUIContext.ActiveLang.getString(Common.Standard);
				
			
			// Centers the form at load time, after the designer has set Location to (0,0).
			this.CenterToScreen();
			// lblEdition1 shows config entry 29, while lblVersion1 shows the edition name computed
			// above.
			lblEdition1.Text = GUIContext.objInstallerConfig[29].PropertyValue.ToString();
			lblVersion1.Text = strVersion;
			lblLanguage1.Text = InstallStart.strSelectedLanguage;
		}
		/// <summary>
		/// This function is executed when the cancel button is clicked..
		/// </summary>
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Asks for confirmation first; answering No leaves the form open and writes nothing.
			if(DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AbortConfig),
				GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.YesNo,
				MessageBoxIcon.Error)==DialogResult.No)
				return;

			// Clearing entry 28 before XMLWrite makes it skip the standard application keys (VPN,
			// Internet, IM, Email and custom entries). The remaining keys are still written.
			GUIContext.objInstallerConfig[28].PropertyValue = "false";	
			// XMLWrite must run before SetProfile because it sets strInstallPath.
			XMLWrite();			
			SetProfile();
			this.Hide();
			// The form is closed and FrmRestart is then shown with it as owner.
			this.Close();
			FrmRestart frmFinish = new FrmRestart();
			frmFinish.ShowDialog(this);
		}
		/// <summary>
		/// This function is executed when the finish button is clicked..
		/// </summary>
		private void imgButtonFinish_Click(object sender, System.EventArgs e)
		{
			// XMLWrite and SetProfile handle their own exceptions. So this catch sees failures
			// only from hiding the form or creating and showing FrmRestart.
			try
			{
				//Installer.xml is updated with config values
				XMLWrite();
				//Update the profiles to be used out of the box
				SetProfile();
				// The form is hidden while the restart dialog is modal, and shown again by the
				// catch if that step throws.
				this.Hide();
				FrmRestart frmFinish = new FrmRestart();
				frmFinish.ShowDialog(this);
			}
			catch(Exception e1)
			{
				DisplayMessage.Show(e1.Message, GUIContext.objDefaultValues.InstallerVersionString,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Brings the hidden form back so the user can try again after the error message.
				this.Show();
			}
		}
		/// <summary>
		/// This function is executed when the help button is clicked..
		/// </summary>
		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			// Help is handled by the shared GUI context; this form passes it no state.
			GUIContext.ShowHelp();
		}
		/// <summary>
		/// Load handler of the finish button.
		/// </summary>
		/// <param name="sender">Object</param> 
		/// <param name="e">EventArgs</param>
		private void imgButtonFinish_Load(object sender, System.EventArgs e)
		{
			
		}		
		/// <summary>
		/// This function writes the values to App Data XML file. 
		/// </summary>
		public void XMLWrite()
		{
			// If any step throws, control jumps to the catch at the end, which does not rethrow.
			// Later keys, saving the file, shortcuts and the Add/Remove entry are then skipped,
			// and the caller carries on as if the call had succeeded.
			try
			{
				// Stored in a field rather than a local so SetProfile can reuse the same install
				// folder.
				strInstallPath = GUIContext.objInstallerConfig[9].PropertyValue.ToString();
				string strProdKey, strTick, strMachineKey;
				// The product key joins config entries 12 to 15 with hyphens. For example, parts
				// "A1", "B2", "C3" and "D4" give "A1-B2-C3-D4".
				strProdKey = GUIContext.objInstallerConfig[12].PropertyValue.ToString() + "-" + GUIContext.objInstallerConfig[13].PropertyValue.ToString() + "-" + GUIContext.objInstallerConfig[14].PropertyValue.ToString() +"-" + GUIContext.objInstallerConfig[15].PropertyValue.ToString();
				
				//Initialising new instance of security if not already initialized
				GUIContext.initSecurity();

				//Write data into XML
				AppDataXml.openDataFile(strInstallPath + @"\Zafari\AppData.xml");
				// The data file is opened just above under the install folder and is only written
				// to disk by saveDataFile near the end.
				AppDataXml.writeKey("KeyUserLanguage", InstallStart.strLanguageCulture);
				
				// Boolean.Parse accepts only "True" or "False" (case-insensitive). Any other text
				// throws and ends the method at its catch.
				if(Boolean.Parse(GUIContext.objInstallerConfig[28].PropertyValue))
				{
					// Writes config entries 25, 22, 23 and 24 as the standard VPN, Internet, IM
					// and Email applications.
					AppDataXml.writeKey("KeyStdAppVPN", GUIContext.objInstallerConfig[25].PropertyValue.ToString());
					AppDataXml.writeKey("KeyStdAppInternet", GUIContext.objInstallerConfig[22].PropertyValue.ToString());
					AppDataXml.writeKey("KeyStdAppIM", GUIContext.objInstallerConfig[23].PropertyValue.ToString()); 
					AppDataXml.writeKey("KeyStdAppEmail", GUIContext.objInstallerConfig[24].PropertyValue.ToString()); 

					// The two custom application slots are written only for the Professional
					// edition.
					if(GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Professional)
					{
						if(Boolean.Parse(GUIContext.objInstallerConfig[26].PropertyValue))
						{
							AppDataXml.writeKey("KeyStdAppCustomName1", "SalesForce");
							AppDataXml.writeKey("KeyStdAppCustom1", "www.salesforce.com");	
						}

						// An empty entry 27 leaves both custom slot 2 keys unwritten.
						if(GUIContext.objInstallerConfig[27].PropertyValue.Length > 0)
						{
							AppDataXml.writeKey("KeyStdAppCustomName2", "WebAct");
							AppDataXml.writeKey("KeyStdAppCustom2", GUIContext.objInstallerConfig[27].PropertyValue.ToString());	
						}
					}					
				}

				// Config entry 11 feeds three keys: user name, registered user and signature.
				AppDataXml.writeKey("KeyUserName", GUIContext.objInstallerConfig[11].PropertyValue.ToString());
				AppDataXml.writeKey("KeyRegUser", GUIContext.objInstallerConfig[11].PropertyValue.ToString());
				AppDataXml.writeKey("KeySIMSignature", GUIContext.objInstallerConfig[11].PropertyValue.ToString());
				AppDataXml.writeKey("KeyUserEmail", GUIContext.objInstallerConfig[16].PropertyValue.ToString());
				AppDataXml.writeKey("KeyPassword", GUIContext.objInstallerConfig[17].PropertyValue.ToString());
				AppDataXml.writeKey("KeyQuestion1", GUIContext.objInstallerConfig[18].PropertyValue.ToString());
				AppDataXml.writeKey("KeyAnswer1", GUIContext.objInstallerConfig[19].PropertyValue.ToString());
				AppDataXml.writeKey("KeyQuestion2", GUIContext.objInstallerConfig[20].PropertyValue.ToString());
				AppDataXml.writeKey("KeyAnswer2", GUIContext.objInstallerConfig[21].PropertyValue.ToString());
				// KeyCT and KeyST are always reset to empty strings.
				AppDataXml.writeKey("KeyCT", "");
				AppDataXml.writeKey("KeyST", "");
				
				// Edition codes: Professional 0, Standard 1, OEM 2, Callabex 3, Cloud 4. Any other
				// edition writes no KeyZMEdition.
				if(GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Professional)
					AppDataXml.writeKey("KeyZMEdition", "0");	
				else if(GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Standard)
					AppDataXml.writeKey("KeyZMEdition", "1");
                else if (GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.OEM)
                {
                    System.Diagnostics.Trace.WriteLine("Writing OEM Key", "Key Written");
                    AppDataXml.writeKey("KeyZMEdition", "2");
                }
				else if(GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Callabex)
					AppDataXml.writeKey("KeyZMEdition", "3");
                else if (GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Cloud)
                    AppDataXml.writeKey("KeyZMEdition", "4");
			
				// The hyphen-joined key is stored as written and is also the input to the machine
				// hash and to genProdKeyInfo below.
				AppDataXml.writeKey("KeyProductKey", strProdKey);
				// KeyOEMCard is "1" only for the OEM edition.
				if(GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.OEM)
					AppDataXml.writeKey("KeyOEMCard", "1");
				else
					AppDataXml.writeKey("KeyOEMCard", "0");

				// The tick count is taken once, so the machine hash and KeyInstallTick are built
				// from the same value.
				strTick = DateTime.Now.Ticks.ToString();
                System.Diagnostics.Trace.WriteLine("Ticks", strTick);
				strMachineKey = "";
				// The hash combines the product key with the install tick. Rerunning at a
				// different time gives a different tick and so a different stored hash.
				strMachineKey = SecurityHandler.genMachineHash(strProdKey, strTick);
				AppDataXml.writeKey("KeyMachineHashKey", strMachineKey);
				AppDataXml.writeKey("KeyInstallTick", strTick);
				/* To fix OEM installation indicates Trial period (0 Days) -change begins*/
				ZMKeyGen.ProductKeyInfo objKeyInfo;
                // The trial period and distribution mode both come from decoding the product key.
                objKeyInfo = ZMKeyGen.KeyGen.genProdKeyInfo(strProdKey);
                // expdt is reused: first as the absolute expiry tick for KeyET, then as the bare
                // offset for KeyDT.
                Int64 expdt = 0;
                // Period 0 marks a registered install (KeyRegType "1") with empty expiry keys.
                // Periods 1 to 4 set KeyRegType "0".
                if (objKeyInfo.TrialPeriod == 0)
                {
                    AppDataXml.writeKey("KeyRegType", "1");
                    AppDataXml.writeKey("KeyET", "");
                    AppDataXml.writeKey("KeyDT", "");	
                }
                else if (objKeyInfo.TrialPeriod == 1)
                {
                    AppDataXml.writeKey("KeyRegType", "0");
                    // KeyET is the current DateTime tick plus a fixed offset in 100-nanosecond
                    // ticks. KeyDT stores that offset alone.
                    expdt = DateTime.Now.Ticks + 12960000000000L;
                    AppDataXml.writeKey("KeyET", expdt.ToString());
                    expdt = 12960000000000L;
                    AppDataXml.writeKey("KeyDT", expdt.ToString());
                }
                else if (objKeyInfo.TrialPeriod == 2)
                {
                    AppDataXml.writeKey("KeyRegType", "0");
                    expdt = DateTime.Now.Ticks + 25920000000000L;
                    AppDataXml.writeKey("KeyET", expdt.ToString());
                    expdt = 25920000000000L;
                    AppDataXml.writeKey("KeyDT", expdt.ToString());
                }
                else if (objKeyInfo.TrialPeriod == 3)
                {
                    AppDataXml.writeKey("KeyRegType", "0");
                    expdt = DateTime.Now.Ticks + 315360000000000L;
                    AppDataXml.writeKey("KeyET", expdt.ToString());
                    expdt = 315360000000000L;
                    AppDataXml.writeKey("KeyDT", expdt.ToString());
                }
                else if (objKeyInfo.TrialPeriod == 4)
                {
                    AppDataXml.writeKey("KeyRegType", "0");
                    expdt = DateTime.Now.Ticks + 77760000000000L;
                    AppDataXml.writeKey("KeyET", expdt.ToString());
                    expdt = 77760000000000L;
                    AppDataXml.writeKey("KeyDT", expdt.ToString());
                }
                // Any period outside 0 to 4 writes none of KeyRegType, KeyET or KeyDT.
                System.Diagnostics.Trace.WriteLine("Trial Period :" + objKeyInfo.TrialPeriod, "Trial Key Period Written");

				// Only DistMode 1 sets FlagCDDistribution to "True"; every other value gives
				// "False".
				if (objKeyInfo.DistMode == 1)	
					AppDataXml.writeKey("FlagCDDistribution", "True");
				else
					AppDataXml.writeKey("FlagCDDistribution", "False");
                /*To fix OEM installation indicates Trial period (0 Days) -change ends*/
				AppDataXml.saveDataFile();

				// Shortcuts and the Add/Remove entry are created only after the data file has been
				// saved, and all of them point into the Zafari folder under entry 9.
				GUIContext.CreateShortcuts(GUIContext.objInstallerConfig[9].PropertyValue.ToString() + @"\Zafari", "ZmInit.exe");
				GUIContext.CreateShortcuts(GUIContext.objInstallerConfig[9].PropertyValue.ToString() + @"\Zafari", "UnInstall.exe");
				
				GUIContext.AddToAddRemove(GUIContext.objInstallerConfig[9].PropertyValue.ToString() + @"\Zafari", "UnInstall.exe");
			}
			catch(Exception e)
			{
				e.ToString();
			}
		}
		/// <summary>
		/// This method is used to set the Active profiles for all the Network and also updates the Std profiles xml files
		/// </summary>
		public void SetProfile()
		{
			try
			{
				// Sets the shared manager's root path before any standard profile is assigned.
				ProfilesManager objProfile = ProfilesManager.getProfilesManager();
				ProfilesManager.ProfilesRootPath = strInstallPath + @"\Zafari\profiles";

				string strTemp;
				// Each network type uses a profile file named by its own config entry: GPRS entry
				// 4, WLAN entry 8, UMTS entry 6 and LAN entry 32. For example, a GPRS entry "X"
				// gives …\Zafari\profiles\predefined\GPRS\X.xml.
				strTemp = strInstallPath + @"\Zafari\profiles\predefined\GPRS\" + GUIContext.objInstallerConfig[4].PropertyValue.ToString() + ".xml";
				objProfile.setStdProfile("GPRS", strTemp);

				strTemp = strInstallPath + @"\Zafari\profiles\predefined\WLAN\" + GUIContext.objInstallerConfig[8].PropertyValue.ToString() + ".xml";
				objProfile.setStdProfile("WLAN", strTemp);

				strTemp = strInstallPath + @"\Zafari\profiles\predefined\UMTS\" + GUIContext.objInstallerConfig[6].PropertyValue.ToString() + ".xml";
				objProfile.setStdProfile("UMTS", strTemp);

				strTemp = strInstallPath + @"\Zafari\profiles\predefined\LAN\" + GUIContext.objInstallerConfig[32].PropertyValue.ToString() + ".xml";
				objProfile.setStdProfile("LAN", strTemp);
			}
			catch(Exception e)
			{
				// Profile errors are reported here and not rethrown, so the caller goes on to hide
				// the form and show FrmRestart.
				DisplayMessage.Show(e.Message, GUIContext.objDefaultValues.InstallerVersionString,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

	}
}
