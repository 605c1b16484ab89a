/*
 * Shows the closing wizard page, where the user picks whether to restart now or later, with its
 * fonts, colors and captions taken from the shared GUIContext skin and language. Pressing OK works
 * out the localized edition name from the installer version. It then writes the registry entries
 * through GUIContext.WriteRegEntries, passing the restart choice as 0 or 1, shows a modal reminder
 * and ends the application. GUIContext must already hold its skin, language, defaults and
 * installer config before this form is built, because the constructor and the OK handler read all
 * of them.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

#endregion

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmRestart.
	/// </summary>
	public class FrmRestart : RoundForm
	{
		private ImgButton imgButtonOK;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.Panel pnlMain;
		/// <summary>
		/// rdbNow starts checked in InitializeComponent, and both radio buttons sit in pnlMain, so
		/// exactly one of them is checked when OK is pressed.
		/// </summary>
		private System.Windows.Forms.RadioButton rdbNow;
		private System.Windows.Forms.RadioButton rdbContinue;
		private System.Windows.Forms.Label lblBottom;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent has to run first because every styling line below writes to controls
		/// that it creates.
		/// </summary>
		public FrmRestart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Common GUI setting for all screens
            GUIFuncLib.initDialogImages(this, true);
            this.CenterToScreen();
            // The same InstallerVersionString is used as the caption of the reminder message box
            // in the OK handler.
            this.Text = GUIContext.objDefaultValues.InstallerVersionString;

            GUIFuncLib.initImgButton(imgButtonOK);
            imgButtonOK.Caption = GUIContext.ActiveLang.getString(Common.Ok);

            lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
            lblHead.Text = GUIContext.ActiveLang.getString(Common.Restart_Detail);

            rdbNow.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            rdbNow.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
            rdbNow.Text = GUIContext.ActiveLang.getString(Common.Restart_Now);
            
            rdbContinue.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            rdbContinue.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;            
            rdbContinue.Text = GUIContext.ActiveLang.getString(Common.Continue_Working);

            lblBottom.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            lblBottom.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;            
            lblBottom.Text = GUIContext.ActiveLang.getString(Common.Restart_Save);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
            this.imgButtonOK = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.lblHead = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.rdbContinue = new System.Windows.Forms.RadioButton();
            this.rdbNow = new System.Windows.Forms.RadioButton();
            this.lblBottom = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgButtonOK
            // 
            this.imgButtonOK.AutoSize = false;
            this.imgButtonOK.Caption = "";
            this.imgButtonOK.CaptionAtBottom = false;
            this.imgButtonOK.ImageOff = null;
            this.imgButtonOK.ImageOn = null;
            this.imgButtonOK.Location = new System.Drawing.Point(336, 360);
            this.imgButtonOK.Name = "imgButtonOK";
            this.imgButtonOK.ShowFocusRect = false;
            this.imgButtonOK.Size = new System.Drawing.Size(144, 24);
            this.imgButtonOK.TabIndex = 32;
            this.imgButtonOK.Click += new System.EventHandler(this.imgButtonOK_Click);
            // 
            // lblHead
            // 
            this.lblHead.BackColor = System.Drawing.Color.Transparent;
            this.lblHead.Location = new System.Drawing.Point(232, 48);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(336, 40);
            this.lblHead.TabIndex = 33;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlMain.Controls.Add(this.rdbContinue);
            this.pnlMain.Controls.Add(this.rdbNow);
            this.pnlMain.Location = new System.Drawing.Point(232, 128);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(248, 80);
            this.pnlMain.TabIndex = 34;
            // 
            // rdbContinue
            // 
            this.rdbContinue.BackColor = System.Drawing.Color.Transparent;
            this.rdbContinue.Location = new System.Drawing.Point(16, 48);
            this.rdbContinue.Name = "rdbContinue";
            this.rdbContinue.Size = new System.Drawing.Size(216, 24);
            this.rdbContinue.TabIndex = 1;
            // 
            // rdbNow
            // 
            this.rdbNow.BackColor = System.Drawing.Color.Transparent;
            this.rdbNow.Checked = true;
            this.rdbNow.Location = new System.Drawing.Point(16, 16);
            this.rdbNow.Name = "rdbNow";
            this.rdbNow.Size = new System.Drawing.Size(216, 24);
            this.rdbNow.TabIndex = 0;
            this.rdbNow.TabStop = true;
            // 
            // lblBottom
            // 
            this.lblBottom.BackColor = System.Drawing.Color.Transparent;
            this.lblBottom.Location = new System.Drawing.Point(232, 248);
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.Size = new System.Drawing.Size(336, 40);
            this.lblBottom.TabIndex = 35;
            // 
            // FrmRestart
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(635, 400);
            this.Controls.Add(this.lblBottom);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.imgButtonOK);
            this.DockPadding.Top = 22;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmRestart";
            this.Text = "FrmRestart";
            this.Load += new System.EventHandler(this.FrmRestart_Load);
            this.Controls.SetChildIndex(this.imgButtonOK, 0);
            this.Controls.SetChildIndex(this.lblHead, 0);
            this.Controls.SetChildIndex(this.pnlMain, 0);
            this.Controls.SetChildIndex(this.lblBottom, 0);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void FrmRestart_Load(object sender, System.EventArgs e)
		{
		}

		private void imgButtonOK_Click(object sender, System.EventArgs e)
		{
            // The application name passed to the registry writer is fixed here, while the other
            // arguments come from GUIContext.
            string strApplicationName = @"Zafari Mobile";

            // Any edition other than the three checked below falls back to the Standard text, so
            // version is always assigned before use.
            string version;
            if (GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Standard)
                version = GUIContext.ActiveLang.getString(Common.Standard);
            else if (GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.Professional)
                version = GUIContext.ActiveLang.getString(Common.Professional);
            else if (GUIContext.objDefaultValues.InstallerVersion == DefaultValues.InstallerEnumVersion.OEM)
                version = GUIContext.ActiveLang.getString(Common.OEM);
            else
                version = GUIContext.ActiveLang.getString(Common.Standard);

            // Entry 9 of the installer config is passed on as dotNetVersion, and ToString would
            // throw if its PropertyValue were null.
            string dotNetVersion = GUIContext.objInstallerConfig[9].PropertyValue.ToString();            
            // An empty application path is handed to WriteRegEntries.
            string strAppFilePath = "";
            // The last argument encodes the choice: 0 when rdbNow is checked, 1 when rdbContinue
            // is checked.
            GUIContext.WriteRegEntries(strApplicationName, dotNetVersion,
                version, strAppFilePath, rdbNow.Checked ? 0 : 1);

            // The message box is modal, so the registry write has already happened and the exit
            // below waits until the user dismisses it.
            DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Remove_Cards),
                                GUIContext.objDefaultValues.InstallerVersionString,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);


            // Either choice ends the application here, and the registry call above has already
            // recorded which one was made.
            if (rdbNow.Checked)
            {
                Application.Exit();
            }
            else if (rdbContinue.Checked)
            {
                Application.Exit();
            }
		}
	}
}
