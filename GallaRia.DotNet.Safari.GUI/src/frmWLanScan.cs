/*
 * Lets the user scan for wireless networks, join one, and watch its signal until disconnecting or
 * closing. A scan fills the list from the WLAN wrapper's cache or the connection manager and marks
 * encrypted networks with an image. Double-clicking an entry, or pressing Connect, disconnects and
 * applies a WEP key taken from a matching stored profile or entered in a dialog. It then sets the
 * SSID and, once the device reports authenticated, fills the detail boxes and starts a two-second
 * timer that redraws the signal bar and re-checks the link through the WLAN wrapper held in
 * m_objDevice. The global connection-status monitor is suspended around device operations and
 * resumed afterwards, and SMS sending on the GPRS wrapper stays off from construction until the
 * form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

using GallaRia.DotNet.Safari.GUI;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;
using System.Reflection;

namespace GallaRia.DotNet.Safari.GUI
{
    public class frmWLanScan : MDIClientForm
    {
		private FlexListBox flexListBoxAPList;
		private ImgButton imgButtonScan;
		private Label lblName;
		private TextBox txtName;
		private TextBox txtSSID;
		private Label lblSSID;
		private FlexComboBox flexComboBoxNetwork;
		private Label lblChannel;
		private TextBox txtChannel;
		private Label lblTransmitRate;
		private TextBox txtTransmitRate;
		private Label lblNetwork;
        private Label lblPressScan;
		private Label lblSignalStrength;
        private Label lblLinkQuality;
        private Panel panelSignal;
        private Panel panelLinkQuality;
        private Label lblSignalPer;
        private Label label1;
		private Label lblSignalStatus;
        private Label lblLinkStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created disabled in the constructor; FillAPDetails starts it at a two-second period, and
        /// a new double-click or closing the form stops it again.
        /// </summary>
        private System.Threading.Timer timerSignalStrength;
        private Label lblStatus;
        private ImgButton imgButtonOk;
        private ImgButton imgButtonCancel;
        private ImgButton imgButtonConnect;

        /// <summary>
        /// KeyValue, KeyIndex, AuthMode, WepStatus and KeyType are the arguments handed to
        /// SetWepKey. ProfileExists fills them from a matching encrypted profile; when no profile
        /// matches, SetWepKey gets whatever these public static fields hold after the WEP dialog
        /// closes.
        /// </summary>
        public static string KeyValue = "";
        /// <summary>
        /// Key slot 0 to 3, produced by GetKeyIndex from the profile's word form.
        /// </summary>
        public static int KeyIndex = 0;
        /// <summary>
        /// 0 when the profile's authentication mode is SHARED, 1 for any other value; passed by
        /// ref, so SetWepKey may change it.
        /// </summary>
        public static int AuthMode = 0;
        public static int WepStatus = 0;
        /// <summary>
        /// false when the profile stores the key type as HEX, true for any other stored type.
        /// </summary>
        public static bool KeyType = false;

        public event System.EventHandler Connected;

        private PictureBox pictureBox1;
        /// <summary>
        /// WLAN wrapper fetched by CheckMacAddress; ShowConnectionStatus and the timer callback
        /// read link state and device description from it, so both do nothing useful until a
        /// connection attempt has set it.
        /// </summary>
        private Device m_objDevice;
        /// <summary>
        /// Set by a scan to the first network returned, cast to IWLANNetwork; the double-click path
        /// removes and sets keys and assigns the SSID on this same object, and FillAPDetails reads
        /// channel, rate and mode from it.
        /// </summary>
        private IWLANNetwork iwlNetwork = null;
        private BearerNetwork objBearerNetwork = null;
        /// <summary>
        /// Cleared at the start of each scan; the manager is only queried when this is still null
        /// after the background-scan check, and the empty-result branch resets it to null.
        /// </summary>
        private BearerNetwork[] arrWLANNetworks = null;
        private int intSignalStrength = 0;
        private int intSelected = 0;
        /// <summary>
        /// Path of the profile whose SSID matched in ProfileExists; cleared whenever that method
        /// returns false.
        /// </summary>
        private string strProfilePath = "";
        private int intMacAddress = 0;
        /// <summary>
        /// Name of the matched profile, shown in the main form in preference to the SSID text;
        /// empty when no profile matched.
        /// </summary>
        private String m_strProfileName = "";

        /// <summary>
        /// Holds the GPRS wrapper in the constructor and when closing, but the scan handler reuses
        /// it for the WLAN wrapper, so it only reflects the most recent lookup.
        /// </summary>
        private Device objDevWraper = null;

        public frmWLanScan()
        {
            InitializeComponent();

            InitControls();

            // Items are added in this order so that list index equals the network-mode number: 0
            // Ad-Hoc, 1 Infrastructure, 2 Automatic; FillAPDetails relies on this when it uses the
            // mode as the selected index.
            FlexListItem objDevice;
            objDevice = new FlexListItem("Ad-Hoc", "0", null);
            flexComboBoxNetwork.Items.Add(objDevice);

            objDevice = new FlexListItem("Infrastructure", "1", null);
            flexComboBoxNetwork.Items.Add(objDevice);

            objDevice = new FlexListItem("Automatic", "2", null);
            flexComboBoxNetwork.Items.Add(objDevice);            

            this.Cursor = Cursors.Default;

            // Due time and period of -1 create the timer without ever firing it; it only starts
            // when FillAPDetails calls Change.
            timerSignalStrength = new System.Threading.Timer(new System.Threading.TimerCallback(this.DisplaySignalStrength), null, -1, -1);

            objDevWraper = GUIFuncLib.getDevWrapper("GPRS");
            // SMS sending on the GPRS wrapper is disabled for as long as this form is open;
            // frmWLanScan_Closing turns it back on.
            if (objDevWraper != null) ((ISMS)objDevWraper).CanSendSMS = false;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (timerSignalStrength != null)
                {
                    timerSignalStrength.Dispose();
                    timerSignalStrength = null;
                }
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmWLanScan));
            this.flexListBoxAPList = new FlexListBox();
            this.imgButtonScan = new ImgButton();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.txtSSID = new TextBox();
            this.lblSSID = new Label();
            this.flexComboBoxNetwork = new FlexComboBox();
            this.lblNetwork = new Label();
            this.txtChannel = new TextBox();
            this.lblChannel = new Label();
            this.txtTransmitRate = new TextBox();
            this.lblTransmitRate = new Label();
            this.lblPressScan = new Label();
            this.lblSignalStrength = new Label();
            this.lblLinkQuality = new Label();
            this.panelSignal = new Panel();
            this.lblSignalStatus = new Label();
            this.panelLinkQuality = new Panel();
            this.lblLinkStatus = new Label();
            this.lblSignalPer = new Label();
            this.label1 = new Label();
            this.lblStatus = new Label();
            this.imgButtonOk = new ImgButton();
            this.imgButtonCancel = new ImgButton();
            this.imgButtonConnect = new ImgButton();
            this.pictureBox1 = new PictureBox();
            this.panelSignal.SuspendLayout();
            this.panelLinkQuality.SuspendLayout();
            base.SuspendLayout();

            flexListBoxAPList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			flexListBoxAPList.DefaultBGColor = System.Drawing.Color.Gainsboro;
			flexListBoxAPList.DefaultSelColor = System.Drawing.Color.FromArgb(192, 255, 192);
			flexListBoxAPList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			flexListBoxAPList.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			flexListBoxAPList.HorizontalItemMargin = 0;
			flexListBoxAPList.HoverSelect = false;
			flexListBoxAPList.ImageWidth = 0;
			flexListBoxAPList.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Single;
			flexListBoxAPList.Location = new System.Drawing.Point(48, 62);
			flexListBoxAPList.Name = "flexListBoxAPList";
			flexListBoxAPList.Size = new System.Drawing.Size(259, 102);
			flexListBoxAPList.TabIndex = 2;
			flexListBoxAPList.VerticalItemMargin = 10;
			flexListBoxAPList.DoubleClick += new System.EventHandler(this.flexListBoxAPList_DoubleClick);
			flexListBoxAPList.Click += new System.EventHandler(this.flexListBoxAPList_Click);
            
			imgButtonScan.AutoSize = false;
			imgButtonScan.Caption = "Scan";
			imgButtonScan.CaptionAtBottom = false;
			imgButtonScan.ImageOff = null;
			imgButtonScan.ImageOn = null;
			imgButtonScan.Location = new System.Drawing.Point(43, 12);
			imgButtonScan.Name = "imgButtonScan";
			imgButtonScan.ShowFocusRect = false;
			imgButtonScan.Size = new System.Drawing.Size(133, 30);
			imgButtonScan.TabIndex = 0;
			imgButtonScan.Click += new System.EventHandler(this.imgButtonScan_Click);
			
            lblName.BackColor = System.Drawing.Color.Transparent;
			lblName.ForeColor = System.Drawing.Color.White;
			lblName.Location = new System.Drawing.Point(48, 184);
			lblName.Name = "lblName";
			lblName.Size = new System.Drawing.Size(86, 25);
			lblName.TabIndex = 9;
			lblName.Text = "SSID";

		    txtName.BackColor = System.Drawing.Color.White;
			txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			txtName.Location = new System.Drawing.Point(160, 184);
			txtName.MaxLength = 8;
			txtName.Name = "txtName";
			txtName.ReadOnly = true;
			txtName.Size = new System.Drawing.Size(147, 22);
			txtName.TabIndex = 10;
			txtName.Text = "";
			
            txtSSID.BackColor = System.Drawing.Color.White;
			txtSSID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtSSID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			txtSSID.Location = new System.Drawing.Point(160, 216);
			txtSSID.MaxLength = 8;
			txtSSID.Name = "txtSSID";
			txtSSID.ReadOnly = true;
			txtSSID.Size = new System.Drawing.Size(147, 22);
			txtSSID.TabIndex = 12;
			txtSSID.Text = "";
			
            lblSSID.BackColor = System.Drawing.Color.Transparent;
			lblSSID.ForeColor = System.Drawing.Color.White;
			lblSSID.Location = new System.Drawing.Point(48, 216);
			lblSSID.Name = "lblSSID";
			lblSSID.Size = new System.Drawing.Size(86, 25);
			lblSSID.TabIndex = 11;
            lblSSID.Text = "MAC";			
			
            flexComboBoxNetwork.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			flexComboBoxNetwork.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			flexComboBoxNetwork.BorderColor = System.Drawing.Color.Black;
			flexComboBoxNetwork.CaptionImage = null;
			flexComboBoxNetwork.DefaultBGColor = System.Drawing.Color.White;
			flexComboBoxNetwork.DefaultSelColor = System.Drawing.Color.White;
			flexComboBoxNetwork.Enabled = false;
			flexComboBoxNetwork.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			flexComboBoxNetwork.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			flexComboBoxNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			flexComboBoxNetwork.ForeSelColor = System.Drawing.Color.Black;
			flexComboBoxNetwork.HorizontalItemMargin = 0;
			flexComboBoxNetwork.ImageWidth = 0;
			flexComboBoxNetwork.IndicatorColor = System.Drawing.Color.Black;
			flexComboBoxNetwork.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Single;
			flexComboBoxNetwork.Location = new System.Drawing.Point(160, 247);
			flexComboBoxNetwork.Name = "flexComboBoxNetwork";
			flexComboBoxNetwork.Size = new System.Drawing.Size(147, 21);
			flexComboBoxNetwork.TabIndex = 14;
			flexComboBoxNetwork.VerticalItemMargin = 0;
			flexComboBoxNetwork.SelectedIndexChanged += new System.EventHandler(this.flexComboBoxNetwork_SelectedIndexChanged);
			
            lblNetwork.BackColor = System.Drawing.Color.Transparent;
			lblNetwork.ForeColor = System.Drawing.Color.White;
			lblNetwork.Location = new System.Drawing.Point(48, 247);
			lblNetwork.Name = "lblNetwork";
			lblNetwork.Size = new System.Drawing.Size(102, 25);
			lblNetwork.TabIndex = 13;
			lblNetwork.Text = "Network to access";
			
            txtChannel.BackColor = System.Drawing.Color.White;
			txtChannel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			txtChannel.Location = new System.Drawing.Point(160, 280);
			txtChannel.MaxLength = 8;
			txtChannel.Name = "txtChannel";
			txtChannel.ReadOnly = true;
			txtChannel.Size = new System.Drawing.Size(147, 22);
			txtChannel.TabIndex = 16;
			txtChannel.Text = "";
						
            lblChannel.BackColor = System.Drawing.Color.Transparent;
			lblChannel.ForeColor = System.Drawing.Color.White;
			lblChannel.Location = new System.Drawing.Point(48, 280);
			lblChannel.Name = "lblChannel";
			lblChannel.Size = new System.Drawing.Size(86, 25);
			lblChannel.TabIndex = 15;
			lblChannel.Text = "Channel";
			
            txtTransmitRate.BackColor = System.Drawing.Color.White;
			txtTransmitRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtTransmitRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			txtTransmitRate.Location = new System.Drawing.Point(160, 312);
			txtTransmitRate.MaxLength = 8;
			txtTransmitRate.Name = "txtTransmitRate";
			txtTransmitRate.ReadOnly = true;
			txtTransmitRate.Size = new System.Drawing.Size(147, 22);
			txtTransmitRate.TabIndex = 18;
			txtTransmitRate.Text = "";
						
            lblTransmitRate.BackColor = System.Drawing.Color.Transparent;
			lblTransmitRate.ForeColor = System.Drawing.Color.White;
			lblTransmitRate.Location = new System.Drawing.Point(48, 312);
			lblTransmitRate.Name = "lblTransmitRate";
			lblTransmitRate.Size = new System.Drawing.Size(86, 25);
			lblTransmitRate.TabIndex = 17;
			lblTransmitRate.Text = "Transmit Rate";
			
            lblPressScan.BackColor = System.Drawing.Color.Transparent;
			lblPressScan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lblPressScan.ForeColor = System.Drawing.Color.White;
			lblPressScan.Location = new System.Drawing.Point(327, 58);
			lblPressScan.Name = "lblPressScan";
			lblPressScan.Size = new System.Drawing.Size(282, 14);
			lblPressScan.TabIndex = 1;
			lblPressScan.Visible = false;
			
            lblSignalStrength.BackColor = System.Drawing.Color.Transparent;
			lblSignalStrength.ForeColor = System.Drawing.Color.White;
			lblSignalStrength.Location = new System.Drawing.Point(376, 16);
			lblSignalStrength.Name = "lblSignalStrength";
			lblSignalStrength.Size = new System.Drawing.Size(86, 20);
			lblSignalStrength.TabIndex = 3;
			lblSignalStrength.Text = "Signal Strength";
			
            lblLinkQuality.BackColor = System.Drawing.Color.Transparent;
			lblLinkQuality.Location = new System.Drawing.Point(400, 118);
			lblLinkQuality.Name = "lblLinkQuality";
			lblLinkQuality.Size = new System.Drawing.Size(86, 20);
			lblLinkQuality.TabIndex = 5;
			lblLinkQuality.Text = "Link Quality";
			lblLinkQuality.Visible = false;

            panelSignal.BackColor = System.Drawing.Color.White;			
            panelSignal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelSignal.Controls.Add(this.lblSignalStatus);
            panelSignal.Location = new System.Drawing.Point(464, 19);
			panelSignal.Name = "panelSignal";
			panelSignal.Size = new System.Drawing.Size(195, 10);
			panelSignal.TabIndex = 29;

            lblSignalStatus.Image = ((System.Drawing.Image)(resources.GetObject("lblSignalStatus.Image")));
			lblSignalStatus.Location = new System.Drawing.Point(1, -8);
			lblSignalStatus.Name = "lblSignalStatus";
			lblSignalStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
			lblSignalStatus.Size = new System.Drawing.Size(20, 25);
			lblSignalStatus.TabIndex = 0;
			
            panelLinkQuality.BackColor = System.Drawing.Color.White;			
            panelLinkQuality.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelLinkQuality.Controls.Add(this.lblLinkStatus);
            panelLinkQuality.Location = new System.Drawing.Point(392, 121);
			panelLinkQuality.Name = "panelLinkQuality";
			panelLinkQuality.Size = new System.Drawing.Size(195, 8);
			panelLinkQuality.TabIndex = 6;
			panelLinkQuality.Visible = false;
            
            lblLinkStatus.BackColor = System.Drawing.Color.Lime;
			lblLinkStatus.Location = new System.Drawing.Point(15, 6);
			lblLinkStatus.Name = "lblLinkStatus";
			lblLinkStatus.Size = new System.Drawing.Size(12, 8);
			lblLinkStatus.TabIndex = 0;

            lblSignalPer.BackColor = System.Drawing.Color.Transparent;
			lblSignalPer.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lblSignalPer.ForeColor = System.Drawing.Color.White;
			lblSignalPer.Location = new System.Drawing.Point(672, 17);
			lblSignalPer.Name = "lblSignalPer";
			lblSignalPer.Size = new System.Drawing.Size(35, 18);
			lblSignalPer.TabIndex = 4;
			lblSignalPer.Text = "0%";

            label1.BackColor = System.Drawing.Color.Transparent;
			label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label1.Location = new System.Drawing.Point(593, 118);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(40, 18);
			label1.TabIndex = 7;
			label1.Text = "0%";
			label1.Visible = false;
			
            lblStatus.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(45)), ((System.Byte)(92)), ((System.Byte)(139)));
			lblStatus.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lblStatus.ForeColor = System.Drawing.Color.White;
			lblStatus.Location = new System.Drawing.Point(534, 237);
			lblStatus.Name = "lblStatus";
			lblStatus.Size = new System.Drawing.Size(98, 13);
			lblStatus.TabIndex = 8;
			lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
			imgButtonOk.AutoSize = false;
			imgButtonOk.Caption = "&OK";
			imgButtonOk.CaptionAtBottom = false;
			imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			imgButtonOk.ImageOff = null;
			imgButtonOk.ImageOn = null;
			imgButtonOk.Location = new System.Drawing.Point(202, 346);
			imgButtonOk.Name = "imgButtonOk";
			imgButtonOk.ShowFocusRect = true;
			imgButtonOk.Size = new System.Drawing.Size(102, 24);
			imgButtonOk.TabIndex = 19;
			imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			
            imgButtonCancel.AutoSize = false;
			imgButtonCancel.Caption = "&Disconnect";
			imgButtonCancel.CaptionAtBottom = false;
			imgButtonCancel.Enabled = false;
			imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			imgButtonCancel.ImageOff = null;
			imgButtonCancel.ImageOn = null;
			imgButtonCancel.Location = new System.Drawing.Point(501, 312);
			imgButtonCancel.Name = "imgButtonCancel";
			imgButtonCancel.ShowFocusRect = true;
			imgButtonCancel.Size = new System.Drawing.Size(95, 24);
			imgButtonCancel.TabIndex = 20;
			imgButtonCancel.Visible = false;
			imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			
            imgButtonConnect.AutoSize = false;
			imgButtonConnect.Caption = "";
			imgButtonConnect.CaptionAtBottom = false;
			imgButtonConnect.ImageOff = null;
			imgButtonConnect.ImageOn = null;
			imgButtonConnect.Location = new System.Drawing.Point(189, 12);
			imgButtonConnect.Name = "imgButtonConnect";
			imgButtonConnect.ShowFocusRect = false;
			imgButtonConnect.Size = new System.Drawing.Size(112, 30);
			imgButtonConnect.TabIndex = 31;
			imgButtonConnect.Click += new System.EventHandler(this.imgButtonConnect_Click);

            pictureBox1.BackColor = System.Drawing.Color.Transparent;
			pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			pictureBox1.Location = new System.Drawing.Point(496, 133);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(159, 145);
			pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			pictureBox1.TabIndex = 32;
			pictureBox1.TabStop = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(777, 413);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblSignalStrength);
			this.Controls.Add(this.lblSignalPer);
            this.Controls.Add(this.panelSignal);
            this.Controls.Add(this.flexListBoxAPList);
			this.Controls.Add(this.imgButtonConnect);
			this.Controls.Add(this.imgButtonScan);
			this.Controls.Add(this.lblTransmitRate);
			this.Controls.Add(this.lblChannel);
			this.Controls.Add(this.lblNetwork);
			this.Controls.Add(this.lblSSID);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtTransmitRate);
			this.Controls.Add(this.txtChannel);
			this.Controls.Add(this.txtSSID);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.flexComboBoxNetwork);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panelLinkQuality);
			this.Controls.Add(this.lblLinkQuality);
            this.Controls.Add(this.lblPressScan);
			this.Controls.Add(this.pictureBox1);
            this.Name = "frmWLanScan";
            this.Text = "frmWLanScan";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmWLanScan_Closing);
            this.panelSignal.ResumeLayout(false);
            this.panelLinkQuality.ResumeLayout(false);
            base.ResumeLayout(false);

		}
		#endregion

        #region "Initialization controls"

        private void InitControls()
        {
            // Replaces the designer background and captions with the active skin and language; the
            // "&" prefix makes each button caption carry a keyboard mnemonic.
            this.BackgroundImage = GUIContext.ActiveSkin.IMAGES_BACK_SUBFORM;

            imgButtonScan.Caption = "&" + GUIContext.ActiveLang.getString(Common.WScan_Scan);
            imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);

            imgButtonConnect.Visible = false;
            imgButtonConnect.Caption = "&" + GUIContext.ActiveLang.getString(Common.WLAN_Scanning_Connect);

            lblName.Text = GUIContext.ActiveLang.getString(Common.WScan_SSID);
            lblChannel.Text = GUIContext.ActiveLang.getString(Common.WScan_Channel);
            lblNetwork.Text = GUIContext.ActiveLang.getString(Common.WScan_Network);
            lblSignalStrength.Text = GUIContext.ActiveLang.getString(Common.WScan_SignalStrength);
            lblTransmitRate.Text = GUIContext.ActiveLang.getString(Common.WScan_TransmitRate);
            lblSSID.Text = GUIContext.ActiveLang.getString(Common.MACAddr);
            GUIFuncLib.initImgButton2(imgButtonOk);
            GUIFuncLib.initImgButton2(imgButtonCancel);
            GUIFuncLib.initImgButton2(imgButtonScan);
            GUIFuncLib.initImgButton2(imgButtonConnect);

            // Both bars start with zero width and the full height of their panel, so nothing is
            // drawn until a signal reading arrives.
            lblSignalStatus.Width = lblLinkStatus.Width = 0;
            lblSignalStatus.Height = panelSignal.Height;
            lblLinkStatus.Height = panelLinkQuality.Height;
            lblLinkStatus.Left = panelLinkQuality.Left;
            lblSignalStatus.Left = panelSignal.Left;

            pictureBox1.Image = GUIContext.ActiveSkin.IMAGES_Z5;
            flexListBoxAPList.Font = new Font("Verdana", 10, FontStyle.Bold);

            GUIFuncLib.initCombo(flexComboBoxNetwork);
        }
        #endregion

        #region Generic Event Handlers

        /// <summary>
        /// Resets the detail boxes and the signal display to their empty state and disables
        /// Disconnect; used before each connection attempt and after disconnecting. Any exception
        /// is logged and swallowed.
        /// </summary>
        private void BlankValues()
        {
            try
            {
                lblSignalStatus.Visible = false;
                lblSignalPer.Text = "0%";
                lblSignalStatus.Left = 0;
                lblSignalStatus.Top = 0;
                txtChannel.Text = "";
                txtName.Text = "";
                txtSSID.Text = "";
                txtTransmitRate.Text = "";
                flexComboBoxNetwork.Text = "";

                imgButtonCancel.Enabled = false;
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        #endregion

        #region ImgButton Scan Handlers

        /// <summary>
        /// Runs only when the connection manager has an active device; otherwise nothing happens
        /// apart from the finally block renaming the button to the rescan caption.
        /// </summary>
        private void imgButtonScan_Click(object sender, System.EventArgs e)
        {
            try
            {                
                if(GUIContext.AppConManager.ActiveDevice != null)
                {                    
                    GUIContext.SafariMainForm.enabledisableMenus(false);
                    lblStatus.Text = GUIContext.ActiveLang.getString(Common.WLAN_Scan_Progress);
                    // DoEvents after changing the status text and buttons lets them repaint before
                    // the blocking scan work below.
                    Application.DoEvents();
                    imgButtonScan.Enabled = false;
                    imgButtonOk.Enabled = false;
                    imgButtonCancel.Enabled = false;
                    Application.DoEvents();
                    // The status monitor is paused for the scan and resumed in the finally block
                    // on every exit path, including the early radio-off return.
                    GUIContext.AppConStatus.Suspend();
                    FlexListItem objDevice = null;

                    GUIContext.AppConStatus.DeviceWrapper = GUIContext.AppConManager.ActiveDevice;

                    objDevWraper = GUIFuncLib.getDevWrapper("WLAN");
                    arrWLANNetworks = null;
                    // When the WLAN wrapper is already scanning in the background, this waits for
                    // it by polling every 500 ms while pumping messages, then takes that scan's
                    // cached result instead of starting another.
                    if (objDevWraper != null && ((IAutoScanForNetworks)objDevWraper).IsAutoScanning)
                    {
                        while (((IAutoScanForNetworks)objDevWraper).IsAutoScanning)
                        {
                            Application.DoEvents();
                            Thread.Sleep(500);
                        }

                        arrWLANNetworks = ((IAutoScanForNetworks)objDevWraper).GetNetworksFromCache();
                    }
                    if(arrWLANNetworks == null) arrWLANNetworks =  GUIContext.AppConManager.getListOfNetworks();
                    
                    if (objDevWraper != null)
                    {
                        // The radio state is read by reflection from a public static field on the
                        // wrapper's concrete type, so GetValue gets null as the instance. If the
                        // type has no such field, GetField returns null and the resulting
                        // exception goes to the catch block.
                        System.Type objType = objDevWraper.GetType();
                        FieldInfo intStatus = objType.GetField("IsIntel21003BRadioOn");
                        String strStatus = intStatus.GetValue(null).ToString();
                        // With the radio off, the user is told and the form is restored to a state
                        // where only Scan is usable.
                        if (!Boolean.Parse(strStatus))
                        {
                            DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WLAN_Radio), GUIContext.ActiveLang.getString(Common.WLAN_Scanning), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            GUIContext.AppConStatus.Resume();
                            GUIContext.SafariMainForm.enabledisableMenus(true);
                            imgButtonScan.Enabled = true;
                            lblStatus.Text = "";
                            return;
                        }
                    }
                    flexListBoxAPList.Items.Clear();

                    if(arrWLANNetworks != null && arrWLANNetworks.Length > 0)
                    {
                        // Leaves 16 pixels per row for the lock image attached below.
                        flexListBoxAPList.ImageWidth = 16;
                        for(int indAP = 0; indAP < arrWLANNetworks.Length; indAP++)
                        {                            
                            // Entries whose short name trims to "00" are left out of the list.
                            if (arrWLANNetworks[indAP].ShortName.Trim() != "00")
                            {
                                // Only WEPEnabled equal to 1 gets the WEP image; the double-click
                                // handler later treats any item with an image as encrypted.
                                if (((IWLANNetwork)arrWLANNetworks[indAP]).WEPEnabled == 1)
                                    objDevice = new FlexListItem(arrWLANNetworks[indAP].ShortName.ToString(), arrWLANNetworks[indAP].LongName.ToString(), GUIContext.ActiveSkin.IMAGES_WLAN_WEP);
                                else
                                    objDevice = new FlexListItem(arrWLANNetworks[indAP].ShortName.ToString(), arrWLANNetworks[indAP].LongName.ToString(), null);
                                flexListBoxAPList.Items.Add(objDevice);
                            }
                        }

                        // The first network in the returned array, not the one the user later
                        // picks, becomes the object all later key and SSID calls use.
                        objBearerNetwork = arrWLANNetworks[0];
                        iwlNetwork = (IWLANNetwork)objBearerNetwork;

                        imgButtonScan.Enabled = true;

                        lblStatus.Visible = true;
                        lblPressScan.Text = GUIContext.ActiveLang.getString(Common.WLAN_Double_Click);
                        lblStatus.Text = "";
                        imgButtonOk.Enabled = true;
                        imgButtonCancel.Enabled = true;

                        imgButtonConnect.Visible = true;
                        // Connect is shown but disabled until a list item is clicked.
                        imgButtonConnect.Enabled = false;

                    }
                    else
                    {
                        // An empty or missing result clears the array so the next scan asks the
                        // manager again.
                        arrWLANNetworks = null;
                        imgButtonScan.Enabled = true;
                        imgButtonConnect.Visible = false;
                        lblStatus.Text = "";
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WLAN_Scanning_ERROR), GUIContext.ActiveLang.getString(Common.WLAN_Scanning), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;                        
                    }
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);

                imgButtonScan.Enabled = true;
                lblStatus.Text = "";
            }
            finally
            {
                GUIContext.SafariMainForm.enabledisableMenus(true);
                // After the first scan, successful or not, the button keeps the rescan caption.
                imgButtonScan.Caption = "&" + GUIContext.ActiveLang.getString(Common.WScan_ReScan);
                GUIContext.AppConStatus.Resume();
            }
        }

        /// <summary>
        /// Connects to the selected network. It disconnects first, and for an encrypted entry
        /// applies a WEP key from a matching profile or from the WEP dialog. It then sets the SSID,
        /// waits, and fills the details only if the device reports authenticated. Requires a prior
        /// scan, because iwlNetwork is set there. The finally block re-enables menus and the list
        /// and resumes the status monitor on every path, including the early returns.
        /// </summary>
        private void flexListBoxAPList_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                string strKeyValue = "";
                int intSelLength = 0;
                int intSelectIndex = 1;
                int intSelectedAP = flexListBoxAPList.SelectedIndex;
                Device objDevWrapper = null;
                Boolean bWEPKey = false;
                Boolean bLocked = false;

                // Stops the signal timer so it does not redraw during the connection attempt;
                // FillAPDetails restarts it on success.
                if (timerSignalStrength != null) timerSignalStrength.Change(-1, -1);
                if (flexListBoxAPList.SelectedIndex >= 0 && GUIContext.AppConManager.ActiveDevice != null)
                {
                    GUIContext.SafariMainForm.enabledisableMenus(false);
                    BlankValues();

                    // The item's text form is used both for the profile lookup and as the SSID
                    // assigned below.
                    strKeyValue = flexListBoxAPList.SelectedItem.ToString().Trim();
                    Application.DoEvents();

                    lblStatus.Text = GUIContext.ActiveLang.getString(Common.WLAN_ConnectTO);
                    flexListBoxAPList.Enabled = false;
                    Application.DoEvents();
                    this.Cursor = Cursors.WaitCursor;

                    // The old key is removed and the link dropped before anything new is applied;
                    // if PerformDisconnect returns false, nothing else is attempted.
                    iwlNetwork.RemoveWepKey();
                    Thread.Sleep(1000);

                    if (GUIContext.AppConManager.PerformDisconnect())
                    {
                        FlexListItem flexlist = (FlexListItem)flexListBoxAPList.SelectedItem;

                        if (flexlist != null)
                        {
                            // The lock image set during the scan is the only sign of encryption
                            // used here.
                            if (flexlist.ItemImage != null)
                            {
                                bLocked = ProfileExists(strKeyValue, true);

                                objDevWrapper = GUIFuncLib.getDevWrapper("WLAN");
                                Application.DoEvents();
                                GUIContext.SafariMainForm.enabledisableMenus(false);
                                if (objDevWrapper != null && objDevWrapper.SelectedHDevIndex != -1)
                                {
                                    // Devices whose selected hardware description contains the
                                    // tested string get the SSID set before the key and skip the
                                    // later SSID step; bWEPKey stays false for every other device.
                                    if (objDevWrapper.DetectedDevices[objDevWrapper.SelectedHDevIndex].DeviceDesc.IndexOf("Nokia") >= 0) bWEPKey = true;

                                    GUIContext.AppConStatus.Suspend();
                                    if (bWEPKey) iwlNetwork.SSID = strKeyValue;
                                    // A matching encrypted profile already loaded the static key
                                    // fields, so no dialog is shown.
                                    if (bLocked)
                                    {
                                        iwlNetwork.SetWepKey(KeyValue, KeyIndex, ref AuthMode, ref WepStatus, KeyType);
                                    }
                                    else
                                    {
                                        FrmWEPSettings objWepSettings = new FrmWEPSettings();
                                        // Cancelling the dialog abandons the attempt without
                                        // setting an SSID.
                                        if (objWepSettings.ShowDialog() == DialogResult.Cancel)
                                        {
                                            imgButtonConnect.Visible = false;
                                            imgButtonConnect.Enabled = true;
                                            lblStatus.Text = "";
                                            if (!GUIContext.AppConStatus.HasStarted) GUIContext.AppConStatus.Resume();
                                            return;
                                        }
                                        Application.DoEvents();
                                        iwlNetwork.SetWepKey(KeyValue, KeyIndex, ref AuthMode, ref WepStatus, KeyType);
                                        Application.DoEvents();
                                        GUIContext.SafariMainForm.enabledisableMenus(false);
                                        // Pauses two seconds after applying a key entered in the
                                        // dialog.
                                        Thread.Sleep(2000);
                                    }
                                }
                            }
                            else
                            {
                                // An unencrypted entry only looks up an unencrypted profile; its
                                // result still decides which name ShowConnected displays.
                                bLocked = ProfileExists(strKeyValue, false);
                            }

                            GUIContext.SafariMainForm.enabledisableMenus(false);

                            // For all devices except the tested one, the SSID is assigned only
                            // after any key has been applied.
                            if (!bWEPKey)
                            {
                                if (GUIContext.AppConStatus.HasStarted) GUIContext.AppConStatus.Suspend();                                
                                    Application.DoEvents();
                                    intSelLength = strKeyValue.Length;
                                    iwlNetwork.SSID = strKeyValue;
                            }
                        }

                        // Allows three seconds for association before the link state is queried.
                        Thread.Sleep(3000);
                        Application.DoEvents();
                        GUIContext.SafariMainForm.enabledisableMenus(false);
                        lblStatus.Text = GUIContext.ActiveLang.getString(Common.WEPSearching);

                        // The selected list index is passed on, so the details shown come from the
                        // list item while channel, rate and mode come from iwlNetwork.
                        if (this.CheckMacAddress())
                            this.FillAPDetails(intSelectedAP, bLocked);
                        else
                        {
                            DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.WLAN_AP_Problem), GUIContext.ActiveLang.getString(Common.WLAN_Scanning), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            imgButtonConnect.Visible = false;
                            imgButtonConnect.Enabled = true;
                            lblStatus.Text = "";
                            GUIContext.SafariMainForm.enabledisableMenus(true);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
                GUIContext.SafariMainForm.enabledisableMenus(true);
            }
            finally
            {
                GUIContext.SafariMainForm.enabledisableMenus(true);
                this.Cursor = Cursors.Default;
                flexListBoxAPList.Enabled = true;
                GUIContext.AppConStatus.Resume();
            }
        }

        /// <summary>
        /// Toggles the status monitor, resuming it when it is not running and suspending it
        /// otherwise.
        /// </summary>
        private void StartActiveThread()
        {
            if (!GUIContext.AppConStatus.HasStarted)
                GUIContext.AppConStatus.Resume();
            else
                GUIContext.AppConStatus.Suspend();
        }

        /// <summary>
        /// Maps the profile's word form to a key slot, ONE to FOUR giving 0 to 3; any other text,
        /// including an empty string, gives 0.
        /// </summary>
        private int GetKeyIndex(string strIndex)
        {
            int intKeyIndex = 0;
            if (strIndex.Trim() == "ONE")
                intKeyIndex = 0;
            else if (strIndex.Trim() == "TWO")
                intKeyIndex = 1;
            else if (strIndex.Trim() == "THREE")
                intKeyIndex = 2;
            else if (strIndex.Trim() == "FOUR")
                intKeyIndex = 3;
            return intKeyIndex;
        }

        /// <summary>
        /// Searches the stored WLAN profiles for one whose SSID matches and whose encryption flag
        /// agrees with bLocked. Each profile is read by position: under the document's second child
        /// node, child 0 holds the profile name and child 2's first child the SSID. Child 3 holds
        /// the encryption flag at 0, the authentication mode at 2, the key type at 3, the key index
        /// at 4 and the key at 5. The first profile that matches both SSID and flag wins.
        /// </summary>
        private Boolean ProfileExists(string strSSID, Boolean bLocked)
        {
            try
            {
                System.Xml.XmlDocument objXmlDoc = new System.Xml.XmlDocument();
                string[] arrXmlFiles = null;
                ProfilesManager profilesmanager = null;

                profilesmanager = ProfilesManager.getProfilesManager();
                arrXmlFiles = profilesmanager.getBearerProfiles("WLAN", true);

                m_strProfileName = "";
                GUIContext.SafariMainForm.SSID = "";

                foreach (string strPath in arrXmlFiles)
                {
                    objXmlDoc.Load(strPath);
                    // A profile file whose node layout differs throws here, which ends the whole
                    // search through the catch block and returns false.
                    if (objXmlDoc.ChildNodes[1].ChildNodes[2].ChildNodes[0].InnerText.Trim() == strSSID.Trim())
                    {
                        strProfilePath = strPath;

                        // Convert.ToBoolean throws on text that is not true or false in any
                        // casing, with the same result as a bad layout.
                        if (Convert.ToBoolean(objXmlDoc.ChildNodes[1].ChildNodes[3].ChildNodes[0].InnerText.Trim()))
                        {
                            // An encrypted profile found during an unencrypted lookup, or the
                            // reverse, is skipped and the search continues.
                            if (bLocked)
                            {
                                m_strProfileName = objXmlDoc.ChildNodes[1].ChildNodes[0].InnerText.Trim();
                                GUIContext.SafariMainForm.SSID = strSSID.Trim();
                                KeyValue = objXmlDoc.ChildNodes[1].ChildNodes[3].ChildNodes[5].InnerText.Trim();

                                // Example: key type HEX with index "TWO" and mode SHARED gives
                                // KeyType false, KeyIndex 1 and AuthMode 0.
                                if (objXmlDoc.ChildNodes[1].ChildNodes[3].ChildNodes[3].InnerText.ToString() == WEPKeyType.Hexadecimal.ToString())
                                    KeyType = false;
                                else
                                    KeyType = true;

                                KeyIndex = GetKeyIndex(objXmlDoc.ChildNodes[1].ChildNodes[3].ChildNodes[4].InnerText.Trim());

                                if (objXmlDoc.ChildNodes[1].ChildNodes[3].ChildNodes[2].InnerText.Trim() == WEPAuthenticationMode.Shared.ToString())
                                    AuthMode = 0;
                                else
                                    AuthMode = 1;
                                return true;
                            }
                        }
                        else if (!bLocked)
                        {
                            m_strProfileName = objXmlDoc.ChildNodes[1].ChildNodes[0].InnerText.Trim();
                            GUIContext.SafariMainForm.SSID = strSSID.Trim();

                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }

            // With no match, the main form still gets the SSID, unless it was already set to a
            // non-empty value.
            if (GUIContext.SafariMainForm.SSID == "") GUIContext.SafariMainForm.SSID = strSSID;
            strProfilePath = "";
            return false;
        }

        /// <summary>
        /// Returns true for any name without looking at stored profiles.
        /// </summary>
        Boolean isProfileExists(string strAPName)
        {
            return true;
        }
        /// <summary>
        /// Reflects the WLAN wrapper's state in the status label and returns true only when it
        /// reports Authenticated. Any other state also clears the signal bar and percentage and
        /// re-enables Scan; a null wrapper returns false and leaves the display unchanged. Called
        /// once per connection attempt and on every timer tick.
        /// </summary>
        private Boolean ShowConnectionStatus()
        {
            Boolean bAvailable = false;
            try
            {
                if (m_objDevice != null)
                {
                    if (((IWLan_Stats)m_objDevice).WLanStatus == WLAN_Status.WLAN_Connected)
                    {
                        lblStatus.Text = GUIContext.ActiveLang.getString(Common.Connected);
                        bAvailable = true;
                    }
                    else
                    {
                        lblStatus.Text = GUIContext.ActiveLang.getString(Common.Disconnected);
                        lblSignalStatus.Width = 0;
                        imgButtonScan.Enabled = true;
                        lblSignalPer.Text = "";
                        bAvailable = false;
                    }
                }
                else bAvailable = false;
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }

            return bAvailable;
        }

        /// <summary>
        /// Fetches the WLAN wrapper into m_objDevice, which the timer callback later shares, and
        /// refreshes its statistics before reading the link state. Any failure is shown as
        /// Disconnected and returns false.
        /// </summary>
        private Boolean CheckMacAddress()
        {
            Boolean bAvailable = false;
            try
            {
                m_objDevice = GUIFuncLib.getDevWrapper("WLAN");
                if (m_objDevice != null)
                {
                    ((IWLan_Stats)m_objDevice).getNetworkStats();
                    bAvailable = this.ShowConnectionStatus();
                }
                else bAvailable = false;
            }
            catch (Exception)
            {
                lblStatus.Text = GUIContext.ActiveLang.getString(Common.Disconnected);
                bAvailable = false;
            }

            return bAvailable;
        }

        /// <summary>
        /// Labels the main form's connection with the profile name when one matched, otherwise with
        /// the SSID box, then asks the manager to connect. Disconnect is enabled and Scan disabled
        /// only when the box under the MAC caption holds text.
        /// </summary>
        private void ShowConnected(Boolean bAvailable)
        {
            try
            {
                if (m_strProfileName != "")
                    GUIContext.SafariMainForm.ShowConnectionAttribute = m_strProfileName;
                else
                    GUIContext.SafariMainForm.ShowConnectionAttribute = txtName.Text.Trim();
                GUIContext.AppConManager.PerformConnect();
                imgButtonConnect.Visible = true;
                imgButtonConnect.Enabled = false;
                lblPressScan.Text = "";

                if (txtSSID.Text.Trim() != "")
                {
                    imgButtonCancel.Enabled = true;
                    imgButtonScan.Enabled = false;
                }

                GUIContext.SafariMainForm.enabledisableMenus(true);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }
        /// <summary>
        /// Buckets the reported rate value into a displayed Mbps figure: 31 to 100 gives 11, 11 to
        /// 30 gives 5, 1 to 10 gives 3, and 0 or above 100 gives 0, which the caller shows as
        /// "&lt;default&gt;". Example: 54 is shown as 11 Mbps.
        /// </summary>
        private UInt32 CalculateTransmitRate(uint uintTransmitRate)
        {
            if (uintTransmitRate > 30 && uintTransmitRate <= 100)
                return 11;
            else if (uintTransmitRate > 10 && uintTransmitRate <= 30)
                return 5;
            else if (uintTransmitRate > 0 && uintTransmitRate <= 10)
                return 3;
            else
                return 0;
        }

        /// <summary>
        /// Fills the detail boxes for the connected entry and hands off to ShowConnected. It then
        /// starts the signal timer, first firing after two seconds and then every two seconds. Any
        /// exception is logged and leaves the timer stopped.
        /// </summary>
        private void FillAPDetails(int intSelectedAP, Boolean bAvailable)
        {
            try
            {
                // The item's text goes to the SSID box and its value to the box labelled with the
                // MAC caption.
                FlexListItem objListItem = (FlexListItem)flexListBoxAPList.Items[intSelectedAP];
                txtName.Text = objListItem.ItemText.ToString();
                txtSSID.Text = objListItem.ItemValue.ToString();
                txtChannel.Text = (iwlNetwork.Channel).ToString();

                UInt32 uintTransmitRate = this.CalculateTransmitRate(iwlNetwork.TransmitRate);
                if (uintTransmitRate == 0)
                    txtTransmitRate.Text = "<default>";
                else
                    txtTransmitRate.Text = uintTransmitRate.ToString() + " " + GUIContext.ActiveLang.getString(Common.WLAN_Mbps);

                FlexListItem word;
                word = new FlexListItem();
                // The network mode is used directly as the combo index, so only 0, 1 and 2 match
                // the three entries added in the constructor.
                int intCnt = iwlNetwork.NetworkMode;
                flexComboBoxNetwork.SelectedIndex = intCnt;

                intSelected = 1;

                lblSignalStatus.Visible = true;
                lblSignalStatus.Left = 0;

                GUIContext.SafariMainForm.enabledisableMenus(false);
                this.ShowConnected(bAvailable);
                Thread.Sleep(1000);
                if (timerSignalStrength != null) timerSignalStrength.Change(2000, 2000);
            }
            catch (Exception objException)
            {
                GUIContext.AppBugsHandler.Log(objException, false);
            }
        }

        #endregion

        #region Class Method
        /// <summary>
        /// Stops the timer and re-enables SMS on the GPRS wrapper when the form closes. If the
        /// manager reports no network connected while the active device's bearer is WLAN, it also
        /// switches that device to GPRS. Errors are logged and do not cancel closing.
        /// </summary>
        private void frmWLanScan_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (timerSignalStrength != null) timerSignalStrength.Change(-1, -1);
                if (GUIContext.AppConManager.IsNetworkConnected == false)
                {
                    if (GUIContext.AppConManager.ActiveDevice != null && GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
                        ((ISwitchNetwork)GUIContext.AppConManager.ActiveDevice).SwitchToGPRS();
                }
                objDevWraper = GUIFuncLib.getDevWrapper("GPRS");
                if (objDevWraper != null) ((ISMS)objDevWraper).CanSendSMS = true;

                GUIContext.SafariMainForm.enabledisableMenus(true);
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        #endregion

        /// <summary>
        /// Timer callback, runs every two seconds after a successful connection. It converts the
        /// main form's signal reading to a percentage, sizes the bar to match, and then re-checks
        /// link status.
        /// </summary>
        private void DisplaySignalStrength(object state)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new System.Threading.TimerCallback(this.DisplaySignalStrength), new object[] { state });
                    return;
                }
                int iSignalStrength = GUIContext.SafariMainForm.FullSignalStrength;
                // The reading is offset by 114 and scaled by 1.42; for example -60 gives 54 * 1.42
                // = 76.68, shown as 77%. Math.Abs makes readings below -114 rise again, so -120
                // gives 6 * 1.42 = 8.52.
                float fSS = (114 + iSignalStrength);
                float fSignalStrength = Math.Abs(fSS) * 1.42F;

                // For a device whose selected description contains this model string, the raw
                // reading is used as the percentage unchanged.
                if (m_objDevice != null && m_objDevice.DetectedDevices[m_objDevice.SelectedHDevIndex].DeviceDesc.IndexOf("Nokia D211") >= 0)
                    fSignalStrength = iSignalStrength;

                // Anything above 100 is shown as 98; for example -40 gives 74 * 1.42 = 105.08,
                // which becomes 98%.
                if (fSignalStrength > 100)
                    fSignalStrength = 98;

                float intPanelLocation = panelSignal.Width; // Fix the maximum area to fill the progress bars

                lblSignalPer.Text = Math.Round(fSignalStrength, 0).ToString() + "%";
                // Pixels per percent of the panel width; with the designer width of 195 this is
                // 1.95, so 76.68% yields a bar of 149 pixels after truncation.
                float fPer = (float)(intPanelLocation / 100.0F);
                float fWidth = fPer * fSignalStrength;
                int intCount = (int)fPer * iSignalStrength;

                lblSignalStatus.Width = (int)fWidth;

                Boolean bAvailable = this.ShowConnectionStatus();
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        private void flexComboBoxNetwork_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void imgButtonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disconnects the active device, waits two seconds, and clears the details; with no active
        /// device, it only clears the display.
        /// </summary>
        private void imgButtonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (GUIContext.AppConManager.ActiveDevice != null)
                {
                    GUIContext.AppConManager.Disconnect();
                    Thread.Sleep(2000);
                }
                lblStatus.Text = "Disconnected";
                imgButtonCancel.Enabled = false;

                this.BlankValues();
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        /// <summary>
        /// Reuses the double-click connection path, then leaves the button disabled whatever that
        /// path set it to.
        /// </summary>
        private void imgButtonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                flexListBoxAPList_DoubleClick(sender, e);
                imgButtonConnect.Enabled = false;
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        /// <summary>
        /// A single click only arms the Connect button and shows the double-click hint; no
        /// connection is attempted here.
        /// </summary>
        private void flexListBoxAPList_Click(object sender, EventArgs e)
        {
            try
            {
                if (flexListBoxAPList.SelectedIndex >= 0)
                {
                    imgButtonConnect.Visible = true;
                    lblPressScan.Text = GUIContext.ActiveLang.getString(Common.WLAN_Double_Click);
                    imgButtonConnect.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }
    }
}
