/*
 * Lets the user choose either no messaging client or an executable path, checks that choice on
 * Next, and stores it in installer config entry 23. Then it hides itself and opens either the
 * FrmVPN step or FrmConfigDone, depending on the installer mode. The two radio buttons share a
 * panel, so checking one unchecks the other, and their handlers switch the path box and Browse
 * button on or off. Back shows whatever form SetPrevious stored, so the caller sets it before
 * showing this step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
namespace GarveTra
{
	public class FrmMessagingClient : RoundForm
	{
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBrowse;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonHelp;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonNext;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBack;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.Panel pnlAgree;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.RadioButton rdbOther;
		private System.Windows.Forms.RadioButton rdbDefault;
		/// <summary>
		/// Form shown again by Back, set through SetPrevious.
		/// </summary>
		private Form frmPrevious;
		/// <summary>
		/// Created on the first Next in DOWNLOADNEW mode and reused afterwards, so pressing Next
		/// again reopens the same FrmVPN with its earlier state.
		/// </summary>
		private FrmVPN frmVPNObj;
		private System.ComponentModel.Container components = null;

		public FrmMessagingClient()
		{
			// Must run first, because the lines below set captions, fonts and texts on the
			// controls it creates, and the designer leaves the captions empty.
			InitializeComponent();			
			GUIFuncLib.initDialogImages(this,true);
			this.CenterToScreen();
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;
			
			GUIFuncLib.initImgButton(this.imgButtonCancel);
			this.imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			
			GUIFuncLib.initImgButton(this.imgButtonBack);
			this.imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);		

			GUIFuncLib.initImgButton(this.imgButtonNext);
			this.imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);
			
			GUIFuncLib.initImgButton(this.imgButtonHelp);
			this.imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);
			
			GUIFuncLib.initImgButton(this.imgButtonBrowse);
			this.imgButtonBrowse.Caption = GUIContext.ActiveLang.getString(Common.Browse);
			
			this.lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT; 
			this.lblHead.Text = GUIContext.ActiveLang.getString(Common.Select_MessageClient);	

			this.rdbDefault.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.rdbDefault.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT; 
			this.rdbDefault.Text = GUIContext.ActiveLang.getString(Common.No_MessageClient);	
			
			this.rdbOther.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.rdbOther.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT; 
			this.rdbOther.Text = GUIContext.ActiveLang.getString(Common.Other);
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
			this.imgButtonBrowse = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblHead = new System.Windows.Forms.Label();
			this.pnlAgree = new System.Windows.Forms.Panel();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.rdbOther = new System.Windows.Forms.RadioButton();
			this.rdbDefault = new System.Windows.Forms.RadioButton();
			this.pnlAgree.SuspendLayout();
			this.SuspendLayout();
			// 
			// imgButtonBrowse
			// 
			this.imgButtonBrowse.AutoSize = false;
			this.imgButtonBrowse.Caption = "";
			this.imgButtonBrowse.CaptionAtBottom = false;
			this.imgButtonBrowse.Enabled = false;
			this.imgButtonBrowse.ImageOff = null;
			this.imgButtonBrowse.ImageOn = null;
			this.imgButtonBrowse.Location = new System.Drawing.Point(496, 224);
			this.imgButtonBrowse.Name = "imgButtonBrowse";
			this.imgButtonBrowse.ShowFocusRect = false;
			this.imgButtonBrowse.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBrowse.TabIndex = 46;
			this.imgButtonBrowse.Click += new System.EventHandler(this.imgButtonBrowse_Click);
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
			this.imgButtonHelp.TabIndex = 42;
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
			this.imgButtonNext.TabIndex = 44;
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
			this.imgButtonBack.TabIndex = 43;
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
			this.imgButtonCancel.TabIndex = 41;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(192, 40);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(384, 24);
			this.lblHead.TabIndex = 40;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlAgree
			// 
			this.pnlAgree.BackColor = System.Drawing.Color.Transparent;
			this.pnlAgree.Controls.Add(this.txtFile);
			this.pnlAgree.Controls.Add(this.rdbOther);
			this.pnlAgree.Controls.Add(this.rdbDefault);
			this.pnlAgree.Location = new System.Drawing.Point(184, 144);
			this.pnlAgree.Name = "pnlAgree";
			this.pnlAgree.Size = new System.Drawing.Size(296, 128);
			this.pnlAgree.TabIndex = 45;
			// 
			// txtFile
			// 
			this.txtFile.AutoSize = false;
			this.txtFile.Enabled = false;
			this.txtFile.Location = new System.Drawing.Point(88, 80);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(200, 24);
			this.txtFile.TabIndex = 39;
			this.txtFile.Text = "";
			// 
			// rdbOther
			// 
			this.rdbOther.BackColor = System.Drawing.Color.Transparent;
			this.rdbOther.Location = new System.Drawing.Point(8, 80);
			this.rdbOther.Name = "rdbOther";
			this.rdbOther.Size = new System.Drawing.Size(80, 24);
			this.rdbOther.TabIndex = 1;
			this.rdbOther.CheckedChanged += new System.EventHandler(this.rdbOther_CheckedChanged);
			// 
			// rdbDefault
			// 
			this.rdbDefault.BackColor = System.Drawing.Color.Transparent;
			this.rdbDefault.Checked = true;
			this.rdbDefault.Location = new System.Drawing.Point(8, 16);
			this.rdbDefault.Name = "rdbDefault";
			this.rdbDefault.Size = new System.Drawing.Size(272, 24);
			this.rdbDefault.TabIndex = 0;
			this.rdbDefault.TabStop = true;
			this.rdbDefault.CheckedChanged += new System.EventHandler(this.rdbDefault_CheckedChanged);
			// 
			// FrmMessagingClient
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.imgButtonBrowse);
			this.Controls.Add(this.imgButtonHelp);
			this.Controls.Add(this.imgButtonNext);
			this.Controls.Add(this.imgButtonBack);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.lblHead);
			this.Controls.Add(this.pnlAgree);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmMessagingClient";
			this.Text = "FrmMessagingClient";
			this.Load += new System.EventHandler(this.FrmMessagingClient_Load);
			this.Controls.SetChildIndex(this.pnlAgree, 0);
			this.Controls.SetChildIndex(this.lblHead, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonBack, 0);
			this.Controls.SetChildIndex(this.imgButtonNext, 0);
			this.Controls.SetChildIndex(this.imgButtonHelp, 0);
			this.Controls.SetChildIndex(this.imgButtonBrowse, 0);
			this.pnlAgree.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region event Functions
		private void FrmMessagingClient_Load(object sender, System.EventArgs e)
		{

		}
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Only an explicit No keeps the user on this step. Yes hides the form and shows
			// FrmConfigDone modally.
			if(DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AbortConfig),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.YesNo,MessageBoxIcon.Error) == DialogResult.No)
			{
				if(rdbOther.Checked)
					this.rdbOther.Focus();
				else
					this.rdbDefault.Focus();
				return;
			}
			this.Hide();
			FrmConfigDone objFrmConfigDone = new FrmConfigDone();
			objFrmConfigDone.ShowDialog();
			objFrmConfigDone.Dispose();
		}
		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			frmPrevious.Show();
		}
		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Three outcomes: the first option stores an empty string; Other with a non-blank
				// path stores the trimmed path if the file exists; Other with a blank path shows a
				// message and stays here. For example, "  C:\x.exe " is checked and stored as
				// "C:\x.exe".
				if(rdbDefault.Checked)
					GUIContext.objInstallerConfig[23].PropertyValue = "";
				else if(rdbOther.Checked && txtFile.Text.Trim().Length != 0)
				{
					if(!File.Exists(txtFile.Text.Trim()))
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Invalid_File) ,GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.OK,MessageBoxIcon.Error);
						this.imgButtonBrowse.Focus();
						return;
					}
					GUIContext.objInstallerConfig[23].PropertyValue = txtFile.Text.Trim();
				}
				else if(rdbOther.Checked && txtFile.Text.Trim().Length == 0)
				{
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Select_MessageClient),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.txtFile.Focus();
					return;
				}
				// ShowDialog below blocks until the next step closes, so this form stays hidden
				// meanwhile.
				this.Hide();
				if((int)GUIContext.objDefaultValues.InstallerVersion == (int)InstallerMode.DOWNLOADNEW)
				{
					if(this.frmVPNObj == null)
						this.frmVPNObj = new FrmVPN();
					// Lets Back on FrmVPN return to this form.
					this.frmVPNObj.SetPrevious(this);
					this.frmVPNObj.ShowDialog(this);
				}
				else
				{
					FrmConfigDone objFrmConfigDone = new FrmConfigDone();
					// Entry 28 is set only on this path, not when going on to FrmVPN.
					GUIContext.objInstallerConfig[28].PropertyValue = "true";
					objFrmConfigDone.ShowDialog();
					objFrmConfigDone.Dispose();
				}
			}
			catch(Exception ex)
			{
				ex.ToString();
			}
		}
		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}
		private void imgButtonBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{
				Stream myStream;
				System.Windows.Forms.OpenFileDialog objOpenFileDialog = new OpenFileDialog();
				// The dialog opens in Program Files, and the filter lists only .exe files.
				objOpenFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
				objOpenFileDialog.Filter = "EXECUTABLE FILE (*.exe,*.EXE)|*.exe";
				objOpenFileDialog.FilterIndex = 1;
				objOpenFileDialog.Title = "Select a .exe File";
				if(objOpenFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The text box gets the path only after the chosen file opens for reading. If
					// opening throws, the catch below leaves the text box unchanged.
					if ((myStream = objOpenFileDialog.OpenFile()) != null)
					{
						string fixedPath = objOpenFileDialog.FileName;
						this.txtFile.Text = fixedPath;
						myStream.Close();
					}
				}
				objOpenFileDialog.Dispose();
			}
			catch(Exception ex)
			{
				ex.ToString();
			}
		}
		#endregion
		#region MiscFunctions
		public void SetPrevious(Form frmPreviousForm)
		{
			this.frmPrevious = frmPreviousForm;
		}
		#endregion

		private void rdbOther_CheckedChanged(object sender, System.EventArgs e)
		{
			// This only enables the controls. Disabling them happens in rdbDefault_CheckedChanged,
			// which runs when the other button becomes checked.
			if(rdbOther.Checked)
			{
				imgButtonBrowse.Enabled = true;
				this.txtFile.Enabled = true;
			}
		}

		private void rdbDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdbDefault.Checked)
			{
				// Clears the path so an earlier choice is not kept when the user later switches
				// back to Other.
				this.txtFile.Text = "";
				imgButtonBrowse.Enabled = false;
				this.txtFile.Enabled = false;
			}
		}



	}
}
