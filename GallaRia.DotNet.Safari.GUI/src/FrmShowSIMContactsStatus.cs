/*
 * Displays error text that callers place in the public text box; the constructor builds the
 * controls, then applies images, the localized caption, the title and the skin font, and the
 * button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmShowSIMContactsStatus : RoundForm
	{
		public TextBox txtErrorString;

		private System.ComponentModel.Container components = null;
		private ImgButton imgButtonClose;
		
		#region construtors

		public FrmShowSIMContactsStatus()
		{
			// Must run first, because the following lines set properties on controls created here.
			InitializeComponent();
			GUIFuncLib.initDialogImages(this,false);

			imgButtonClose.Caption = "&" + GUIContext.ActiveLang.getString(Common.SendSMS_Close);
			GUIFuncLib.initImgButton2(imgButtonClose);
			this.Text = GUIImportExport.IMPORTEXPORTITLE;

			txtErrorString.Font = GUIContext.ActiveSkin.FONTS_DATA;


		}

		protected override void Dispose( bool disposing )
		{
			// Components is never assigned in this class, so it stays null and this guard skips
			// it.
			if( disposing && components != null ) 
				components.Dispose();
			
			base.Dispose( disposing );
		}

		#endregion
	

		#region Windows Form Designer code
		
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
			this.txtErrorString.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtErrorString.Size = new System.Drawing.Size(456, 201);
			this.txtErrorString.TabIndex = 0;
			this.txtErrorString.Text = "";
			// 
			// imgButtonClose
			// 
			this.imgButtonClose.Caption = "";
			this.imgButtonClose.CaptionAtBottom = false;
			this.imgButtonClose.ImageOff = null;
			this.imgButtonClose.ImageOn = null;
			this.imgButtonClose.Location = new System.Drawing.Point(370, 246);
			this.imgButtonClose.Name = "imgButtonClose";
			this.imgButtonClose.ShowFocusRect = false;
			this.imgButtonClose.Size = new System.Drawing.Size(76, 22);
			this.imgButtonClose.TabIndex = 23;
			this.imgButtonClose.Click += new System.EventHandler(this.imgButtonClose_Click);
			// 
			// FrmShowSIMContactsStatus
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 280);
			this.Controls.Add(this.imgButtonClose);
			this.Controls.Add(this.txtErrorString);
			this.DockPadding.Top = 24;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmShowSIMContactsStatus";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmShowSIMContactsStatus";
			this.Controls.SetChildIndex(this.txtErrorString, 0);
			this.Controls.SetChildIndex(this.imgButtonClose, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void imgButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

	
	}
}
