/*
 * Offers English, Spanish and Italian in a drop-down list. On Install, it stores the chosen item's
 * value and text in InstallStart's static fields and closes; Cancel ends the application instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GarveTra
{
	/// <summary>
	/// Summary description for frmLanguageSelection.
	/// </summary>
	public class frmLanguageSelection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboLanguage;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdYes;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public frmLanguageSelection()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Each item carries a name and a code, and cmdYes_Click later reads back its ItemValue
			// and ItemText.
			FlexListItem item = new FlexListItem("English", "en",null);  
			cboLanguage.Items.Add(item);
			item = new FlexListItem("Spanish", "es",null); 
			cboLanguage.Items.Add(item);
			item = new FlexListItem("Italian", "it",null); 
			cboLanguage.Items.Add(item);
			// Preselecting the first entry, together with the DropDownList style, means
			// SelectedItem is never null when cmdYes_Click casts it.
			cboLanguage.SelectedIndex = 0;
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cboLanguage = new System.Windows.Forms.ComboBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdYes = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Select a language to be used during installation of Zafari Mobile";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(75, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Language";
			// 
			// cboLanguage
			// 
			this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLanguage.Location = new System.Drawing.Point(146, 48);
			this.cboLanguage.Name = "cboLanguage";
			this.cboLanguage.Size = new System.Drawing.Size(160, 21);
			this.cboLanguage.TabIndex = 6;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(104, 96);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "Cance&l";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdYes
			// 
			this.cmdYes.Location = new System.Drawing.Point(184, 96);
			this.cmdYes.Name = "cmdYes";
			this.cmdYes.TabIndex = 0;
			this.cmdYes.Text = "&Install";
			this.cmdYes.Click += new System.EventHandler(this.cmdYes_Click);
			// 
			// frmLanguageSelection
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(346, 127);
			this.Controls.Add(this.cmdYes);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cboLanguage);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.DockPadding.Top = 22;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLanguageSelection";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Choose Setup Language";
			this.Load += new System.EventHandler(this.frmLanguageSelection_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmLanguageSelection_Load(object sender, System.EventArgs e)
		{
		
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void cmdYes_Click(object sender, System.EventArgs e)
		{
			// FrmLicense builds its license file name from this value, so it must be set before
			// that form is constructed.
			InstallStart.strLanguageCulture=((FlexListItem)cboLanguage.SelectedItem).ItemValue;
			InstallStart.strSelectedLanguage=((FlexListItem)cboLanguage.SelectedItem).ItemText;
			this.Close();
		
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// This exits the whole application rather than just closing this dialog, so no later
			// setup step runs.
			Application.Exit();
		}
	}
}
