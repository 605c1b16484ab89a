/*
 * Shows the current preferences in a dialog, lets the user change them, and writes them back to
 * the shared GUIContext.AppPreferences object. The constructor copies each stored value into a
 * checkbox, radio button or the application combo. It then hides some rows and moves every control
 * below each hidden row up by that row's height. OK and Next both call savePrefs, which copies the
 * controls back, updates the per-user Run registry value and persists everything under the startup
 * path. Next then opens FrmToolkitPrefs modally while this form stays open. InitializeComponent
 * must run before any other code, because it creates every control the rest of the class reads or
 * moves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Language;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Provides UI level interface to display
	/// Preferences dialog.
	/// </summary>
	public class FrmPreferences : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		#region Local Variables
		private ImgButton imgButtonOK;
		private System.Windows.Forms.Label lblSafariPref;
		private System.Windows.Forms.CheckBox chkWinStart;
		private System.Windows.Forms.CheckBox chkDefLocCon;
		private System.Windows.Forms.CheckBox chkCreatCon;
		private System.Windows.Forms.CheckBox chkAppStartup;
		private System.Windows.Forms.CheckBox chkAskCloseCon;
		private System.Windows.Forms.CheckBox chkAskExit;
		private System.Windows.Forms.Label lblHiberPref;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxApps;
		private ImgButton imgButtonNext;
		private RadioButton radioButtonAllowPower;
		private RadioButton radioButtonDenyPower;
		private System.Windows.Forms.CheckBox chkAskAdHoc;
		private System.Windows.Forms.CheckBox chkAskLocAtStartup;
		private System.Windows.Forms.CheckBox chkMultiLangSMS;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion Local Variables

		#region Constructors and Destructors
		/// <summary>
		/// Constructor of the class.
		/// </summary>
		public FrmPreferences()
		{
			// Every control field is null until this call creates it, so the localisation and
			// layout code below must come after it.
			InitializeComponent();
			this.Text = GUIContext.ActiveLang.getString(Common.Preferences);
			GUIFuncLib.initDialogImages(this, false);

			//Set fonts
			lblSafariPref.Font = lblHiberPref.Font = GUIContext.ActiveSkin.FONTS_MESSAGE;
			// The chained assignment gives all these controls the same Font object from the active
			// skin.
			chkMultiLangSMS.Font = chkAskLocAtStartup.Font = chkAskAdHoc.Font = chkAppStartup.Font = chkAskCloseCon.Font = chkAskExit.Font =
				chkCreatCon.Font = chkDefLocCon.Font = radioButtonAllowPower.Font = radioButtonDenyPower.Font = chkWinStart.
				Font = flexComboBoxApps.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			//Set color
			lblSafariPref.ForeColor = lblHiberPref.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;

			//Set Buttons
			GUIFuncLib.initImgButton2(imgButtonOK);
			imgButtonOK.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);			
			GUIFuncLib.initImgButton2(imgButtonNext);
			imgButtonNext.Caption = "&" + GUIContext.ActiveLang.getString(Common.Next);
			
			//Set the text of all the controls placed
			lblSafariPref.Text = GUIContext.ActiveLang.getString(Common.Zafari_Prefs);
			lblHiberPref.Text = GUIContext.ActiveLang.getString(Common.HiberPref);
			chkWinStart.Text = GUIContext.ActiveLang.getString(Common.LaunchOnWinStart);
			chkWinStart.Checked = GUIContext.AppPreferences.SafariPreferences.LaunchOnWindowsStart;
			chkAskLocAtStartup.Text = GUIContext.ActiveLang.getString(Common.AskLocAtStartup);
			chkAskLocAtStartup.Checked = GUIContext.AppPreferences.SafariPreferences.AskLocAtStartup;
			chkDefLocCon.Text = GUIContext.ActiveLang.getString(Common.DefLocCon);
 			chkDefLocCon.Checked = GUIContext.AppPreferences.SafariPreferences.CreateDefaultConnectionOnStart;
			chkCreatCon.Text = GUIContext.ActiveLang.getString(Common.AskCreateCon);
			chkCreatCon.Checked = GUIContext.AppPreferences.SafariPreferences.AskBeforeCreateConnection;
			chkAppStartup.Text = GUIContext.ActiveLang.getString(Common.AppOnStart);
			chkAppStartup.Checked = GUIContext.AppPreferences.SafariPreferences.AppsOnStart;
			chkAskCloseCon.Text = GUIContext.ActiveLang.getString(Common.AskCloseCon);
			chkAskCloseCon.Checked = GUIContext.AppPreferences.SafariPreferences.AskBeforeClose;
			chkAskExit.Text = GUIContext.ActiveLang.getString(Common.AskExit);
			chkAskExit.Checked = GUIContext.AppPreferences.SafariPreferences.AskBeforeExit;
			this.radioButtonDenyPower.Text = GUIContext.ActiveLang.getString(Common.PrevHiber);
			this.radioButtonDenyPower.Checked = (GUIContext.AppPreferences.HibernatePreferences.PowerManagement == 
				GallaRia.DotNet.Safari.Modules.PowerMgmtPrefs.PreventHibernateStandby);
			this.radioButtonAllowPower.Text = GUIContext.ActiveLang.getString(Common.HiberDisCon);
			this.radioButtonAllowPower.Checked = (GUIContext.AppPreferences.HibernatePreferences.PowerManagement == 
				GallaRia.DotNet.Safari.Modules.PowerMgmtPrefs.AllowHibernateStandby);
			// If the stored PowerManagement value matches neither option, Deny is checked by
			// default. This way exactly one radio button is always set, and savePrefs always
			// writes one of the two values.
			if(!this.radioButtonAllowPower.Checked && !this.radioButtonDenyPower.Checked)
				this.radioButtonDenyPower.Checked = true;
			chkAskAdHoc.Text = GUIContext.ActiveLang.getString(Common.AdHoc_Wifi_Preference);
			chkAskAdHoc.Checked = GUIContext.AppPreferences.SafariPreferences.AdhocWifiConnection;
			chkAskAdHoc.Visible = false;
            chkMultiLangSMS.Text = GUIContext.ActiveLang.getString(Common.SetMultiLangSMS);
            chkMultiLangSMS.Checked = GUIContext.AppPreferences.SafariPreferences.AllowMultilingualSMS;

			//Populate Apps Combo
			GUIFuncLib.initCombo(flexComboBoxApps);
			// The combo is filled after the preferences object is read, so FillAppsCombo can
			// preselect the stored AppKeyOnStart key.
			FillAppsCombo();

			//Position the buttons for Express
			if(GUIContext.ZafariEdition == ZMEdition.Express)
			{
				imgButtonNext.Visible = false;
				// Centers OK across the form once Next is hidden; with a width of 464 and a
				// 96-wide button, Left becomes (464 - 96) / 2 = 184.
				imgButtonOK.Left = (this.Width - imgButtonOK.Width) / 2;
			}

			//Hide the Create Default Connection
			chkDefLocCon.Visible = false;
			// The hidden row's height (24 in the designer) is taken off every control below it and
			// off the form. For example, chkCreatCon moves from 144 to 120. Any control added
			// below this row must be added to this block and to the two blocks that follow.
			int nAdjust = chkDefLocCon.Height;			
			chkDefLocCon.Top -= nAdjust;
			chkCreatCon.Top -= nAdjust;
			chkAppStartup.Top -= nAdjust;
			flexComboBoxApps.Top -= nAdjust;
			chkAskCloseCon.Top -= nAdjust;
			chkAskExit.Top -= nAdjust;
			chkMultiLangSMS.Top -= nAdjust;
			lblHiberPref.Top -= nAdjust;
			radioButtonAllowPower.Top -= nAdjust;
			radioButtonDenyPower.Top -= nAdjust;
			imgButtonNext.Top -= nAdjust;
			imgButtonOK.Top -= nAdjust;
			this.Height -= nAdjust;

			// For these editions the "ask location" row at 96 is also removed, and everything
			// below shifts up another 24. After both shifts chkCreatCon sits at 96. The hidden
			// checkbox still holds its loaded value, so savePrefs writes the same value back.
			if(GUIContext.ZafariEdition == ZMEdition.Standard || GUIContext.ZafariEdition == ZMEdition.StandardForCloud ||
				GUIContext.ZafariEdition == ZMEdition.OEM || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
			{
				//Hide Always ask for location when Zafari starts up
				chkAskLocAtStartup.Visible = false;
				nAdjust = chkAskLocAtStartup.Height;
				chkDefLocCon.Top -= nAdjust;
				chkCreatCon.Top -= nAdjust;
				chkAppStartup.Top -= nAdjust;
				flexComboBoxApps.Top -= nAdjust;
				chkAskCloseCon.Top -= nAdjust;
				chkAskExit.Top -= nAdjust;
				chkMultiLangSMS.Top -= nAdjust;
				lblHiberPref.Top -= nAdjust;
				radioButtonAllowPower.Top -= nAdjust;
				radioButtonDenyPower.Top -= nAdjust;
				imgButtonNext.Top -= nAdjust;
				imgButtonOK.Top -= nAdjust;
				this.Height -= nAdjust;
			}

			//Hide Allow Multilingual SMS -- for all editions
			chkMultiLangSMS.Visible = false;
			// Only the controls below this row move, since the rows above it are already placed.
			// In a Standard edition the three shifts total 72, so the OK button goes from 352 to
			// 280.
			nAdjust = chkMultiLangSMS.Height;
			lblHiberPref.Top -= nAdjust;
			radioButtonAllowPower.Top -= nAdjust;
			radioButtonDenyPower.Top -= nAdjust;
			imgButtonNext.Top -= nAdjust;
			imgButtonOK.Top -= nAdjust;
			this.Height -= nAdjust;
		}
		#endregion Constructors and Destructors

		#region Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's container is released here; the controls themselves are disposed
			// by the base form.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
            this.lblSafariPref = new System.Windows.Forms.Label();
            this.chkWinStart = new System.Windows.Forms.CheckBox();
            this.chkDefLocCon = new System.Windows.Forms.CheckBox();
            this.chkCreatCon = new System.Windows.Forms.CheckBox();
            this.chkAppStartup = new System.Windows.Forms.CheckBox();
            this.chkAskCloseCon = new System.Windows.Forms.CheckBox();
            this.chkAskExit = new System.Windows.Forms.CheckBox();
            this.lblHiberPref = new System.Windows.Forms.Label();
            this.imgButtonOK = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.flexComboBoxApps = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.radioButtonAllowPower = new System.Windows.Forms.RadioButton();
            this.radioButtonDenyPower = new System.Windows.Forms.RadioButton();
            this.chkAskAdHoc = new System.Windows.Forms.CheckBox();
            this.chkAskLocAtStartup = new System.Windows.Forms.CheckBox();
            this.chkMultiLangSMS = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblSafariPref
            // 
            this.lblSafariPref.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSafariPref.ForeColor = System.Drawing.Color.Navy;
            this.lblSafariPref.Location = new System.Drawing.Point(16, 48);
            this.lblSafariPref.Name = "lblSafariPref";
            this.lblSafariPref.Size = new System.Drawing.Size(432, 24);
            this.lblSafariPref.TabIndex = 4;
            this.lblSafariPref.Text = "Zafari Mobile Preferences";

            // 
            // chkWinStart
            // 
            this.chkWinStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkWinStart.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkWinStart.Location = new System.Drawing.Point(24, 72);
            this.chkWinStart.Name = "chkWinStart";
            this.chkWinStart.Size = new System.Drawing.Size(424, 24);
            this.chkWinStart.TabIndex = 5;
            this.chkWinStart.Text = "Launch Safari, when Windows starts up.";
            // 
            // chkDefLocCon
            // 
            this.chkDefLocCon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkDefLocCon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDefLocCon.Location = new System.Drawing.Point(24, 120);
            this.chkDefLocCon.Name = "chkDefLocCon";
            this.chkDefLocCon.Size = new System.Drawing.Size(424, 24);
            this.chkDefLocCon.TabIndex = 7;
            this.chkDefLocCon.Text = "Create a default location based connection, when Safari starts up.";
            // 
            // chkCreatCon
            // 
            this.chkCreatCon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkCreatCon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCreatCon.Location = new System.Drawing.Point(24, 144);
            this.chkCreatCon.Name = "chkCreatCon";
            this.chkCreatCon.Size = new System.Drawing.Size(424, 24);
            this.chkCreatCon.TabIndex = 8;
            this.chkCreatCon.Text = "Always ask prior to creating a connection.";
            // 
            // chkAppStartup
            // 
            this.chkAppStartup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAppStartup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAppStartup.Location = new System.Drawing.Point(24, 168);
            this.chkAppStartup.Name = "chkAppStartup";
            this.chkAppStartup.Size = new System.Drawing.Size(424, 24);
            this.chkAppStartup.TabIndex = 9;
            this.chkAppStartup.Text = "Launch application at startup:";

            // 
            // chkAskCloseCon
            // 
            this.chkAskCloseCon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAskCloseCon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAskCloseCon.Location = new System.Drawing.Point(24, 192);
            this.chkAskCloseCon.Name = "chkAskCloseCon";
            this.chkAskCloseCon.Size = new System.Drawing.Size(424, 24);
            this.chkAskCloseCon.TabIndex = 11;
            this.chkAskCloseCon.Text = "Always ask before closing a connection.";
            // 
            // chkAskExit
            // 
            this.chkAskExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAskExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAskExit.Location = new System.Drawing.Point(24, 216);
            this.chkAskExit.Name = "chkAskExit";
            this.chkAskExit.Size = new System.Drawing.Size(424, 24);
            this.chkAskExit.TabIndex = 12;
            this.chkAskExit.Text = "Always ask before exiting Safari.";
            // 
            // lblHiberPref
            // 
            this.lblHiberPref.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHiberPref.ForeColor = System.Drawing.Color.Navy;
            this.lblHiberPref.Location = new System.Drawing.Point(16, 264);
            this.lblHiberPref.Name = "lblHiberPref";
            this.lblHiberPref.Size = new System.Drawing.Size(432, 24);
            this.lblHiberPref.TabIndex = 13;
            this.lblHiberPref.Text = "Hibernate/Standby Preferences";
            // 
            // imgButtonOK
            // 
            this.imgButtonOK.AutoSize = false;
            this.imgButtonOK.Caption = "&OK";
            this.imgButtonOK.CaptionAtBottom = false;
            this.imgButtonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonOK.ImageOff = null;
            this.imgButtonOK.ImageOn = null;
            this.imgButtonOK.Location = new System.Drawing.Point(349, 352);
            this.imgButtonOK.Name = "imgButtonOK";
            this.imgButtonOK.ShowFocusRect = true;
            this.imgButtonOK.Size = new System.Drawing.Size(96, 20);
            this.imgButtonOK.TabIndex = 17;
            this.imgButtonOK.Click += new System.EventHandler(this.imgButtonOK_Click);
            // 
            // flexComboBoxApps
            // 
            this.flexComboBoxApps.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxApps.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxApps.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxApps.CaptionImage = null;
            this.flexComboBoxApps.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxApps.DefaultSelColor = System.Drawing.Color.Gray;
            this.flexComboBoxApps.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxApps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxApps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flexComboBoxApps.ForeSelColor = System.Drawing.Color.White;
            this.flexComboBoxApps.HorizontalItemMargin = 0;
            this.flexComboBoxApps.ImageWidth = 0;
            this.flexComboBoxApps.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxApps.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.ComposeOnHover;
            this.flexComboBoxApps.Location = new System.Drawing.Point(320, 168);
            this.flexComboBoxApps.Name = "flexComboBoxApps";
            this.flexComboBoxApps.Size = new System.Drawing.Size(128, 23);
            this.flexComboBoxApps.TabIndex = 10;
            this.flexComboBoxApps.VerticalItemMargin = 0;
            // 
            // imgButtonNext
            // 
            this.imgButtonNext.AutoSize = false;
            this.imgButtonNext.Caption = "&Next";
            this.imgButtonNext.CaptionAtBottom = false;
            this.imgButtonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonNext.ImageOff = null;
            this.imgButtonNext.ImageOn = null;
            this.imgButtonNext.Location = new System.Drawing.Point(245, 352);
            this.imgButtonNext.Name = "imgButtonNext";
            this.imgButtonNext.ShowFocusRect = true;
            this.imgButtonNext.Size = new System.Drawing.Size(96, 20);
            this.imgButtonNext.TabIndex = 16;
            this.imgButtonNext.Click += new System.EventHandler(this.imgButtonNext_Click);
            // 
            // radioButtonAllowPower
            // 
            this.radioButtonAllowPower.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonAllowPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonAllowPower.Location = new System.Drawing.Point(24, 288);
            this.radioButtonAllowPower.Name = "radioButtonAllowPower";
            this.radioButtonAllowPower.Size = new System.Drawing.Size(376, 24);
            this.radioButtonAllowPower.TabIndex = 14;
            this.radioButtonAllowPower.Text = "Prevent Hibernate/Standby and maintain connection.";
            // 
            // radioButtonDenyPower
            // 
            this.radioButtonDenyPower.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonDenyPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonDenyPower.Location = new System.Drawing.Point(24, 312);
            this.radioButtonDenyPower.Name = "radioButtonDenyPower";
            this.radioButtonDenyPower.Size = new System.Drawing.Size(376, 24);
            this.radioButtonDenyPower.TabIndex = 15;
            this.radioButtonDenyPower.Text = "Allow Hibernate/Standby and disconnect.";
            // 
            // chkAskAdHoc
            // 
            this.chkAskAdHoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAskAdHoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAskAdHoc.Location = new System.Drawing.Point(336, 24);
            this.chkAskAdHoc.Name = "chkAskAdHoc";
            this.chkAskAdHoc.Size = new System.Drawing.Size(40, 24);
            this.chkAskAdHoc.TabIndex = 3;
            this.chkAskAdHoc.Text = "Always ask before exiting Safari.";
            this.chkAskAdHoc.Visible = false;
            // 
            // chkAskLocAtStartup
            // 
            this.chkAskLocAtStartup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAskLocAtStartup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAskLocAtStartup.Location = new System.Drawing.Point(24, 96);
            this.chkAskLocAtStartup.Name = "chkAskLocAtStartup";
            this.chkAskLocAtStartup.Size = new System.Drawing.Size(424, 24);
            this.chkAskLocAtStartup.TabIndex = 6;
            this.chkAskLocAtStartup.Text = "Always ask for location, when Zafari starts up.";
            // 
            // chkMultiLangSMS
            // 
            this.chkMultiLangSMS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkMultiLangSMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkMultiLangSMS.Location = new System.Drawing.Point(24, 239);
            this.chkMultiLangSMS.Name = "chkMultiLangSMS";
            this.chkMultiLangSMS.Size = new System.Drawing.Size(424, 24);
            this.chkMultiLangSMS.TabIndex = 18;
            this.chkMultiLangSMS.Text = "Allow Multilingual SMS.";
            // 
            // FrmPreferences
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.ClientSize = new System.Drawing.Size(464, 392);
            this.Controls.Add(this.chkMultiLangSMS);
            this.Controls.Add(this.chkAskLocAtStartup);
            this.Controls.Add(this.chkAskAdHoc);
            this.Controls.Add(this.radioButtonDenyPower);
            this.Controls.Add(this.radioButtonAllowPower);
            this.Controls.Add(this.imgButtonNext);
            this.Controls.Add(this.flexComboBoxApps);
            this.Controls.Add(this.imgButtonOK);
            this.Controls.Add(this.lblHiberPref);
            this.Controls.Add(this.chkAskExit);
            this.Controls.Add(this.chkAskCloseCon);
            this.Controls.Add(this.chkAppStartup);
            this.Controls.Add(this.chkCreatCon);
            this.Controls.Add(this.chkDefLocCon);
            this.Controls.Add(this.chkWinStart);
            this.Controls.Add(this.lblSafariPref);
            this.DockPadding.Top = 24;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmPreferences";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmPreferences";
            this.Load += new System.EventHandler(this.FrmPreferences_Load);
            this.Controls.SetChildIndex(this.lblSafariPref, 0);
            this.Controls.SetChildIndex(this.chkWinStart, 0);
            this.Controls.SetChildIndex(this.chkDefLocCon, 0);
            this.Controls.SetChildIndex(this.chkCreatCon, 0);
            this.Controls.SetChildIndex(this.chkAppStartup, 0);
            this.Controls.SetChildIndex(this.chkAskCloseCon, 0);
            this.Controls.SetChildIndex(this.chkAskExit, 0);
            this.Controls.SetChildIndex(this.lblHiberPref, 0);
            this.Controls.SetChildIndex(this.imgButtonOK, 0);
            this.Controls.SetChildIndex(this.flexComboBoxApps, 0);
            this.Controls.SetChildIndex(this.imgButtonNext, 0);
            this.Controls.SetChildIndex(this.radioButtonAllowPower, 0);
            this.Controls.SetChildIndex(this.radioButtonDenyPower, 0);
            this.Controls.SetChildIndex(this.chkAskAdHoc, 0);
            this.Controls.SetChildIndex(this.chkAskLocAtStartup, 0);
            this.Controls.SetChildIndex(this.chkMultiLangSMS, 0);
            this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Set value in registry to launch Safari from startup or not
		/// </summary>
		/// <param name="strNewValue">Path to the zafari executable</param>
		private void setStartupKey(string strNewValue)
		{
			try
			{
				RegistryKey rk = Registry.CurrentUser; 
				// CreateSubKey opens the current user's Run key writable, and makes it where it is
				// missing (as in Mono's registry), so the Zafari value can be set or deleted.
				RegistryKey rsk = rk.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");   
			
				//Set value
				if(strNewValue != string.Empty)
					rsk.SetValue("Zafari", System.IO.Path.Combine(System.IO.Path.GetDirectoryName(strNewValue), "ZMInit.exe"));
				else
				{
					// The value is deleted only when it exists, because
					// RegistryKey.DeleteValue(name) throws for a missing value.
					if(rsk.GetValue("Zafari") != null)
						rsk.DeleteValue("Zafari");
				}
				rsk.Close();
			}
			catch(Exception exp)
			{
				// Any failure is logged and not rethrown, so savePrefs
				// goes on saving the other settings.
				GUIContext.AppBugsHandler.Log(exp, false);
			}
		}

		/// <summary>
		/// To save the user set preferences.
		/// </summary>
		/// <param name="blnFromNext">bool, define that ToolKit prefs form is to be opened or not.</param> 
		private void savePrefs(bool blnFromNext)
		{
			FlexListItem objFlexListItem;
			// Set only when validation fails. The early return inside try still runs finally, and
			// this flag keeps finally from opening the next dialog.
			bool blnPrefPreventSave = false;
			FrmToolkitPrefs frmTkPrefs;

			try
			{
				//Zafari
				if(chkAppStartup.Checked)
				{
					objFlexListItem = (FlexListItem)flexComboBoxApps.SelectedItem;
					// With no item selected, for example when no stored key preselected one,
					// nothing is saved. This check comes before any preference is assigned.
					if(objFlexListItem == null)
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PRF_Startup),this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						blnPrefPreventSave = true;
						return;
					}
					// ItemValue holds one of the key strings FillAppsCombo creates, such as
					// "KeyStdAppEmail".
					GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart = objFlexListItem.ItemValue.ToString();
				}
				else
					GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart = string.Empty;
				GUIContext.AppPreferences.SafariPreferences.AppsOnStart = chkAppStartup.Checked;
				GUIContext.AppPreferences.SafariPreferences.AskLocAtStartup = chkAskLocAtStartup.Checked;
				GUIContext.AppPreferences.SafariPreferences.LaunchOnWindowsStart = chkWinStart.Checked;

				//To set the startup key in registry according to the value of the startup checkbox
				if(!GUIContext.AppPreferences.SafariPreferences.LaunchOnWindowsStart)
					setStartupKey("");
				else
					setStartupKey(System.Windows.Forms.Application.ExecutablePath);

				// Hidden checkboxes are saved too; they were loaded from these same fields, so
				// their values go back unchanged.
				GUIContext.AppPreferences.SafariPreferences.CreateDefaultConnectionOnStart = chkDefLocCon.Checked;
				GUIContext.AppPreferences.SafariPreferences.AskBeforeCreateConnection = chkCreatCon.Checked; 				
				GUIContext.AppPreferences.SafariPreferences.AskBeforeClose = chkAskCloseCon.Checked;
				GUIContext.AppPreferences.SafariPreferences.AskBeforeExit = chkAskExit.Checked;				
                GUIContext.AppPreferences.SafariPreferences.AllowMultilingualSMS = chkMultiLangSMS.Checked;

				//Hibernate
				if(this.radioButtonAllowPower.Checked)
					GUIContext.AppPreferences.HibernatePreferences.PowerManagement =
						GallaRia.DotNet.Safari.Modules.PowerMgmtPrefs.AllowHibernateStandby;
				else if(this.radioButtonDenyPower.Checked)
					GUIContext.AppPreferences.HibernatePreferences.PowerManagement =
						GallaRia.DotNet.Safari.Modules.PowerMgmtPrefs.PreventHibernateStandby;

				//Save the preferences
				Preferences.savePreferences(System.Windows.Forms.Application.StartupPath, GUIContext.AppPreferences);					
			}
			catch(Exception exp)
			{
				GUIContext.AppBugsHandler.Log(exp, false);
			}
			finally
			{
				if(!blnPrefPreventSave)
				{
					if(blnFromNext)
					{
						//Show the next dialog
						frmTkPrefs = new FrmToolkitPrefs();
						// Modal with the main form as owner. This dialog is not closed, so the
						// user returns to it after the toolkit dialog.
						frmTkPrefs.ShowDialog(GUIContext.SafariMainForm);
						frmTkPrefs.Dispose();
                        
					}
				}
			}
		}
		#endregion Methods

		#region Event Handlers
		private void imgButtonOK_Click(object sender, System.EventArgs e)
		{
			// Saves without opening the toolkit dialog, then closes this form unless validation stopped the save.
			savePrefs(false);
			if(chkAppStartup.Checked && flexComboBoxApps.SelectedItem == null)
				return;
			Close();
		}

		/// <summary>
		/// Load the Apps in combo
		/// </summary>
		private void FillAppsCombo()
		{
			FlexListItem objFlexListItem;

			//Add Browser
			objFlexListItem= new FlexListItem(GUIContext.ActiveLang.getString(Common.Web), "KeyStdAppInternet", null);
			// Items are added in a fixed order: web, email, then IM when it is included. Each item
			// carries the key that savePrefs stores.
			flexComboBoxApps.Items.Add(objFlexListItem);

			//Add Mail
			objFlexListItem= new FlexListItem(GUIContext.ActiveLang.getString(Common.Email), "KeyStdAppEmail", null);
			flexComboBoxApps.Items.Add(objFlexListItem);
            // IM is left out only when the edition is OEM and the card is LightSpeed at the same
            // time.
            if (GUIContext.ZafariEdition != ZMEdition.OEM || GUIContext.ZafariOEMCard != OEMCard.LightSpeed)
            {
                //Add IM
                objFlexListItem = new FlexListItem(GUIContext.ActiveLang.getString(Common.IM), "KeyStdAppIM", null);
                flexComboBoxApps.Items.Add(objFlexListItem);
            }
			//Set pre-selected preference
			if(GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart != string.Empty)
				flexComboBoxApps.SelectedIndex = 
					findByValueInFlexCombo(flexComboBoxApps, GUIContext.AppPreferences.SafariPreferences.AppKeyOnStart, true);				
		}

		/// <summary>
		/// Find an item in combo by its item value
		/// & select it if you want to
		/// </summary>
		/// <param name="flCombo">FlexCombo</param>
		/// <param name="strValue">Item value to be searched</param>
		/// <param name="blnSelAlso">true to select found item</param>
		/// <returns>Founded item index, on not found the first item index</returns>
		private int findByValueInFlexCombo(FlexComboBox flCombo, string strValue, bool blnSelAlso)
		{
			// Starting at 0 means an item that is not found gives index 0. For example, a stored
			// "KeyStdAppIM" on a LightSpeed OEM build selects the web item.
			int nFindIndex = 0;
			FlexListItem objFlexListItem;

			//Find item
			for(int i = 0; i < flCombo.Items.Count; i++)
			{
				objFlexListItem = (FlexListItem)flCombo.Items[i];
				if( objFlexListItem.ItemValue == strValue)
				{
					nFindIndex = i;
					break;
				}
			}

			//Select item
			if(nFindIndex != flCombo.Items.Count)
			{
				if(blnSelAlso)
					flCombo.SelectedIndex = nFindIndex;
			}

			return nFindIndex;
		}

		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			// Saves, then opens the toolkit dialog unless validation stopped the save.
			savePrefs(true);
		}

		private void FrmPreferences_Load(object sender, System.EventArgs e)
		{
		}
		#endregion Event Handlers
	}
}
