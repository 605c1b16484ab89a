/*
 * Shows the licence terms in the active language. The constructor builds the designer layout, then
 * fills the title, the close button caption and the text box from the active language. Both key
 * handlers mark every key as handled, so typing cannot change the text, and the close button
 * closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmLicenceAgreement : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonClose;
		private System.ComponentModel.Container components = null;

		public TextBox txtErrorString;
		
		public FrmLicenceAgreement()
		{
			// Must run first, because the lines after it set properties on controls that it
			// creates.
			InitializeComponent();
			GUIFuncLib.initDialogImages(this, false);
			this.imgButtonClose.Caption  = "&" + GUIContext.ActiveLang.getString(Language.Common.SendSMS_Close);
			GUIFuncLib.initImgButton2(this.imgButtonClose);
			this.Text =  GUIContext.ActiveLang.getString(Language.Common.End_User_Licence);
			this.txtErrorString.Text =  GUIContext.ActiveLang.getString(Language.Common.LicenseTerms);
			// Puts the caret at the start with nothing selected.
			this.txtErrorString.Select(0,0);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
			System.Windows.Forms.ContextMenu _tContextMenu=new ContextMenu();
			this.txtErrorString.ContextMenu=_tContextMenu;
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.imgButtonClose,
																		  this.txtErrorString});
			this.DockPadding.Top = 24;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmLicenceAgreement";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmLicenceAgreement";
			this.Controls.SetChildIndex(this.txtErrorString, 0);
			this.Controls.SetChildIndex(this.imgButtonClose, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Button Event Handler
		private void imgButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion

		private void txtErrorString_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

			// Marking each typed character as handled stops it from being entered into the box.
			e.Handled = true;
		}

		private void txtErrorString_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = true;
		}
	}
}
