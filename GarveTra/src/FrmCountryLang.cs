/*
 * Shows the wizard step where the user picks a home country and a language. The constructor styles
 * every control from the active skin and language strings, then fills both lists from
 * Predefined.Xml beside the executable. Only after that does it restore the saved choices and
 * their editable flags from installer config slots 0 (country) and 1 (language). Next writes both
 * choices back, checks that neither is blank, and sets the interface culture. It then hides this
 * form and hands control to a single, reused mobile-operator form.
 */
namespace GarveTra
{
	using System;
	using System.Drawing;
	using GallaRia.DotNet.Safari.SafariGUILib;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;
	using GallaRia.DotNet.Safari.Language;
	using System.Xml;

	/// <summary>
	/// Summary description for FrmCountryLang.
	/// </summary>
	public class FrmCountryLang : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonBack;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonNext;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonHelp;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxCountry;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxLanguage;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxService;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.Label lblService;
		/// <summary>
		/// Created on the first valid Next and kept afterwards, so later Next presses show the same
		/// operator form instance again.
		/// </summary>
		private FrmMobileOperator frmMobileObj;
		/// <summary>
		/// Used only as scratch by the list loaders; it ends up holding the last item added and
		/// nothing else reads it.
		/// </summary>
		GallaRia.DotNet.Safari.SafariGUILib.FlexListItem	flxListItem;
		GallaRia.DotNet.Safari.SafariGUILib.FlexListItem	flxListItem1;
		private System.Windows.Forms.Label lblHead;
		private System.ComponentModel.Container components = null;

