/*
 * The EAP-MD5 Challenge detail dialog that the "More..." button of the WLAN profile editor opens, a sibling
 * of FrmWLANEAPSIM. EAP-MD5 Challenge has no further settings, so the dialog offers only OK and Cancel and
 * reports which one closed it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// FrmWLANLeap inherits this dialog and changes only its title, so edits here also alter the
	/// LEAP dialog.
	/// </summary>
	public class FrmWLANMD5 : RoundForm
	{
		private ImgButton imgButtonCancel;
		private ImgButton imgButtonOk;

		public FrmWLANMD5()
		{
			InitializeComponent();
			// Starts as Cancel, so the result stays Cancel unless the OK handler runs.
			base.DialogResult = DialogResult.Cancel;
			// A derived constructor runs after this one, so FrmWLANLeap's title replaces this one.
			this.Text = "EAP-MD5 Challenge";
			GUIFuncLib.initDialogImages(this, true);
			// The language strings replace the "&OK" and "&Cancel" captions that
			// InitializeComponent set.
			imgButtonOk.Caption = GUIContext.ActiveLang.getString(Common.Ok);
			imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);
		}

		private void InitializeComponent()
		{
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.Location = new System.Drawing.Point(304, 72);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 1;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.Location = new System.Drawing.Point(192, 72);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 0;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.ClientSize = new System.Drawing.Size(416, 104);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.DockPadding.Top = 22;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Name = "FrmWLANMD5";
			this.ResumeLayout(false);
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			// The caller of ShowDialog reads this value once the dialog closes.
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}
	}
}
