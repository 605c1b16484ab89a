/*
 * Start page of the wizard. Its constructor loads DefaultValues.XML from the application folder
 * into a new GUIContext.objInstallerConfig, one entry per Property element in document order, and
 * later pages read that list by position. Install asks InstallStart.ReadRegEntries for a status
 * code. Three codes open the mobile operator page to begin installation. Any other code offers
 * removal of the installation named by the registry key the call returns. Cancel closes the page
 * only after the user confirms.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace GarveTra
{
	/// <summary>
	/// Summary description for frmInstall.
	/// </summary>
	public class FrmInstall : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonInstall;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label lblCopyright;
		private FrmMobileOperator frmObject;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmInstall()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			GUIFuncLib.initDialogImages(this, true);
			GUIFuncLib.initImgButton(imgButtonInstall);
			GUIFuncLib.initImgButton(imgButtonCancel);
			lblMessage.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblMessage.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblCopyright.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			
			lblCopyright.Text=GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.CopyRight);
			lblCopyright.Text=lblCopyright.Text+Environment.NewLine+GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.AllRightsReserved);

			string strXMLFile=System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"DefaultValues.XML");
			int iCnt=0;
	
			XmlDocument xmldoc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities that the file
			// refers to.
			xmldoc.XmlResolver = null;
			// A missing or malformed file throws here, and the constructor does not catch it.
			xmldoc.Load(strXMLFile);
			XmlNodeList xmlnodelist = xmldoc.SelectNodes("//Property");

			// A new list replaces any earlier one, so positions always start at 0 with the first
			// Property element.
			GUIContext.objInstallerConfig =new InstallerConfig();

			for(iCnt=0;iCnt<xmlnodelist.Count;iCnt++)
			{
				InstallerProperties objXMLInstallerProperties =new InstallerProperties();
				// Each Property needs Name, Value and CanChange attributes. If one is missing, the
				// indexer returns null and reading Value throws.
				objXMLInstallerProperties.PropertyName=xmlnodelist.Item(iCnt).Attributes["Name"].Value;
				objXMLInstallerProperties.PropertyValue=xmlnodelist.Item(iCnt).Attributes["Value"].Value;
				// bool.Parse accepts only "true" or "false", in any letter case; any other text,
				// such as "1", throws FormatException.
				objXMLInstallerProperties.CanChange=bool.Parse(xmlnodelist.Item(iCnt).Attributes["CanChange"].Value);
				GUIContext.objInstallerConfig.Add(objXMLInstallerProperties);
			}

			lblMessage.Text=GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Install_Message);
			imgButtonInstall.Caption=GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Install);
			imgButtonCancel.Caption=GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Cancel);
			this.Text=GUIContext.objDefaultValues.InstallerVersionString ;

			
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
			this.imgButtonInstall = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// imgButtonInstall
			// 
			this.imgButtonInstall.AutoSize = false;
			this.imgButtonInstall.Caption = "";
			this.imgButtonInstall.CaptionAtBottom = false;
			this.imgButtonInstall.ImageOff = null;
			this.imgButtonInstall.ImageOn = null;
			this.imgButtonInstall.Location = new System.Drawing.Point(544, 360);
			this.imgButtonInstall.Name = "imgButtonInstall";
			this.imgButtonInstall.ShowFocusRect = false;
			this.imgButtonInstall.Size = new System.Drawing.Size(80, 24);
			this.imgButtonInstall.TabIndex = 4;
			this.imgButtonInstall.Click += new System.EventHandler(this.imgButtonInstall_Click);
			this.imgButtonInstall.Load += new System.EventHandler(this.imgButtonInstall_Load);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(192, 360);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCancel.TabIndex = 5;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessage.Location = new System.Drawing.Point(208, 64);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(416, 184);
			this.lblMessage.TabIndex = 4;
			// 
			// lblCopyright
			// 
			this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
			this.lblCopyright.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lblCopyright.Location = new System.Drawing.Point(272, 360);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(272, 40);
			this.lblCopyright.TabIndex = 6;
			this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// FrmInstall
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.imgButtonInstall);
			this.Controls.Add(this.imgButtonCancel);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmInstall";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FrmInstall";
			this.Load += new System.EventHandler(this.FrmInstall_Load);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonInstall, 0);
			this.Controls.SetChildIndex(this.lblMessage, 0);
			this.Controls.SetChildIndex(this.lblCopyright, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmInstall_Load(object sender, System.EventArgs e)
		{
			this.CenterToScreen();
		}

		private void imgButtonInstall_Click(object sender, System.EventArgs e)
		{
			string strRegistryKey="";
			// The call also fills strRegistryKey by reference, and the removal dialog receives
			// that key.
			switch(InstallStart.ReadRegEntries(ref strRegistryKey))
			{
				// These three return values, and only these, start installation. Every other value
				// goes to the removal prompt.
				case 13:
				case 98:
				case 0:
				//Start Installation step
				this.Hide();
				frmObject = new FrmMobileOperator();
				frmObject.ShowDialog();
				break;
				default:
				if(DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Uninstall_Confirm), GUIContext.objDefaultValues.UnInstallerVersionString, MessageBoxButtons.YesNo)==DialogResult.Yes)
				{
					this.Hide();
					// The frmMdi form is shown before the removal dialog opens modally.
					InstallStart.frmMdi.Show();
					frmNewUninstall refObj=new frmNewUninstall(strRegistryKey,true);
					refObj.ShowDialog();
				}
				else
				{
					// Declining removal leaves this page open with focus on Install.
					this.imgButtonInstall.Focus();
				}
				break;

			}
		}

		private void imgButtonInstall_Load(object sender, System.EventArgs e)
		{
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Only a Yes answer closes the form; No leaves it open.
			if(DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Abort), GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.YesNo, MessageBoxIcon.Stop)==DialogResult.No)
				return;
			this.Close();
		}
	}
}
