/*
 * Shows the bundled HTML guide in an embedded browser that fills the window. The constructor fixes
 * the guide folder under the startup directory, the first activation navigates to default.htm in that
 * folder, and every resize stretches the browser over the form.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using AxSHDocVw;

namespace GallaRia.DotNet.Safari.GUI 
{
	/// <summary>
	/// Summary description for FrmUserGuide.
	/// </summary>
	public class FrmUserGuide : MDIClientForm
	{
		private AxSHDocVw.AxWebBrowser axWebBrowserUser;
		private string strHelpPath;
		object objParam = null;
		private bool blnDefaultShown = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public FrmUserGuide()
		{
			InitializeComponent();
			// The trailing backslash lets ShowHelp append a bare file name; if the FolderGuide
			// setting is missing, ToString on null throws and construction fails.
			strHelpPath = Application.StartupPath + "\\" + System.Configuration.ConfigurationSettings.AppSettings["FolderGuide"].ToString()+ "\\";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)	components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmUserGuide));
			this.axWebBrowserUser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowserUser)).BeginInit();
			this.SuspendLayout();
			// 
			// axWebBrowserUser
			// 
			this.axWebBrowserUser.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(178)), ((System.Byte)(206)));
			this.axWebBrowserUser.Enabled = true;
			this.axWebBrowserUser.Location = new System.Drawing.Point(120, 40);
			this.axWebBrowserUser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowserUser.OcxState")));
			this.axWebBrowserUser.Size = new System.Drawing.Size(527, 236);
			this.axWebBrowserUser.TabIndex = 36;
			// 
			// FrmUserGuide
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(178)), ((System.Byte)(206)));
			this.ClientSize = new System.Drawing.Size(824, 376);
			this.Controls.Add(this.axWebBrowserUser);
			this.Name = "FrmUserGuide";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FrmUserGuide";
			this.Resize += new System.EventHandler(this.FrmUserGuide_Resize);
			this.Activated += new System.EventHandler(this.FrmUserGuide_Activated);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowserUser)).EndInit();
			this.ResumeLayout(false);

		}
		private void ShowHelp( string strFileName )
		{
			try
			{
				// The same null objParam fills every optional navigation argument, and any
				// exception is reported to the user in a message box.
				axWebBrowserUser.Navigate(strHelpPath + strFileName, ref objParam, ref objParam, ref objParam, ref objParam);
			}
			catch (System.Exception ex)
			{
				DisplayMessage.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void axWebBrowserUser_Enter(object sender, System.EventArgs e)
		{
		}

		private void FrmUserGuide_Resize(object sender, System.EventArgs e)
		{			
			this.axWebBrowserUser.Top = 0;
			this.axWebBrowserUser.Left = 0;
			// Sized from the form's client area.
			this.axWebBrowserUser.Width = this.ClientSize.Width;
			this.axWebBrowserUser.Height = this.ClientSize.Height;
		}

		private void FrmUserGuide_Activated(object sender, System.EventArgs e)
		{
			// Loads the start page on the first activation only, so returning to the window
			// keeps whatever page was open.
			if (!blnDefaultShown)
			{
				blnDefaultShown = true;
				ShowHelp("default.htm");
			}
		}
	}
}
