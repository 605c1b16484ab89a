/*
 * Shows a hotspot search form with two overlapping panels, general (country, city, postal code,
 * provider, location type) and predefined (provider, previous connection, location type, optional
 * country), and the radio buttons show one panel at a time. Load disables Search and starts a
 * one-second timer. The timer's tick opens the WiFi database, fills the lists from the
 * GUIContext.WiFiValues hashtables and enables Search. Choosing a country refills the dependent
 * city and provider lists. Search gathers the criteria of the visible mode and passes seven
 * strings to the main form's showWiFiResults. The product edition decides which controls exist in
 * use, and the constructor, fillCombos and imgButtonSearch_Click test the same edition set, so
 * they must change together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;
using System.Configuration;
using System.ComponentModel;
using System.IO;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// A form shown as an MDI client; it never runs a search itself and only hands seven strings to
	/// GUIContext.SafariMainForm.showWiFiResults when Search is clicked.
	/// </summary>
	public class FrmWiFiSearch : MDIClientForm
	{
		/// <summary>
		/// Parent of every control except imgButtonSearch, which is added to the form itself. The
		/// constructor loads its BackgroundImage from disk, and Dispose releases that image.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.FlexPanel flexPanelContainer;
		private System.Windows.Forms.Label lblFinder;
		private System.Windows.Forms.Label lblTopCaption;
		private System.Windows.Forms.Label lblTopCaption2;
		private System.Windows.Forms.Label lblSearchMode;
		/// <summary>
		/// Both radios sit in flexPanelContainer, which makes them mutually exclusive. The
		/// constructor hides them in some editions, and setSearchMode can still change them from
		/// code.
		/// </summary>
		private System.Windows.Forms.RadioButton radGenSearch;
		private System.Windows.Forms.RadioButton radPredefSearch;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonSearch;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblZMCom;
		/// <summary>
		/// Starts visible because the designer checks radGenSearch. After that its Visible always
		/// follows radGenSearch.Checked.
		/// </summary>
		private System.Windows.Forms.Panel pnlGen;
		/// <summary>
		/// Its ItemValue is passed to Search as the country and is also the key fillCities and
		/// fillProviders match against the hashtable values.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxCountry;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxCity;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.TextBox txtZipCode;
		private System.Windows.Forms.Label lblZipCode;
		/// <summary>
		/// The designer hides this panel, and only radPredefSearch_CheckedChanged shows it again.
		/// </summary>
		private System.Windows.Forms.Panel pnlPreDef;
		private System.Windows.Forms.Label lblProvider;
		private System.Windows.Forms.Label lblPrevCons;
		private System.Windows.Forms.Label lblLocations;
		/// <summary>
		/// Filled in two ways that give different ItemValue contents: fillPreferredProvs stores the
		/// provider name, and fillProviders stores the country. Search reads ItemText, which holds
		/// the provider name either way.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxProvider;
		/// <summary>
		/// Every item has the same string as its text and its value, taken from
		/// GUIContext.GetPrevCons.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxPrevCon;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxLocs;
        /// <summary>
        /// Used once. Load enables it, and its Tick handler turns it off before loading, so the
        /// database opens and the lists fill a single time.
        /// </summary>
        private System.Windows.Forms.Timer tmrLoader;	
		private System.Windows.Forms.Label lblProviderG;
		/// <summary>
		/// Also has two fill paths: fillCombo over the whole Providers table, or fillProviders
		/// after a country is chosen. In both paths ItemValue is the country, so Search reads
		/// ItemText.
		/// </summary>
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxProviderG;
        private System.Windows.Forms.Label lblLocTypeG;
        private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxLocTypeG;
		private Label lblCountryP;
		/// <summary>
		/// Filled and read only in the Standard, StandardForCloud and Custom_CallaBex editions. In
		/// the others it stays hidden and empty.
		/// </summary>
		private FlexComboBox flexComboBoxCountryP;
        /// <summary>
        /// Container that owns tmrLoader and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;		
                
		public FrmWiFiSearch()
		{
			// Must run first, because every control field is null until it has been created here.
			InitializeComponent();

			// The image path is the startup folder, then the folder named by the FolderWLanLocator
			// app setting, then WiFiBG.gif. If the setting is missing, Path.Combine throws on
			// null. If the file is absent, Image.FromFile throws, and either one stops the form
			// from being built.
			flexPanelContainer.BackgroundImage = Image.FromFile(Path.Combine( Path.Combine(System.Windows.Forms.Application.StartupPath,
                ConfigurationSettings.AppSettings["FolderWLanLocator"]), "WiFiBG.gif"));
			
			// All eight combo boxes go through GUIFuncLib.initCombo here, before tmrLoader_Tick
			// adds any items to them.
			GUIFuncLib.initImgButton2(imgButtonSearch);
			GUIFuncLib.initCombo(flexComboBoxLocTypeG);
			GUIFuncLib.initCombo(flexComboBoxCity);
			GUIFuncLib.initCombo(flexComboBoxCountry);
			GUIFuncLib.initCombo(flexComboBoxCountryP);
			GUIFuncLib.initCombo(flexComboBoxProviderG);
			GUIFuncLib.initCombo(flexComboBoxProvider);

			GUIFuncLib.initCombo(flexComboBoxPrevCon);
			GUIFuncLib.initCombo(flexComboBoxLocs);						

			// These colors replace the ForeColor values set in InitializeComponent for these five
			// controls.
			lblFinder.ForeColor = Color.FromArgb(101, 157, 226);
			lblSearchMode.ForeColor = radGenSearch.ForeColor = 
			radPredefSearch.ForeColor = Color.FromArgb(217, 224, 232);
			lblZMCom.ForeColor = Color.FromArgb(171, 206, 242);

			// The localized strings overwrite every caption set in InitializeComponent, so
			// changing the designer text has no effect at run time.
			lblFinder.Text = GUIContext.ActiveLang.getString(Common.WiFiFinder);
			lblSearchMode.Text = GUIContext.ActiveLang.getString(Common.SelSearchMode);
			radGenSearch.Text = GUIContext.ActiveLang.getString(Common.GenSearch);
			radPredefSearch.Text = GUIContext.ActiveLang.getString(Common.PredefSearch);
			lblTopCaption.Text = GUIContext.ActiveLang.getString(Common.WiFiSearch);
			lblTopCaption2.Text = GUIContext.ActiveLang.getString(Common.StayInZone);
			lblZipCode.Text = GUIContext.ActiveLang.getString(Common.ZipPostCode);
			lblProviderG.Text = GUIContext.ActiveLang.getString(Common.Provider);
			lblLocTypeG.Text = GUIContext.ActiveLang.getString(Common.LocType);
			lblCity.Text = GUIContext.ActiveLang.getString(Common.City);
			
			// The general and predefined country labels share one localized string.
			lblCountryP.Text = lblCountry.Text = GUIContext.ActiveLang.getString(Common.Country);             
            lblCopyright.Text = GUIContext.ActiveLang.getString(Common.Copyright);

			imgButtonSearch.Caption = GUIContext.ActiveLang.getString(Common.Search);
			lblZMCom.Text = GUIContext.ActiveLang.getString(Common.ZafariMobileCom);
			
			// The predefined panel reuses the Provider and LocType keys from the general panel, so
			// both panels show the same captions.
			lblProvider.Text = GUIContext.ActiveLang.getString(Common.Provider);
			lblPrevCons.Text = GUIContext.ActiveLang.getString(Common.PrevCons);
			lblLocations.Text = GUIContext.ActiveLang.getString(Common.LocType);
			
			// Only Standard, StandardForCloud and Custom_CallaBex keep the country row on the
			// predefined panel. fillCombos fills flexComboBoxCountryP only for these editions, and
			// the Search handler reads it only for them.
			if (GUIContext.ZafariEdition != ZMEdition.Standard && GUIContext.ZafariEdition != ZMEdition.StandardForCloud
                && GUIContext.ZafariEdition != ZMEdition.Custom_CallaBex)
			{
				// Hiding the row does not stop the SelectedIndexChanged handler from existing, but
				// the combo stays empty, so the handler never fires.
				lblCountryP.Visible = flexComboBoxCountryP.Visible = false;				
			}
			
			// These editions, plus OEM with the LightSpeed card, cannot choose a mode.
			// radGenSearch is already checked by the designer, so this assignment raises no
			// CheckedChanged, and pnlGen stays visible while pnlPreDef stays hidden.
			if (GUIContext.ZafariEdition == ZMEdition.Standard || GUIContext.ZafariEdition == ZMEdition.StandardForCloud
                || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex
                || (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed ))
			{
				lblSearchMode.Visible = radGenSearch.Visible = radPredefSearch.Visible = false;
				radGenSearch.Checked = true;
				
				// StandardForCloud hides the captions, the country and the provider, then shifts
				// the rows up. Each move copies the Top of the row above before that row moves.
				// With the designer tops, lblZipCode goes 96→56, txtZipCode 112→72, lblCity 56→16
				// and flexComboBoxCity 72→32. Moving the city first would put the postal code on
				// the country row.
				if ( GUIContext.ZafariEdition == ZMEdition.StandardForCloud )
				{
					lblTopCaption.Visible = lblTopCaption2.Visible = lblZMCom.Visible = lblFinder.Visible = false;
					lblCountry.Visible = flexComboBoxCountry.Visible = false;
					lblProviderG.Visible = flexComboBoxProviderG.Visible = false;
					lblZipCode.Top = lblCity.Top;
					txtZipCode.Top = flexComboBoxCity.Top;
					lblCity.Top = lblCountry.Top;
					flexComboBoxCity.Top = flexComboBoxCountry.Top;
				}

			}
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds tmrLoader, so disposing it stops and frees the timer.
			if( disposing )
			{
				// components is null only if InitializeComponent did not run to its end.
				if(components != null)
				{
					components.Dispose();
				}
				// The reference is cleared before disposal, so the panel no longer points to the
				// disposed image.
				if(flexPanelContainer != null && flexPanelContainer.BackgroundImage != null)
				{
					Image imgBackground = flexPanelContainer.BackgroundImage;
					flexPanelContainer.BackgroundImage = null;
					imgBackground.Dispose();
				}
			}
			// The base class is disposed last, after this form's own timer and image.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmWiFiSearch));
            this.flexPanelContainer = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
            this.lblZMCom = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.radPredefSearch = new System.Windows.Forms.RadioButton();
            this.radGenSearch = new System.Windows.Forms.RadioButton();
            this.lblSearchMode = new System.Windows.Forms.Label();
            this.lblTopCaption2 = new System.Windows.Forms.Label();
            this.lblTopCaption = new System.Windows.Forms.Label();
            this.lblFinder = new System.Windows.Forms.Label();
            this.pnlPreDef = new System.Windows.Forms.Panel();
            this.flexComboBoxCountryP = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.lblCountryP = new System.Windows.Forms.Label();
            this.lblLocations = new System.Windows.Forms.Label();
            this.lblPrevCons = new System.Windows.Forms.Label();
            this.lblProvider = new System.Windows.Forms.Label();
            this.flexComboBoxLocs = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.flexComboBoxPrevCon = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.flexComboBoxProvider = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.pnlGen = new System.Windows.Forms.Panel();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblCity = new System.Windows.Forms.Label();
            this.lblLocTypeG = new System.Windows.Forms.Label();
            this.lblProviderG = new System.Windows.Forms.Label();
            this.txtZipCode = new System.Windows.Forms.TextBox();
            this.lblZipCode = new System.Windows.Forms.Label();
            this.flexComboBoxCountry = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.flexComboBoxCity = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.flexComboBoxLocTypeG = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.flexComboBoxProviderG = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.imgButtonSearch = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.tmrLoader = new System.Windows.Forms.Timer(this.components);
            this.flexPanelContainer.SuspendLayout();
            this.pnlPreDef.SuspendLayout();
            this.pnlGen.SuspendLayout();
            this.SuspendLayout();
            // 
            // flexPanelContainer
            // 
            this.flexPanelContainer.BorderColor = System.Drawing.SystemColors.Control;
            this.flexPanelContainer.Controls.Add(this.lblZMCom);
            this.flexPanelContainer.Controls.Add(this.lblCopyright);
            this.flexPanelContainer.Controls.Add(this.radPredefSearch);
            this.flexPanelContainer.Controls.Add(this.radGenSearch);
            this.flexPanelContainer.Controls.Add(this.lblSearchMode);
            this.flexPanelContainer.Controls.Add(this.lblTopCaption2);
            this.flexPanelContainer.Controls.Add(this.lblTopCaption);
            this.flexPanelContainer.Controls.Add(this.lblFinder);
            this.flexPanelContainer.Controls.Add(this.pnlPreDef);
            this.flexPanelContainer.Controls.Add(this.pnlGen);
            this.flexPanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexPanelContainer.DrawImage = null;
            this.flexPanelContainer.Location = new System.Drawing.Point(0, 0);
            this.flexPanelContainer.Name = "flexPanelContainer";
            this.flexPanelContainer.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.InterActiveWithCorner;
            this.flexPanelContainer.Size = new System.Drawing.Size(778, 419);
            this.flexPanelContainer.TabIndex = 0;
            // 
            // lblZMCom
            // 
            this.lblZMCom.BackColor = System.Drawing.Color.Transparent;
            this.lblZMCom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblZMCom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblZMCom.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.lblZMCom.Location = new System.Drawing.Point(627, 35);
            this.lblZMCom.Name = "lblZMCom";
            this.lblZMCom.Size = new System.Drawing.Size(144, 16);
            this.lblZMCom.TabIndex = 0;
            this.lblZMCom.Text = "www.wifi-finder.example";
            // 
            // lblCopyright
            // 
            this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyright.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCopyright.ForeColor = System.Drawing.Color.White;
            this.lblCopyright.Location = new System.Drawing.Point(496, 376);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(272, 31);
            this.lblCopyright.TabIndex = 9;
            this.lblCopyright.Text = "Copyright 2002-2004 Wi-Fi Alliance. All rights reserved. ";
            // 
            // radPredefSearch
            // 
            this.radPredefSearch.BackColor = System.Drawing.Color.Transparent;
            this.radPredefSearch.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radPredefSearch.ForeColor = System.Drawing.Color.White;
            this.radPredefSearch.Location = new System.Drawing.Point(96, 296);
            this.radPredefSearch.Name = "radPredefSearch";
            this.radPredefSearch.Size = new System.Drawing.Size(152, 24);
            this.radPredefSearch.TabIndex = 6;
            this.radPredefSearch.Text = "Predefined Search";
            this.radPredefSearch.CheckedChanged += new System.EventHandler(this.radPredefSearch_CheckedChanged);
            // 
            // radGenSearch
            // 
            this.radGenSearch.BackColor = System.Drawing.Color.Transparent;
            this.radGenSearch.Checked = true;
            this.radGenSearch.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radGenSearch.ForeColor = System.Drawing.Color.White;
            this.radGenSearch.Location = new System.Drawing.Point(96, 264);
            this.radGenSearch.Name = "radGenSearch";
            this.radGenSearch.Size = new System.Drawing.Size(152, 24);
            this.radGenSearch.TabIndex = 5;
            this.radGenSearch.TabStop = true;
            this.radGenSearch.Text = "General Search";
            this.radGenSearch.CheckedChanged += new System.EventHandler(this.radGenSearch_CheckedChanged);
            // 
            // lblSearchMode
            // 
            this.lblSearchMode.BackColor = System.Drawing.Color.Transparent;
            this.lblSearchMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblSearchMode.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSearchMode.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.lblSearchMode.Location = new System.Drawing.Point(88, 240);
            this.lblSearchMode.Name = "lblSearchMode";
            this.lblSearchMode.Size = new System.Drawing.Size(176, 16);
            this.lblSearchMode.TabIndex = 4;
            this.lblSearchMode.Text = "Select Search Mode";
            // 
            // lblTopCaption2
            // 
            this.lblTopCaption2.BackColor = System.Drawing.Color.Transparent;
            this.lblTopCaption2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTopCaption2.ForeColor = System.Drawing.Color.White;
            this.lblTopCaption2.Location = new System.Drawing.Point(400, 128);
            this.lblTopCaption2.Name = "lblTopCaption2";
            this.lblTopCaption2.Size = new System.Drawing.Size(360, 16);
            this.lblTopCaption2.TabIndex = 2;
            this.lblTopCaption2.Text = "Stay in the Zone.";
            // 
            // lblTopCaption
            // 
            this.lblTopCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblTopCaption.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTopCaption.ForeColor = System.Drawing.Color.White;
            this.lblTopCaption.Location = new System.Drawing.Point(400, 56);
            this.lblTopCaption.Name = "lblTopCaption";
            this.lblTopCaption.Size = new System.Drawing.Size(360, 64);
            this.lblTopCaption.TabIndex = 1;
            this.lblTopCaption.Text = "Search for a Wi-Fi Zone(TM) site in your local area or wherever you are travelling" +
                ".";
            // 
            // lblFinder
            // 
            this.lblFinder.BackColor = System.Drawing.Color.Transparent;
            this.lblFinder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblFinder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblFinder.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.lblFinder.Location = new System.Drawing.Point(88, 206);
            this.lblFinder.Name = "lblFinder";
            this.lblFinder.Size = new System.Drawing.Size(176, 16);
            this.lblFinder.TabIndex = 3;
            this.lblFinder.Text = "Wi Fi Zone Finder";
            // 
            // pnlPreDef
            // 
            this.pnlPreDef.BackColor = System.Drawing.Color.Transparent;
            this.pnlPreDef.Controls.Add(this.flexComboBoxCountryP);
            this.pnlPreDef.Controls.Add(this.lblCountryP);
            this.pnlPreDef.Controls.Add(this.lblLocations);
            this.pnlPreDef.Controls.Add(this.lblPrevCons);
            this.pnlPreDef.Controls.Add(this.lblProvider);
            this.pnlPreDef.Controls.Add(this.flexComboBoxLocs);
            this.pnlPreDef.Controls.Add(this.flexComboBoxPrevCon);
            this.pnlPreDef.Controls.Add(this.flexComboBoxProvider);
            this.pnlPreDef.Location = new System.Drawing.Point(288, 216);
            this.pnlPreDef.Name = "pnlPreDef";
            this.pnlPreDef.Size = new System.Drawing.Size(464, 136);
            this.pnlPreDef.TabIndex = 8;
            this.pnlPreDef.Visible = false;
            // 
            // flexComboBoxCountryP
            // 
            this.flexComboBoxCountryP.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxCountryP.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxCountryP.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxCountryP.CaptionImage = null;
            this.flexComboBoxCountryP.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxCountryP.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBoxCountryP.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxCountryP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxCountryP.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBoxCountryP.HorizontalItemMargin = 0;
            this.flexComboBoxCountryP.ImageWidth = 0;
            this.flexComboBoxCountryP.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxCountryP.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hover;
            this.flexComboBoxCountryP.Location = new System.Drawing.Point(208, 88);
            this.flexComboBoxCountryP.Name = "flexComboBoxCountryP";
            this.flexComboBoxCountryP.Size = new System.Drawing.Size(232, 21);
            this.flexComboBoxCountryP.TabIndex = 7;
            this.flexComboBoxCountryP.VerticalItemMargin = 0;
            this.flexComboBoxCountryP.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxCountryP_SelectedIndexChanged);
            // 
            // lblCountryP
            // 
            this.lblCountryP.BackColor = System.Drawing.Color.Transparent;
            this.lblCountryP.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCountryP.ForeColor = System.Drawing.Color.White;
            this.lblCountryP.Location = new System.Drawing.Point(32, 88);
            this.lblCountryP.Name = "lblCountryP";
            this.lblCountryP.Size = new System.Drawing.Size(112, 16);
            this.lblCountryP.TabIndex = 6;
            this.lblCountryP.Text = "Country";
            // 
            // lblLocations
            // 
            this.lblLocations.BackColor = System.Drawing.Color.Transparent;
            this.lblLocations.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblLocations.ForeColor = System.Drawing.Color.White;
            this.lblLocations.Location = new System.Drawing.Point(32, 64);
            this.lblLocations.Name = "lblLocations";
            this.lblLocations.Size = new System.Drawing.Size(144, 16);
            this.lblLocations.TabIndex = 2;
            this.lblLocations.Text = "Location Type";
            // 
            // lblPrevCons
            // 
            this.lblPrevCons.BackColor = System.Drawing.Color.Transparent;
            this.lblPrevCons.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPrevCons.ForeColor = System.Drawing.Color.White;
            this.lblPrevCons.Location = new System.Drawing.Point(32, 40);
            this.lblPrevCons.Name = "lblPrevCons";
            this.lblPrevCons.Size = new System.Drawing.Size(152, 16);
            this.lblPrevCons.TabIndex = 1;
            this.lblPrevCons.Text = "Previous Connections";
            // 
            // lblProvider
            // 
            this.lblProvider.BackColor = System.Drawing.Color.Transparent;
            this.lblProvider.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblProvider.ForeColor = System.Drawing.Color.White;
            this.lblProvider.Location = new System.Drawing.Point(32, 16);
            this.lblProvider.Name = "lblProvider";
            this.lblProvider.Size = new System.Drawing.Size(112, 16);
            this.lblProvider.TabIndex = 0;
            this.lblProvider.Text = "Provider";
            // 
            // flexComboBoxLocs
            // 
            this.flexComboBoxLocs.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxLocs.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxLocs.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxLocs.CaptionImage = null;
            this.flexComboBoxLocs.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxLocs.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBoxLocs.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxLocs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxLocs.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBoxLocs.HorizontalItemMargin = 0;
            this.flexComboBoxLocs.ImageWidth = 0;
            this.flexComboBoxLocs.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxLocs.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hover;
            this.flexComboBoxLocs.Location = new System.Drawing.Point(208, 64);
            this.flexComboBoxLocs.Name = "flexComboBoxLocs";
            this.flexComboBoxLocs.Size = new System.Drawing.Size(232, 21);
            this.flexComboBoxLocs.TabIndex = 5;
            this.flexComboBoxLocs.VerticalItemMargin = 0;
            // 
            // flexComboBoxPrevCon
            // 
            this.flexComboBoxPrevCon.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxPrevCon.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxPrevCon.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxPrevCon.CaptionImage = null;
            this.flexComboBoxPrevCon.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxPrevCon.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBoxPrevCon.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxPrevCon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxPrevCon.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBoxPrevCon.HorizontalItemMargin = 0;
            this.flexComboBoxPrevCon.ImageWidth = 0;
            this.flexComboBoxPrevCon.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxPrevCon.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hover;
            this.flexComboBoxPrevCon.Location = new System.Drawing.Point(208, 40);
            this.flexComboBoxPrevCon.Name = "flexComboBoxPrevCon";
            this.flexComboBoxPrevCon.Size = new System.Drawing.Size(232, 21);
            this.flexComboBoxPrevCon.TabIndex = 4;
            this.flexComboBoxPrevCon.VerticalItemMargin = 0;
            // 
            // flexComboBoxProvider
            // 
            this.flexComboBoxProvider.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxProvider.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxProvider.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxProvider.CaptionImage = null;
            this.flexComboBoxProvider.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxProvider.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBoxProvider.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxProvider.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBoxProvider.HorizontalItemMargin = 0;
            this.flexComboBoxProvider.ImageWidth = 0;
            this.flexComboBoxProvider.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxProvider.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hover;
            this.flexComboBoxProvider.Location = new System.Drawing.Point(208, 16);
            this.flexComboBoxProvider.Name = "flexComboBoxProvider";
            this.flexComboBoxProvider.Size = new System.Drawing.Size(232, 21);
            this.flexComboBoxProvider.TabIndex = 3;
            this.flexComboBoxProvider.VerticalItemMargin = 0;
            // 
            // pnlGen
            // 
            this.pnlGen.BackColor = System.Drawing.Color.Transparent;
            this.pnlGen.Controls.Add(this.lblCountry);
            this.pnlGen.Controls.Add(this.lblCity);
            this.pnlGen.Controls.Add(this.lblLocTypeG);
            this.pnlGen.Controls.Add(this.lblProviderG);
            this.pnlGen.Controls.Add(this.txtZipCode);
            this.pnlGen.Controls.Add(this.lblZipCode);
            this.pnlGen.Controls.Add(this.flexComboBoxCountry);
            this.pnlGen.Controls.Add(this.flexComboBoxCity);
            this.pnlGen.Controls.Add(this.flexComboBoxLocTypeG);
            this.pnlGen.Controls.Add(this.flexComboBoxProviderG);
            this.pnlGen.Location = new System.Drawing.Point(296, 208);
            this.pnlGen.Name = "pnlGen";
            this.pnlGen.Size = new System.Drawing.Size(456, 136);
            this.pnlGen.TabIndex = 7;
            // 
            // lblCountry
            // 
            this.lblCountry.BackColor = System.Drawing.Color.Transparent;
            this.lblCountry.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCountry.ForeColor = System.Drawing.Color.White;
            this.lblCountry.Location = new System.Drawing.Point(24, 16);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(128, 16);
            this.lblCountry.TabIndex = 0;
            this.lblCountry.Text = "Country";
            // 
            // lblCity
            // 
            this.lblCity.BackColor = System.Drawing.Color.Transparent;
            this.lblCity.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCity.ForeColor = System.Drawing.Color.White;
            this.lblCity.Location = new System.Drawing.Point(24, 56);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(80, 16);
            this.lblCity.TabIndex = 4;
            this.lblCity.Text = "City";
            // 
            // lblLocTypeG
            // 
            this.lblLocTypeG.BackColor = System.Drawing.Color.Transparent;
            this.lblLocTypeG.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblLocTypeG.ForeColor = System.Drawing.Color.White;
            this.lblLocTypeG.Location = new System.Drawing.Point(232, 16);
            this.lblLocTypeG.Name = "lblLocTypeG";
            this.lblLocTypeG.Size = new System.Drawing.Size(152, 16);
            this.lblLocTypeG.TabIndex = 6;
            this.lblLocTypeG.Text = "Location";
            // 
            // lblProviderG
            // 
            this.lblProviderG.BackColor = System.Drawing.Color.Transparent;
            this.lblProviderG.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblProviderG.ForeColor = System.Drawing.Color.White;
            this.lblProviderG.Location = new System.Drawing.Point(232, 56);
            this.lblProviderG.Name = "lblProviderG";
            this.lblProviderG.Size = new System.Drawing.Size(112, 16);
            this.lblProviderG.TabIndex = 2;
            this.lblProviderG.Text = "Provider";
            // 
            // txtZipCode
            // 
            this.txtZipCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtZipCode.Location = new System.Drawing.Point(24, 112);
            this.txtZipCode.MaxLength = 25;
            this.txtZipCode.Name = "txtZipCode";
            this.txtZipCode.Size = new System.Drawing.Size(200, 20);
            this.txtZipCode.TabIndex = 9;
            this.txtZipCode.Text = "";
            // 
            // lblZipCode
            // 
            this.lblZipCode.BackColor = System.Drawing.Color.Transparent;
            this.lblZipCode.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblZipCode.ForeColor = System.Drawing.Color.White;
            this.lblZipCode.Location = new System.Drawing.Point(24, 96);
            this.lblZipCode.Name = "lblZipCode";
            this.lblZipCode.Size = new System.Drawing.Size(120, 16);
            this.lblZipCode.TabIndex = 8;
            this.lblZipCode.Text = "Zip Code";
            // 
            // flexComboBoxCountry
            // 
            this.flexComboBoxCountry.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxCountry.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxCountry.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxCountry.CaptionImage = null;
            this.flexComboBoxCountry.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxCountry.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBoxCountry.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxCountry.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBoxCountry.HorizontalItemMargin = 0;
            this.flexComboBoxCountry.ImageWidth = 0;
            this.flexComboBoxCountry.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxCountry.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hover;
            this.flexComboBoxCountry.Location = new System.Drawing.Point(24, 32);
            this.flexComboBoxCountry.Name = "flexComboBoxCountry";
            this.flexComboBoxCountry.Size = new System.Drawing.Size(200, 21);
            this.flexComboBoxCountry.TabIndex = 1;
            this.flexComboBoxCountry.VerticalItemMargin = 0;
            this.flexComboBoxCountry.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxCountry_SelectedIndexChanged);
            // 
            // flexComboBoxCity
            // 
            this.flexComboBoxCity.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxCity.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxCity.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxCity.CaptionImage = null;
            this.flexComboBoxCity.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxCity.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBoxCity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxCity.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBoxCity.HorizontalItemMargin = 0;
            this.flexComboBoxCity.ImageWidth = 0;
            this.flexComboBoxCity.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxCity.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hover;
            this.flexComboBoxCity.Location = new System.Drawing.Point(24, 72);
            this.flexComboBoxCity.Name = "flexComboBoxCity";
            this.flexComboBoxCity.Size = new System.Drawing.Size(200, 21);
            this.flexComboBoxCity.TabIndex = 5;
            this.flexComboBoxCity.VerticalItemMargin = 0;
            // 
            // flexComboBoxLocTypeG
            // 
            this.flexComboBoxLocTypeG.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxLocTypeG.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxLocTypeG.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxLocTypeG.CaptionImage = null;
            this.flexComboBoxLocTypeG.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxLocTypeG.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBoxLocTypeG.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxLocTypeG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxLocTypeG.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBoxLocTypeG.HorizontalItemMargin = 0;
            this.flexComboBoxLocTypeG.ImageWidth = 0;
            this.flexComboBoxLocTypeG.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxLocTypeG.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hover;
            this.flexComboBoxLocTypeG.Location = new System.Drawing.Point(232, 32);
            this.flexComboBoxLocTypeG.Name = "flexComboBoxLocTypeG";
            this.flexComboBoxLocTypeG.Size = new System.Drawing.Size(208, 21);
            this.flexComboBoxLocTypeG.TabIndex = 7;
            this.flexComboBoxLocTypeG.VerticalItemMargin = 0;
            // 
            // flexComboBoxProviderG
            // 
            this.flexComboBoxProviderG.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
            this.flexComboBoxProviderG.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
            this.flexComboBoxProviderG.BorderColor = System.Drawing.Color.Black;
            this.flexComboBoxProviderG.CaptionImage = null;
            this.flexComboBoxProviderG.DefaultBGColor = System.Drawing.Color.White;
            this.flexComboBoxProviderG.DefaultSelColor = System.Drawing.Color.Cyan;
            this.flexComboBoxProviderG.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.flexComboBoxProviderG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flexComboBoxProviderG.ForeSelColor = System.Drawing.Color.Black;
            this.flexComboBoxProviderG.HorizontalItemMargin = 0;
            this.flexComboBoxProviderG.ImageWidth = 0;
            this.flexComboBoxProviderG.IndicatorColor = System.Drawing.Color.Black;
            this.flexComboBoxProviderG.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hover;
            this.flexComboBoxProviderG.Location = new System.Drawing.Point(232, 72);
            this.flexComboBoxProviderG.Name = "flexComboBoxProviderG";
            this.flexComboBoxProviderG.Size = new System.Drawing.Size(208, 21);
            this.flexComboBoxProviderG.TabIndex = 3;
            this.flexComboBoxProviderG.VerticalItemMargin = 0;
            // 
            // imgButtonSearch
            // 
            this.imgButtonSearch.AutoSize=false;
            this.imgButtonSearch.Caption = "&Search";
            this.imgButtonSearch.CaptionAtBottom = false;
            this.imgButtonSearch.ImageOff = null;
            this.imgButtonSearch.ImageOn = null;
            this.imgButtonSearch.Location = new System.Drawing.Point(664, 336);
            this.imgButtonSearch.Name = "imgButtonSearch";
            this.imgButtonSearch.ShowFocusRect = false;
            this.imgButtonSearch.Size = new System.Drawing.Size(104, 24);
            this.imgButtonSearch.TabIndex = 1;
            this.imgButtonSearch.Click += new System.EventHandler(this.imgButtonSearch_Click);
            // 
            // tmrLoader
            // 
            this.tmrLoader.Interval = 1000;
            this.tmrLoader.Tick += new System.EventHandler(this.tmrLoader_Tick);
            // 
            // FrmWiFiSearch
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(778, 419);
            this.Controls.Add(this.imgButtonSearch);
            this.Controls.Add(this.flexPanelContainer);
            this.Name = "FrmWiFiSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmWiFiSearch";
            this.Load += new System.EventHandler(this.FrmWiFiSearch_Load);
            this.flexPanelContainer.ResumeLayout(false);
            this.pnlPreDef.ResumeLayout(false);
            this.pnlGen.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		
		/// <summary>
		/// Accepts "G" or "P", and any other value keeps the current mode. Both radios share
		/// flexPanelContainer, so checking one clears the other, and both CheckedChanged handlers
		/// run to swap the panels.
		/// </summary>
		public void setSearchMode(string strLastMode)
		{
			// The comparison is exact and case-sensitive, so "g", "p", null or an empty string
			// leave both radios as they are.
			if ( strLastMode == "G")
				radGenSearch.Checked = true;
			else if ( strLastMode == "P")
				radPredefSearch.Checked = true;

		}

		/// <summary>
		/// Lists the strings from GUIContext.GetPrevCons in the order they come, skipping empty
		/// ones. The text and the value are the same string, so the Search handler can read
		/// ItemValue to get the connection.
		/// </summary>
		private void fillPrevConnections()
		{
			// BeginUpdate stops the list from redrawing until EndUpdate, even though the list is
			// cleared and refilled in between.
			flexComboBoxPrevCon.BeginUpdate();
			string[] prevConsArr = GUIContext.GetPrevCons();
			flexComboBoxPrevCon.Items.Clear();

			// Entries that repeat are added again, once for each time they appear.
			for ( int xyz=0; xyz < prevConsArr.Length; xyz++)
			{
				// Only zero-length strings are skipped. This check does not catch a null entry.
				if ( prevConsArr[xyz] != string.Empty )
					flexComboBoxPrevCon.Items.Add(new FlexListItem(prevConsArr[xyz], 
						prevConsArr[xyz], null));
			}
			flexComboBoxPrevCon.EndUpdate();
		}

		/// <summary>
		/// Preferred providers are added as text and value alike, unsorted. No country filter
		/// applies until flexComboBoxCountryP changes and fillProviders replaces this list.
		/// </summary>
		private void fillPreferredProvs()
		{
			// A null array is accepted: the loop condition tests it, and the list is simply left
			// empty.
			string[] provArr = GUIContext.GetWiFiProviders();
			
			flexComboBoxProvider.BeginUpdate();
			flexComboBoxProvider.Items.Clear();

			for ( int xyz=0; provArr != null && xyz < provArr.Length; xyz++)
			{
				if ( provArr[xyz] != string.Empty )
					flexComboBoxProvider.Items.Add(new FlexListItem(provArr[xyz], 
						provArr[xyz], null));
			}
			flexComboBoxProvider.EndUpdate();
			
		}

		/// <summary>
		/// In the three standard editions, the predefined provider list starts empty and depends on
		/// the predefined country. Other editions get the preferred providers there and the whole
		/// provider table in the general provider list. Both branches fill the previous connections
		/// and both location type lists.
		/// </summary>
		private void fillCombos()
		{
			// The general country list is filled in every edition, even in StandardForCloud, where
			// the combo is hidden.
			fillCombo(GUIContext.WiFiValues.Countries, flexComboBoxCountry);
            if (GUIContext.ZafariEdition == ZMEdition.Standard
                    || GUIContext.ZafariEdition == ZMEdition.StandardForCloud || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
			{
				// Both country lists come from the same Countries table, so their item values
				// match.
				fillCombo(GUIContext.WiFiValues.Countries, flexComboBoxCountryP);
				
				// StandardForCloud hides the country combo, so the first country, in sorted order,
				// is picked here. That raises SelectedIndexChanged, which fills the city and
				// provider lists for it.
				if ( GUIContext.ZafariEdition == ZMEdition.StandardForCloud && flexComboBoxCountry.Items.Count > 0)
					flexComboBoxCountry.SelectedIndex = 0;
			}
			else
			{
				// Here flexComboBoxProvider gets names as values, and flexComboBoxProviderG gets
				// the full Providers table with countries as values.
				fillPreferredProvs();
				fillCombo(GUIContext.WiFiValues.Providers, 
					flexComboBoxProviderG);			
			}
			
			// Both location type lists come from the same LocTypes table, so the two modes offer
			// the same choices.
			fillPrevConnections();						
			fillCombo(GUIContext.WiFiValues.LocTypes, flexComboBoxLocs);	
			fillCombo(GUIContext.WiFiValues.LocTypes, flexComboBoxLocTypeG);		
		}

		/// <summary>
		/// Each hashtable key becomes the item text and its value the ItemValue, and entries with
		/// an empty key are skipped. Sorted is set after adding, so the list is ordered by text
		/// whatever order the hashtable enumerates in.
		/// </summary>
		private void fillCombo(System.Collections.Hashtable htSource, 
			FlexComboBox flexComboBoxDest)
		{
			// Each call first clears the destination, so calling it again replaces the list and
			// never appends to it.
			flexComboBoxDest.BeginUpdate();
			flexComboBoxDest.Items.Clear();
			foreach ( System.Collections.DictionaryEntry deCur 
						in htSource)
			{	 
				// Only the key is checked. The value is converted with ToString and used as it is.
				if ( deCur.Key != null && deCur.Key.ToString() != string.Empty)
				{
					flexComboBoxDest.Items.Add(new FlexListItem(deCur.Key.ToString(), 
						deCur.Value.ToString(), null));
				}
			}
			flexComboBoxDest.Sorted = true;
			flexComboBoxDest.EndUpdate();

		}
		/// <summary>
		/// Cities maps a city name to its state or country. A non-empty strState filters by state
		/// and otherwise by strCountry. For example, entry K→C with strCountry C adds an item whose
		/// text and value are both K. The only caller passes an empty state, so the filter is
		/// always by country here.
		/// </summary>
		private void fillCities(string strState, string strCountry)
		{		
			// Unlike fillCombo, this method checks the value for emptiness, because the value is
			// what it filters on.
			System.Collections.Hashtable htSource = 
								GUIContext.WiFiValues.Cities;
			flexComboBoxCity.BeginUpdate();
			flexComboBoxCity.Items.Clear();
			foreach ( System.Collections.DictionaryEntry deCur 
						in htSource)
			{	 
				if ( deCur.Key != null && deCur.Value.ToString() != string.Empty)
				{
					// Both comparisons are exact and case-sensitive, so a city stored under
					// "Spain" does not match a country value of "spain".
					if ( strState != string.Empty )
					{
						if ( deCur.Value.ToString() == strState)
							flexComboBoxCity.Items.Add(new FlexListItem(deCur.Key.ToString(), 
								deCur.Key.ToString(), null));

					}
					else
					{
						if ( deCur.Value.ToString() == strCountry)
							flexComboBoxCity.Items.Add(new FlexListItem(deCur.Key.ToString(), 
								deCur.Key.ToString(), null));
					}
				}
			}
			// Sorting applies after the filter. A country with no matching cities leaves the list
			// empty and the city search field empty.
			flexComboBoxCity.Sorted = true;

			flexComboBoxCity.EndUpdate();
		}

		/// <summary>
		/// Providers maps a provider name to its country. Only entries whose value equals
		/// strCountry are kept. ItemValue holds the country, not the provider, which is why the
		/// Search handler reads ItemText for the provider.
		/// </summary>
		private void fillProviders(FlexComboBox flexComboObj ,string strCountry)
		{		
			// The target combo is a parameter, so one method fills both the predefined list and
			// the general provider list.
			System.Collections.Hashtable htSource = 
				GUIContext.WiFiValues.Providers;
			flexComboObj.BeginUpdate();
			flexComboObj.Items.Clear();
			foreach ( System.Collections.DictionaryEntry deCur 
						in htSource)
			{	 
				if ( deCur.Key != null && deCur.Value.ToString() != string.Empty)
				{
					// Providers with no entry for the chosen country are dropped. If no entry
					// matches, the list ends up empty.
					if ( deCur.Value.ToString() == strCountry)
							flexComboObj.Items.Add(new FlexListItem(deCur.Key.ToString(), 
								deCur.Value.ToString(), null));					
				}
			}
			flexComboObj.Sorted = true;

			flexComboObj.EndUpdate();
		}
				
		/// <summary>
		/// Loading is put off to the timer, and Search stays disabled until tmrLoader_Tick has
		/// filled the lists.
		/// </summary>
		private void FrmWiFiSearch_Load(object sender, System.EventArgs e)
		{
			GUIContext.IsWiFiSearchOn = false;
			// This repeats the designer's 1000 ms, so loading starts about one second after Load
			// returns.
			tmrLoader.Interval = 1000;
			// Search is disabled before the timer starts, so no click can reach
			// imgButtonSearch_Click while the lists are still empty.
			imgButtonSearch.Enabled = false;
			tmrLoader.Enabled = true;
			// The wait cursor stays until the finally block of tmrLoader_Tick sets it back.
			this.Cursor = Cursors.WaitCursor;

		}

		/// <summary>
		/// Replaces the predefined provider list with the providers of the chosen country, and any
		/// earlier provider choice is lost.
		/// </summary>
		private void flexComboBoxCountryP_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no selection, the provider list keeps whatever it held before.
			if ( flexComboBoxCountryP.SelectedItem != null )
				fillProviders(flexComboBoxProvider, 
					((FlexListItem) flexComboBoxCountryP.SelectedItem).ItemValue);
		}

		/// <summary>
		/// Refills both the cities and the general providers for the new country, which clears any
		/// city or provider chosen before.
		/// </summary>
		private void flexComboBoxCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( flexComboBoxCountry.SelectedItem != null )
			{
				// Passing string.Empty as the state makes fillCities filter on the country value.
				fillCities(string.Empty, 
					((FlexListItem) flexComboBoxCountry.SelectedItem).ItemValue);
				fillProviders(flexComboBoxProviderG,
					((FlexListItem) flexComboBoxCountry.SelectedItem).ItemValue);                
			}			
		}

		private void radGenSearch_CheckedChanged(object sender, System.EventArgs e)
		{
			// When the mode changes, both handlers run, one for the radio that gains the check and
			// one for the radio that loses it, so exactly one panel ends up visible.
			pnlGen.Visible = radGenSearch.Checked;
		}

		private void radPredefSearch_CheckedChanged(object sender, System.EventArgs e)
		{
			pnlPreDef.Visible = radPredefSearch.Checked;
		}

		/// <summary>
		/// Builds the seven arguments in this order: country, city, postal code, state, provider,
		/// previous connection, location type. Fields the chosen mode does not fill are set to "~",
		/// and fields left unchosen stay empty.
		/// </summary>
		private void imgButtonSearch_Click(object sender, System.EventArgs e)
		{
			// Every string starts empty. If neither radio is checked, all seven are passed on
			// empty.
			string strCountry = string.Empty;
			string strCity = string.Empty;
			string strZipCode = string.Empty;
			string strState = string.Empty;
			string strPrevCon = string.Empty;
			string strProvider = string.Empty;
			string strLocType = string.Empty;

            if (radGenSearch.Checked)
            {
                // General mode never fills state or previous connection.
                strState = strPrevCon = "~";

                // The postal code is passed as typed, up to the 25 characters that MaxLength
                // allows, without trimming.
                if (this.txtZipCode.Text != string.Empty)
                    strZipCode = txtZipCode.Text;

                // ItemText is used because this combo's ItemValue holds the country, not the
                // provider.
                if (this.flexComboBoxProviderG.SelectedItem != null)
                    strProvider = ((FlexListItem)flexComboBoxProviderG.SelectedItem).ItemText;
				// The location type comes from ItemValue, which is the LocTypes hashtable value
				// and not the text shown.
				if ( this.flexComboBoxLocTypeG.SelectedItem != null)
					strLocType = ((FlexListItem) flexComboBoxLocTypeG.SelectedItem).ItemValue;
               	if (this.flexComboBoxCountry.SelectedItem != null)
                	strCountry = ((FlexListItem)flexComboBoxCountry.SelectedItem).ItemValue;
               	// A city's ItemValue equals its name, as set by fillCities.
               	if (this.flexComboBoxCity.SelectedItem != null)
                    strCity = ((FlexListItem)flexComboBoxCity.SelectedItem).ItemValue;
            }
            else if (radPredefSearch.Checked)
            {
                // For example, with previous connection X chosen, the call gets "", "~", "~", "",
                // "", X, "~".
                strCity = strCountry = strLocType = strZipCode = "~";

                // The previous connection is checked first, so any provider or location type
                // chosen at the same time is dropped.
                if (this.flexComboBoxPrevCon.SelectedItem != null)
                {
                    strPrevCon = ((FlexListItem)flexComboBoxPrevCon.SelectedItem).ItemValue;
                    // A chosen previous connection overrides the provider and country lists, which
                    // are ignored.
                    strCountry = strState = strProvider = "";
                }
                else
                {
					// In other editions the country row is hidden, so strCountry keeps "~".
					if ( GUIContext.ZafariEdition == ZMEdition.Standard
                            || GUIContext.ZafariEdition == ZMEdition.StandardForCloud 
                            || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
						if ( flexComboBoxCountryP.SelectedItem != null)
							strCountry = ((FlexListItem) flexComboBoxCountryP.SelectedItem).ItemValue;
				
					// ItemText holds the provider name whether fillPreferredProvs or fillProviders
					// filled this list.
					if (this.flexComboBoxProvider.SelectedItem != null)
						strProvider = ((FlexListItem) flexComboBoxProvider.SelectedItem).ItemText;
					if ( this.flexComboBoxLocs.SelectedItem != null)
						strLocType = ((FlexListItem) flexComboBoxLocs.SelectedItem).ItemValue;                    
                }
            }

			// The call runs even when nothing is chosen, so a search made only of "~" and empty
			// strings is passed on.
			GUIContext.SafariMainForm.showWiFiResults(strCountry, strCity,
				strZipCode, strState, strProvider, strPrevCon, strLocType);

		}

		/// <summary>
		/// If opening the database or filling the lists throws, the error is logged and Search
		/// stays disabled. The finally block restores the cursor either way.
		/// </summary>
		private void tmrLoader_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// The timer is turned off before any work, so a failed load is not retried by this
				// timer.
				this.tmrLoader.Enabled = false;
				// The database is opened before fillCombos because fillCombos reads the
				// GUIContext.WiFiValues tables.
				GUIContext.OpenWiFiDB();
				fillCombos();
				// This line is reached only if both the database open and the fill succeed.
				imgButtonSearch.Enabled = true;				           
			}
			catch (Exception exc)
			{
				GUIContext.AppBugsHandler.Log(exc, false);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
						
		}
				
	}
}
