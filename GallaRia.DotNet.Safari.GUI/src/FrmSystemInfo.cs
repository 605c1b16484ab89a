/*
 * Shows a dialog that lists machine name, operating system, runtime version and user/domain in a
 * multiline, scrollable text box. The constructor localizes the close caption and title, then
 * builds the text once, one "label: value" line per item. Every key press and key down in the box
 * is marked handled, and it gets an empty context menu in place of the default edit menu.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;


namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmSystemInfo : RoundForm
	{
		public System.Windows.Forms.TextBox txtErrorString;
		ImgButton imgButtonClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmSystemInfo()
		{
			InitializeComponent();
			GUIFuncLib.initDialogImages(this, false);
			imgButtonClose.Caption = "&"+GUIContext.ActiveLang.getString(Common.SendSMS_Close);
			GUIFuncLib.initImgButton2(imgButtonClose);

			this.Text = GUIContext.ActiveLang.getString(Common.System_Info);

			System.Text.StringBuilder sbMessage = new System.Text.StringBuilder();
			// Each line ends in "\r\n" because a multiline TextBox breaks lines on carriage return
			// plus line feed, and the user line reads like "user/DOMAIN".
			sbMessage.Append(GUIContext.ActiveLang.getString(Common.MachineName) +": ").Append(System.Environment.MachineName).Append("\r\n");
			sbMessage.Append(GUIContext.ActiveLang.getString(Common.OperatingSystem) +": ").Append(System.Environment.OSVersion).Append("\r\n");
			sbMessage.Append(GUIContext.ActiveLang.getString(Common.NetCLRVer) +": ").Append(System.Environment.Version).Append("\r\n");
			sbMessage.Append(GUIContext.ActiveLang.getString(Common.User_Domain) +": ").Append(System.Environment.UserName).Append("/").Append(System.Environment.UserDomainName).Append("\r\n");
			this.txtErrorString.Text = sbMessage.ToString();

			// Places the caret at the start with no text selected.
			this.txtErrorString.Select(0,0);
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

		private void InitializeComponent()
		{
			this.txtErrorString = new System.Windows.Forms.TextBox();
			this.imgButtonClose = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			// 
			// txtErrorString
			// 
			this.txtErrorString.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtErrorString.Location = new System.Drawing.Point(13, 26);
			this.txtErrorString.Multiline = true;
			this.txtErrorString.Name = "txtErrorString";
			this.txtErrorString.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtErrorString.Size = new System.Drawing.Size(555, 238);
			this.txtErrorString.TabIndex = 0;
			this.txtErrorString.Text = "";
			this.txtErrorString.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtErrorString_KeyPress);
			this.txtErrorString.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtErrorString_KeyDown);

			System.Windows.Forms.ContextMenu contextMenu = new System.Windows.Forms.ContextMenu();
			this.txtErrorString.ContextMenu = contextMenu;
			// 
			// imgButtonClose
			// 
			this.imgButtonClose.Caption = "";
			this.imgButtonClose.CaptionAtBottom = false;
			this.imgButtonClose.ImageOff = null;
			this.imgButtonClose.ImageOn = null;
			this.imgButtonClose.Location = new System.Drawing.Point(464, 284);
			this.imgButtonClose.Name = "imgButtonClose";
			this.imgButtonClose.ShowFocusRect = false;
			this.imgButtonClose.Size = new System.Drawing.Size(76, 22);
			this.imgButtonClose.TabIndex = 23;
			this.imgButtonClose.Click += new System.EventHandler(this.imgButtonClose_Click);
			// 
			// FrmLicenceAgreement
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(584, 320);
			this.Controls.Add(this.imgButtonClose);
			this.Controls.Add(this.txtErrorString);
			this.DockPadding.Top = 24;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmLicenceAgreement";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FrmLicenceAgreement";
			this.Controls.SetChildIndex(this.txtErrorString, 0);
			this.Controls.SetChildIndex(this.imgButtonClose, 0);
			this.ResumeLayout(false);

		}

		private void imgButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void txtErrorString_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// KeyDown is marked handled too, which covers keys such as Delete that raise no KeyPress.
		/// </summary>
		private void txtErrorString_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = true;
		}
	}
}
