/*
 * Main window logic for the connection tool. It builds the toolkit and help menus, which vary by
 * edition and trial state. It fills the Home, Office and Roaming location menus from the profiles
 * manager and copies them into the tray icon's menu. It slides a sub-toolbar in or out on a timer,
 * tracks session time and data totals in AppData keys, and lays out whichever connection
 * indicators are visible. Menu commands must be filled before the tray copy, and the sub-toolbar
 * panel must be chosen before the slide timer is started.
 */
namespace GallaRia.DotNet.Safari.GUI
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Threading;
  using System.Resources;
  using System.IO;
  using System.Net.NetworkInformation;

  using Crownwood.DotNetMagic.Common;
  using Crownwood.DotNetMagic.Controls;
  using Crownwood.DotNetMagic.Menus;
  using GallaRia.DotNet.Safari.Language;
  using GallaRia.DotNet.Safari.Modules;
  using GallaRia.DotNet.Safari.SafariGUILib;


  public partial class FrmMDI : RoundForm
  {
    //Create toolkit menus, add to Help->Toolkit menu, add Click events
    private void createToolkitMenus()
    {
      string strMenuText;
      if (GUIContext.ZafariEdition == ZMEdition.Standard)
        strMenuText = "&" + GUIContext.ActiveLang.getString(Common.Connection) + " " + GUIContext.ActiveLang.getString(Common.Profile_Manager);
      else
        strMenuText = "&" + GUIContext.ActiveLang.getString(Common.ConnectionManager);

      // In Standard edition the item goes into the Toolkit menu. Other editions insert it at
      // position 0 of menuCommandProfMgr, so menuCommandToolKit and menuCommandProfMgr must
      // already exist.
      menuCommandConProfMgr = new MenuCommand(strMenuText);
      if (GUIContext.ZafariEdition == ZMEdition.Standard)
        menuCommandToolKit.MenuCommands.Add(menuCommandConProfMgr);
      else   
        menuCommandProfMgr.MenuCommands.Insert(0,menuCommandConProfMgr);

      menuCommandConProfMgr.Click += new System.EventHandler(this.menuCommandConProfMgr_Click);

      // The location manager always goes into the Toolkit menu. In Standard edition it falls
      // between the connection and applications items; in other editions it comes first.
      menuCommandLocProfMgr = new MenuCommand("&" + GUIContext.ActiveLang.getString(Common.Location) + " " +
        GUIContext.ActiveLang.getString(Common.Profile_Manager));
      menuCommandLocProfMgr.Click += new EventHandler(this.menuCommandLocProfMgr_Click);
      menuCommandToolKit.MenuCommands.Add(menuCommandLocProfMgr);

      if (GUIContext.ZafariEdition == ZMEdition.Standard)
        strMenuText = "&" + GUIContext.ActiveLang.getString(Common.Applications) + " " + GUIContext.ActiveLang.getString(Common.Profile_Manager);
      else
        strMenuText = "&" + GUIContext.ActiveLang.getString(Common.ApplicationManager);

      // In non-Standard editions this goes at index 1, right after the connection manager inserted
      // at index 0, ahead of anything already in menuCommandProfMgr.
      menuCommandAppProfMgr = new MenuCommand(strMenuText);
      if (GUIContext.ZafariEdition == ZMEdition.Standard)
        menuCommandToolKit.MenuCommands.Add(menuCommandAppProfMgr);
      else
        menuCommandProfMgr.MenuCommands.Insert(1,menuCommandAppProfMgr);

      menuCommandAppProfMgr.Click += new EventHandler(this.menuCommandAppProfMgr_Click);

      //Preferences
      menuCommandToolkitPreferences = new MenuCommand("&" + GUIContext.ActiveLang.getString(Common.Preferences));
      menuCommandToolkitPreferences.Click += new EventHandler(this.menuCommandToolkitPreferences_Click);
      menuCommandToolKit.MenuCommands.Add(menuCommandToolkitPreferences);

      //Admin password
      menuCommandAdminPassword = new MenuCommand(GUIContext.ActiveLang.getString(Common.Change_Safari_Password).Replace("h","&h"));
      menuCommandAdminPassword.Click += new EventHandler(this.menuCommandAdminPassword_Click);
      menuCommandToolKit.MenuCommands.Add(menuCommandAdminPassword);
    }

    //Create help menus, add to Help menu, add Click events
    private void createHelpMenus()
    {
      //Help->Help Topics
      menuCommandHelpTopics = new MenuCommand("&" + GUIContext.ActiveLang.getString(Common.Help) + " " + GUIContext.ActiveLang.getString(Common.Topics));
      menuCommandHelpTopics.Click += new EventHandler(this.menuCommandHelpTopics_Click);
      menuCommandHelp.MenuCommands.Add(menuCommandHelpTopics);

      //Help->User Guide
      menuCommandUserGuide = new MenuCommand("&" + GUIContext.ActiveLang.getString(Common.User_Guide));
      menuCommandUserGuide.Click += new EventHandler(this.menuCommandUserGuide_Click);
      menuCommandHelp.MenuCommands.Add(menuCommandUserGuide);
      
      //Help->About Us
      menuCommandAboutUs = new MenuCommand("&" + GUIContext.ActiveLang.getString(Common.About));
      menuCommandAboutUs.Click += new EventHandler(this.menuCommandAboutUs_Click);
      menuCommandHelp.MenuCommands.Add(menuCommandAboutUs);

      //Help->Buy Online
      //Help->Upgrade Trial Edition
      if (GUIContext.IsTrial)
      {
        // The trial entries are hidden only when the edition is OEM and the card is LightSpeed;
        // any other combination shows them.
        if(GUIContext.ZafariEdition != ZMEdition.OEM || GUIContext.ZafariOEMCard != OEMCard.LightSpeed)
        {
          // The separator is added only together with the two trial entries, so non-trial help
          // menus end at About.
          menuCommandSep = new MenuCommand("-");
          menuCommandHelp.MenuCommands.Add(menuCommandSep);
          menuCommandBuyOnline = new MenuCommand(GUIContext.ActiveLang.getString(Common.BuyNow));
          menuCommandBuyOnline.Click += new EventHandler(this.menuCommandBuyOnline_Click);
          menuCommandHelp.MenuCommands.Add(menuCommandBuyOnline);
          menuCommandUpgradeTrial = new MenuCommand(GUIContext.ActiveLang.getString(Common.UpgradeTrial));
          menuCommandUpgradeTrial.Click += new EventHandler(this.menuCommandUpgradeTrial_Click);
          menuCommandHelp.MenuCommands.Add(menuCommandUpgradeTrial);
        }
      }     
    }

    // Check help menus
    private void checkHelpMenus()
    {
    }

    /// <summary>
    /// A null argument positions all four panels both horizontally and vertically; a non-null one
    /// resets only that panel's Top and leaves its Left alone.
    /// </summary>
    private void setPosOfSubToolBars(FlexPanel flexPanelCurrent)
    {
      if(flexPanelCurrent == null)
      {
        //Position All sub toolbar panels
        flexPanelSubConnect.Left = imgButtonConnect.Left + MAXSSIDSTORAGE;
        flexPanelSubMessaging.Left = imgButtonMessaging.Left;
        flexPanelSubApplications.Left = imgButtonApplications.Left;
        // In Standard edition the Support sub-toolbar sits 25 pixels left of its button.
        if(GUIContext.ZafariEdition == ZMEdition.Standard)
          flexPanelSubSupport.Left = imgButtonSupport.Left - 25;
        else
          flexPanelSubSupport.Left = imgButtonSupport.Left;
        // Each panel's bottom edge meets the toolbar's bottom, so it starts hidden behind the
        // toolbar. The Connect panel's height is used for every panel. Example: toolbar Top 50,
        // Height 40, Connect panel Height 30 gives Top 60.
        flexPanelSubConnect.Top = flexPanelSubMessaging.Top = flexPanelSubApplications.Top = flexPanelSubSupport.Top =
          flexPanelToolBar.Top + flexPanelToolBar.Height - flexPanelSubConnect.Height;
      }
      else
      {
        //Only the current sub toolbar panel
        flexPanelCurrent.Top = flexPanelToolBar.Top + flexPanelToolBar.Height - flexPanelSubConnect.Height;
      }
    }

    private void stopTimer()
    {
      // Timeout.Infinite for both due time and period disables the timer without disposing it.
      m_tmrSubToolbar.Change(Timeout.Infinite, Timeout.Infinite);
    }

    private void startTimer()
    {
      // First tick after 100 ms, then every 100 ms; each tick moves the panel 5 pixels.
      m_tmrSubToolbar.Change(100, 100);
    }

    /// <summary>
    /// Timer callback; it moves m_flexPanelLast 5 pixels per tick toward the target set by
    /// m_blnDown and stops the timer when the target is reached.
    /// </summary>
    private void moveSubToolBar(Object state)
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new TimerCallback(moveSubToolBar), new object[] { state });
        return;
      }
      if (m_blnDown)
      {
        // Going down, the target is Top equal to the toolbar's bottom. Example: a 30-pixel panel
        // starting at 60 under a toolbar ending at 90 needs 6 ticks, about 600 ms.
        if (m_flexPanelLast.Top < (flexPanelToolBar.Top + flexPanelToolBar.Height))
        {
          m_flexPanelLast.Top += 5;
        }
        else
        {
          m_tmrSubToolbar.Change(Timeout.Infinite, Timeout.Infinite);
          // The moving flag is cleared once the slide finishes.
          lock(typeof(bool))
          {
            m_blnMovingSubToolbar = false;
          }
        }
      }
      else
      {
        // Going up, the target is the tucked position from setPosOfSubToolBars, with the panel's
        // bottom at the toolbar's bottom.
        if (m_flexPanelLast.Top > (flexPanelToolBar.Top + flexPanelToolBar.Height - m_flexPanelLast.Height))
        {
          m_flexPanelLast.Top -= 5;
        }
        else
        {
          m_tmrSubToolbar.Change(Timeout.Infinite, Timeout.Infinite);
          lock(typeof(bool))
          {
            m_blnMovingSubToolbar = false;
          }
        }
      }
    }

    /// <summary>
    /// If m_imgButtonLast matches none of the four buttons, m_flexPanelLast keeps its previous
    /// value.
    /// </summary>
    private void setLastSubToolBar()
    {
      //Determine which flex panel down
      if (m_imgButtonLast == imgButtonConnect)
        m_flexPanelLast = flexPanelSubConnect;
      else if (m_imgButtonLast == imgButtonMessaging)
        m_flexPanelLast = flexPanelSubMessaging;
      else if (m_imgButtonLast == imgButtonApplications)
        m_flexPanelLast = flexPanelSubApplications;
      else if (m_imgButtonLast == imgButtonSupport)
        m_flexPanelLast = flexPanelSubSupport;
    }

    /// <summary>
    /// Rebuilds the location menus, then the tray copies, then re-checks the device buttons. The
    /// tray copy reads the menu commands, so it must come after getLocProfileMenus.
    /// </summary>
    public void setLocationProfileMenus()
    {
      if(GUIContext.ZafariEdition == ZMEdition.Professional)
      {
        // The Switch Locations menu is hidden while its three submenus are cleared and refilled.
        menuCommandSwitchLocs.Visible = false;
        getLocProfileMenus(menuCommandHome, Locations.Home);
        getLocProfileMenus(menuCommandOffice, Locations.Office);
        getLocProfileMenus(menuCommandRoaming, Locations.Roaming);
        selectLocationMenu(menuCommandHome); 
        Application.DoEvents();
        menuCommandSwitchLocs.Visible = true;
      }
      //notify icon para
      setNotifyLocMenus();
      // Only Professional shows the location menus; the others copy their tray menus as they stand,
      // with no default item chosen here.
      if(GUIContext.ZafariEdition == ZMEdition.Professional)
        selectLocationMenu(this.menuItemHome);
      Application.DoEvents();
      checkDeviceButtons();
    }

    /// <summary>
    /// The argument's type selects the set to update: a MenuCommand updates the main-menu location
    /// entries, a MenuItem updates the tray entries.
    /// </summary>
    private void selectLocationMenu(object objMenu)
    {
      // Compared with the Locations enum names, such as "Office". If the key matches none of them,
      // no entry is marked.
      string lastLoc = AppData.readKey("KeyLastLocation");
      if(objMenu is MenuCommand)
      {
        menuCommandHome.IsBold = (lastLoc == Locations.Home.ToString());
        menuCommandOffice.IsBold = (lastLoc == Locations.Office.ToString());
        menuCommandRoaming.IsBold = (lastLoc == Locations.Roaming.ToString());
        Application.DoEvents();
      }
      else if(objMenu is MenuItem)
      {
        menuItemHome.DefaultItem = (lastLoc == Locations.Home.ToString());
        menuItemOffice.DefaultItem = (lastLoc == Locations.Office.ToString());
        menuItemRoaming.DefaultItem = (lastLoc == Locations.Roaming.ToString());
        Application.DoEvents();
      }
    }

    /// <summary>
    /// Each entry from getLocationProfiles is a name and a path joined by SPLITCHARS. The submenu
    /// is left untouched when no entries come back.
    /// </summary>
    private void getLocProfileMenus(MenuCommand menuCommandLoc, Locations enLocation)
    {
      ProfilesManager mgr = ProfilesManager.getProfilesManager();
      const string SPLITCHARS = "`^~";

      string[] szarrLocProfPaths = mgr.getLocationProfiles(enLocation, true, SPLITCHARS);
      string szCurentLocProfPath = "";
      if(enLocation == Locations.Home)
        szCurentLocProfPath = ProfilesManager.getProfilesManager().getDefaultLocationProfilePath(Locations.Home);
      else if(enLocation == Locations.Office)
        szCurentLocProfPath = ProfilesManager.getProfilesManager().getDefaultLocationProfilePath(Locations.Office);
      else if(enLocation == Locations.Roaming)
        szCurentLocProfPath = ProfilesManager.getProfilesManager().getDefaultLocationProfilePath(Locations.Roaming);
      string szCurentProfName;
      MenuCommand menuCommandSwitchLocProfName;
      int nLoop;
      string lastLocProf = AppData.readKey("KeyLastProfile");

      // The submenu is hidden while it is cleared and rebuilt, and shown again afterwards.
      if (szarrLocProfPaths != null && szarrLocProfPaths.Length > 0)
      {
        menuCommandLoc.Visible = false;
        menuCommandLoc.MenuCommands.Clear();
        for (nLoop=0 ; nLoop<szarrLocProfPaths.Length ; nLoop++)
        {
          //If some how adapter name is empty dont show profile name in menu
          if (szarrLocProfPaths[nLoop].Replace(SPLITCHARS, "").Length <= 0) continue;

          // Splits off the name before the separator, then removes the name and separator so only
          // the path remains. Example: "lan`^~dir\Work.xml" gives the text "LAN - Work".
          szCurentProfName = szarrLocProfPaths[nLoop].Substring(0,szarrLocProfPaths[nLoop].IndexOf(SPLITCHARS));
          szarrLocProfPaths[nLoop] = szarrLocProfPaths[nLoop].Remove(0, szCurentProfName.Length + SPLITCHARS.Length);

          string tmpProfileName = Path.GetFileName(szarrLocProfPaths[nLoop]).Replace(".xml", "");
          szCurentProfName = szCurentProfName.ToUpper() + " - " + tmpProfileName;

          menuCommandSwitchLocProfName = new MenuCommand(szCurentProfName);
          menuCommandSwitchLocProfName.Click+= new EventHandler(this.menuCommandLocProfile_Click);

          // A tick marks the location's default profile; bold marks the profile saved under
          // KeyLastProfile.
          if (ProfilesManager.getProfilesManager().isDefaultLocationProfilePath(enLocation, szarrLocProfPaths[nLoop]))
          {
            menuCommandSwitchLocProfName.Checked = true;          
          }

          if(szarrLocProfPaths[nLoop] == lastLocProf)
            menuCommandSwitchLocProfName.IsBold = true;

          // The tag is the entry's index in the returned array, so entries skipped above leave
          // gaps in the tag numbers.
          menuCommandSwitchLocProfName.Tag = nLoop;
          menuCommandLoc.MenuCommands.Add(menuCommandSwitchLocProfName);
        }

        menuCommandLoc.Visible = true;
      }
    }

    /// <summary>
    /// The tray submenus are cleared first, because copyMenuCmdToItem only appends.
    /// </summary>
    private void setNotifyLocMenus()
    {
      this.menuItemHome.MenuItems.Clear();
      this.menuItemOffice.MenuItems.Clear();
      this.menuItemRoaming.MenuItems.Clear();
      copyMenuCmdToItem(this.menuCommandHome, this.menuItemHome);
      copyMenuCmdToItem(this.menuCommandOffice, this.menuItemOffice);
      copyMenuCmdToItem(this.menuCommandRoaming, this.menuItemRoaming);
    }
    /// <summary>
    /// Copies only the text, tick and bold state into tray items; the Tag index is not carried
    /// over.
    /// </summary>
    private void copyMenuCmdToItem(MenuCommand mnucmdParent, MenuItem mnuitemParent)
    {
      MenuItem mnuitem;
      foreach(MenuCommand mnucmd in mnucmdParent.MenuCommands)
      {
        mnuitem = new MenuItem(mnucmd.Text);
        mnuitem.Click += new EventHandler(this.menuItemLocProfile_Click);
        mnuitem.Checked = mnucmd.Checked;
        mnuitem.DefaultItem = mnucmd.IsBold;
        mnuitemParent.MenuItems.Add(mnuitem);
      }
    }

    /// <summary>
    /// KeyCSSent and KeyCSRecd hold the last reported totals for the session; the KeyCM keys add up
    /// only the increase since then. Example: KeyCMSent 1000, KeyCSSent 200, lngKBSent 250 stores
    /// 250 and 1050.
    /// </summary>
    private void setUsageData(long lngKBSent, long lngKBRecd)
    {
      // long.Parse throws if a stored value is not a number.
      long lngCMSent = long.Parse(AppData.readKey("KeyCMSent"));
      long lngCMRecd = long.Parse(AppData.readKey("KeyCMRecd"));

      long lngCSSent = long.Parse(AppData.readKey("KeyCSSent"));
      long lngCSRecd = long.Parse(AppData.readKey("KeyCSRecd"));

      AppData.writeKey("KeyCSSent",lngKBSent.ToString());
      AppData.writeKey("KeyCSRecd",lngKBRecd.ToString());

      AppData.writeKey("KeyCMSent",(lngCMSent + (lngKBSent - lngCSSent)).ToString());
      AppData.writeKey("KeyCMRecd",(lngCMRecd + (lngKBRecd - lngCSRecd)).ToString());

      // Both pairs of keys are written before the file is saved once.
      AppData.saveDataFile();
    }

    private void startSession()
    {
      //Load the log file
      if(GUIContext.TKitPreferences.EnableSessionLog)
      {
        loadSessions();
        logSessionBeginning();
      }
      
      m_dtSessionStart = DateTime.Now;
      // A due time of 0 makes the first tick run at once, then one tick per second.
      m_tmrSession.Change(0, 1000);
    }
    private void stopSession()
    {
      try
      {
        // Does nothing if the session timer was never created.
        if(m_tmrSession != null)
        {
          m_tmrSession.Change(Timeout.Infinite, Timeout.Infinite);
          this.lblProfile.Text = GUIContext.ActiveLang.getString(Common.Profile) + ":";
          lblProfileValue.Text = "";
          lblTimeConnected.Text = GUIContext.ActiveLang.getString(Common.Time_Connected) + ":";
          lblTimeConnectedValue.Text = "";
          lblTimeConnected.Invalidate();
          lblSendVol.Text = lblReceiveVol.Text=  "0 " + GUIContext.ActiveLang.getString(Common.KB);
          lblSendRate.Text = lblReceiveRate.Text = "0 " + GUIContext.ActiveLang.getString(Common.BytesPerSec);
          lblProfileValue.Invalidate();
          lblTimeConnected.Invalidate();
          lblSendVol.Invalidate();
          lblReceiveVol.Invalidate();
          Application.DoEvents();
          // Zeroing the session keys makes the next setUsageData count from 0. Example: a first
          // report of 30 adds the full 30 to the KeyCM totals.
          AppData.writeKey("KeyCSSent", "0");
          AppData.writeKey("KeyCSRecd", "0");
        }
      }
      catch(Exception exp)
      {
        // Failures are traced and not rethrown, so callers carry on.
        GUIContext.AppBugsHandler.TraceException(exp);
      }
    }

    // Turns off signal strength indicators
    private void SigStrengthOff()
    {
      // After setIndicators runs, the dial-up and wireless indicators are drawn in black.
      setIndicators();
      indicatorDialup.ForeColor =indicatorWLAN.ForeColor = Color.Black;
    }

    /// <summary>
    /// Resposible for Positioning the indicators
    /// </summary>
    private void setPosIndicators()
    {
      //GPRS->WLAN->Dialup->LAN
      int i = 4;
      // i is the left margin and j the gap, both 4 pixels. Each visible indicator follows the
      // nearest visible one before it in the order GPRS, WLAN, dial-up, LAN.
      int j = 4;

      // A hidden GPRS indicator keeps its old Left value.
      if (this.indicatorGPRS.Visible)
        this.indicatorGPRS.Left = i;

      if (this.indicatorGPRS.Visible)
        this.indicatorWLAN.Left = this.indicatorGPRS.Left + this.indicatorGPRS.Width + j;
      else
        this.indicatorWLAN.Left = i;

      // Hidden indicators still receive a Left, the same spot where the next visible one goes.
      // Example: GPRS hidden and WLAN visible with width 40 puts WLAN at 4 and dial-up at 48; if
      // dial-up is hidden, LAN also goes at 48.
      if (this.indicatorGPRS.Visible)
        if (this.indicatorWLAN.Visible)
        {
          this.indicatorDialup.Left = this.indicatorWLAN.Left + this.indicatorWLAN.Width + j;
          if (this.indicatorDialup.Visible)
            this.indicatorLAN.Left = this.indicatorDialup.Left + this.indicatorDialup.Width + j;
          else
            this.indicatorLAN.Left = this.indicatorWLAN.Left + this.indicatorWLAN.Width + j;
        }
        else
        {
          this.indicatorDialup.Left = this.indicatorGPRS.Left + this.indicatorGPRS.Width + j;
          if (this.indicatorDialup.Visible)
            this.indicatorLAN.Left = this.indicatorDialup.Left + this.indicatorDialup.Width + j;
          else
            this.indicatorLAN.Left = this.indicatorGPRS.Left + this.indicatorGPRS.Width + j;
        }
      else
        if (this.indicatorWLAN.Visible)
      {
        this.indicatorDialup.Left = this.indicatorWLAN.Left + this.indicatorWLAN.Width + j;
        if (this.indicatorDialup.Visible)
          this.indicatorLAN.Left = this.indicatorDialup.Left + this.indicatorDialup.Width + j;
        else
          this.indicatorLAN.Left = this.indicatorWLAN.Left + this.indicatorWLAN.Width + j;
      }
      else
      {
        // With neither GPRS nor WLAN visible, dial-up starts at the margin, and LAN does too when
        // dial-up is hidden.
        this.indicatorDialup.Left = i;
        if (this.indicatorDialup.Visible)
          this.indicatorLAN.Left = this.indicatorDialup.Left + this.indicatorDialup.Width + j;
        else
          this.indicatorLAN.Left = i;
      }
    }
  }
}
