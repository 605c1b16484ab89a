/*
 * Shows a modal dialog that offers available updates, reports them as normal or critical with a
 * reboot note, or confirms they were applied, and lets the user defer with a reminder delay.
 * ShowForm stores the display type and the critical flag, resets the result fields, and shows the
 * dialog. The Load handler then picks the message text from those fields. The button and combo
 * handlers set the result fields and close the dialog, and ShowForm copies the results into its
 * out parameters.
 */
#region Using directives
using System;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

#endregion

namespace GallaRia.DotNet.Safari.GUI
{
    public class frmAutoUpdate : RoundForm
    {
        /// <summary>
        /// Reminder time as DateTime ticks; it stays zero unless a delay is picked in the combo.
        /// </summary>
        long m_lngTicks = 0;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblAutoUpdateText;
        private ImgButton imgNo;
        private ImgButton imgOK;
        private bool m_blnCriticalDownLoadType;
        private bool m_blnApplyOnZafariStartup;
        private bool m_blnRetValue;
        private FlexComboBox flexReminder;
        /// <summary>
        /// 0 shows the update-available text, 1 shows the normal or critical update text plus the
        /// reboot note, and 2 shows the applied notice without the cancel button; any other value
        /// leaves the designer text "label1".
        /// </summary>
        private int m_intDisplayType;


		public frmAutoUpdate()
        {
            InitializeComponent();
			imgOK.Caption = GUIContext.ActiveLang.getString(Common.Update);
			imgNo.Caption = GUIContext.ActiveLang.getString(Common.Cancel);
			Text = GUIContext.ActiveLang.getString(Common.AutoUpdates);
			GUIFuncLib.initDialogImages(this,true);
			GUIFuncLib.initCombo(flexReminder);
			lblAutoUpdateText.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			GUIFuncLib.initImgButton2(imgOK);
			GUIFuncLib.initImgButton2(imgNo);
			// Each item's value is the reminder delay in hours. "Later" has value 0 and is the
			// default, and the change handler ignores index 0, so it never sets a reminder.
			FlexListItem objLater = new FlexListItem(GUIContext.ActiveLang.getString(Common.Later),"0"); 
			flexReminder.Items.Add(objLater);
			objLater = new FlexListItem("\t" + GUIContext.ActiveLang.getString(Common.OneHour),"1"); 
			flexReminder.Items.Add(objLater);
			objLater = new FlexListItem("\t" + GUIContext.ActiveLang.getString(Common.OneDay),"24"); 
			flexReminder.Items.Add(objLater);
			objLater = new FlexListItem("\t" + GUIContext.ActiveLang.getString(Common.OneWeek),"168");  // 7 days = 168 hours
			flexReminder.Items.Add(objLater);
			CenterToScreen();
		}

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

