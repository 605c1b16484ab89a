/*
 * A wizard page on which the user picks how mail is handled: the system default mail client, a
 * program file chosen by path, or a webmail address. The result is stored in entry 24 of the
 * shared installer configuration. The three radio handlers enable only the input that belongs to
 * the checked option and reset the others, so Next reads only the matching box. Next validates the
 * choice, stores it, hides this page and shows the browser page modally with this page as its
 * previous page. Cancel confirms and then opens the completion page.
 */
using System;
using System.Windows.Forms;

namespace GarveTra
{
	/// <summary>
	/// Summary description for frmEmail.
	/// </summary>
	public class FrmEmail : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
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
		private System.Windows.Forms.RadioButton rdbWebmail;
		private System.Windows.Forms.TextBox txtFile1;

		/// <summary>
		/// Page that Back shows again; it is assigned only through SetPrevious, which has to run
		/// before Back is clicked.
		/// </summary>
		private System.Windows.Forms.Form frmPrevious;
		/// <summary>
		/// Created on the first successful Next and reused afterwards, so coming back here and
		/// pressing Next again shows the same browser page instance.
		/// </summary>
		private FrmBrowser frmBrowserObj;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmEmail()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Captions, fonts and colours are read once here from the active language and skin,
			// because the designer code leaves every caption empty.
			GUIFuncLib.initDialogImages(this, true);
			CenterToScreen();
			this.Text = GUIContext.objDefaultValues.InstallerVersionString ;
			GUIFuncLib.initImgButton(imgButtonCancel);
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Cancel);
			GUIFuncLib.initImgButton(imgButtonBack); 
			imgButtonBack.Caption = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Back);
			GUIFuncLib.initImgButton(imgButtonNext);
			imgButtonNext.Caption = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Next);
			GUIFuncLib.initImgButton(imgButtonHelp);
			imgButtonHelp.Caption = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Help);
			GUIFuncLib.initImgButton(imgButtonBrowse);
			imgButtonBrowse.Caption = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Browse);
			lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblHead.Text=GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Select_Email);
			rdbDefault.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			rdbDefault.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			rdbDefault.Text=GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Default_Email);
			rdbOther.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			rdbOther.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			rdbOther.Text=GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Other);
			rdbWebmail.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			rdbWebmail.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			rdbWebmail.Text=GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Webmail);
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
			this.imgButtonBrowse = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblHead = new System.Windows.Forms.Label();
			this.pnlAgree = new System.Windows.Forms.Panel();
			this.txtFile1 = new System.Windows.Forms.TextBox();
			this.rdbWebmail = new System.Windows.Forms.RadioButton();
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
			this.imgButtonBrowse.Location = new System.Drawing.Point(496, 176);
			this.imgButtonBrowse.Name = "imgButtonBrowse";
			this.imgButtonBrowse.ShowFocusRect = false;
			this.imgButtonBrowse.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBrowse.TabIndex = 53;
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
			this.imgButtonHelp.TabIndex = 49;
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
			this.imgButtonNext.TabIndex = 51;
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
			this.imgButtonBack.TabIndex = 50;
			this.imgButtonBack.Visible = false;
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
			this.imgButtonCancel.TabIndex = 48;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(192, 40);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(384, 24);
			this.lblHead.TabIndex = 47;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlAgree
			// 
			this.pnlAgree.BackColor = System.Drawing.Color.Transparent;
			this.pnlAgree.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.txtFile1,
																				   this.rdbWebmail,
																				   this.txtFile,
																				   this.rdbOther,
																				   this.rdbDefault});
			this.pnlAgree.Location = new System.Drawing.Point(184, 96);
			this.pnlAgree.Name = "pnlAgree";
			this.pnlAgree.Size = new System.Drawing.Size(296, 184);
			this.pnlAgree.TabIndex = 52;
			// 
			// txtFile1
			// 
			this.txtFile1.AutoSize = false;
			this.txtFile1.Enabled = false;
			this.txtFile1.Location = new System.Drawing.Point(88, 144);
			this.txtFile1.Name = "txtFile1";
			this.txtFile1.Size = new System.Drawing.Size(200, 24);
			this.txtFile1.TabIndex = 41;
			this.txtFile1.Text = "http://";
			// 
			// rdbWebmail
			// 
			this.rdbWebmail.BackColor = System.Drawing.Color.Transparent;
			this.rdbWebmail.Location = new System.Drawing.Point(8, 144);
			this.rdbWebmail.Name = "rdbWebmail";
			this.rdbWebmail.Size = new System.Drawing.Size(80, 24);
			this.rdbWebmail.TabIndex = 40;
			this.rdbWebmail.CheckedChanged += new System.EventHandler(this.rdbWebmail_CheckedChanged);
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
			// FrmEmail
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
			this.Name = "FrmEmail";
			this.Text = "FrmEmail";
			this.Load += new System.EventHandler(this.FrmEmail_Load);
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

		private void FrmEmail_Load(object sender, System.EventArgs e)
		{
			
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// On No the user stays on this page with focus on the checked option. On Yes this page
			// hides and the completion page opens modally, so this handler returns only after that
			// page closes.
			DialogResult diaRet=DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.AbortConfig), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
			if(diaRet==DialogResult.No)
			{
				if(rdbOther.Checked)
					this.rdbOther.Focus();
				else if(rdbWebmail.Checked)
					this.rdbWebmail.Focus();
				else
					this.rdbDefault.Focus();
			}
			else
			{
				this.Hide();
				FrmConfigDone frmConfigDoneObj =new FrmConfigDone();
				frmConfigDoneObj.ShowDialog();
				frmConfigDoneObj.Dispose();
			}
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
				if(rdbDefault.Checked==true)
				{
					string strEmail="";
					// The default client is looked up only when Next is pressed. Whatever the call
					// leaves in strEmail is stored, starting from an empty string.
					SysReq.GetDefaultMailClient(ref strEmail);
				
					// Index 24 is the position in the list that FrmInstall builds from
					// DefaultValues.XML, so it depends on the order of the Property elements in
					// that file.
					GUIContext.objInstallerConfig[24].PropertyValue=strEmail;
					
				}
				else if(rdbOther.Checked==true && txtFile.Text.Trim().Length!=0)
				{
					// This checks only that the trimmed path exists. The Browse filter is not
					// enforced for typed paths.
					if(!(System.IO.File.Exists(txtFile.Text.Trim())))
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Invalid_File), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						imgButtonBrowse.Focus();
						return;
					}

					GUIContext.objInstallerConfig[24].PropertyValue=txtFile.Text.Trim();	
				}
				else if(rdbWebmail.Checked==true && txtFile1.Text.Trim().Length!=0)
				{
					GUIContext.objInstallerConfig[24].PropertyValue=txtFile1.Text.Trim();	
				}
				else
				{
					// This is reached when Other or Webmail is checked but its box trims to empty.
					// For example, Other with "   " fails the earlier test, shows the message here
					// and returns with focus in the path box.
					if(rdbOther.Checked==true&& txtFile.Text.Trim().Length==0)
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Select_Email), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						txtFile.Focus();
						return;
					}
					if(rdbWebmail.Checked==true && txtFile1.Text.Trim().Length==0)
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Select_Email), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						txtFile1.Focus();
						return;
					}
				}
				this.Hide();
				
				if(frmBrowserObj==null)
					frmBrowserObj=new FrmBrowser();

				// Passing this page lets the browser page return here. ShowDialog(this) blocks
				// until that page closes.
				frmBrowserObj.SetPrevious(this);
				frmBrowserObj.ShowDialog(this);
			}
			catch(Exception Ex)
			{
				// Any exception above is caught and its text is discarded, so the page stays in
				// whatever state it had reached.
				Ex.ToString();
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
				System.IO.Stream myStream;
				System.Windows.Forms.OpenFileDialog openFileDialog1=new OpenFileDialog();
				// The dialog starts in the Program Files folder and lists only .exe files.
				openFileDialog1.InitialDirectory=Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
				openFileDialog1.Filter = "EXECUTABLE FILE (*.exe,*.EXE)|*.exe";
				openFileDialog1.FilterIndex = 1 ;
				openFileDialog1.Title="Select a .exe File";
				// The inner if, written without braces, belongs to the outer one. The chosen file
				// is opened and closed at once only to confirm it can be read, and then its path
				// fills the path box.
				if ( openFileDialog1.ShowDialog() == DialogResult.OK)
					if ( ( myStream = openFileDialog1.OpenFile())!= null)
					{
						myStream.Close();
						string strFilePath=openFileDialog1.FileName;
						this.txtFile.Text=strFilePath;
					}
			}
			catch(Exception Ex)
			{
				Ex.ToString();
				DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Invalid_File), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		/// <summary>
		/// Called by the page that opens this one, so that Back can return there.
		/// </summary>
		public void SetPrevious(System.Windows.Forms.Form frmPreviousForm)
		{
			this.frmPrevious=frmPreviousForm;
		}

		private void rdbDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if( rdbDefault.Checked)
			{
				txtFile.Text="";
				txtFile1.Text="http://";
				imgButtonBrowse.Enabled=false;
				txtFile.Enabled=false;
				txtFile1.Enabled=false;
			}
		}

		private void rdbOther_CheckedChanged(object sender, System.EventArgs e)
		{
			if( rdbOther.Checked)
			{
				// Only the URL box is reset, so a typed path survives switching away and back to
				// Other.
				txtFile1.Text="http://";
				imgButtonBrowse.Enabled=true;
				txtFile.Enabled=true;
				txtFile1.Enabled=false;
			}
		}

		private void rdbWebmail_CheckedChanged(object sender, System.EventArgs e)
		{
			if( rdbWebmail.Checked)
			{
				txtFile.Text="";
				imgButtonBrowse.Enabled=false;
				txtFile1.Enabled=true;
				txtFile.Enabled=false;
			}
		}
	}
}
