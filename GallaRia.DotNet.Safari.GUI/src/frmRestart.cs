/*
 * A restart dialog that, once activated, shows the localized restart text, fills a progress bar in
 * a tight loop on the UI thread, then closes itself. The constructor builds the controls, applies
 * dialog images and sets the localized title. The Activated handler does all the work, and Load is
 * empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using System.Xml.XPath;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;



namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Dialog shown while the application restarts.
	/// </summary>
	public class frmRestart : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private System.Windows.Forms.ProgressBar pbarStatus;
	
		private System.Windows.Forms.Label lblRestart;
		private System.ComponentModel.Container components = null;

		public frmRestart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			GUIFuncLib.initDialogImages(this, true);
			this.Text = GUIContext.ActiveLang.getString(Common.RestartZafari);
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
			this.pbarStatus = new System.Windows.Forms.ProgressBar();
			this.lblRestart = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pbarStatus
			// 
			this.pbarStatus.Location = new System.Drawing.Point(24, 72);
			this.pbarStatus.Name = "pbarStatus";
			this.pbarStatus.Size = new System.Drawing.Size(416, 24);
			this.pbarStatus.TabIndex = 4;
			// 
			// lblRestart
			// 
			this.lblRestart.Location = new System.Drawing.Point(24, 40);
			this.lblRestart.Name = "lblRestart";
			this.lblRestart.Size = new System.Drawing.Size(416, 16);
			this.lblRestart.TabIndex = 5;
			this.lblRestart.Text = "label1";
			// 
			// frmRestart
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			
			this.ClientSize = new System.Drawing.Size(456, 144);
			this.Controls.Add(this.lblRestart);
			this.Controls.Add(this.pbarStatus);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "frmRestart";
			this.Text = "frmRestart";
			this.Load += new System.EventHandler(this.frmRestart_Load);
			this.Activated += new System.EventHandler(this.frmRestart_Activated);
			this.Controls.SetChildIndex(this.pbarStatus, 0);
			this.Controls.SetChildIndex(this.lblRestart, 0);
			this.ResumeLayout(false);

		}
		#endregion
		private void frmRestart_Activated(object sender, System.EventArgs e)
		{
			// Repaints the form before the blocking loop, because no window messages are handled
			// until Close.
			this.Refresh();
			this.lblRestart.Text = GUIContext.ActiveLang.getString(Common.RestartZafari);
			this.lblRestart.Refresh();
			this.pbarStatus.Minimum = 0; 
			// Maximum is one above the loop count, so the bar stops at 50000 and Value never
			// exceeds Maximum, which would throw.
			this.pbarStatus.Maximum = 50001;
			for(int i = 0; i < 50000; i++)
			{
				this.pbarStatus.Value+=1;
			}
			this.Close();
		}

		private void frmRestart_Load(object sender, System.EventArgs e)
		{

		}
  }
}