		private System.ComponentModel.Container components = null;
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAutoUpdate));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblAutoUpdateText = new System.Windows.Forms.Label();
			this.imgNo = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgOK = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexReminder = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 40);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(110, 72);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// lblAutoUpdateText
			// 
			this.lblAutoUpdateText.Location = new System.Drawing.Point(144, 48);
			this.lblAutoUpdateText.Name = "lblAutoUpdateText";
			this.lblAutoUpdateText.Size = new System.Drawing.Size(304, 112);
			this.lblAutoUpdateText.TabIndex = 6;
			this.lblAutoUpdateText.Text = "label1";
			// 
			// imgNo
			// 
			this.imgNo.AutoSize = false;
			this.imgNo.Caption = "";
			this.imgNo.CaptionAtBottom = false;
			this.imgNo.ImageOff = null;
			this.imgNo.ImageOn = null;
			this.imgNo.Location = new System.Drawing.Point(368, 200);
			this.imgNo.Name = "imgNo";
			this.imgNo.ShowFocusRect = false;
			this.imgNo.Size = new System.Drawing.Size(64, 24);
			this.imgNo.TabIndex = 7;
			this.imgNo.Click += new System.EventHandler(this.imgNo_Click);
			this.imgNo.Load += new System.EventHandler(this.imgNo_Load);
			// 
			// imgOK
			// 
			this.imgOK.AutoSize = false;
			this.imgOK.Caption = "Update";
			this.imgOK.CaptionAtBottom = false;
			this.imgOK.ImageOff = null;
			this.imgOK.ImageOn = null;
			this.imgOK.Location = new System.Drawing.Point(192, 200);
			this.imgOK.Name = "imgOK";
			this.imgOK.ShowFocusRect = false;
			this.imgOK.Size = new System.Drawing.Size(80, 24);
			this.imgOK.TabIndex = 8;
			this.imgOK.Click += new System.EventHandler(this.imgOk_Click);
			// 
			// flexReminder
			// 
			this.flexReminder.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexReminder.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexReminder.BorderColor = System.Drawing.Color.Black;
			this.flexReminder.CaptionImage = null;
			this.flexReminder.DefaultBGColor = System.Drawing.Color.White;
			this.flexReminder.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexReminder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flexReminder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexReminder.ForeSelColor = System.Drawing.Color.Black;
			this.flexReminder.HorizontalItemMargin = 0;
			this.flexReminder.ImageWidth = 0;
			this.flexReminder.IndicatorColor = System.Drawing.Color.Black;
			this.flexReminder.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.PointSel;
			this.flexReminder.Location = new System.Drawing.Point(280, 200);
			this.flexReminder.Name = "flexReminder";
			this.flexReminder.Size = new System.Drawing.Size(72, 21);
			this.flexReminder.TabIndex = 14;
			this.flexReminder.VerticalItemMargin = 0;
			this.flexReminder.SelectedIndexChanged += new System.EventHandler(this.flexReminder_SelectedIndexChanged);
			// 
			// frmAutoUpdate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(464, 232);
			this.Controls.Add(this.flexReminder);
			this.Controls.Add(this.imgOK);
			this.Controls.Add(this.imgNo);
			this.Controls.Add(this.lblAutoUpdateText);
			this.Controls.Add(this.pictureBox1);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAutoUpdate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmAutoUpdate";
			this.Load += new System.EventHandler(this.frmAutoUpdate_Load);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.lblAutoUpdateText, 0);
			this.Controls.SetChildIndex(this.imgNo, 0);
			this.Controls.SetChildIndex(this.imgOK, 0);
			this.Controls.SetChildIndex(this.flexReminder, 0);
			this.ResumeLayout(false);

		}
		#endregion

        private void pictureBox1_Click(object sender, System.EventArgs e)
        {
        
        }

        private void frmAutoUpdate_Load(object sender, System.EventArgs e)
        {
            // If setting index 0 raises SelectedIndexChanged, the handler ignores index 0, so the
            // dialog does not close while loading.
            flexReminder.SelectedIndex = 0;
            imgNo.Visible=true;
            imgOK.Visible=true;
			if (m_intDisplayType ==0)
				lblAutoUpdateText.Text = GUIContext.ActiveLang.getString(Common.AutoUpdateAvailable);

            if (m_intDisplayType ==1 && !m_blnCriticalDownLoadType)
				lblAutoUpdateText.Text = GUIContext.ActiveLang.getString(Common.NormalUpdates)+ Environment.NewLine + Environment.NewLine + GUIContext.ActiveLang.getString(Common.AutoUpdateReboot);
            if (m_intDisplayType ==1 && m_blnCriticalDownLoadType)
				lblAutoUpdateText.Text = GUIContext.ActiveLang.getString(Common.CriticalUpdates)+ Environment.NewLine + Environment.NewLine + GUIContext.ActiveLang.getString(Common.AutoUpdateReboot);

            if (m_intDisplayType ==2)
            {
				lblAutoUpdateText.Text = GUIContext.ActiveLang.getString(Common.AutoUpdatesApplied);
                imgNo.Visible = false;
            }
        }

        /// <summary>
        /// blnretValue is true only after Update, and blnApplyOnZafariStartup is true only after
        /// Cancel. lngTicks is non-zero only after a reminder delay is chosen. Closing by any other
        /// route returns false, false and 0.
        /// </summary>
        public void ShowForm(object objForm, out bool blnretValue, int intDisplayType, bool blnCriticalDownloadType, out long lngTicks, out bool blnApplyOnZafariStartup)
        {
            m_intDisplayType = intDisplayType;            
            m_blnRetValue = false;
            m_blnCriticalDownLoadType = blnCriticalDownloadType;
            m_blnApplyOnZafariStartup = false;
            m_lngTicks = 0;
            // ShowDialog blocks until a handler calls Close, so the out values are read only after
            // the user's choice.
            this.ShowDialog((Form) objForm);
            blnretValue = m_blnRetValue;
            blnApplyOnZafariStartup = m_blnApplyOnZafariStartup;
            lngTicks = m_lngTicks;
        }

        private void imgOk_Click(object sender, System.EventArgs e)
        {
            m_blnApplyOnZafariStartup = false;
            m_blnRetValue = true;
            Close();
        }

        private void imgNo_Click(object sender, System.EventArgs e)
        {            
            m_lngTicks = 0;     
            m_blnRetValue = false;
            m_blnApplyOnZafariStartup= true;
            Close();

        }

        private void imgNo_Load(object sender, System.EventArgs e)
        {
        
        }

        private void flexReminder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (flexReminder.SelectedIndex > 0)
                {
                    m_blnApplyOnZafariStartup = false;
                    m_blnRetValue = false;
                    // For example, choosing the one-day item parses "24" and adds 24 hours to the
                    // local current time, and the ticks of that moment are returned. A parse or
                    // cast failure is swallowed before Close is reached, so the dialog stays open.
                    DateTime objDT = (CultureInfo.InvariantCulture).Calendar.AddHours(DateTime.Now,Int32.Parse(((FlexListItem)(flexReminder).SelectedItem).ItemValue));
                    m_lngTicks = objDT .Ticks;
                    Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
