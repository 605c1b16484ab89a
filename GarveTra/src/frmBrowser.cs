/*
 * Shows a wizard page where the user chooses between the system default browser and an .exe picked
 * through a file dialog, and stores the choice in entry 22 of GUIContext.objInstallerConfig when
 * Next is pressed. The two radio buttons switch the path box and the Browse button on and off, and
 * Browse fills the path box from the dialog. Next checks the choice, hides this page and opens the
 * messaging page, or for OEM installers goes straight to the closing page. Back shows whichever
 * form was passed to SetPrevious, and Cancel asks for confirmation before opening the closing
 * page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Language;
using System.Resources;
using System.IO;

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmBrowser.
	/// </summary>
	public class FrmBrowser : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private System.Windows.Forms.Panel pnlAgree;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonHelp;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonNext;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBack;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.RadioButton rdbOther;
		private System.Windows.Forms.RadioButton rdbDefault;
		private System.Windows.Forms.TextBox txtFile;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBrowse;
		/// <summary>
		/// Page shown again by Back. It is set only through SetPrevious and is null until then, so
		/// Back throws if SetPrevious was never called.
		/// </summary>
		private System.Windows.Forms.Form frmPrevious;
		/// <summary>
		/// Created on the first Next that takes the non-OEM path and kept afterwards, so every
		/// later visit shows the same messaging page instance.
		/// </summary>
		private FrmMessagingClient frmMessageObj;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmBrowser()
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
			// Center the winform on screen
			//
			CenterToScreen();

			//
			//Set the title for the application
			//
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;

			//
			// Init the buttons.
			//
			GUIFuncLib.initImgButton(imgButtonCancel);
			// Each button is set up by GUIFuncLib before its caption is taken from the active
			// language table.
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			GUIFuncLib.initImgButton(imgButtonBack);
			imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);
			GUIFuncLib.initImgButton(imgButtonNext);
			imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);
			GUIFuncLib.initImgButton(imgButtonHelp);
			imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);
			GUIFuncLib.initImgButton(imgButtonBrowse);
			imgButtonBrowse.Caption = GUIContext.ActiveLang.getString(Common.Browse);

			// The heading and both radio buttons share the skin's sub-message font and colour, and
			// their text comes from the active language.
			lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblHead.Text = GUIContext.ActiveLang.getString(Common.Select_Browser);

			rdbDefault.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			rdbDefault.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			rdbDefault.Text = GUIContext.ActiveLang.getString(Common.UseDefault_Browser);
			rdbOther.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			rdbOther.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			rdbOther.Text = GUIContext.ActiveLang.getString(Common.Other);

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
			this.pnlAgree = new System.Windows.Forms.Panel();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.rdbOther = new System.Windows.Forms.RadioButton();
			this.rdbDefault = new System.Windows.Forms.RadioButton();
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblHead = new System.Windows.Forms.Label();
			this.imgButtonBrowse = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.pnlAgree.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlAgree
			// 
			this.pnlAgree.BackColor = System.Drawing.Color.Transparent;
			this.pnlAgree.Controls.Add(this.txtFile);
			this.pnlAgree.Controls.Add(this.rdbOther);
			this.pnlAgree.Controls.Add(this.rdbDefault);
			this.pnlAgree.Location = new System.Drawing.Point(184, 136);
			this.pnlAgree.Name = "pnlAgree";
			this.pnlAgree.Size = new System.Drawing.Size(296, 128);
			this.pnlAgree.TabIndex = 38;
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
			this.imgButtonHelp.TabIndex = 35;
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
			this.imgButtonNext.TabIndex = 37;
			this.imgButtonNext.Click += new System.EventHandler(this.imgButtonNext_Click);
			this.imgButtonNext.Load += new System.EventHandler(this.imgButtonNext_Load);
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
			this.imgButtonBack.TabIndex = 36;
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
			this.imgButtonCancel.TabIndex = 34;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(192, 32);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(384, 24);
			this.lblHead.TabIndex = 33;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// imgButtonBrowse
			// 
			this.imgButtonBrowse.AutoSize = false;
			this.imgButtonBrowse.Caption = "";
			this.imgButtonBrowse.CaptionAtBottom = false;
			this.imgButtonBrowse.Enabled = false;
			this.imgButtonBrowse.ImageOff = null;
			this.imgButtonBrowse.ImageOn = null;
			this.imgButtonBrowse.Location = new System.Drawing.Point(496, 216);
			this.imgButtonBrowse.Name = "imgButtonBrowse";
			this.imgButtonBrowse.ShowFocusRect = false;
			this.imgButtonBrowse.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBrowse.TabIndex = 39;
			this.imgButtonBrowse.Click += new System.EventHandler(this.imgButtonBrowse_Click);
			// 
			// FrmBrowser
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
			this.Name = "FrmBrowser";
			this.Text = "FrmBrowser";
			this.Load += new System.EventHandler(this.FrmBrowser_Load);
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
		#endregion

		/// <summary>
		/// This function handles the click event of the imgBtnCancel control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult dlgres = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AbortConfig),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.YesNo,MessageBoxIcon.Error);
			// Answering No keeps the wizard on this page with focus on the checked option. Yes
			// hides the page and shows the closing page modally, so this handler returns only
			// after that page is closed.
			if(dlgres==DialogResult.No)
			{
				if(rdbOther.Checked)
					rdbOther.Focus();
				else
					rdbDefault.Focus();
				return ;
			}
		
			Hide();
			FrmConfigDone ConfigDone=new FrmConfigDone();
			ConfigDone.ShowDialog();
			ConfigDone.Dispose();
		}

		/// <summary>
		/// This function handles the click event of the imgBtnBack control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{
			Hide();
			frmPrevious.Show();

		}

		/// <summary>
		/// This function handles the click event of the imgBtnNext control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				//Get System Default Browser settings.
				if (rdbDefault.Checked==true)
				{
					//Invoke the class and function to get browsers Name.
					string DefaultBrowser="";
					// GetDefaultBrowser hands back the browser name through its ref argument, and
					// that value is stored as it comes back.
					SysReq.GetDefaultBrowser(ref DefaultBrowser);
					//save the browser name.
					GUIContext.objInstallerConfig[22].PropertyValue=DefaultBrowser;
				}
					//get user selecte browser.
				else if (rdbOther.Checked==true && txtFile.Text.Trim().Length >0)
				{
					//Check for File Existance.
					if(!File.Exists(txtFile.Text.Trim()))
					{
						// A path that does not exist ends the step here with focus on Browse, and
						// entry 22 is left as it was.
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Invalid_File),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.OK,MessageBoxIcon.Error);
						imgButtonBrowse.Focus();
						return;
					}
					//Save User selected browser.
					GUIContext.objInstallerConfig[22].PropertyValue=txtFile.Text.Trim();
				}
				else if(rdbOther.Checked==true && txtFile.Text.Trim().Length==0)
				{
					// Other with a blank path also ends the step, because spaces alone count as
					// blank after Trim. The Select_Browser prompt is reused as the error text.
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Select_Browser),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtFile.Focus();
					return;
				}
				

				//	if retail installer version show messageing dialog
				Hide();
				// Only non-OEM installers see the messaging page. It receives this form as its
				// previous page so that its own Back can return here.
				if (GUIContext.objDefaultValues.InstallerVersion!=DefaultValues.InstallerEnumVersion.OEM)
				{
					if (frmMessageObj==null)	frmMessageObj = new FrmMessagingClient();
					frmMessageObj.SetPrevious(this);
					// Passing this form as owner makes ShowDialog block until the messaging page
					// closes.
					frmMessageObj.ShowDialog(this);
				}
				else
				{
					FrmConfigDone ConfigDone=new FrmConfigDone();
					// On the OEM path, entry 28 is set to the string "true" before the closing
					// page opens.
					GUIContext.objInstallerConfig[28].PropertyValue="true";
					ConfigDone.ShowDialog();
					ConfigDone.Dispose();
				}

			}
			catch(Exception Ex)
			{
				Ex.ToString();
			}
			}

		/// <summary>
		/// This function handles the click event of the imgBtnHelp control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}

		/// <summary>
		/// This function handles the click event of the imgBtnBrowse control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgButtonBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{
				Stream myStream = null;
				string Agentfilename=null;
				// The dialog opens in Program Files and lists only .exe files.
				OpenFileDialog openFileDialog1 = new OpenFileDialog();
				openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
				openFileDialog1.Filter = "EXECUTABLE FILE (*.exe,*.EXE)|*.exe";
				openFileDialog1.FilterIndex = 1 ;
				openFileDialog1.Title = "Select a .exe File";
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// Opening the chosen file confirms it can be read before its path is accepted,
					// and the stream is closed at once. If opening throws, the catch leaves
					// txtFile unchanged.
					if ((myStream = openFileDialog1.OpenFile()) != null)
					{
						myStream.Close();
						Agentfilename=openFileDialog1.FileName;
						txtFile.Text=Agentfilename;
					}
				}
			}
			catch (Exception Er) 
			{
				Er.ToString();
			} 

		}

		/// <summary>
		/// This function call to focus the form on Previous page
		/// </summary>
		/// <param name="frmPreviousForm"></param>
		public void SetPrevious(Form frmPreviousForm)
		{
			frmPrevious=frmPreviousForm;
		}

		private void FrmBrowser_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// This function handles the CheckChange event
		/// of rdbDefault control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rdbDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdbDefault.Checked==true)
			{
				// Choosing the default again clears any path and disables input, which returns the
				// controls to their starting state.
				txtFile.Text="";
				imgButtonBrowse.Enabled=false;
				txtFile.Enabled=false;
			}
		}

		/// <summary>
		/// This function handles the CheckChange event
		/// of rdbOther control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rdbOther_CheckedChanged(object sender, System.EventArgs e)
		{
			// Any earlier text stays in place when the controls are enabled. Because rdbDefault
			// clears the box, it is empty whenever Other is chosen again after Default.
			if(rdbOther.Checked==true)
			{
				imgButtonBrowse.Enabled=true;
				txtFile.Enabled=true;
			}

		}

		private void imgButtonNext_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
