/*
 * Lets the user assign up to three bearer and connection-profile pairs to each of the office, home
 * and roaming locations. On Load the form gets the shared ProfilesManager, loads the stored
 * location profiles and fills each bearer combo; each bearer selection then refills its paired
 * profile combo through the combo's Tag. Each profile combo keeps in its own Tag the index of the
 * stored profile, so saving can tell whether a pair is unchanged. On OK, a profile chosen twice
 * within one location blocks the save; otherwise filled rows are written in order, the
 * last-connection keys are cleared, the main menus are rebuilt and the form closes.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Windows.Forms.VisualStyles;
	using GallaRia.DotNet.Safari.SafariGUILib;
	using Language;
	using Modules;

	/// <summary>
	/// Skinned dialog whose state lives in its combos, their Tag properties and m_objMgr.
	/// </summary>
	public class FrmLocProfile : RoundForm
	{
		private SafariGUILib.ImgButton imgButtonOk;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Label lblBearer;
		private System.Windows.Forms.Label lblConProfile;
		private System.Windows.Forms.Label lblOffice;
		private System.Windows.Forms.Label lblHome;
		private System.Windows.Forms.Label lblRoaming;
		/// <summary>
		/// Combos form rows: each ...B combo at x 112 pairs with the ...P combo at x 256 of the
		/// same row, as the Tag links in fillBearerCombos show. The letter before B or P matches
		/// the Locations value used when saving: O for OFFICE, H for HOME, R for ROAMING.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxOB1;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxOB2;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxOB3;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxHB3;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxHB2;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxHB1;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxRB3;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxRB2;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxRB1;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxOP3;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxOP2;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxOP1;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxHP3;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxHP2;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxHP1;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxRP3;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxRP2;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxRP1;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		/// <summary>
		/// Set in FrmLocProfile_Load and null before it, so every method that reads or writes
		/// profiles depends on Load having run.
		/// </summary>
		private GallaRia.DotNet.Safari.Modules.ProfilesManager m_objMgr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only applies skin fonts, colours and localized texts; the combos stay empty until
		/// FrmLocProfile_Load fills them.
		/// </summary>
		public FrmLocProfile()
		{		
			// Must run first: it creates every control that the following lines give fonts,
			// captions and texts, and it wires the Load, Click and bearer SelectedIndexChanged
			// handlers.
			InitializeComponent();
			// The localized title is also the caption of the duplicate-profile message that
			// saveLocProfiles shows.
			this.Text	= GUIContext.ActiveLang.getString(Common.Location_Profiles);
			GUIFuncLib.initDialogImages(this,false);
            lblMsg.Font = GUIContext.ActiveSkin.FONTS_MESSAGE_2;
            lblMsg.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
            // One chained assignment gives all five labels the same skin font.
            lblBearer.Font = lblConProfile.Font = lblHome.Font = lblOffice.Font = lblRoaming.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            // These three lines give all 18 combos the skin control font, replacing the designer
            // fonts, including the Verdana font set only on flexComboBoxOP1.
            flexComboBoxHB1.Font = flexComboBoxHB2.Font = flexComboBoxHB3.Font = flexComboBoxHP1.Font = flexComboBoxHP2.Font = flexComboBoxHP3.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
            flexComboBoxOB1.Font = flexComboBoxOB2.Font = flexComboBoxOB3.Font = flexComboBoxOP1.Font = flexComboBoxOP2.Font = flexComboBoxOP3.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			flexComboBoxRB1.Font = flexComboBoxRB2.Font = flexComboBoxRB3.Font = flexComboBoxRP1.Font = flexComboBoxRP2.Font = flexComboBoxRP3.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			// Every bearer and profile combo goes through initCombo, nine of each.
			GUIFuncLib.initCombo(flexComboBoxHB1);
			GUIFuncLib.initCombo(flexComboBoxHB2);
			GUIFuncLib.initCombo(flexComboBoxHB3);
			GUIFuncLib.initCombo(flexComboBoxOB1);
			GUIFuncLib.initCombo(flexComboBoxOB2);
			GUIFuncLib.initCombo(flexComboBoxOB3);
			GUIFuncLib.initCombo(flexComboBoxRB1);
			GUIFuncLib.initCombo(flexComboBoxRB2);
			GUIFuncLib.initCombo(flexComboBoxRB3);
			GUIFuncLib.initCombo(flexComboBoxHP1);
			GUIFuncLib.initCombo(flexComboBoxHP2);
			GUIFuncLib.initCombo(flexComboBoxHP3);
			GUIFuncLib.initCombo(flexComboBoxOP1);
			GUIFuncLib.initCombo(flexComboBoxOP2);
			GUIFuncLib.initCombo(flexComboBoxOP3);
			GUIFuncLib.initCombo(flexComboBoxRP1);
			GUIFuncLib.initCombo(flexComboBoxRP2);
			GUIFuncLib.initCombo(flexComboBoxRP3);
			// The & keeps the marker the designer captions had, now placed before the localized
			// word.
			imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);
			GUIFuncLib.initImgButton2(imgButtonOk);
			imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.Cancel);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			// Texts come from the active language and overwrite the designer's placeholder
			// strings.
			lblMsg.Text = GUIContext.ActiveLang.getString(Common.Loc_ProfileMsg);
			lblBearer.Text = GUIContext.ActiveLang.getString(Common.Bearer);
			lblConProfile.Text = GUIContext.ActiveLang.getString(Common.Profile);
			lblHome.Text = GUIContext.ActiveLang.getString(Common.Home);
			lblOffice.Text = GUIContext.ActiveLang.getString(Common.Office);
			lblRoaming.Text = GUIContext.ActiveLang.getString(Common.Roaming);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose; InitializeComponent never
			// assigns it, so it stays null and the inner check skips it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Called whatever disposing is, so the base form can release its own resources.
			base.Dispose( disposing );
		}





		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.lblBearer = new System.Windows.Forms.Label();
			this.lblConProfile = new System.Windows.Forms.Label();
			this.lblOffice = new System.Windows.Forms.Label();
			this.lblHome = new System.Windows.Forms.Label();
			this.lblRoaming = new System.Windows.Forms.Label();
			this.flexComboBoxOB1 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxOB2 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxOB3 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxHB3 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxHB2 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxHB1 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxRB3 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxRB2 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxRB1 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxOP3 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxOP2 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxOP1 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxHP3 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxHP2 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxHP1 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxRP3 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxRP2 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxRP1 = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.Location = new System.Drawing.Point(16, 32);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(392, 32);
			this.lblMsg.TabIndex = 3;
			this.lblMsg.Text = "Please select the location profiles for Safari";
			// 
			// lblBearer
			// 
			this.lblBearer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBearer.Location = new System.Drawing.Point(136, 64);
			this.lblBearer.Name = "lblBearer";
			this.lblBearer.Size = new System.Drawing.Size(72, 16);
			this.lblBearer.TabIndex = 4;
			this.lblBearer.Text = "Bearer";
			this.lblBearer.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lblConProfile
			// 
			this.lblConProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblConProfile.Location = new System.Drawing.Point(256, 64);
			this.lblConProfile.Name = "lblConProfile";
			this.lblConProfile.Size = new System.Drawing.Size(144, 16);
			this.lblConProfile.TabIndex = 5;
			this.lblConProfile.Text = "Connection Profile";
			this.lblConProfile.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lblOffice
			// 
			this.lblOffice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOffice.Location = new System.Drawing.Point(16, 96);
			this.lblOffice.Name = "lblOffice";
			this.lblOffice.Size = new System.Drawing.Size(72, 16);
			this.lblOffice.TabIndex = 6;
			this.lblOffice.Text = "Office";
			this.lblOffice.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblHome
			// 
			this.lblHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHome.Location = new System.Drawing.Point(16, 200);
			this.lblHome.Name = "lblHome";
			this.lblHome.Size = new System.Drawing.Size(72, 16);
			this.lblHome.TabIndex = 13;
			this.lblHome.Text = "Home";
			this.lblHome.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblRoaming
			// 
			this.lblRoaming.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRoaming.Location = new System.Drawing.Point(16, 304);
			this.lblRoaming.Name = "lblRoaming";
			this.lblRoaming.Size = new System.Drawing.Size(72, 16);
			this.lblRoaming.TabIndex = 20;
			this.lblRoaming.Text = "Roaming";
			this.lblRoaming.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// flexComboBoxOB1
			// 
			this.flexComboBoxOB1.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxOB1.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxOB1.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxOB1.CaptionImage = null;
			this.flexComboBoxOB1.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxOB1.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxOB1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxOB1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxOB1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxOB1.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxOB1.HorizontalItemMargin = 0;
			this.flexComboBoxOB1.ImageWidth = 0;
			this.flexComboBoxOB1.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxOB1.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxOB1.Location = new System.Drawing.Point(112, 96);
			this.flexComboBoxOB1.Name = "flexComboBoxOB1";
			this.flexComboBoxOB1.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxOB1.TabIndex = 7;
			this.flexComboBoxOB1.VerticalItemMargin = 0;
			this.flexComboBoxOB1.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxOB2
			// 
			this.flexComboBoxOB2.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxOB2.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxOB2.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxOB2.CaptionImage = null;
			this.flexComboBoxOB2.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxOB2.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxOB2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxOB2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxOB2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxOB2.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxOB2.HorizontalItemMargin = 0;
			this.flexComboBoxOB2.ImageWidth = 0;
			this.flexComboBoxOB2.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxOB2.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxOB2.Location = new System.Drawing.Point(112, 128);
			this.flexComboBoxOB2.Name = "flexComboBoxOB2";
			this.flexComboBoxOB2.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxOB2.TabIndex = 9;
			this.flexComboBoxOB2.VerticalItemMargin = 0;
			this.flexComboBoxOB2.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxOB3
			// 
			this.flexComboBoxOB3.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxOB3.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxOB3.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxOB3.CaptionImage = null;
			this.flexComboBoxOB3.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxOB3.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxOB3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxOB3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxOB3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxOB3.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxOB3.HorizontalItemMargin = 0;
			this.flexComboBoxOB3.ImageWidth = 0;
			this.flexComboBoxOB3.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxOB3.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxOB3.Location = new System.Drawing.Point(112, 160);
			this.flexComboBoxOB3.Name = "flexComboBoxOB3";
			this.flexComboBoxOB3.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxOB3.TabIndex = 11;
			this.flexComboBoxOB3.VerticalItemMargin = 0;
			this.flexComboBoxOB3.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxHB3
			// 
			this.flexComboBoxHB3.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxHB3.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxHB3.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxHB3.CaptionImage = null;
			this.flexComboBoxHB3.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxHB3.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxHB3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxHB3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxHB3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxHB3.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxHB3.HorizontalItemMargin = 0;
			this.flexComboBoxHB3.ImageWidth = 0;
			this.flexComboBoxHB3.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxHB3.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxHB3.Location = new System.Drawing.Point(112, 264);
			this.flexComboBoxHB3.Name = "flexComboBoxHB3";
			this.flexComboBoxHB3.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxHB3.TabIndex = 18;
			this.flexComboBoxHB3.VerticalItemMargin = 0;
			this.flexComboBoxHB3.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxHB2
			// 
			this.flexComboBoxHB2.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxHB2.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxHB2.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxHB2.CaptionImage = null;
			this.flexComboBoxHB2.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxHB2.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxHB2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxHB2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxHB2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxHB2.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxHB2.HorizontalItemMargin = 0;
			this.flexComboBoxHB2.ImageWidth = 0;
			this.flexComboBoxHB2.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxHB2.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxHB2.Location = new System.Drawing.Point(112, 232);
			this.flexComboBoxHB2.Name = "flexComboBoxHB2";
			this.flexComboBoxHB2.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxHB2.TabIndex = 16;
			this.flexComboBoxHB2.VerticalItemMargin = 0;
			this.flexComboBoxHB2.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxHB1
			// 
			this.flexComboBoxHB1.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxHB1.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxHB1.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxHB1.CaptionImage = null;
			this.flexComboBoxHB1.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxHB1.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxHB1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxHB1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxHB1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxHB1.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxHB1.HorizontalItemMargin = 0;
			this.flexComboBoxHB1.ImageWidth = 0;
			this.flexComboBoxHB1.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxHB1.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxHB1.Location = new System.Drawing.Point(112, 200);
			this.flexComboBoxHB1.Name = "flexComboBoxHB1";
			this.flexComboBoxHB1.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxHB1.TabIndex = 14;
			this.flexComboBoxHB1.VerticalItemMargin = 0;
			this.flexComboBoxHB1.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxRB3
			// 
			this.flexComboBoxRB3.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxRB3.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxRB3.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxRB3.CaptionImage = null;
			this.flexComboBoxRB3.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxRB3.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxRB3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxRB3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxRB3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxRB3.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxRB3.HorizontalItemMargin = 0;
			this.flexComboBoxRB3.ImageWidth = 0;
			this.flexComboBoxRB3.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxRB3.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxRB3.Location = new System.Drawing.Point(112, 368);
			this.flexComboBoxRB3.Name = "flexComboBoxRB3";
			this.flexComboBoxRB3.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxRB3.TabIndex = 25;
			this.flexComboBoxRB3.VerticalItemMargin = 0;
			this.flexComboBoxRB3.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxRB2
			// 
			this.flexComboBoxRB2.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxRB2.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxRB2.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxRB2.CaptionImage = null;
			this.flexComboBoxRB2.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxRB2.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxRB2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxRB2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxRB2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxRB2.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxRB2.HorizontalItemMargin = 0;
			this.flexComboBoxRB2.ImageWidth = 0;
			this.flexComboBoxRB2.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxRB2.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxRB2.Location = new System.Drawing.Point(112, 336);
			this.flexComboBoxRB2.Name = "flexComboBoxRB2";
			this.flexComboBoxRB2.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxRB2.TabIndex = 23;
			this.flexComboBoxRB2.VerticalItemMargin = 0;
			this.flexComboBoxRB2.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxRB1
			// 
			this.flexComboBoxRB1.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxRB1.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxRB1.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxRB1.CaptionImage = null;
			this.flexComboBoxRB1.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxRB1.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxRB1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxRB1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxRB1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxRB1.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxRB1.HorizontalItemMargin = 0;
			this.flexComboBoxRB1.ImageWidth = 0;
			this.flexComboBoxRB1.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxRB1.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxRB1.Location = new System.Drawing.Point(112, 304);
			this.flexComboBoxRB1.Name = "flexComboBoxRB1";
			this.flexComboBoxRB1.Size = new System.Drawing.Size(120, 23);
			this.flexComboBoxRB1.TabIndex = 21;
			this.flexComboBoxRB1.VerticalItemMargin = 0;
			this.flexComboBoxRB1.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxBearer_SelectedIndexChanged);
			// 
			// flexComboBoxOP3
			// 
			this.flexComboBoxOP3.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxOP3.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxOP3.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxOP3.CaptionImage = null;
			this.flexComboBoxOP3.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxOP3.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxOP3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxOP3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxOP3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxOP3.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxOP3.HorizontalItemMargin = 0;
			this.flexComboBoxOP3.ImageWidth = 0;
			this.flexComboBoxOP3.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxOP3.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxOP3.Location = new System.Drawing.Point(256, 160);
			this.flexComboBoxOP3.Name = "flexComboBoxOP3";
			this.flexComboBoxOP3.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxOP3.TabIndex = 12;
			this.flexComboBoxOP3.VerticalItemMargin = 0;
			// 
			// flexComboBoxOP2
			// 
			this.flexComboBoxOP2.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxOP2.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxOP2.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxOP2.CaptionImage = null;
			this.flexComboBoxOP2.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxOP2.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxOP2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxOP2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxOP2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxOP2.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxOP2.HorizontalItemMargin = 0;
			this.flexComboBoxOP2.ImageWidth = 0;
			this.flexComboBoxOP2.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxOP2.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxOP2.Location = new System.Drawing.Point(256, 128);
			this.flexComboBoxOP2.Name = "flexComboBoxOP2";
			this.flexComboBoxOP2.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxOP2.TabIndex = 10;
			this.flexComboBoxOP2.VerticalItemMargin = 0;
			// 
			// flexComboBoxOP1
			// 
			this.flexComboBoxOP1.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxOP1.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxOP1.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxOP1.CaptionImage = null;
			this.flexComboBoxOP1.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxOP1.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxOP1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxOP1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxOP1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxOP1.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxOP1.HorizontalItemMargin = 0;
			this.flexComboBoxOP1.ImageWidth = 0;
			this.flexComboBoxOP1.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxOP1.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxOP1.Location = new System.Drawing.Point(256, 96);
			this.flexComboBoxOP1.Name = "flexComboBoxOP1";
			this.flexComboBoxOP1.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxOP1.TabIndex = 8;
			this.flexComboBoxOP1.VerticalItemMargin = 0;
			// 
			// flexComboBoxHP3
			// 
			this.flexComboBoxHP3.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxHP3.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxHP3.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxHP3.CaptionImage = null;
			this.flexComboBoxHP3.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxHP3.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxHP3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxHP3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxHP3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxHP3.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxHP3.HorizontalItemMargin = 0;
			this.flexComboBoxHP3.ImageWidth = 0;
			this.flexComboBoxHP3.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxHP3.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxHP3.Location = new System.Drawing.Point(256, 264);
			this.flexComboBoxHP3.Name = "flexComboBoxHP3";
			this.flexComboBoxHP3.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxHP3.TabIndex = 19;
			this.flexComboBoxHP3.VerticalItemMargin = 0;
			// 
			// flexComboBoxHP2
			// 
			this.flexComboBoxHP2.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxHP2.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxHP2.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxHP2.CaptionImage = null;
			this.flexComboBoxHP2.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxHP2.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxHP2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxHP2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxHP2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxHP2.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxHP2.HorizontalItemMargin = 0;
			this.flexComboBoxHP2.ImageWidth = 0;
			this.flexComboBoxHP2.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxHP2.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxHP2.Location = new System.Drawing.Point(256, 232);
			this.flexComboBoxHP2.Name = "flexComboBoxHP2";
			this.flexComboBoxHP2.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxHP2.TabIndex = 17;
			this.flexComboBoxHP2.VerticalItemMargin = 0;
			// 
			// flexComboBoxHP1
			// 
			this.flexComboBoxHP1.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxHP1.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxHP1.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxHP1.CaptionImage = null;
			this.flexComboBoxHP1.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxHP1.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxHP1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxHP1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxHP1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxHP1.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxHP1.HorizontalItemMargin = 0;
			this.flexComboBoxHP1.ImageWidth = 0;
			this.flexComboBoxHP1.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxHP1.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxHP1.Location = new System.Drawing.Point(256, 200);
			this.flexComboBoxHP1.Name = "flexComboBoxHP1";
			this.flexComboBoxHP1.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxHP1.TabIndex = 15;
			this.flexComboBoxHP1.VerticalItemMargin = 0;
			// 
			// flexComboBoxRP3
			// 
			this.flexComboBoxRP3.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxRP3.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxRP3.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxRP3.CaptionImage = null;
			this.flexComboBoxRP3.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxRP3.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxRP3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxRP3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxRP3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxRP3.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxRP3.HorizontalItemMargin = 0;
			this.flexComboBoxRP3.ImageWidth = 0;
			this.flexComboBoxRP3.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxRP3.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxRP3.Location = new System.Drawing.Point(256, 368);
			this.flexComboBoxRP3.Name = "flexComboBoxRP3";
			this.flexComboBoxRP3.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxRP3.TabIndex = 26;
			this.flexComboBoxRP3.VerticalItemMargin = 0;
			// 
			// flexComboBoxRP2
			// 
			this.flexComboBoxRP2.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxRP2.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxRP2.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxRP2.CaptionImage = null;
			this.flexComboBoxRP2.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxRP2.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxRP2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxRP2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxRP2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxRP2.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxRP2.HorizontalItemMargin = 0;
			this.flexComboBoxRP2.ImageWidth = 0;
			this.flexComboBoxRP2.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxRP2.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxRP2.Location = new System.Drawing.Point(256, 336);
			this.flexComboBoxRP2.Name = "flexComboBoxRP2";
			this.flexComboBoxRP2.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxRP2.TabIndex = 24;
			this.flexComboBoxRP2.VerticalItemMargin = 0;
			// 
			// flexComboBoxRP1
			// 
			this.flexComboBoxRP1.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxRP1.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxRP1.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxRP1.CaptionImage = null;
			this.flexComboBoxRP1.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxRP1.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxRP1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexComboBoxRP1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxRP1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxRP1.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxRP1.HorizontalItemMargin = 0;
			this.flexComboBoxRP1.ImageWidth = 0;
			this.flexComboBoxRP1.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxRP1.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.DefaultSelMode;
			this.flexComboBoxRP1.Location = new System.Drawing.Point(256, 304);
			this.flexComboBoxRP1.Name = "flexComboBoxRP1";
			this.flexComboBoxRP1.Size = new System.Drawing.Size(144, 23);
			this.flexComboBoxRP1.TabIndex = 22;
			this.flexComboBoxRP1.VerticalItemMargin = 0;
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(185, 409);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 27;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(305, 409);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 28;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// FrmLocProfile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(424, 448);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.flexComboBoxRP3);
			this.Controls.Add(this.flexComboBoxRP2);
			this.Controls.Add(this.flexComboBoxRP1);
			this.Controls.Add(this.flexComboBoxHP3);
			this.Controls.Add(this.flexComboBoxHP2);
			this.Controls.Add(this.flexComboBoxHP1);
			this.Controls.Add(this.flexComboBoxOP3);
			this.Controls.Add(this.flexComboBoxOP2);
			this.Controls.Add(this.flexComboBoxOP1);
			this.Controls.Add(this.flexComboBoxRB3);
			this.Controls.Add(this.flexComboBoxRB2);
			this.Controls.Add(this.flexComboBoxRB1);
			this.Controls.Add(this.flexComboBoxHB3);
			this.Controls.Add(this.flexComboBoxHB2);
			this.Controls.Add(this.flexComboBoxHB1);
			this.Controls.Add(this.flexComboBoxOB3);
			this.Controls.Add(this.flexComboBoxOB2);
			this.Controls.Add(this.flexComboBoxOB1);
			this.Controls.Add(this.lblRoaming);
			this.Controls.Add(this.lblHome);
			this.Controls.Add(this.lblOffice);
			this.Controls.Add(this.lblConProfile);
			this.Controls.Add(this.lblBearer);
			this.Controls.Add(this.lblMsg);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmLocProfile";
			this.Text = "FrmLocProfile";
			this.Load += new System.EventHandler(this.FrmLocProfile_Load);
			this.Controls.SetChildIndex(this.lblMsg, 0);
			this.Controls.SetChildIndex(this.lblBearer, 0);
			this.Controls.SetChildIndex(this.lblConProfile, 0);
			this.Controls.SetChildIndex(this.lblOffice, 0);
			this.Controls.SetChildIndex(this.lblHome, 0);
			this.Controls.SetChildIndex(this.lblRoaming, 0);
			this.Controls.SetChildIndex(this.flexComboBoxOB1, 0);
			this.Controls.SetChildIndex(this.flexComboBoxOB2, 0);
			this.Controls.SetChildIndex(this.flexComboBoxOB3, 0);
			this.Controls.SetChildIndex(this.flexComboBoxHB1, 0);
			this.Controls.SetChildIndex(this.flexComboBoxHB2, 0);
			this.Controls.SetChildIndex(this.flexComboBoxHB3, 0);
			this.Controls.SetChildIndex(this.flexComboBoxRB1, 0);
			this.Controls.SetChildIndex(this.flexComboBoxRB2, 0);
			this.Controls.SetChildIndex(this.flexComboBoxRB3, 0);
			this.Controls.SetChildIndex(this.flexComboBoxOP1, 0);
			this.Controls.SetChildIndex(this.flexComboBoxOP2, 0);
			this.Controls.SetChildIndex(this.flexComboBoxOP3, 0);
			this.Controls.SetChildIndex(this.flexComboBoxHP1, 0);
			this.Controls.SetChildIndex(this.flexComboBoxHP2, 0);
			this.Controls.SetChildIndex(this.flexComboBoxHP3, 0);
			this.Controls.SetChildIndex(this.flexComboBoxRP1, 0);
			this.Controls.SetChildIndex(this.flexComboBoxRP2, 0);
			this.Controls.SetChildIndex(this.flexComboBoxRP3, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// Rebuilds the list with each bearer as both display text and value, and selects the one
        /// equal to strSelBearer. Setting SelectedIndex raises SelectedIndexChanged, which fills
        /// the paired profile combo, so the caller must set Tag first. When nothing matches,
        /// nothing is selected and the profile combo is not filled.
        /// </summary>
        private void fillBearers ( FlexComboBox flCombo, string[] strBearers, string strSelBearer)
        {			
			// Clearing first means a repeated call replaces the list instead of appending to it.
			flCombo.Items.Clear () ;
			for (int i = 0 ; i < strBearers.Length ; i++)
			{
				// Text and value are the same bearer name, so the bearer handler can pass the
				// combo Text straight to loadProfiles.
				FlexListItem	fItem	= new FlexListItem (strBearers [i], strBearers [i], null) ;
				int		nInx 	= flCombo.Items.Add (fItem) ;
				// Selecting inside the loop fires SelectedIndexChanged before later bearers are
				// added, which does not matter because the handler reads only Text and Tag. The
				// comparison is case-sensitive, and a null strSelBearer matches nothing.
				if (strSelBearer == strBearers [i]) flCombo.SelectedIndex = nInx ;
			}
        }

	    /// <summary>
	    /// Returns the index of the first item whose ItemValue equals strValue and selects it when
	    /// blnSelAlso is true; with values A, B, C and strValue B it returns 1. When no item matches,
	    /// as on an empty list, it returns Count and selects nothing.
	    /// </summary>
	    private int findByValueInFlexCombo( FlexComboBox flCombo, string strValue, bool blnSelAlso)
        {
			// Count is the not-found result; for example, three items and no match return 3.
			int nInx = flCombo.Items.Count ;
			for (int i = 0 ; i < flCombo.Items.Count ; i++)
			{
				FlexListItem	fItem	= (FlexListItem) flCombo.Items [i] ;
				// Ordinal, case-sensitive comparison of the stored path with each item's value.
				if (fItem.ItemValue == strValue)
				{
					nInx = i ;
					// Stopping here keeps the first match when two items carry the same path.
					break ;
				}
			}
			// Prevents Count from ever being assigned to SelectedIndex, where it would be out of
			// range.
			if (nInx < flCombo.Items.Count)
			{
				// Profile combos have no SelectedIndexChanged handler wired, so this selection
				// triggers no further loading.
				if (blnSelAlso) flCombo.SelectedIndex = nInx ;
			}
			return nInx ;
        }

        /// <summary>
        /// For each of the nine rows: link the bearer combo to its profile combo, select the stored
        /// bearer (which loads the profile list), then select the stored profile path. The profile
        /// combo's Tag then holds that index, or -1 when the manager reports the profile
        /// unavailable. A row whose stored bearer is not in the list keeps a null profile Tag.
        /// </summary>
        private void fillBearerCombos ()
		{
			// Declared outside the loop so that its final value, the bearer count, marks the UMTS
			// slot.
			int		umtsIndex	= 0 ;
			// The list is the connection manager's bearers plus a trailing UMTS entry. With two
			// bearers the array has length 3, and the loop leaves umtsIndex at 2, where UMTS goes.
			string	[] aryBr	= new string [GUIContext.AppConManager.Bearers.Length + 1] ;
			for (umtsIndex = 0 ; umtsIndex < GUIContext.AppConManager.Bearers.Length ; umtsIndex++) aryBr [umtsIndex] = GUIContext.AppConManager.Bearers [umtsIndex] ;
			aryBr [umtsIndex] = "UMTS" ;
			// Reused for every row; each getLocationProfilePath call takes it by ref, and the if
			// right after reads what that call left in it.
			bool	blnIsProfileAvailable	= false ;		
			// Tag must be set before fillBearers, because the selection it makes fires
			// flexComboBoxBearer_SelectedIndexChanged, which casts Tag to the profile combo to
			// fill.
			flexComboBoxOB1.Tag		=	flexComboBoxOP1 ;
			// getLocationProfileBearer gives the bearer stored for office slot O1; fillBearers
			// selects it if it is present, which loads OP1's profile list.
			fillBearers (flexComboBoxOB1, aryBr, m_objMgr.getLocationProfileBearer (Locations.Office, "O1")) ;
			if (flexComboBoxOB1.SelectedItem != null)
			{
				// Runs after the bearer selection has filled OP1 with that bearer's profiles, so
				// the stored path can be found among them.
				findByValueInFlexCombo (flexComboBoxOP1, m_objMgr.getLocationProfilePath (Locations.Office, "O1",ref blnIsProfileAvailable), true) ;
				// The flag comes from the getLocationProfilePath call just before. Example: when
				// the profile is available and its path is found at index 2, the Tag is 2; when
				// the path is not in the list, nothing is selected and the Tag gets that
				// unselected SelectedIndex.
				if(blnIsProfileAvailable)
						flexComboBoxOP1.Tag		=	flexComboBoxOP1.SelectedIndex ;
				else
					flexComboBoxOP1.Tag		=	-1 ;
			}
			// Office row 2 repeats the row 1 steps with slot O2; the rows differ only in their
			// combos and slot key.
			flexComboBoxOB2.Tag		=	flexComboBoxOP2 ;
			fillBearers (flexComboBoxOB2, aryBr, m_objMgr.getLocationProfileBearer (Locations.Office, "O2")) ;
			if (flexComboBoxOB2.SelectedItem != null)
			{
				findByValueInFlexCombo (flexComboBoxOP2, m_objMgr.getLocationProfilePath (Locations.Office, "O2",ref blnIsProfileAvailable), true) ;
				if(blnIsProfileAvailable)
					flexComboBoxOP2.Tag		=	flexComboBoxOP2.SelectedIndex ;
				else
					flexComboBoxOP2.Tag		=	-1 ;

			}
			flexComboBoxOB3.Tag		=	flexComboBoxOP3 ;
			fillBearers (flexComboBoxOB3, aryBr, m_objMgr.getLocationProfileBearer (Locations.Office, "O3")) ;
			if (flexComboBoxOB3.SelectedItem != null)
			{
				findByValueInFlexCombo (flexComboBoxOP3, m_objMgr.getLocationProfilePath (Locations.Office, "O3",ref blnIsProfileAvailable), true) ;
				if(blnIsProfileAvailable)
					flexComboBoxOP3.Tag		=	flexComboBoxOP3.SelectedIndex ;
				else
					flexComboBoxOP3.Tag		=	-1 ;
			}
			// Home rows use Locations.Home with slots H1 to H3 and the HB/HP combos.
			flexComboBoxHB1.Tag		=	flexComboBoxHP1 ;
			fillBearers (flexComboBoxHB1, aryBr, m_objMgr.getLocationProfileBearer (Locations.Home, "H1")) ;
			if (flexComboBoxHB1.SelectedItem != null)
			{
				findByValueInFlexCombo (flexComboBoxHP1, m_objMgr.getLocationProfilePath (Locations.Home, "H1",ref blnIsProfileAvailable), true) ;
				if(blnIsProfileAvailable)
					flexComboBoxHP1.Tag		=	flexComboBoxHP1.SelectedIndex ;
				else
					flexComboBoxHP1.Tag		=	-1 ;
			}
			flexComboBoxHB2.Tag		=	flexComboBoxHP2 ;
			fillBearers (flexComboBoxHB2, aryBr, m_objMgr.getLocationProfileBearer (Locations.Home, "H2")) ;
			if (flexComboBoxHB2.SelectedItem != null)
			{
				findByValueInFlexCombo (flexComboBoxHP2, m_objMgr.getLocationProfilePath (Locations.Home, "H2",ref blnIsProfileAvailable), true) ;
				if(blnIsProfileAvailable)
					flexComboBoxHP2.Tag		=	flexComboBoxHP2.SelectedIndex ;
				else
					flexComboBoxHP2.Tag		=	-1 ;
			}
			flexComboBoxHB3.Tag		=	flexComboBoxHP3 ;
			fillBearers (flexComboBoxHB3, aryBr, m_objMgr.getLocationProfileBearer (Locations.Home, "H3")) ;
			if (flexComboBoxHB3.SelectedItem != null)
			{
				findByValueInFlexCombo (flexComboBoxHP3, m_objMgr.getLocationProfilePath (Locations.Home, "H3",ref blnIsProfileAvailable), true) ;
				if(blnIsProfileAvailable)
					flexComboBoxHP3.Tag		=	flexComboBoxHP3.SelectedIndex ;
				else
					flexComboBoxHP3.Tag		=	-1 ;
			}
			// Roaming rows use Locations.Roaming with slots R1 to R3 and the RB/RP combos.
			flexComboBoxRB1.Tag		=	flexComboBoxRP1 ;
			fillBearers (flexComboBoxRB1, aryBr, m_objMgr.getLocationProfileBearer (Locations.Roaming, "R1")) ;
			if (flexComboBoxRB1.SelectedItem != null)
			{
				findByValueInFlexCombo (flexComboBoxRP1, m_objMgr.getLocationProfilePath (Locations.Roaming, "R1",ref blnIsProfileAvailable), true) ;
				if(blnIsProfileAvailable)
					flexComboBoxRP1.Tag		=	flexComboBoxRP1.SelectedIndex ;
				else
					flexComboBoxRP1.Tag		=	-1 ;
			}
			flexComboBoxRB2.Tag		=	flexComboBoxRP2 ;
			fillBearers (flexComboBoxRB2, aryBr, m_objMgr.getLocationProfileBearer (Locations.Roaming, "R2")) ;
			if (flexComboBoxRB2.SelectedItem != null)
			{
				findByValueInFlexCombo (flexComboBoxRP2, m_objMgr.getLocationProfilePath (Locations.Roaming, "R2",ref blnIsProfileAvailable), true) ;
				if(blnIsProfileAvailable)
					flexComboBoxRP2.Tag		=	flexComboBoxRP2.SelectedIndex ;
				else
					flexComboBoxRP2.Tag		=	-1 ;
			}
			flexComboBoxRB3.Tag		=	flexComboBoxRP3 ;
			fillBearers (flexComboBoxRB3, aryBr, m_objMgr.getLocationProfileBearer (Locations.Roaming, "R3")) ;
			if (flexComboBoxRB3.SelectedItem != null)
			{
				findByValueInFlexCombo (flexComboBoxRP3, m_objMgr.getLocationProfilePath (Locations.Roaming, "R3",ref blnIsProfileAvailable), true) ;
				if(blnIsProfileAvailable)
					flexComboBoxRP3.Tag		=	flexComboBoxRP3.SelectedIndex ;
				else
					flexComboBoxRP3.Tag		=	-1 ;
			}
		}

        /// <summary>
        /// Duplicate checks run per location group and stop at the first hit. On a duplicate a
        /// message is shown, nothing is written, and the form stays open for correction.
        /// </summary>
        private void saveLocProfiles ( )
        {
			// Assigned in every branch before setLocationProfile reads it, so it needs no initial
			// value.
			bool	blnIsProfileTrue;
			bool	blnAlreadySelected	= false;
			// The || short-circuits at the first hit. Example: if HP1 and HP3 select the same
			// path, the HP1 check already returns true and HP2 and HP3 are not checked.
			if(IsProfileAlreadySelected(flexComboBoxHP1, "HP") || IsProfileAlreadySelected(flexComboBoxHP2, "HP") || IsProfileAlreadySelected(flexComboBoxHP3, "HP"))
				blnAlreadySelected	= true;
			// Office and roaming are checked only when no earlier group had a hit, so one message
			// covers the first conflict found.
			if(!blnAlreadySelected)
				if(IsProfileAlreadySelected(flexComboBoxOP1, "OP") || IsProfileAlreadySelected(flexComboBoxOP2, "OP") || IsProfileAlreadySelected(flexComboBoxOP3, "OP"))
					blnAlreadySelected	= true;
			if(!blnAlreadySelected)
				if(IsProfileAlreadySelected(flexComboBoxRP1, "RP") || IsProfileAlreadySelected(flexComboBoxRP2, "RP") || IsProfileAlreadySelected(flexComboBoxRP3, "RP"))
					blnAlreadySelected	= true;
			// Shown with the form title as caption; after it returns, the method ends with nothing
			// written.
			if(blnAlreadySelected)
				DisplayMessage.Show ( GUIContext.ActiveLang.getString(Common.Loc_ProfileAlreadySelected), this.Text) ;
			else
			{
				// nInx is the next free slot, so filled rows are packed to the front. Example:
				// office row 1 empty and rows 2 and 3 filled gives O1 from row 2 and O2 from row
				// 3; the loop below then writes O3 with empty values.
				int			nInx	= 1 ;
				// Reassigned for each filled row from that row's selected profile item.
				FlexListItem	fItem ;
				// A row counts only when its bearer has text and a profile is selected; a bearer
				// with no profile is dropped.
				if (flexComboBoxOB1.Text != string.Empty && flexComboBoxOP1.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxOP1.SelectedItem ;
					// True only when the selected index equals the index recorded at load, meaning
					// the stored profile was available and is still chosen. A -1 Tag never
					// matches, since a selected item has index 0 or more, and a null Tag gives
					// false.
					if(flexComboBoxOP1.Tag != null)
						blnIsProfileTrue	= (flexComboBoxOP1.SelectedIndex == (int)flexComboBoxOP1.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 
					// The slot key is the letter plus nInx, so the first filled office row always
					// writes O1. The arguments are the bearer text, the profile path and the
					// unchanged flag.
					m_objMgr.setLocationProfile (Locations.Office, "O" + nInx.ToString (), flexComboBoxOB1.Text, fItem.ItemValue, blnIsProfileTrue) ;
					// Advances only after a write, which is what packs filled rows toward slot 1.
					nInx++ ;
				}
				if (flexComboBoxOB2.Text != string.Empty && flexComboBoxOP2.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxOP2.SelectedItem ;

					if(flexComboBoxOP2.Tag != null)
						blnIsProfileTrue	= (flexComboBoxOP2.SelectedIndex == (int)flexComboBoxOP2.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 
						
					// With row 1 empty, nInx is still 1 here, so row 2 is written as O1.
					m_objMgr.setLocationProfile (Locations.Office, "O" + nInx.ToString (), flexComboBoxOB2.Text, fItem.ItemValue,blnIsProfileTrue) ;
					nInx++ ;
				}
				if (flexComboBoxOB3.Text != string.Empty && flexComboBoxOP3.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxOP3.SelectedItem ;

					if(flexComboBoxOP3.Tag != null)
						blnIsProfileTrue	= (flexComboBoxOP3.SelectedIndex == (int)flexComboBoxOP3.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 

					// There are at most three writes, so nInx reaches at most 4, and the fill loop
					// below then does nothing.
					m_objMgr.setLocationProfile (Locations.Office, "O" + nInx.ToString (), flexComboBoxOB3.Text, fItem.ItemValue, blnIsProfileTrue) ;
					nInx++ ;
				}
				// Writes empty values to the slots left after the packed rows, so slots 1 to 3 are
				// always all set and a removed pair does not survive.
				for ( ; nInx < 4 ; nInx++) m_objMgr.setLocationProfile (Locations.Office, "O" + nInx.ToString (), "", "",false) ;
				// Reset so that home slots again start at H1.
				nInx	= 1 ;
				if (flexComboBoxHB1.Text != string.Empty && flexComboBoxHP1.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxHP1.SelectedItem ;

					if(flexComboBoxHP1.Tag != null)
						blnIsProfileTrue	= (flexComboBoxHP1.SelectedIndex == (int)flexComboBoxHP1.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 

					m_objMgr.setLocationProfile (Locations.Home, "H" + nInx.ToString (), flexComboBoxHB1.Text, fItem.ItemValue, blnIsProfileTrue) ;
					nInx++ ;
				}
				if (flexComboBoxHB2.Text != string.Empty && flexComboBoxHP2.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxHP2.SelectedItem ;

					if(flexComboBoxHP2.Tag != null)
						blnIsProfileTrue	= (flexComboBoxHP2.SelectedIndex == (int)flexComboBoxHP2.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 

					m_objMgr.setLocationProfile (Locations.Home, "H" + nInx.ToString (), flexComboBoxHB2.Text, fItem.ItemValue, blnIsProfileTrue) ;
					nInx++ ;
				}
				if (flexComboBoxHB3.Text != string.Empty && flexComboBoxHP3.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxHP3.SelectedItem ;

					if(flexComboBoxHP3.Tag != null)
						blnIsProfileTrue	= (flexComboBoxHP3.SelectedIndex == (int)flexComboBoxHP3.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 

					m_objMgr.setLocationProfile (Locations.Home, "H" + nInx.ToString (), flexComboBoxHB3.Text, fItem.ItemValue, blnIsProfileTrue) ;
					nInx++ ;
				}
				// Blanks the home slots after the packed ones; for example, one filled home row
				// leaves nInx at 2 and writes empty H2 and H3.
				for ( ; nInx < 4 ; nInx++) m_objMgr.setLocationProfile (Locations.Home, "H" + nInx.ToString (), "", "",false) ;
				// Reset for the roaming slots.
				nInx	= 1 ;
				if (flexComboBoxRB1.Text != string.Empty && flexComboBoxRP1.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxRP1.SelectedItem ;

					if(flexComboBoxRP1.Tag != null)
						blnIsProfileTrue	= (flexComboBoxRP1.SelectedIndex == (int)flexComboBoxRP1.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 

					m_objMgr.setLocationProfile (Locations.Roaming, "R" + nInx.ToString (), flexComboBoxRB1.Text, fItem.ItemValue, blnIsProfileTrue) ;
					nInx++ ;
				}
				if (flexComboBoxRB2.Text != string.Empty && flexComboBoxRP2.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxRP2.SelectedItem ;

					if(flexComboBoxRP2.Tag != null)
						blnIsProfileTrue	= (flexComboBoxRP2.SelectedIndex == (int)flexComboBoxRP2.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 

					m_objMgr.setLocationProfile (Locations.Roaming, "R" + nInx.ToString (), flexComboBoxRB2.Text, fItem.ItemValue, blnIsProfileTrue) ;
					nInx++ ;
				}
				if (flexComboBoxRB3.Text != string.Empty && flexComboBoxRP3.SelectedItem != null)
				{
					fItem	= (FlexListItem) flexComboBoxRP3.SelectedItem ;

					if(flexComboBoxRP3.Tag != null)
						blnIsProfileTrue	= (flexComboBoxRP3.SelectedIndex == (int)flexComboBoxRP3.Tag) ? true : false;
					else
						blnIsProfileTrue	=	false; 

					m_objMgr.setLocationProfile (Locations.Roaming, "R" + nInx.ToString (), flexComboBoxRB3.Text, fItem.ItemValue, blnIsProfileTrue) ;
					nInx++ ;
				}
				// Blanks the leftover roaming slots the same way, so all nine slot keys are set
				// before the save.
				for ( ; nInx < 4 ; nInx++) m_objMgr.setLocationProfile (Locations.Roaming, "R" + nInx.ToString (), "", "",false) ;
				// Persists only after all nine slots are set. It then clears the remembered last
				// location, profile and bearer, rebuilds the main form's location menus from the
				// new data and closes.
				m_objMgr.saveLocationProfiles () ;
				// Reached only after saveLocationProfiles returns, so if that save throws, these
				// keys and the menus are left untouched.
				AppData.writeKey ("KeyLastLocation", "") ;
				AppData.writeKey ("KeyLastProfile", "") ;
				AppData.writeKey ("KeyLastBearer", "") ;
				GUIContext.SafariMainForm.setLocationProfileMenus () ;
				Close () ;
			}
        }

		/// <summary>
		/// Returns true when another FlexComboBox on the form shows an item with the same ItemValue
		/// as flComboTarget and has strSuffix as the two letters before its final digit. For
		/// flexComboBoxHP2, two characters from Length-3 give HP, so only the home profile combos
		/// are compared; bearer combos give OB, HB or RB and never match. The target itself and
		/// combos with no selection are skipped, so empty rows never count as duplicates.
		/// </summary>
		private bool IsProfileAlreadySelected ( FlexComboBox flComboTarget, string strSuffix)
		{
		
			// Stays false unless a matching combo is found.
			bool IsSelected	= false;
			// Only the form's direct children are scanned; InitializeComponent adds all 18 combos
			// straight to this.Controls, so each one is seen.
			foreach ( Control c in this.Controls )
			{
				if ( c is FlexComboBox )
				{
					FlexComboBox flComboSrc = (FlexComboBox) c ;				
					// Matching uses the designer Name, not the field name, so renaming a combo
					// changes which group it falls in. Every combo name has 15 characters, so the
					// substring starts at 12.
					if ( flComboSrc.Name.Substring(flComboSrc.Name.Length -3, 2) == strSuffix )
					{
						// Both combos need a selection; an empty row on either side never counts.
						if ( flComboSrc != flComboTarget && flComboSrc.SelectedItem != null && flComboTarget.SelectedItem != null )
							if(((FlexListItem)flComboSrc.SelectedItem).ItemValue == ((FlexListItem)flComboTarget.SelectedItem).ItemValue)
							{
								// The compared value is the full profile path, so two profiles
								// with the same display name but different paths are not
								// duplicates.
								IsSelected	= true;
								break;
							}
					}
				}
			}
			return IsSelected;
		}
        /// <summary>
        /// Lists the profiles from getBearerProfiles called with true first, then with false. Each
        /// item shows its file name with .xml removed and carries the full path as its value, so a
        /// path ending in Work.xml shows as Work. A null array adds nothing. The item whose path
        /// equals strSelectedProfile is selected; an empty strSelectedProfile selects none, leaving
        /// the combo blank.
        /// </summary>
        private void loadProfiles (FlexComboBox flComboTarget, string strBearer, string strSelectedProfile)
		{
			// Both calls pass the same bearer; items from the true call come first and items from
			// the false call follow.
			string [] aryFileNames 	= m_objMgr.getBearerProfiles (strBearer, true) ;
			// Clearing drops the previous bearer's profiles before the new ones are added.
			flComboTarget.Items.Clear () ;
			// Empties the shown text so nothing from the old selection stays visible.
			flComboTarget.Text = "";
			if (aryFileNames != null)
			{
				for (int i = 0 ; i < aryFileNames.Length ; i++)
				{
					// GetFileName drops the directory. Replace is case-sensitive and removes every
					// .xml in the name, so a.xml.bak.xml shows as a.bak, while Work.XML keeps its
					// extension.
					FlexListItem	fItem	= new FlexListItem (System.IO.Path.GetFileName (aryFileNames [i]).ToString().Replace(".xml",""), aryFileNames [i].ToString(), null) ;
					int		nInx 	= flComboTarget.Items.Add (fItem) ;
					// The empty check stops an empty strSelectedProfile from matching an item with
					// an empty path. If the same path is in both lists, the later selection wins.
					if (strSelectedProfile != string.Empty && strSelectedProfile == fItem.ItemValue) flComboTarget.SelectedIndex = nInx ;
				}
			}
			// The list is not cleared before this loop, so these items are appended after the
			// first list.
			aryFileNames	= m_objMgr.getBearerProfiles (strBearer, false) ;
			if (aryFileNames != null)
			{
				for (int i = 0 ; i < aryFileNames.Length ; i++)
				{
					FlexListItem	fItem	= new FlexListItem (System.IO.Path.GetFileName (aryFileNames [i]).ToString().Replace(".xml",""), aryFileNames [i].ToString(), null) ;
					int		nInx 	= flComboTarget.Items.Add (fItem) ;
					if (strSelectedProfile != string.Empty && strSelectedProfile == fItem.ItemValue) flComboTarget.SelectedIndex = nInx ;
				}
			}
		}

		/// <summary>
		/// loadLocationProfiles must run before fillBearerCombos, which reads the stored bearer and
		/// profile of every slot from m_objMgr.
		/// </summary>
		private void FrmLocProfile_Load(object sender, System.EventArgs e)
		{
			// Every later call on the manager in this form goes through this reference.
			m_objMgr		= ProfilesManager.getProfilesManager () ;
			// Reads the stored slots into the manager so that the get calls in fillBearerCombos
			// return them.
			m_objMgr.loadLocationProfiles () ;
			// Makes the bearer selections, which load every stored row's profile list through the
			// bearer handler.
			fillBearerCombos () ;
		}

		/// <summary>
		/// saveLocProfiles closes the form itself only when the save goes through; on a duplicate
		/// the dialog stays open.
		/// </summary>
		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			saveLocProfiles () ;
		}

		/// <summary>
		/// Closes without calling setLocationProfile, so choices made in the dialog are not passed
		/// to the manager.
		/// </summary>
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// On this path saveLocationProfiles is never called, and the last-connection keys and
			// main menus are left as they were.
			Close();
		}

		/// <summary>
		/// Each bearer combo's Tag is its profile combo, set in fillBearerCombos. A new bearer
		/// reloads that list with no profile selected, so the user must pick a profile again. The
		/// same path fills the stored rows' lists at load time.
		/// </summary>
		private void flexComboBoxBearer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the nine bearer combos have this handler wired, so the sender is always one of
			// them.
			FlexComboBox flCombo = (FlexComboBox) sender ;
			// For a DropDownList combo, Text is the selected item's text, here the bearer name
			// used to look up its profiles.
			if (flCombo.SelectedItem != null)
				loadProfiles ( (FlexComboBox)flCombo.Tag, flCombo.Text, "") ;
		}

	}
}
