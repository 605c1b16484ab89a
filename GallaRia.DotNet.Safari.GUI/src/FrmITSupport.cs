/*
 * Shows local IT support pages in a hosted web browser. The constructor builds the folder path
 * from the FolderSupport app setting under the startup directory. The first activation loads
 * default.htm through ShowHelp, and each resize stretches the browser over the whole form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Management;
using System.Configuration;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmITSupport.
	/// </summary>
	public class FrmITSupport : MDIClientForm
	{
		private AxSHDocVw.AxWebBrowser axWebBrowserUser;
		private string strHelpPath;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Null placeholder passed by reference for each optional argument of Navigate.
		/// </summary>
		private object objParam = null;
		private bool blnHelpShown = false;

		public FrmITSupport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The trailing backslash lets ShowHelp append a bare file name: startup path C:\App
			// with setting Support gives C:\App\Support\default.htm.
			strHelpPath = System.Windows.Forms.Application.StartupPath +
				@"\" + System.Configuration.ConfigurationSettings.AppSettings["FolderSupport"].ToString() + @"\";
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmITSupport));
			this.axWebBrowserUser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowserUser)).BeginInit();
			this.SuspendLayout();
			// 
			// axWebBrowserUser
			// 
			this.axWebBrowserUser.Enabled = true;
			this.axWebBrowserUser.Location = new System.Drawing.Point(59, 45);
			this.axWebBrowserUser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowserUser.OcxState")));
			this.axWebBrowserUser.Size = new System.Drawing.Size(572, 243);
			this.axWebBrowserUser.TabIndex = 35;
			// 
			// FrmITSupport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 352);
			this.Controls.Add(this.axWebBrowserUser);
			this.Name = "FrmITSupport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FrmITSupport";
			this.Resize += new System.EventHandler(this.FrmITSupport_Resize);
			this.Activated += new System.EventHandler(this.FrmITSupport_Activated);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowserUser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

			/// <summary>
			/// Uses the form's client size, so the browser covers the whole client area after every resize.
			/// </summary>
			private void FrmITSupport_Resize(object sender, System.EventArgs e)
		{
			this.axWebBrowserUser.Top = 0;
			this.axWebBrowserUser.Left = 0;
			this.axWebBrowserUser.Width = this.ClientSize.Width;
			this.axWebBrowserUser.Height = this.ClientSize.Height;
		}

		private void FrmITSupport_Activated(object sender, System.EventArgs e)
		{
			// Loads default.htm on the first activation only, so coming back keeps the current page.
			if (!blnHelpShown)
			{
				blnHelpShown = true;
				ShowHelp("default.htm");
			}
		}

		private void ShowHelp(string strFileName)
		{
			try
			{
				// Exceptions from Navigate are swallowed, so a failed load shows no error.
				axWebBrowserUser.Navigate(strHelpPath + strFileName, ref objParam, ref objParam, ref objParam, ref objParam);	
			}
			catch {}
		}

	}
}
