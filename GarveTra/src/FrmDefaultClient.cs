/*
 * A wizard step asks whether to accept or decline, and only a choice of Agree lets the user move
 * forward. The constructor styles the controls and sets their text from the active skin and
 * language. The two radio handlers switch the Next button on and off. Next hides this form and
 * opens the license form modally, passing this form to it through SetPrevious. Back shows whatever
 * form was last passed to this one's SetPrevious. Cancel asks the user to confirm before it closes
 * this form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmDefaultClient.
	/// </summary>
	public class FrmDefaultClient : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonHelp;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonNext;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBack;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.Panel pnlAgree;
		private System.Windows.Forms.RadioButton rdbAgree;
		private System.Windows.Forms.RadioButton rdbDisagree;

		// this form object stores the object of the previous form, so that after the current form is closed, it can
		// take focus and display.
		private System.Windows.Forms.Form frmPrevious;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// this object is required for displaying the next form (frmLicense).
		private FrmLicense frmLicenseObj;

		public FrmDefaultClient()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Each caption, font and colour below is read from GUIContext's active language and
			// skin, so those objects must exist before this form is built.
			GUIFuncLib.initDialogImages(this,true);
			CenterToScreen();
			Text=GUIContext.objDefaultValues.InstallerVersionString;
			GUIFuncLib.initImgButton(this.imgButtonCancel);
			this.imgButtonCancel.Caption=GUIContext.ActiveLang.getString(Common.Cancel);
			GUIFuncLib.initImgButton(this.imgButtonBack);
			this.imgButtonBack.Caption=GUIContext.ActiveLang.getString(Common.Back);
			GUIFuncLib.initImgButton(this.imgButtonNext);
			this.imgButtonNext.Caption=GUIContext.ActiveLang.getString(Common.Next);
			this.imgButtonNext.Enabled=this.rdbAgree.Checked;
			GUIFuncLib.initImgButton(this.imgButtonHelp);
			this.imgButtonHelp.Caption=GUIContext.ActiveLang.getString(Common.Help);

			//simple text decoration and language settings            
			lblHead.Font=GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblHead.ForeColor=GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblHead.Text=GUIContext.ActiveLang.getString(Common.Default_Client);

			this.rdbAgree.Font=GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.rdbAgree.ForeColor=GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.rdbAgree.Text=GUIContext.ActiveLang.getString(Common.Agree);

			this.rdbDisagree.Font=GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.rdbDisagree.ForeColor=GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.rdbDisagree.Text=GUIContext.ActiveLang.getString(Common.Disagree);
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
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblHead = new System.Windows.Forms.Label();
			this.pnlAgree = new System.Windows.Forms.Panel();
			this.rdbDisagree = new System.Windows.Forms.RadioButton();
			this.rdbAgree = new System.Windows.Forms.RadioButton();
			this.pnlAgree.SuspendLayout();
			this.SuspendLayout();
			// 
			// imgButtonHelp
			// 
			this.imgButtonHelp.AutoSize = false;
			this.imgButtonHelp.Caption = "";
			this.imgButtonHelp.CaptionAtBottom = false;
			this.imgButtonHelp.ImageOff = null;
			this.imgButtonHelp.ImageOn = null;
			this.imgButtonHelp.Location = new System.Drawing.Point(304, 360);
			this.imgButtonHelp.Name = "imgButtonHelp";
			this.imgButtonHelp.ShowFocusRect = false;
			this.imgButtonHelp.Size = new System.Drawing.Size(80, 24);
			this.imgButtonHelp.TabIndex = 29;
			this.imgButtonHelp.Click += new System.EventHandler(this.imgButtonHelp_Click);
			// 
			// imgButtonNext
			// 
			this.imgButtonNext.AutoSize = false;
			this.imgButtonNext.Caption = "";
			this.imgButtonNext.CaptionAtBottom = false;
			this.imgButtonNext.ImageOff = null;
			this.imgButtonNext.ImageOn = null;
			this.imgButtonNext.Location = new System.Drawing.Point(496, 360);
			this.imgButtonNext.Name = "imgButtonNext";
			this.imgButtonNext.ShowFocusRect = false;
			this.imgButtonNext.Size = new System.Drawing.Size(80, 24);
			this.imgButtonNext.TabIndex = 31;
			this.imgButtonNext.Click += new System.EventHandler(this.imgButtonNext_Click);
			// 
			// imgButtonBack
			// 
			this.imgButtonBack.AutoSize = false;
			this.imgButtonBack.Caption = "";
			this.imgButtonBack.CaptionAtBottom = false;
			this.imgButtonBack.ImageOff = null;
			this.imgButtonBack.ImageOn = null;
			this.imgButtonBack.Location = new System.Drawing.Point(400, 360);
			this.imgButtonBack.Name = "imgButtonBack";
			this.imgButtonBack.ShowFocusRect = false;
			this.imgButtonBack.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBack.TabIndex = 30;
			this.imgButtonBack.Click += new System.EventHandler(this.imgButtonBack_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(208, 360);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCancel.TabIndex = 28;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(192, 40);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(384, 56);
			this.lblHead.TabIndex = 27;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pnlAgree
			// 
			this.pnlAgree.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.rdbDisagree,
																				   this.rdbAgree});
			this.pnlAgree.Location = new System.Drawing.Point(192, 192);
			this.pnlAgree.Name = "pnlAgree";
			this.pnlAgree.Size = new System.Drawing.Size(176, 88);
			this.pnlAgree.TabIndex = 32;
			// 
			// rdbDisagree
			// 
			this.rdbDisagree.Checked = true;
			this.rdbDisagree.Location = new System.Drawing.Point(8, 48);
			this.rdbDisagree.Name = "rdbDisagree";
			this.rdbDisagree.Size = new System.Drawing.Size(112, 24);
			this.rdbDisagree.TabIndex = 1;
			this.rdbDisagree.TabStop = true;
			this.rdbDisagree.CheckedChanged += new System.EventHandler(this.rdbDisagree_CheckedChanged);
			// 
			// rdbAgree
			// 
			this.rdbAgree.Location = new System.Drawing.Point(8, 16);
			this.rdbAgree.Name = "rdbAgree";
			this.rdbAgree.Size = new System.Drawing.Size(112, 24);
			this.rdbAgree.TabIndex = 0;
			this.rdbAgree.CheckedChanged += new System.EventHandler(this.rdbAgree_CheckedChanged);
			// 
			// FrmDefaultClient
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlAgree,
																		  this.imgButtonHelp,
																		  this.imgButtonNext,
																		  this.imgButtonBack,
																		  this.imgButtonCancel,
																		  this.lblHead});
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmDefaultClient";
			this.Text = "FrmDefaultClient";
			this.Load += new System.EventHandler(this.FrmDefaultClient_Load);
			this.Controls.SetChildIndex(this.lblHead, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonBack, 0);
			this.Controls.SetChildIndex(this.imgButtonNext, 0);
			this.Controls.SetChildIndex(this.imgButtonHelp, 0);
			this.Controls.SetChildIndex(this.pnlAgree, 0);
			this.pnlAgree.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		

		private void FrmDefaultClient_Load(object sender, System.EventArgs e)
		{
		
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Answering No keeps the wizard open and moves focus to the checked option. Only Yes
			// closes the form, and it closes only this form.
			if(DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Abort),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.YesNo,MessageBoxIcon.Error)==DialogResult.No)
			(this.rdbAgree.Checked ? this.rdbAgree : this.rdbDisagree).Focus();//to prevent ok event called
			else
				this.Close();

		}

		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{
			// Hiding rather than closing keeps this step alive, so the license form can show it
			// again. frmPrevious is set only by SetPrevious, so that call must happen before Back
			// is used.
			this.Hide();
			frmPrevious.Show();
		}

		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			// The license form opens modally with this form as its owner. This handler therefore
			// returns only once that form closes.
			try
			{
				// hide the current form
				this.Hide();
				
				// if the next form (frmLicense) is not already initialized,
				// instantiate it
				if(frmLicenseObj==null)
				{
					// The license form is created once and then reused. After the user goes back
					// to this step and returns, the same instance appears with its earlier state.
					frmLicenseObj=new FrmLicense();
				}
				
				// take the form object object of the current object 
				// and give it to the next form. This helps in bi-directional
				// form navigation
				frmLicenseObj.SetPrevious(this);

				// display the next form
				frmLicenseObj.ShowDialog(this);
			
			}
			catch(Exception er)
			{
				er.ToString();
			}
		}

		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}

		// this is the callback method for setting form object of the previous form.
		// it takes one parameter "frmPreviousForm", the object.
		public void SetPrevious(Form frmPreviousForm)
		{
			// Back shows the stored form again. Each call replaces the stored form with no check.
			frmPrevious=frmPreviousForm;
		}

		private void rdbAgree_CheckedChanged(object sender, System.EventArgs e)
		{
			// One switch runs both radio handlers. Each handler acts only when its own button has
			// just become checked, so the event for the button being unchecked changes nothing.
			if(this.rdbAgree.Checked)
				this.imgButtonNext.Enabled=true;
		}

		private void rdbDisagree_CheckedChanged(object sender, System.EventArgs e)
		{
			// Disagree is set to checked in InitializeComponent before this handler is attached.
			// So this handler runs only on later switches.
			if(this.rdbDisagree.Checked)
				this.imgButtonNext.Enabled=false;
		}
	}
}
