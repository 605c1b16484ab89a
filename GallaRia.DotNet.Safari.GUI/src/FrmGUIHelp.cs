/*
 * Shows local HTML help pages in a hosted web browser. The constructor builds the folder path once
 * from the FolderHelp app setting under the startup directory. Every page load goes through
 * ShowHelp, which appends a file name to that path and navigates. The first activation loads default.htm,
 * and resizing stretches the browser over the whole form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Configuration;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmGUIHelp.
	/// </summary>
	public class FrmGUIHelp : MDIClientForm
	{
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonQuestion;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonSearch;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null placeholder passed by reference for each optional argument of Navigate.
		/// </summary>
		private object objParam = null;
		private string strHelpPath;
		private bool blnDefaultShown = false;
		private AxSHDocVw.AxWebBrowser axWebBrowserUser;

		public FrmGUIHelp()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			imgButtonQuestion.ImageOff = GUIContext.ActiveSkin.IMAGES_HELP_QUESTION;
			imgButtonQuestion.ImageOn = 	GUIContext.ActiveSkin.IMAGES_HELP_QUESTION;

			imgButtonSearch.ImageOff = GUIContext.ActiveSkin.IMAGES_CIRCLEARROW_OFF;
			imgButtonSearch.ImageOn = 	GUIContext.ActiveSkin.IMAGES_CIRCLEARROW_ON;

			// The trailing backslash lets ShowHelp append a bare file name: startup path C:\App
			// with setting Help gives C:\App\Help\default.htm.
			strHelpPath = System.Windows.Forms.Application.StartupPath +
							@"\" + System.Configuration.ConfigurationSettings.AppSettings["FolderHelp"].ToString() + @"\";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			//Release all the instances
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmGUIHelp));
			this.imgButtonQuestion = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonSearch = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.axWebBrowserUser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowserUser)).BeginInit();
			this.SuspendLayout();
			// 
			// imgButtonQuestion
			// 
			this.imgButtonQuestion.BackColor = System.Drawing.Color.White;
			this.imgButtonQuestion.Caption = "";
			this.imgButtonQuestion.CaptionAtBottom = false;
			this.imgButtonQuestion.ImageOff = null;
			this.imgButtonQuestion.ImageOn = null;
			this.imgButtonQuestion.Location = new System.Drawing.Point(8, 7);
			this.imgButtonQuestion.Name = "imgButtonQuestion";
			this.imgButtonQuestion.ShowFocusRect = false;
			this.imgButtonQuestion.Size = new System.Drawing.Size(40, 30);
			this.imgButtonQuestion.TabIndex = 7;
			// 
			// imgButtonSearch
			// 
			this.imgButtonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.imgButtonSearch.Caption = "";
			this.imgButtonSearch.CaptionAtBottom = false;
			this.imgButtonSearch.ImageOff = null;
			this.imgButtonSearch.ImageOn = null;
			this.imgButtonSearch.Location = new System.Drawing.Point(568, 18);
			this.imgButtonSearch.Name = "imgButtonSearch";
			this.imgButtonSearch.ShowFocusRect = false;
			this.imgButtonSearch.Size = new System.Drawing.Size(40, 30);
			this.imgButtonSearch.TabIndex = 8;
			// 
			// axWebBrowserUser
			// 
			this.axWebBrowserUser.Enabled = true;
			this.axWebBrowserUser.Location = new System.Drawing.Point(181, 86);
			this.axWebBrowserUser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowserUser.OcxState")));
			this.axWebBrowserUser.Size = new System.Drawing.Size(503, 236);
			this.axWebBrowserUser.TabIndex = 35;
			// 
			// FrmGUIHelp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(178)), ((System.Byte)(206)));
			this.ClientSize = new System.Drawing.Size(864, 408);
			this.Controls.Add(this.axWebBrowserUser);
			this.Name = "FrmGUIHelp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FrmGUIHelp";
			this.Resize += new System.EventHandler(this.FrmGUIHelp_Resize);
			this.Activated += new System.EventHandler(this.FrmGUIHelp_Activated);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowserUser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion




		private void imgButtonTopic1_Click(object sender, System.EventArgs e)
		{
			ShowHelp("ZafariMobileIntroduction.htm");
		}

		private void imgButtonTopic2_Click(object sender, System.EventArgs e)
		{
			ShowHelp("ZafariMobileBasics.htm");
		}

		private void imgButtonTopic3_Click(object sender, System.EventArgs e)
		{
			ShowHelp("SecurityIssues.htm");
		}

		private void ShowHelp(string strFileName)
		{
			try
			{
				// Any exception from Navigate is swallowed, so a failed load shows no error.
				axWebBrowserUser.Navigate(strHelpPath + strFileName, ref objParam, ref objParam, ref objParam, ref objParam);	
			}
			catch {}
		}

		private void FrmGUIHelp_Resize(object sender, System.EventArgs e)
		{
			// Uses the form's client area, so the browser covers the whole form after
			// every resize.
			this.axWebBrowserUser.Top = 0;
			this.axWebBrowserUser.Left = 0;
			this.axWebBrowserUser.Width = this.ClientSize.Width;
			this.axWebBrowserUser.Height = this.ClientSize.Height;
		}

		private void FrmGUIHelp_Activated(object sender, System.EventArgs e)
		{
			// Loads default.htm on the first activation only, so returning to the form keeps
			// whatever page was open.
			if (!blnDefaultShown)
			{
				blnDefaultShown = true;
				ShowHelp("default.htm");
			}
		}

	}
}
