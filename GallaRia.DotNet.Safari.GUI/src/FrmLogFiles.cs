/*
 * Lets the user pick a diagnostic log and send it by e-mail. The constructor builds the controls
 * and swaps designer text and fonts for localized strings and skin settings. On Load, lblCurDate
 * gets the current log's name and keeps its full path in Tag, and fillLogs fills the combo box
 * with earlier log files. Both e-mail buttons hand a path to emailLog, which copies the file to
 * the desktop as ZafariLog.txt, shows a notice, and opens a message to an address read from
 * AppData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using ZMSecurity=GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.Bugs;
using System.IO;
namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmLogFiles : RoundForm
	{
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Label lblCurLog;
		private System.Windows.Forms.Label lblPrevLog;
		private System.Windows.Forms.Label lblCurDate;
		private FlexComboBox flexComboBoxDates;
		private ImgButton imgButtonCurEmail;
		private ImgButton imgButtonPrevEmail;
		private ImgButton imgButtonOk;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmLogFiles()
		{
			// Must run first, because the lines below set properties on controls that
			// InitializeComponent creates.
			InitializeComponent();
			this.Text = GUIContext.ActiveLang.getString(Language.Common.Log_Files);
			GUIFuncLib.initDialogImages(this, false);
			lblMsg.Text = GUIContext.ActiveLang.getString(Language.Common.Error_Log_Msg);
			lblCurLog.Text = GUIContext.ActiveLang.getString(Language.Common.Current_Log);
			lblPrevLog.Text = GUIContext.ActiveLang.getString(Language.Common.Previous_Logs);
			lblCurDate.Text = System.DateTime.Today.ToShortDateString();
			lblMsg.Font = GUIContext.ActiveSkin.FONTS_MESSAGE_2;
			lblMsg.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblCurLog.Font = this.lblPrevLog.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			flexComboBoxDates.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			lblCurDate.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			GUIFuncLib.initImgButton2(this.imgButtonCurEmail);
			GUIFuncLib.initImgButton2(this.imgButtonPrevEmail);
			GUIFuncLib.initImgButton2(this.imgButtonOk);
			// Adding a char to a string concatenates them, so "Email" becomes "&Email" and gives
			// this button Alt+E.
			imgButtonPrevEmail.Caption = '&' + GUIContext.ActiveLang.getString(Language.Common.Email);
			// Every "m" becomes a mnemonic marker, so "Email" turns into "E&mail" and gets Alt+M,
			// which keeps it apart from the other e-mail button.
			imgButtonCurEmail.Caption = GUIContext.ActiveLang.getString(Language.Common.Email).Replace("m", "&m");
			imgButtonOk.Caption = '&' + GUIContext.ActiveLang.getString(Language.Common.Ok);
			GUIFuncLib.initCombo(flexComboBoxDates);
		}
		
		private void fillLogs() {
			string[] files = null;
			int i;
			int slashIndex = 0;
			FlexListItem li;
            string LogPath = BugsHandler.LogFilePath;
			// When logging is on and the path names a .txt file, it is cut back to its folder, for
			// example "C:\Logs\cur.txt" becomes "C:\Logs". In every other case the path is passed
			// on unchanged as the folder.
			if (GUIContext.TKitPreferences.EnableLog && LogPath.EndsWith("txt")) {
				LogPath = LogPath.Substring(0, LogPath.LastIndexOf("\\")); 
			}
			files = GUIFuncLib.getLogFiles(LogPath, GUIContext.TKitPreferences.LogFrequency);
			for (i = 0; i < files.Length; i++) {
				slashIndex = files[i].LastIndexOf("\\");
				// The display text is the bare file name and ItemValue is the full path, which
				// imgButtonPrevEmail_Click later reads.
				li = new FlexListItem(Path.GetFileNameWithoutExtension(files[i]), files[i], null);
				flexComboBoxDates.Items.Add(li);
			}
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
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.lblCurLog = new System.Windows.Forms.Label();
			this.lblPrevLog = new System.Windows.Forms.Label();
			this.lblCurDate = new System.Windows.Forms.Label();
			this.flexComboBoxDates = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.imgButtonCurEmail = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonPrevEmail = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			//
			// lblMsg
			//
			this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMsg.Location = new System.Drawing.Point(24, 40);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(432, 56);
			this.lblMsg.TabIndex = 3;
			//
			// lblCurLog
			//
			this.lblCurLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCurLog.Location = new System.Drawing.Point(24, 128);
			this.lblCurLog.Name = "lblCurLog";
			this.lblCurLog.Size = new System.Drawing.Size(112, 16);
			this.lblCurLog.TabIndex = 4;
			this.lblCurLog.Text = "Current Log";
			//
			// lblPrevLog
			//
			this.lblPrevLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPrevLog.Location = new System.Drawing.Point(24, 184);
			this.lblPrevLog.Name = "lblPrevLog";
			this.lblPrevLog.Size = new System.Drawing.Size(112, 16);
			this.lblPrevLog.TabIndex = 7;
			this.lblPrevLog.Text = "Previous Logs";
			//
			// lblCurDate
			//
			this.lblCurDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCurDate.Location = new System.Drawing.Point(151, 128);
			this.lblCurDate.Name = "lblCurDate";
			this.lblCurDate.Size = new System.Drawing.Size(145, 16);
			this.lblCurDate.TabIndex = 5;
			//
			// flexComboBoxDates
			//
			this.flexComboBoxDates.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxDates.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxDates.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxDates.CaptionImage = null;
			this.flexComboBoxDates.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxDates.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxDates.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxDates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxDates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxDates.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxDates.HorizontalItemMargin = 0;
			this.flexComboBoxDates.ImageWidth = 0;
			this.flexComboBoxDates.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxDates.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.SelectColor;
			this.flexComboBoxDates.Location = new System.Drawing.Point(144, 184);
			this.flexComboBoxDates.Name = "flexComboBoxDates";
			this.flexComboBoxDates.Size = new System.Drawing.Size(152, 23);
			this.flexComboBoxDates.TabIndex = 8;
			this.flexComboBoxDates.VerticalItemMargin = 0;
			//
			// imgButtonCurEmail
			//
			this.imgButtonCurEmail.AutoSize = false;
			this.imgButtonCurEmail.Caption = "&Email";
			this.imgButtonCurEmail.CaptionAtBottom = false;
			this.imgButtonCurEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCurEmail.ImageOff = null;
			this.imgButtonCurEmail.ImageOn = null;
			this.imgButtonCurEmail.Location = new System.Drawing.Point(344, 128);
			this.imgButtonCurEmail.Name = "imgButtonCurEmail";
			this.imgButtonCurEmail.ShowFocusRect = true;
			this.imgButtonCurEmail.Size = new System.Drawing.Size(80, 16);
			this.imgButtonCurEmail.TabIndex = 6;
			this.imgButtonCurEmail.Click += new System.EventHandler(this.imgButtonCurEmail_Click);
			//
			// imgButtonPrevEmail
			//
			this.imgButtonPrevEmail.AutoSize = false;
			this.imgButtonPrevEmail.Caption = "E&mail";
			this.imgButtonPrevEmail.CaptionAtBottom = false;
			this.imgButtonPrevEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonPrevEmail.ImageOff = null;
			this.imgButtonPrevEmail.ImageOn = null;
			this.imgButtonPrevEmail.Location = new System.Drawing.Point(344, 184);
			this.imgButtonPrevEmail.Name = "imgButtonPrevEmail";
			this.imgButtonPrevEmail.ShowFocusRect = true;
			this.imgButtonPrevEmail.Size = new System.Drawing.Size(80, 16);
			this.imgButtonPrevEmail.TabIndex = 9;
			this.imgButtonPrevEmail.Click += new System.EventHandler(this.imgButtonPrevEmail_Click);
			//
			// imgButtonOk
			//
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(328, 242);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(112, 16);
			this.imgButtonOk.TabIndex = 10;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			//
			// FrmLogFiles
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(472, 280);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.imgButtonPrevEmail);
			this.Controls.Add(this.imgButtonCurEmail);
			this.Controls.Add(this.flexComboBoxDates);
			this.Controls.Add(this.lblCurDate);
			this.Controls.Add(this.lblPrevLog);
			this.Controls.Add(this.lblCurLog);
			this.Controls.Add(this.lblMsg);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmLogFiles";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmLogFiles";
			this.Load += new System.EventHandler(this.FrmLogFiles_Load);
			this.Controls.SetChildIndex(this.lblMsg, 0);
			this.Controls.SetChildIndex(this.lblCurLog, 0);
			this.Controls.SetChildIndex(this.lblPrevLog, 0);
			this.Controls.SetChildIndex(this.lblCurDate, 0);
			this.Controls.SetChildIndex(this.flexComboBoxDates, 0);
			this.Controls.SetChildIndex(this.imgButtonCurEmail, 0);
			this.Controls.SetChildIndex(this.imgButtonPrevEmail, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.ResumeLayout(false);
		}
		#endregion

		private void FrmLogFiles_Load(object sender, System.EventArgs e)
		{
			lblCurDate.Text = GUIFuncLib.getLogFileName(GUIContext.TKitPreferences.LogFrequency, System.DateTime.Now).Replace(".txt", "");
			// Tag holds the full path, because the label text has lost its folder and extension.
			lblCurDate.Tag = BugsHandler.LogFilePath;
			fillLogs();
		}

		private void imgButtonCurEmail_Click(object sender, System.EventArgs e)
		{
			emailLog(lblCurDate.Tag.ToString());
		}
		
		private void imgButtonPrevEmail_Click(object sender, System.EventArgs e)
		{
			FlexListItem li;
			// SelectedItem is null when nothing has been chosen, for example when no earlier logs
			// were found.
			if (this.flexComboBoxDates.SelectedItem != null) {
				li = (FlexListItem)this.flexComboBoxDates.SelectedItem;
				emailLog(li.ItemValue);
			}
			else
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SelLogBeforeEmail), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
		private void viewLog(string strPath) { 
			GUIFuncLib.openApp(strPath, ExternalApplications.Custom);
		}

		private void emailLog(string strPath) {
			try {
				DirectoryInfo sourceDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
				// File.Copy without overwrite throws when the target already exists, so any old
				// copy is deleted first.
				if (File.Exists(Path.Combine(sourceDir.FullName, "ZafariLog.txt")))
					File.Delete(Path.Combine(sourceDir.FullName, "ZafariLog.txt"));
				File.Copy(strPath, Path.Combine(sourceDir.FullName, "ZafariLog.txt"));
				DisplayMessage.Show("ZafariLog.txt " + GUIContext.ActiveLang.getString(Language.Common.Email_LogMsg), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				string emailTo;
                // The recipient depends on the edition: iMobile uses the IT manager key and every
                // other edition uses the support key.
                if (GUIContext.ZafariEdition == ZMEdition.iMobile)
                    emailTo = AppData.readKey("KeyEmailITManager");
                else
                    emailTo = AppData.readKey("KeySupportEmail");
				GUIFuncLib.openEmail(emailTo, AppData.readKey("KeyEmail_ServiceProvider"), "", "Zafari Log", "", Path.Combine(sourceDir.FullName, "ZafariLog.txt"));
			}
			catch(Exception ex) {
				// A failure in the copy or in opening the e-mail is logged and reported, and the
				// dialog stays open.
				GUIContext.AppBugsHandler.Log(ex, false);
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.ErrorInEmailLog), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
