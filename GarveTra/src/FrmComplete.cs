/*
 * Shows the last wizard page, with congratulation and success messages, and asks whether to go on
 * configuring e-mail. Yes hides this page and opens the e-mail page modally with this form as its
 * previous page, and the same e-mail page instance is reused across visits. No hides this page and
 * opens a new closing page. The constructor styles the labels and captions from the active skin
 * and fills their text from the active language, and the form centres itself when it loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Language;

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmComplete.
	/// </summary>
	public class FrmComplete : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonNo;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonYes;
		private System.Windows.Forms.Label lblCongrats;
		private System.Windows.Forms.Label lblSuccess;
		private System.Windows.Forms.Label lblWizard;
		private System.Windows.Forms.Label lblConfigure;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Form frmPrevious;
		/// <summary>
		/// Created on the first Yes and kept, so returning to this page and pressing Yes again
		/// shows the same e-mail page.
		/// </summary>
		private FrmEmail frmEmailObj;
		private FrmConfigDone frmConfig;

		public FrmComplete()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Sets the images for WinForms
			//
			GUIFuncLib.initDialogImages(this,true);

			//
			//Set the title for the application
			//
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;

			//
			// Init the buttons.
			//
			GUIFuncLib.initImgButton(imgButtonYes);
			// Only Yes and No buttons exist here, and each is set up before its caption is taken
			// from the active language.
			imgButtonYes.Caption = GUIContext.ActiveLang.getString(Common.Yes);
			GUIFuncLib.initImgButton(imgButtonNo);
			imgButtonNo.Caption = GUIContext.ActiveLang.getString(Common.No);

			// All four labels share the skin's sub-message font and colour, and their text comes
			// from the language table.
			lblCongrats.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblCongrats.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblCongrats.Text = GUIContext.ActiveLang.getString(Common.Congratulations);

			lblSuccess.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblSuccess.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblSuccess.Text = GUIContext.ActiveLang.getString(Common.Successfully_Installed);
			
			lblWizard.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblWizard.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblWizard.Text = GUIContext.ActiveLang.getString(Common.Setup_Wizard);
			
			lblConfigure.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblConfigure.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblConfigure.Text = GUIContext.ActiveLang.getString(Common.Configure);
			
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
			this.imgButtonNo = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonYes = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblCongrats = new System.Windows.Forms.Label();
			this.lblSuccess = new System.Windows.Forms.Label();
			this.lblWizard = new System.Windows.Forms.Label();
			this.lblConfigure = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// imgButtonNo
			// 
			this.imgButtonNo.AutoSize = false;
			this.imgButtonNo.Caption = "";
			this.imgButtonNo.CaptionAtBottom = false;
			this.imgButtonNo.ImageOff = null;
			this.imgButtonNo.ImageOn = null;
			this.imgButtonNo.Location = new System.Drawing.Point(232, 360);
			this.imgButtonNo.Name = "imgButtonNo";
			this.imgButtonNo.ShowFocusRect = false;
			this.imgButtonNo.Size = new System.Drawing.Size(80, 24);
			this.imgButtonNo.TabIndex = 31;
			this.imgButtonNo.Click += new System.EventHandler(this.imgButtonNo_Click);
			this.imgButtonNo.Load += new System.EventHandler(this.imgButtonNo_Load);
			// 
			// imgButtonYes
			// 
			this.imgButtonYes.AutoSize = false;
			this.imgButtonYes.Caption = "";
			this.imgButtonYes.CaptionAtBottom = false;
			this.imgButtonYes.ImageOff = null;
			this.imgButtonYes.ImageOn = null;
			this.imgButtonYes.Location = new System.Drawing.Point(496, 360);
			this.imgButtonYes.Name = "imgButtonYes";
			this.imgButtonYes.ShowFocusRect = false;
			this.imgButtonYes.Size = new System.Drawing.Size(80, 24);
			this.imgButtonYes.TabIndex = 30;
			this.imgButtonYes.Click += new System.EventHandler(this.imgButtonYes_Click);
			this.imgButtonYes.Load += new System.EventHandler(this.imgButtonYes_Load);
			// 
			// lblCongrats
			// 
			this.lblCongrats.BackColor = System.Drawing.Color.Transparent;
			this.lblCongrats.Location = new System.Drawing.Point(216, 48);
			this.lblCongrats.Name = "lblCongrats";
			this.lblCongrats.Size = new System.Drawing.Size(136, 24);
			this.lblCongrats.TabIndex = 32;
			// 
			// lblSuccess
			// 
			this.lblSuccess.BackColor = System.Drawing.Color.Transparent;
			this.lblSuccess.Location = new System.Drawing.Point(216, 96);
			this.lblSuccess.Name = "lblSuccess";
			this.lblSuccess.Size = new System.Drawing.Size(344, 48);
			this.lblSuccess.TabIndex = 33;
			// 
			// lblWizard
			// 
			this.lblWizard.BackColor = System.Drawing.Color.Transparent;
			this.lblWizard.Location = new System.Drawing.Point(216, 162);
			this.lblWizard.Name = "lblWizard";
			this.lblWizard.Size = new System.Drawing.Size(344, 48);
			this.lblWizard.TabIndex = 34;
			// 
			// lblConfigure
			// 
			this.lblConfigure.BackColor = System.Drawing.Color.Transparent;
			this.lblConfigure.Location = new System.Drawing.Point(216, 264);
			this.lblConfigure.Name = "lblConfigure";
			this.lblConfigure.Size = new System.Drawing.Size(344, 40);
			this.lblConfigure.TabIndex = 35;
			// 
			// FrmComplete
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.lblConfigure);
			this.Controls.Add(this.lblWizard);
			this.Controls.Add(this.lblSuccess);
			this.Controls.Add(this.lblCongrats);
			this.Controls.Add(this.imgButtonNo);
			this.Controls.Add(this.imgButtonYes);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmComplete";
			this.Text = "FrmComplete";
			this.Load += new System.EventHandler(this.FrmComplete_Load);
			this.Controls.SetChildIndex(this.imgButtonYes, 0);
			this.Controls.SetChildIndex(this.imgButtonNo, 0);
			this.Controls.SetChildIndex(this.lblCongrats, 0);
			this.Controls.SetChildIndex(this.lblSuccess, 0);
			this.Controls.SetChildIndex(this.lblWizard, 0);
			this.Controls.SetChildIndex(this.lblConfigure, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This event load a Winform
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FrmComplete_Load(object sender, System.EventArgs e)
		{
			//Center the winform on screen
			CenterToScreen();	
		}

		/// <summary>
		/// This function call to focus the form on Previous page
		/// </summary>
		/// <param name="frmPreviousForm"></param>
		public void SetPrevious(Form frmPreviousForm)
		{
			frmPrevious=frmPreviousForm;
		}

		/// <summary>
		/// This function Handles the click event of the imgBtnYes control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgButtonYes_Click(object sender, System.EventArgs e)
		{
			try
			{
				Hide();
				if (frmEmailObj==null)	frmEmailObj = new FrmEmail();
				// This page is passed to the e-mail page so that it can return here. Passing this
				// form as owner makes ShowDialog block until the e-mail page closes.
				frmEmailObj.SetPrevious(this);
				frmEmailObj.ShowDialog(this);
			}
			catch(Exception Ex)
			{
				Ex.ToString();
				Show();
				MessageBox.Show(this, Ex.Message);
			}

		}

		/// <summary>
		/// This function handles the click event of the imgBtnNo control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgButtonNo_Click(object sender, System.EventArgs e)
		{
			try
			{
				Hide();
				// A new closing page is created on each No, unlike the e-mail page, which is
				// reused.
				FrmConfigDone ConfigDone=new FrmConfigDone();
				ConfigDone.ShowDialog();
				ConfigDone.Dispose();

			}
			catch(Exception Ex)
			{
				Ex.ToString();
				Show();
				MessageBox.Show(this, Ex.Message);
			}
		}

		private void imgButtonYes_Load(object sender, System.EventArgs e)
		{
		
		}

		private void imgButtonNo_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