		public FrmCountryLang()
		{
			
			InitializeComponent();


			// The same version string also serves as the caption of every message box this form
			// shows.
			this.Text = GUIContext.objDefaultValues.InstallerVersionString;
			//creating the cancel button 
			GUIFuncLib.initImgButton(this.imgButtonCancel);
			this.imgButtonCancel.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			//creating the back button 
			GUIFuncLib.initImgButton(this.imgButtonBack);
			this.imgButtonBack.Caption = GUIContext.ActiveLang.getString(Common.Back);

		
			//creating the next button 
			GUIFuncLib.initImgButton(this.imgButtonNext);
			this.imgButtonNext.Caption = GUIContext.ActiveLang.getString(Common.Next);

			
			//creating the help button 
			GUIFuncLib.initImgButton(this.imgButtonHelp);
			this.imgButtonHelp.Caption = GUIContext.ActiveLang.getString(Common.Help);

			this.flexComboBoxCountry.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			GUIFuncLib.initCombo(flexComboBoxCountry);

			this.flexComboBoxLanguage.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			GUIFuncLib.initCombo(flexComboBoxLanguage);

			this.flexComboBoxService.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			GUIFuncLib.initCombo(flexComboBoxService);


			this.lblCountry.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblCountry.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.lblCountry.Text = GUIContext.ActiveLang.getString(Common.Home_Country);

			this.lblLanguage.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblLanguage.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.lblLanguage.Text = GUIContext.ActiveLang.getString(Common.Language);

			this.lblService.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblService.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.lblService.Text = GUIContext.ActiveLang.getString(Common.Mobile_Operator);

			this.lblHead.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblHead.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			this.lblHead.Text = GUIContext.ActiveLang.getString(Common.Select_Country);


			GUIFuncLib.initDialogImages(this,true);
			// Both lists must be filled before their Text is set below, because the combos are
			// drop-down lists and the saved text needs items to match.
			addCountries();
			addLanguages();
			
			this.flexComboBoxCountry.Text = GUIContext.objInstallerConfig[0].PropertyValue;
			this.flexComboBoxLanguage.Text = GUIContext.objInstallerConfig[1].PropertyValue;

			// A config entry marked unchangeable shows its saved value in a disabled combo, so the
			// user sees it but cannot edit it.
			flexComboBoxCountry.Enabled = GUIContext.objInstallerConfig[0].CanChange;
			flexComboBoxLanguage.Enabled = GUIContext.objInstallerConfig[1].CanChange;

			// The operator row is hidden and its list is never filled here.
			this.lblService.Visible = false;
			this.flexComboBoxService.Visible = false;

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
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonBack = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonNext = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonHelp = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexComboBoxCountry = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxLanguage = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxService = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.lblCountry = new System.Windows.Forms.Label();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.lblService = new System.Windows.Forms.Label();
			this.lblHead = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(208, 360);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(80, 24);
			this.imgButtonCancel.TabIndex = 4;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// imgButtonBack
			// 
			this.imgButtonBack.AutoSize = false;
			this.imgButtonBack.Caption = "";
			this.imgButtonBack.CaptionAtBottom = false;
			this.imgButtonBack.ImageOff = null;
			this.imgButtonBack.ImageOn = null;
			this.imgButtonBack.Location = new System.Drawing.Point(400, 360);
			this.imgButtonBack.Name = "imgButtonBack";
			this.imgButtonBack.ShowFocusRect = false;
			this.imgButtonBack.Size = new System.Drawing.Size(80, 24);
			this.imgButtonBack.TabIndex = 5;
			this.imgButtonBack.Visible = false;
			this.imgButtonBack.Click += new System.EventHandler(this.imgButtonBack_Click);
			// 
			// imgButtonNext
			// 
			this.imgButtonNext.AutoSize = false;
			this.imgButtonNext.Caption = "";
			this.imgButtonNext.CaptionAtBottom = false;
			this.imgButtonNext.ImageOff = null;
			this.imgButtonNext.ImageOn = null;
			this.imgButtonNext.Location = new System.Drawing.Point(496, 360);
			this.imgButtonNext.Name = "imgButtonNext";
			this.imgButtonNext.ShowFocusRect = false;
			this.imgButtonNext.Size = new System.Drawing.Size(80, 24);
			this.imgButtonNext.TabIndex = 6;
			this.imgButtonNext.Click += new System.EventHandler(this.imgButtonNext_Click);
			this.imgButtonNext.Load += new System.EventHandler(this.imgButtonNext_Load);
			// 
			// imgButtonHelp
			// 
			this.imgButtonHelp.AutoSize = false;
			this.imgButtonHelp.Caption = "";
			this.imgButtonHelp.CaptionAtBottom = false;
			this.imgButtonHelp.ImageOff = null;
			this.imgButtonHelp.ImageOn = null;
			this.imgButtonHelp.Location = new System.Drawing.Point(304, 360);
			this.imgButtonHelp.Name = "imgButtonHelp";
			this.imgButtonHelp.ShowFocusRect = false;
			this.imgButtonHelp.Size = new System.Drawing.Size(80, 24);
			this.imgButtonHelp.TabIndex = 7;
			this.imgButtonHelp.Click += new System.EventHandler(this.imgButtonHelp_Click);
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
			this.flexComboBoxCountry.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hand;
			this.flexComboBoxCountry.Location = new System.Drawing.Point(360, 112);
			this.flexComboBoxCountry.Name = "flexComboBoxCountry";
			this.flexComboBoxCountry.Size = new System.Drawing.Size(200, 21);
			this.flexComboBoxCountry.Sorted = true;
			this.flexComboBoxCountry.TabIndex = 8;
			this.flexComboBoxCountry.VerticalItemMargin = 0;
			this.flexComboBoxCountry.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxCountry_SelectedIndexChanged);
			// 
			// flexComboBoxLanguage
			// 
			this.flexComboBoxLanguage.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxLanguage.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxLanguage.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxLanguage.CaptionImage = null;
			this.flexComboBoxLanguage.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxLanguage.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxLanguage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxLanguage.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxLanguage.HorizontalItemMargin = 0;
			this.flexComboBoxLanguage.ImageWidth = 0;
			this.flexComboBoxLanguage.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxLanguage.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hand;
			this.flexComboBoxLanguage.Location = new System.Drawing.Point(360, 152);
			this.flexComboBoxLanguage.Name = "flexComboBoxLanguage";
			this.flexComboBoxLanguage.Size = new System.Drawing.Size(200, 21);
			this.flexComboBoxLanguage.Sorted = true;
			this.flexComboBoxLanguage.TabIndex = 9;
			this.flexComboBoxLanguage.VerticalItemMargin = 0;
			this.flexComboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxLanguage_SelectedIndexChanged);
			// 
			// flexComboBoxService
			// 
			this.flexComboBoxService.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxService.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxService.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxService.CaptionImage = null;
			this.flexComboBoxService.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxService.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxService.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxService.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxService.HorizontalItemMargin = 0;
			this.flexComboBoxService.ImageWidth = 0;
			this.flexComboBoxService.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxService.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Hand;
			this.flexComboBoxService.Location = new System.Drawing.Point(360, 192);
			this.flexComboBoxService.Name = "flexComboBoxService";
			this.flexComboBoxService.Size = new System.Drawing.Size(200, 21);
			this.flexComboBoxService.TabIndex = 10;
			this.flexComboBoxService.VerticalItemMargin = 0;
			this.flexComboBoxService.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxService_SelectedIndexChanged);
			// 
			// lblCountry
			// 
			this.lblCountry.BackColor = System.Drawing.Color.Transparent;
			this.lblCountry.Location = new System.Drawing.Point(224, 112);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(128, 24);
			this.lblCountry.TabIndex = 11;
			this.lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLanguage
			// 
			this.lblLanguage.BackColor = System.Drawing.Color.Transparent;
			this.lblLanguage.Location = new System.Drawing.Point(224, 152);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(128, 24);
			this.lblLanguage.TabIndex = 12;
			this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblService
			// 
			this.lblService.BackColor = System.Drawing.Color.Transparent;
			this.lblService.Location = new System.Drawing.Point(224, 192);
			this.lblService.Name = "lblService";
			this.lblService.Size = new System.Drawing.Size(128, 24);
			this.lblService.TabIndex = 13;
			this.lblService.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHead
			// 
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Location = new System.Drawing.Point(232, 48);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(328, 24);
			this.lblHead.TabIndex = 14;
			this.lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FrmCountryLang
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(635, 400);
			this.Controls.Add(this.lblHead);
			this.Controls.Add(this.lblService);
			this.Controls.Add(this.lblLanguage);
			this.Controls.Add(this.lblCountry);
			this.Controls.Add(this.flexComboBoxService);
			this.Controls.Add(this.flexComboBoxLanguage);
			this.Controls.Add(this.flexComboBoxCountry);
			this.Controls.Add(this.imgButtonHelp);
			this.Controls.Add(this.imgButtonNext);
			this.Controls.Add(this.imgButtonBack);
			this.Controls.Add(this.imgButtonCancel);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmCountryLang";
			this.Load += new System.EventHandler(this.FrmCountryLang_Load);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonBack, 0);
			this.Controls.SetChildIndex(this.imgButtonNext, 0);
			this.Controls.SetChildIndex(this.imgButtonHelp, 0);
			this.Controls.SetChildIndex(this.flexComboBoxCountry, 0);
			this.Controls.SetChildIndex(this.flexComboBoxLanguage, 0);
			this.Controls.SetChildIndex(this.flexComboBoxService, 0);
			this.Controls.SetChildIndex(this.lblCountry, 0);
			this.Controls.SetChildIndex(this.lblLanguage, 0);
			this.Controls.SetChildIndex(this.lblService, 0);
			this.Controls.SetChildIndex(this.lblHead, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmCountryLang_Load(object sender, System.EventArgs e)
		{
			// Focus goes to the country list so that keyboard input starts at the first choice.
			this.CenterToScreen();

			//******************code for setting focus.	
			this.flexComboBoxCountry.Select();
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Yes ends the whole application; No keeps the wizard open and puts focus back on the
			// country list.
			if (DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Abort),GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
				flexComboBoxCountry.Select();
			else
				Application.Exit();
		}

		private void imgButtonBack_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Back");
		}

		private void imgButtonNext_Click(object sender, System.EventArgs e)
		{
			// Both values and their CanChange flags are saved before validation, so a blank choice
			// is still written to the config even when the checks below reject it.
			GUIContext.objInstallerConfig[0].PropertyValue =  this.flexComboBoxCountry.Text;
			GUIContext.objInstallerConfig[1].PropertyValue = this.flexComboBoxLanguage.Text;


			if(this.flexComboBoxCountry.Enabled)
				GUIContext.objInstallerConfig[0].CanChange=true;
			else
				GUIContext.objInstallerConfig[0].CanChange=false;
			
			if(this.flexComboBoxLanguage.Enabled)
				GUIContext.objInstallerConfig[1].CanChange=true;
			else
				GUIContext.objInstallerConfig[1].CanChange=false;

			// Whitespace-only text counts as empty, and only the first missing choice is reported,
			// so the country check runs before the language check.
			if(this.flexComboBoxCountry.Text.Trim().Length==0)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Select_HomeCountry),GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
				flexComboBoxCountry.Select();
			}
			else if(this.flexComboBoxLanguage.Text.Trim().Length==0)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.Select_Language),GUIContext.objDefaultValues.InstallerVersionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
				flexComboBoxLanguage.Select();
			}
			else
			{
				// The comparison is trimmed and case-insensitive, so " English" sets "en". A
				// language not among these three leaves strLanguageCulture as it was.
				if(flexComboBoxLanguage.Text.Trim().ToLower()=="english")
				{
					InstallStart.strLanguageCulture="en";
				}
				if(flexComboBoxLanguage.Text.Trim().ToLower()=="spanish")
				{
					InstallStart.strLanguageCulture="es";
				}
				if(flexComboBoxLanguage.Text.Trim().ToLower()=="italian")
				{
					InstallStart.strLanguageCulture="it";
				}

				if(frmMobileObj==null)
					frmMobileObj = new FrmMobileOperator();

				// The form is hidden rather than closed, so the operator form gets a live
				// reference to it through SetPrevious.
				this.Hide();
				frmMobileObj.SetPrevious(this);
				frmMobileObj.ShowForm(0);
			}
		}

		private void imgButtonHelp_Click(object sender, System.EventArgs e)
		{
			GUIContext.ShowHelp();
		}
		
		private void addServices()
		{	
			XmlDocument xmlDoc=new XmlDocument();
			// With no resolver set, the load does not fetch external DTDs or entities that the
			// file refers to.
			xmlDoc.XmlResolver = null;
			// The file is read from the application's start folder; a missing or malformed file
			// makes Load throw.
			xmlDoc.Load(Application.StartupPath+"\\Predefined.Xml");

			XmlNodeList predefinedCountry = xmlDoc.SelectNodes("//PredefinedProfilesGPRS");
			for (int i=0;i< predefinedCountry.Count;i++)
			{
				flxListItem=new FlexListItem(predefinedCountry.Item(i).Attributes.Item(0).Value,predefinedCountry.Item(i).Attributes.Item(0).Value,null);
				flexComboBoxService.Items.Add(flxListItem);
			}
		}

		private void addCountries()
		{	
			XmlDocument xmlDoc=new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(Application.StartupPath+"\\Predefined.Xml");

			// The element name depends on the default culture. For example, a culture of " en " is
			// trimmed and selects every element named predefinedCountryen anywhere in the file.
			XmlNodeList predefinedCountry = xmlDoc.SelectNodes("//predefinedCountry" + GUIContext.objDefaultValues.LanguageCulture.Trim());
			for (int i=0;i< predefinedCountry.Count;i++)
			{
				// The first attribute of each element is used as both the shown text and the
				// value. An element with no attributes would make Item(0) null and the Value read
				// throw.
				flxListItem = new FlexListItem(predefinedCountry.Item(i).Attributes.Item(0).Value,predefinedCountry.Item(i).Attributes.Item(0).Value,null);
				flexComboBoxCountry.Items.Add(flxListItem);
			}
		}
		private void addLanguages()
		{	
			XmlDocument xmlDoc=new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(Application.StartupPath+"\\Predefined.Xml");

			// Unlike the countries, the language list uses one element name whatever the culture,
			// so its entries are the same for every default culture.
			XmlNodeList predefinedLanguage = xmlDoc.SelectNodes("//PredefinedLanguage");
			for (int i=0;i< predefinedLanguage.Count;i++)
			{
				flxListItem1=new FlexListItem(predefinedLanguage.Item(i).Attributes.Item(0).Value,predefinedLanguage.Item(i).Attributes.Item(0).Value,null);
				flexComboBoxLanguage.Items.Add(flxListItem1);
			}
		}
		private void flexComboBoxCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void flexComboBoxLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void flexComboBoxService_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void imgButtonNext_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
