/*
 * Shows one wizard page that tests the machine once, in the constructor, and writes Ok or Failed
 * into a result label beside each requirement. Those label texts are the state that the Next
 * handler reads later. Resolution and colour failures can be accepted, while operating system,
 * disk, memory or admin failures end the install through the cancel path. Back returns to the form
 * given to SetPrevious, so SetPrevious must be called before Back is used. Next hides this form
 * and shows a single reused FrmDetails modally, passing itself as that form's previous page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;

using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmSystemCheck.
	/// </summary>
	public class FrmSystemCheck : RoundForm
	{
		private ImgButton imgButtonHelp;
		private ImgButton imgButtonNext;
		private ImgButton imgButtonBack;
		private ImgButton imgButtonCancel;

		private Label lblHead;
		private Label lblOS;
		private Label lblColor;
		private Label lblScreen;
		private Label lblHardDisk;
		private Label lblRAM;
		private Label lblOK1;
		private Label lblOK2;
		private Label lblOK3;
		private Label lblOK4;
		private Label lblOK5;

		/// <summary>
		/// Form shown again by Back; it is null until SetPrevious is called.
		/// </summary>
		private Form frmPrevious;
		/// <summary>
		/// Created on the first Next and reused afterwards, so its state survives moving back and
		/// forward.
		/// </summary>
		private FrmDetails frmDetailsObj = null;

		/// <summary>
		/// Set by the checks in the constructor, but the Next handler decides by comparing label
		/// text rather than these flags.
		/// </summary>
		private bool OsSupported = false;
		private bool ResSupported = false;
		private bool ColorSupported = false;
		private bool HDDSupported = false;
		private bool RAMSupported = false;
		private Label lblOK6;
		private Label lblAdmin;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmSystemCheck()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Dialog images
			//
			GUIFuncLib.initDialogImages(this,true);
			//
			// Place Dialog
			//
			CenterToScreen();

			Text = GUIContext.objDefaultValues.InstallerVersionString;

			//
			// Apply language
			//
			GUIFuncLib.initImgButton(imgButtonCancel);
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);

			GUIFuncLib.initImgButton(imgButtonBack);
			imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);

			GUIFuncLib.initImgButton(imgButtonNext);
			imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);

			GUIFuncLib.initImgButton(imgButtonHelp);
			imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);

			//
			// Apply user skin
			//
			lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblHead.Text = GUIContext.ActiveLang.getString(Common.Check_System);

			lblOS.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblOS.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblOS.Text = GUIContext.ActiveLang.getString(Common.Operating_System);

			lblScreen.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblScreen.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblScreen.Text = GUIContext.ActiveLang.getString(Common.Screen_Resolution);

			lblColor.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblColor.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblColor.Text = GUIContext.ActiveLang.getString(Common.Color_Depth);

			lblHardDisk.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblHardDisk.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblHardDisk.Text = GUIContext.ActiveLang.getString(Common.Adequate_HardDisk_Space);

			lblRAM.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblRAM.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblRAM.Text = GUIContext.ActiveLang.getString(Common.Adequate_RAM);

			lblAdmin.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblAdmin.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblAdmin.Text = GUIContext.ActiveLang.getString(Common.Admin_Rights);

			lblOK1.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblOK1.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

			lblOK2.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblOK2.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

			lblOK3.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblOK3.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

			lblOK4.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblOK4.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

			lblOK5.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblOK5.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

			lblOK6.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblOK6.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			//
			// Get system informations
			//
			try
			{
				// Each check fills its flag through a ref parameter, and a failed check turns its
				// result label red before setting the localized Failed text. An exception from any
				// check jumps to the empty catch, so the remaining result labels keep empty text,
				// which Next does not count as Failed.
				SysReq.GetWindowsVersion(ref OsSupported);
				if(OsSupported)
					lblOK1.Text = GUIContext.ActiveLang.getString(Common.Ok);
				else
				{
					lblOK1.ForeColor = Color.Red;
					lblOK1.Text = GUIContext.ActiveLang.getString(Common.Failed);
				}

				SysReq.GetResolution(ref ResSupported);
				if(ResSupported)
					lblOK2.Text = GUIContext.ActiveLang.getString(Common.Ok);
				else
				{
					lblOK2.ForeColor = Color.Red;
					lblOK2.Text = GUIContext.ActiveLang.getString(Common.Failed);
				}
	
				// Reading Handle creates the window handle if it does not exist yet, so the colour
				// check gets a valid window.
				SysReq.GetColorDepth(Handle,ref ColorSupported);
				if(ColorSupported)
					lblOK3.Text = GUIContext.ActiveLang.getString(Common.Ok);
				else
				{
					lblOK3.ForeColor = Color.Red;
					lblOK3.Text = GUIContext.ActiveLang.getString(Common.Failed);
				}

				Int64 lDiskSpace = 0;
				// A nonzero return counts as failure whatever lDiskSpace holds. Otherwise the
				// amount must exceed 120, so 120 fails and 121 passes, in whatever unit
				// GetDiskFreeSpace reports.
				if(SysReq.GetDiskFreeSpace(ref lDiskSpace)!=0)
				{
					HDDSupported = false;
					lblOK4.ForeColor = Color.Red;
					lblOK4.Text = GUIContext.ActiveLang.getString(Common.Failed);
				}
				else if(lDiskSpace > 120)
				{
					HDDSupported = true;
					lblOK4.Text = GUIContext.ActiveLang.getString(Common.Ok);
				}
				else
				{
					HDDSupported = false;
					lblOK4.ForeColor = Color.Red;
					lblOK4.Text = GUIContext.ActiveLang.getString(Common.Failed);
				}

				if(SysReq.GetMemory())
				{
					RAMSupported = true;
					lblOK5.Text = GUIContext.ActiveLang.getString(Common.Ok);
				}
				else
				{
					RAMSupported = false;
					lblOK5.ForeColor = Color.Red;
					lblOK5.Text = GUIContext.ActiveLang.getString(Common.Failed);
				}

				// Defaults to passed, so the role test runs only when the PlatformID name contains
				// NT, as Win32NT does.
				bool isAdmin = true;
				if(System.Environment.OSVersion.Platform.ToString().IndexOf("NT")>=0)
				{
					WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
					isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator); 
				}

				if(isAdmin)
					lblOK6.Text = GUIContext.ActiveLang.getString(Common.Ok);
				else
					lblOK6.Text = GUIContext.ActiveLang.getString(Common.Failed);
			}
			catch(Exception)
			{
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, and the base form always
			// gets its own Dispose call.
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
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblHead = new System.Windows.Forms.Label();
			this.lblOS = new System.Windows.Forms.Label();
			this.lblColor = new System.Windows.Forms.Label();
			this.lblScreen = new System.Windows.Forms.Label();
			this.lblHardDisk = new System.Windows.Forms.Label();
			this.lblRAM = new System.Windows.Forms.Label();
			this.lblOK1 = new System.Windows.Forms.Label();
			this.lblOK2 = new System.Windows.Forms.Label();
			this.lblOK3 = new System.Windows.Forms.Label();
			this.lblOK4 = new System.Windows.Forms.Label();
			this.lblOK5 = new System.Windows.Forms.Label();
			this.lblOK6 = new System.Windows.Forms.Label();
			this.lblAdmin = new System.Windows.Forms.Label();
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
			this.imgButtonHelp.TabIndex = 37;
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
			this.imgButtonNext.TabIndex = 36;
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
			this.imgButtonBack.TabIndex = 35;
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
			this.lblHead.Location = new System.Drawing.Point(256, 40);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(344, 24);
			this.lblHead.TabIndex = 33;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOS
			// 
			this.lblOS.AutoSize = true;
			this.lblOS.BackColor = System.Drawing.Color.Transparent;
			this.lblOS.Location = new System.Drawing.Point(248, 88);
			this.lblOS.Name = "lblOS";
			this.lblOS.Size = new System.Drawing.Size(0, 16);
			this.lblOS.TabIndex = 38;
			this.lblOS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblColor
			// 
			this.lblColor.AutoSize = true;
			this.lblColor.BackColor = System.Drawing.Color.Transparent;
			this.lblColor.Location = new System.Drawing.Point(248, 168);
			this.lblColor.Name = "lblColor";
			this.lblColor.Size = new System.Drawing.Size(0, 16);
			this.lblColor.TabIndex = 39;
			this.lblColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblScreen
			// 
			this.lblScreen.AutoSize = true;
			this.lblScreen.BackColor = System.Drawing.Color.Transparent;
			this.lblScreen.Location = new System.Drawing.Point(248, 128);
			this.lblScreen.Name = "lblScreen";
			this.lblScreen.Size = new System.Drawing.Size(0, 16);
			this.lblScreen.TabIndex = 40;
			this.lblScreen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblHardDisk
			// 
			this.lblHardDisk.AutoSize = true;
			this.lblHardDisk.BackColor = System.Drawing.Color.Transparent;
			this.lblHardDisk.Location = new System.Drawing.Point(248, 208);
			this.lblHardDisk.Name = "lblHardDisk";
			this.lblHardDisk.Size = new System.Drawing.Size(0, 16);
			this.lblHardDisk.TabIndex = 41;
			this.lblHardDisk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblRAM
			// 
			this.lblRAM.AutoSize = true;
			this.lblRAM.BackColor = System.Drawing.Color.Transparent;
			this.lblRAM.Location = new System.Drawing.Point(248, 248);
			this.lblRAM.Name = "lblRAM";
			this.lblRAM.Size = new System.Drawing.Size(0, 16);
			this.lblRAM.TabIndex = 42;
			this.lblRAM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblOK1
			// 
			this.lblOK1.AutoSize = true;
			this.lblOK1.BackColor = System.Drawing.Color.Transparent;
			this.lblOK1.Location = new System.Drawing.Point(488, 88);
			this.lblOK1.Name = "lblOK1";
			this.lblOK1.Size = new System.Drawing.Size(0, 16);
			this.lblOK1.TabIndex = 43;
			this.lblOK1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOK2
			// 
			this.lblOK2.AutoSize = true;
			this.lblOK2.BackColor = System.Drawing.Color.Transparent;
			this.lblOK2.Location = new System.Drawing.Point(488, 128);
			this.lblOK2.Name = "lblOK2";
			this.lblOK2.Size = new System.Drawing.Size(0, 16);
			this.lblOK2.TabIndex = 44;
			this.lblOK2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOK3
			// 
			this.lblOK3.AutoSize = true;
			this.lblOK3.BackColor = System.Drawing.Color.Transparent;
			this.lblOK3.Location = new System.Drawing.Point(488, 168);
			this.lblOK3.Name = "lblOK3";
			this.lblOK3.Size = new System.Drawing.Size(0, 16);
			this.lblOK3.TabIndex = 45;
			this.lblOK3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOK4
			// 
			this.lblOK4.AutoSize = true;
			this.lblOK4.BackColor = System.Drawing.Color.Transparent;
			this.lblOK4.Location = new System.Drawing.Point(488, 208);
			this.lblOK4.Name = "lblOK4";
			this.lblOK4.Size = new System.Drawing.Size(0, 16);
			this.lblOK4.TabIndex = 46;
			this.lblOK4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOK5
			// 
			this.lblOK5.AutoSize = true;
			this.lblOK5.BackColor = System.Drawing.Color.Transparent;
			this.lblOK5.Location = new System.Drawing.Point(488, 248);
			this.lblOK5.Name = "lblOK5";
			this.lblOK5.Size = new System.Drawing.Size(0, 16);
			this.lblOK5.TabIndex = 47;
			this.lblOK5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOK6
			// 
			this.lblOK6.AutoSize = true;
			this.lblOK6.BackColor = System.Drawing.Color.Transparent;
			this.lblOK6.Location = new System.Drawing.Point(488, 288);
			this.lblOK6.Name = "lblOK6";
			this.lblOK6.Size = new System.Drawing.Size(0, 16);
			this.lblOK6.TabIndex = 49;
			this.lblOK6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAdmin
			// 
			this.lblAdmin.AutoSize = true;
			this.lblAdmin.BackColor = System.Drawing.Color.Transparent;
			this.lblAdmin.Location = new System.Drawing.Point(248, 288);
			this.lblAdmin.Name = "lblAdmin";
			this.lblAdmin.Size = new System.Drawing.Size(0, 16);
			this.lblAdmin.TabIndex = 48;
			this.lblAdmin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FrmSystemCheck
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.lblOK6);
			this.Controls.Add(this.lblAdmin);
			this.Controls.Add(this.lblOK5);
			this.Controls.Add(this.lblOK4);
			this.Controls.Add(this.lblOK3);
			this.Controls.Add(this.lblOK2);
			this.Controls.Add(this.lblOK1);
			this.Controls.Add(this.lblRAM);
			this.Controls.Add(this.lblHardDisk);
			this.Controls.Add(this.lblScreen);
			this.Controls.Add(this.lblColor);
			this.Controls.Add(this.lblOS);
			this.Controls.Add(this.imgButtonHelp);
			this.Controls.Add(this.imgButtonNext);
			this.Controls.Add(this.imgButtonBack);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.lblHead);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmSystemCheck";
			this.Text = "FrmSystemCheck";
			this.Load += new System.EventHandler(this.FrmSystemCheck_Load);
			this.Activated += new System.EventHandler(this.FrmSystemCheck_Activated);
			this.Controls.SetChildIndex(this.lblHead, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonBack, 0);
			this.Controls.SetChildIndex(this.imgButtonNext, 0);
			this.Controls.SetChildIndex(this.imgButtonHelp, 0);
			this.Controls.SetChildIndex(this.lblOS, 0);
			this.Controls.SetChildIndex(this.lblColor, 0);
			this.Controls.SetChildIndex(this.lblScreen, 0);
			this.Controls.SetChildIndex(this.lblHardDisk, 0);
			this.Controls.SetChildIndex(this.lblRAM, 0);
			this.Controls.SetChildIndex(this.lblOK1, 0);
			this.Controls.SetChildIndex(this.lblOK2, 0);
			this.Controls.SetChildIndex(this.lblOK3, 0);
			this.Controls.SetChildIndex(this.lblOK4, 0);
			this.Controls.SetChildIndex(this.lblOK5, 0);
			this.Controls.SetChildIndex(this.lblAdmin, 0);
			this.Controls.SetChildIndex(this.lblOK6, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmSystemCheck_Load(object sender, System.EventArgs e)
		{
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Asks Yes/No before aborting. No keeps the wizard open and moves focus to the first
			// result label, while Yes closes this form.
			if(DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Abort),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.YesNo,MessageBoxIcon.Hand)==DialogResult.No)
				lblOK1.Focus();
			else
				Close();
		}

		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{
			// Hides rather than closes so that returning to this page does not rerun the checks.
			Hide();
			frmPrevious.Show();
		}

		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			// Results are read by comparing label text with the localized Failed string, so the
			// active language must be the same one used in the constructor. A resolution or colour
			// failure asks OK/Cancel, and OK falls through to continue.
			if(lblOK2.Text == GUIContext.ActiveLang.getString(Common.Failed) || lblOK3.Text == GUIContext.ActiveLang.getString(Common.Failed))
			{
				if(DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NonCritical_Issue),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.OKCancel,MessageBoxIcon.Hand)==DialogResult.Cancel)
				{
					imgButtonCancel_Click(sender,e);
					return;
				}
			}
			if(lblOK1.Text == GUIContext.ActiveLang.getString(Common.Failed) || lblOK4.Text == GUIContext.ActiveLang.getString(Common.Failed) || lblOK5.Text == GUIContext.ActiveLang.getString(Common.Failed) || lblOK4.Text == GUIContext.ActiveLang.getString(Common.Failed) || lblOK6.Text == GUIContext.ActiveLang.getString(Common.Failed))
			{
				// Also reached after a non-critical warning is accepted. Any failed critical item
				// shows this message and then goes to the cancel prompt, and the method returns
				// whether or not the user confirms.
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Critical_Issue),GUIContext.objDefaultValues.InstallerVersionString,MessageBoxButtons.OK,MessageBoxIcon.Hand);
				imgButtonCancel_Click(sender,e);
				return;
			}

			// ShowDialog blocks here until FrmDetails closes, and this form stays hidden
			// meanwhile.
			Hide();
			if(frmDetailsObj == null)
				frmDetailsObj = new FrmDetails();

			frmDetailsObj.SetPrevious(this);
			frmDetailsObj.ShowDialog(this);
		}

		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}

		/// <summary>
		/// Called by the form that opens this one, before showing it, so that Back knows where to
		/// return.
		/// </summary>
		public void SetPrevious(Form frmPreviousForm)
		{
			frmPrevious = frmPreviousForm;
		}

		private void FrmSystemCheck_Activated(object sender, System.EventArgs e)
		{
		}
	}
}
