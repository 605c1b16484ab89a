/*
 * Asks the user for a location and lets them pick one of up to three connection profiles stored
 * for it. On Load, ProfilesManager supplies the entries for home, office and roaming. Each
 * qualifying entry becomes a command in that location's popup menu, and a location button whose
 * menu stays empty is disabled. Clicking a location button shows its menu at the mouse pointer.
 * Picking a command makes it the location's default, records bearer, profile path and location in
 * AppData, saves the data file and closes the dialog.
 */
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.SafariGUILib;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmAskLoc : RoundForm
	{
		/// <summary>
		/// Separates the fields of a profile entry and of the Description built for each menu
		/// command; menuCommandProf_Click splits on it.
		/// </summary>
		const string STR_SEP = "~~";
		private Label lblCaption;
		private ImgButton imgButtonOffice;
		private ImgButton imgButtonHome;
		private ImgButton imgButtonRoaming;
		private ImgButton imgButtonCancel;
		private PopupMenu popmnuHome;
		private PopupMenu popmnuOffice;
		private PopupMenu popmnuRoaming;
		private System.ComponentModel.Container components = null;
		public FrmAskLoc()
		{
			InitializeComponent();

			Text = GUIContext.ActiveLang.getString(Common.Location_Profiles);
			GUIFuncLib.initDialogImages(this, true);
			lblCaption.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE; 
			lblCaption.Text = GUIContext.ActiveLang.getString(Common.SelectLocation);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonHome);
			GUIFuncLib.initImgButton2(imgButtonOffice);
			GUIFuncLib.initImgButton2(imgButtonRoaming);
			imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.Cancel);
			imgButtonHome.Caption = "&" + GUIContext.ActiveLang.getString(Common.Home);
			imgButtonOffice.Caption = "&" + GUIContext.ActiveLang.getString(Common.Office);
			imgButtonRoaming.Caption = "&" + GUIContext.ActiveLang.getString(Common.Roaming);

			// Created here rather than by the designer, so they exist before Load fills them.
			popmnuHome = new PopupMenu();
			popmnuOffice = new PopupMenu();
			popmnuRoaming = new PopupMenu();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblCaption = new System.Windows.Forms.Label();
			this.imgButtonOffice = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonHome = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonRoaming = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(16, 40);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(360, 48);
			this.lblCaption.TabIndex = 4;
			// 
			// imgButtonOffice
			// 
			this.imgButtonOffice.AutoSize = false;
			this.imgButtonOffice.Caption = "&Office";
			this.imgButtonOffice.CaptionAtBottom = false;
			this.imgButtonOffice.ImageOff = null;
			this.imgButtonOffice.ImageOn = null;
			this.imgButtonOffice.Location = new System.Drawing.Point(16, 96);
			this.imgButtonOffice.Name = "imgButtonOffice";
			this.imgButtonOffice.ShowFocusRect = false;
			this.imgButtonOffice.Size = new System.Drawing.Size(80, 32);
			this.imgButtonOffice.TabIndex = 5;
			this.imgButtonOffice.Click += new System.EventHandler(this.imgButtonOffice_Click);
			// 
			// imgButtonHome
			// 
			this.imgButtonHome.AutoSize = false;
			this.imgButtonHome.Caption = "&Home";
			this.imgButtonHome.CaptionAtBottom = false;
			this.imgButtonHome.ImageOff = null;
			this.imgButtonHome.ImageOn = null;
			this.imgButtonHome.Location = new System.Drawing.Point(112, 96);
			this.imgButtonHome.Name = "imgButtonHome";
			this.imgButtonHome.ShowFocusRect = false;
			this.imgButtonHome.Size = new System.Drawing.Size(80, 32);
			this.imgButtonHome.TabIndex = 6;
			this.imgButtonHome.Click += new System.EventHandler(this.imgButtonHome_Click);
			// 
			// imgButtonRoaming
			// 
			this.imgButtonRoaming.AutoSize = false;
			this.imgButtonRoaming.Caption = "&Roaming";
			this.imgButtonRoaming.CaptionAtBottom = false;
			this.imgButtonRoaming.ImageOff = null;
			this.imgButtonRoaming.ImageOn = null;
			this.imgButtonRoaming.Location = new System.Drawing.Point(200, 96);
			this.imgButtonRoaming.Name = "imgButtonRoaming";
			this.imgButtonRoaming.ShowFocusRect = false;
			this.imgButtonRoaming.Size = new System.Drawing.Size(80, 32);
			this.imgButtonRoaming.TabIndex = 7;
			this.imgButtonRoaming.Click += new System.EventHandler(this.imgButtonRoaming_Click);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(296, 96);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(80, 32);
			this.imgButtonCancel.TabIndex = 8;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// FrmAskLoc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 200);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonRoaming);
			this.Controls.Add(this.imgButtonHome);
			this.Controls.Add(this.imgButtonOffice);
			this.Controls.Add(this.lblCaption);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmAskLoc";
			this.Text = "FrmAskLoc";
			this.Controls.SetChildIndex(this.lblCaption, 0);
			this.Controls.SetChildIndex(this.imgButtonOffice, 0);
			this.Controls.SetChildIndex(this.imgButtonHome, 0);
			this.Controls.SetChildIndex(this.imgButtonRoaming, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.ResumeLayout(false);
			this.Load += new System.EventHandler(this.FrmAskLoc_Load);
		}
		#endregion


		/// <summary>
		/// Must run only once per dialog, because addProfMenus only appends commands and nothing
		/// clears the menus.
		/// </summary>
		private void loadLocProfiles()
		{
			ProfilesManager pm = ProfilesManager.getProfilesManager();
			string[] strarr = pm.getLocationProfiles(Locations.Home, true, STR_SEP);
			addProfMenus(strarr, Locations.Home, popmnuHome, "H");
			imgButtonHome.Enabled = popmnuHome.MenuCommands.Count > 0;
			strarr = pm.getLocationProfiles(Locations.Office, true, STR_SEP);
			addProfMenus(strarr, Locations.Office, popmnuOffice, "O");
			imgButtonOffice.Enabled = popmnuOffice.MenuCommands.Count > 0;
			strarr = pm.getLocationProfiles(Locations.Roaming, true, STR_SEP);
			addProfMenus(strarr, Locations.Roaming, popmnuRoaming, "R");
			imgButtonRoaming.Enabled = popmnuRoaming.MenuCommands.Count > 0;
		}

		/// <summary>
		/// Expects at least three entries, each either STR_SEP alone (an empty slot) or
		/// "bearer~~path". Slots are examined in order, and an empty slot stops the later ones from
		/// being examined. strC joins all entries so the regex counts search the whole list.
		/// </summary>
		private void addProfMenus(string[] strarrProfs, Locations enLocation, PopupMenu popmnuDest, string strLocPrefix)
		{
			string strC = String.Join(STR_SEP, strarrProfs);
			if (strarrProfs[0].Trim() != STR_SEP)
			{
				MenuCommand mc;
				// Slots one and two are added only when the regex built from the text before the
				// first separator matches more than once in strC; slot three instead needs at
				// least one match of the separator followed by its first field.
				if (Regex.Matches(strC, Regex.Split(STR_SEP + strarrProfs[0], STR_SEP)[0].ToString()).Count > 1)
				{
					// Menu text is the first field, a dash and the path's file name without
					// extension, e.g. "LAN~~C:\prof\work.prf" shows as "LAN - work".
					mc = new MenuCommand(Regex.Split(strarrProfs[0], STR_SEP)[0].ToString() + " - " + Path.GetFileNameWithoutExtension(Regex.Split(strarrProfs[0], STR_SEP)[1].ToString()));
					// menuCommandProf_Click compares this Tag by reference to pick the location.
					mc.Tag = popmnuDest;
					// Prefix and slot number go ahead of the entry, e.g.
					// "O1~~LAN~~C:\prof\work.prf" for office slot one.
					mc.Description = strLocPrefix + "1" + STR_SEP + strarrProfs[0];
					mc.Click += new EventHandler(menuCommandProf_Click);
					popmnuDest.MenuCommands.Add(mc);
				}
				if (strarrProfs[1].Trim() != STR_SEP)
				{
					if (Regex.Matches(strC, Regex.Split(STR_SEP + strarrProfs[1], STR_SEP)[0].ToString()).Count > 1)
					{
						mc = new MenuCommand(Regex.Split(strarrProfs[1], STR_SEP)[0].ToString() + " - " + Path.GetFileNameWithoutExtension(Regex.Split(strarrProfs[1], STR_SEP)[1].ToString()));
						mc.Tag = popmnuDest;
						mc.Description = strLocPrefix + "2" + STR_SEP + strarrProfs[1];
						mc.Click += new EventHandler(menuCommandProf_Click);
						popmnuDest.MenuCommands.Add(mc);
					}
					if (strarrProfs[2].Trim() != STR_SEP)
						if (Regex.Matches(strC, STR_SEP + Regex.Split(strarrProfs[2], STR_SEP)[0]).Count > 0)
						{
							mc = new MenuCommand(Regex.Split(strarrProfs[2], STR_SEP)[0].ToString() + " - " + Path.GetFileNameWithoutExtension(Regex.Split(strarrProfs[2], STR_SEP)[1].ToString()));
							mc.Tag = popmnuDest;
							mc.Description = strLocPrefix + "3" + STR_SEP + strarrProfs[2];
							mc.Click += new EventHandler(menuCommandProf_Click);
							popmnuDest.MenuCommands.Add(mc);
						}
				}
			}
		}

		private void menuCommandProf_Click(object sender, EventArgs e)
		{
			// Splitting gives [0] prefix and slot (e.g. "O1"), [1] the bearer and [2] the profile
			// path; [0] is what setDefaultLocationProfile receives.
			string[] strarrLocation = Regex.Split(((MenuCommand)sender).Description.ToString(), STR_SEP);
			ProfilesManager pm = ProfilesManager.getProfilesManager();
			AppData.writeKey("KeyLastBearer", strarrLocation[1].ToString());
			AppData.writeKey("KeyLastProfile", strarrLocation[2].ToString());
			// A command whose Tag matches none of the three menus still has both keys written and
			// saved, but sets no default and no location.
			if ((PopupMenu)((MenuCommand)sender).Tag == popmnuHome)
			{
				pm.setDefaultLocationProfile(Locations.Home, strarrLocation[0], true);
				AppData.writeKey("KeyLastLocation", Locations.Home.ToString());
			}
			else if ((PopupMenu)((MenuCommand)sender).Tag == popmnuOffice)
			{
				pm.setDefaultLocationProfile(Locations.Office, strarrLocation[0], true);
				AppData.writeKey("KeyLastLocation", Locations.Office.ToString());
			}
			else if ((PopupMenu)((MenuCommand)sender).Tag == popmnuRoaming)
			{
				pm.setDefaultLocationProfile(Locations.Roaming, strarrLocation[0], true);
				AppData.writeKey("KeyLastLocation", Locations.Roaming.ToString());
			}
			// Persists all the keys written above in one save before closing.
			AppData.saveDataFile();
			Close();
		}

		private void FrmAskLoc_Load(object sender, EventArgs e)
		{
			loadLocProfiles();
		}

		private void imgButtonOffice_Click(object sender, EventArgs e)
		{
			// Shows the menu at the current pointer position; with an empty menu the dialog just
			// closes.
			if (popmnuOffice.MenuCommands.Count > 0)
				popmnuOffice.TrackPopup(Control.MousePosition);
			else Close();
		}

		private void imgButtonHome_Click(object sender, EventArgs e)
		{
			if (popmnuHome.MenuCommands.Count > 0)
				popmnuHome.TrackPopup(Control.MousePosition);
			else Close();
		}

		private void imgButtonRoaming_Click(object sender, EventArgs e)
		{
			if (popmnuRoaming.MenuCommands.Count > 0)
				popmnuRoaming.TrackPopup(Control.MousePosition);
			else Close();
		}

		private void imgButtonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
