/*
 * Shows a splash form whose timer fires once, right after the form is up. On that tick it moves
 * the Colors, Fonts and Images XML files from the temporary folder into its Skins default
 * subfolder, then closes itself. The timer turns itself off on that first tick, so the moves run
 * only once.
 */
#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using System.Resources;
using System.IO;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;
#endregion

namespace GarveTra
{
	/// <summary>
	/// Summary description for FrmSplash.
	/// </summary>
	public class FrmSplash: System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblStatus;
		/// <summary>
		/// The timer is enabled with a 10 ms interval in InitializeComponent, so its work starts as
		/// soon as the message loop runs after the form is shown.
		/// </summary>
		private System.Windows.Forms.Timer tmrMain;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FrmSplash()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmSplash));
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.White;
            this.lblVersion.Location = new System.Drawing.Point(192, 104);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(160, 48);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "Product Version 1.00.002 copyright 2003-04 all rights reserved for Example Vend" +
                "or";
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Location = new System.Drawing.Point(192, 152);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(152, 16);
            this.lblStatus.TabIndex = 1;
            // 
            // tmrMain
            // 
            this.tmrMain.Enabled = true;
            this.tmrMain.Interval = 10;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // FrmSplash
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(368, 280);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblVersion);
            this.Name = "FrmSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FrmSplash_Load);
            this.Activated += new System.EventHandler(this.FrmSplash_Activated);
            this.ResumeLayout(false);

        }
		#endregion
		
		private void FrmSplash_Activated(object sender, System.EventArgs e)
		{
		}

		private void FrmSplash_Load(object sender, System.EventArgs e)
		{
			this.AutoScale = false;
		}

		private void tmrMain_Tick(object sender, System.EventArgs e)
		{
			// Turning the timer off first stops a later tick from repeating the moves, which would
			// fail because the source files would already be gone.
			tmrMain.Enabled = false;
			// Refresh paints the status text before the blocking file work, since no paint
			// messages are handled until this handler returns.
			lblStatus.Text = "Extracting Files...";
			//Give it Some time to Show
			Refresh();
			string strCurrentPath = System.AppDomain.CurrentDomain.BaseDirectory;
			string strTemp = "C:\\";
			strTemp += "ZafariTemp\\Skins";
			// CreateDirectory does nothing when the folder already exists, so it is fine to run
			// these two calls again.
			System.IO.Directory.CreateDirectory(strTemp);
			strTemp += "\\Default";
			System.IO.Directory.CreateDirectory(strTemp);
			string strSkinXMLPath;
			// strTemp is reset to the drive root so that it can serve as the prefix for both the
			// source and the destination paths.
			strTemp = "C:\\";
			strSkinXMLPath = strTemp + "ZafariTemp\\Skins\\default\\Colors.Xml";
			// Each file is moved only when its source is present in the temp folder and its target
			// does not exist yet, since File.Move would throw otherwise and Close would not be reached.
			if(System.IO.File.Exists(strTemp + "ZafariTemp\\Colors.xml") && !System.IO.File.Exists(strSkinXMLPath))
			System.IO.File.Move(strTemp + "ZafariTemp\\Colors.xml",strSkinXMLPath);			
			strSkinXMLPath = strTemp + "ZafariTemp\\Skins\\default\\Fonts.Xml";
			if(System.IO.File.Exists(strTemp + "ZafariTemp\\Fonts.xml") && !System.IO.File.Exists(strSkinXMLPath))
			System.IO.File.Move(strTemp + "ZafariTemp\\Fonts.xml" ,strSkinXMLPath);			
			strSkinXMLPath = strTemp + "ZafariTemp\\Skins\\default\\Images.Xml";
			if(System.IO.File.Exists(strTemp + "ZafariTemp\\Images.xml") && !System.IO.File.Exists(strSkinXMLPath))
			System.IO.File.Move(strTemp + "ZafariTemp\\Images.xml" ,strSkinXMLPath);			
			Close();			
		}
	}
}
