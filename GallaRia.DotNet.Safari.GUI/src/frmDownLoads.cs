/*
 * Shows a modal list of update packages read from the child nodes of an XML element, and reports
 * back what the user picked. ShowForm builds one checkbox and two labels per node, then blocks in
 * ShowDialog. The button and reminder handlers only set fields and close the form. After the
 * dialog returns, ShowForm copies those fields into its out parameters. The selection string is
 * kept in step by chkBox_CheckedChanged, which reads the priority and id packed into each checkbox
 * Tag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;
using System.Globalization;

namespace GallaRia.DotNet.Safari.GUI
{
	public class frmDownLoads : RoundForm
    {
        #region Field Declarations

        /// <summary>
        /// Set true only by the Close button. Download and a reminder choice clear it.
        /// </summary>
        private bool m_blnOnZafariStartup;
		private int m_intDisplayType = 0;
		private bool m_blnRetValue=false;
		XmlNode m_objXmlNode;
		bool blnStart = false;
        /// <summary>
        /// Selected ids joined by tildes, such as "~7~12~". Ids are added with a trailing "~" and
        /// removed by replacing "id~".
        /// </summary>
        private string m_strSelectedUpdates = "";
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblAutoUpdateText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlUpdate;
        /// <summary>
        /// Reminder time as DateTime ticks. It stays 0 unless a reminder was chosen.
        /// </summary>
        private long m_lngTicks = 0;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Auxiliary Variables
        private ImgButton imgDownLoad;
        private ImgButton imgClose;
        private FlexComboBox flexReminder;
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Translated captions are set after InitializeComponent, so they replace the designer's
        /// English text.
        /// </summary>
        public frmDownLoads()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            imgDownLoad.Caption = GUIContext.ActiveLang.getString(Language.Common.DownLoad);
            imgClose.Caption = GUIContext.ActiveLang.getString(Language.Common.Close);
            this.lblAutoUpdateText.Text= GUIContext.ActiveLang.getString(Language.Common.DownLoadAvailable);
			GUIFuncLib.initDialogImages(this,true);
            this.lblAutoUpdateText.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			GUIFuncLib.initImgButton2(imgDownLoad);
            GUIFuncLib.initImgButton2(imgClose);

            GUIFuncLib.initCombo(flexReminder);
            // Each item's value is a number of hours: 0, 1, 24 or 168. The tab indents the three
            // durations under "Later".
            FlexListItem lstI = new FlexListItem(GUIContext.ActiveLang.getString(Language.Common.Later), "0");
            flexReminder.Items.Add(lstI);
            lstI = new FlexListItem("\t"+GUIContext.ActiveLang.getString(Language.Common.OneHour), "1");
            flexReminder.Items.Add(lstI);
            lstI = new FlexListItem("\t"+GUIContext.ActiveLang.getString(Language.Common.OneDay), "24");
            flexReminder.Items.Add(lstI);
            lstI = new FlexListItem("\t"+GUIContext.ActiveLang.getString(Language.Common.OneWeek), "168");
            flexReminder.Items.Add(lstI);
            this.CenterToScreen();
			// Lets chkBox_CheckedChanged act on user changes.
			blnStart=true;
		}
        #endregion

        private void frmDownLoads_Load(object sender, EventArgs e)
        {
        }

		private void btnClose_Click(object sender, EventArgs e)
		{
            this.Close();
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
		 
		}
        #region InitializeComponent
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
			}
			base.Dispose(disposing);
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDownLoads));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblAutoUpdateText = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlUpdate = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
            this.imgDownLoad = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgClose = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.flexReminder = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(48, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(120, 72);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // lblAutoUpdateText
            // 
            this.lblAutoUpdateText.Location = new System.Drawing.Point(176, 32);
            this.lblAutoUpdateText.Name = "lblAutoUpdateText";
            this.lblAutoUpdateText.Size = new System.Drawing.Size(552, 48);
            this.lblAutoUpdateText.TabIndex = 7;
            this.lblAutoUpdateText.Click += new System.EventHandler(this.lblAutoUpdateText_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScrollMargin = new System.Drawing.Size(2, 2);
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pnlUpdate);
            this.panel1.Location = new System.Drawing.Point(16, 104);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(712, 256);
            this.panel1.TabIndex = 11;
            // 
            // pnlUpdate
            // 
            this.pnlUpdate.AutoScroll = true;
            this.pnlUpdate.AutoScrollMargin = new System.Drawing.Size(2, 2);
            this.pnlUpdate.Location = new System.Drawing.Point(8, 16);
            this.pnlUpdate.Name = "pnlUpdate";
            this.pnlUpdate.Size = new System.Drawing.Size(688, 208);
            this.pnlUpdate.TabIndex = 0;
            // 
            // imgDownLoad
            // 
			this.imgDownLoad.AutoSize = false;
			this.imgDownLoad.Caption = "Download";
			this.imgDownLoad.CaptionAtBottom = false;
			this.imgDownLoad.ImageOff = null;
			this.imgDownLoad.ImageOn = null;
			this.imgDownLoad.Location = new System.Drawing.Point(552, 376);
			this.imgDownLoad.Name = "imgDownLoad";
			this.imgDownLoad.ShowFocusRect = false;
			this.imgDownLoad.Size = new System.Drawing.Size(80, 24);
			this.imgDownLoad.TabIndex = 12;
			this.imgDownLoad.Click += new System.EventHandler(this.imgDownLoad_Click);
			//
			// imgClose
			// 
			this.imgClose.AutoSize = false;
			this.imgClose.Caption = "Close";
			this.imgClose.CaptionAtBottom = false;
			this.imgClose.ImageOff = null;
			this.imgClose.ImageOn = null;
			this.imgClose.Location = new System.Drawing.Point(656, 376);
			this.imgClose.Name = "imgClose";
			this.imgClose.ShowFocusRect = false;
			this.imgClose.Size = new System.Drawing.Size(72, 24);
			this.imgClose.TabIndex = 12;
			this.imgClose.Click += new System.EventHandler(this.imgClose_Click);
			// 
			// flexReminder
			// 
			this.flexReminder.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexReminder.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexReminder.BorderColor = System.Drawing.Color.Black;
			this.flexReminder.CaptionImage = null;
			this.flexReminder.DefaultBGColor = System.Drawing.Color.White;
			this.flexReminder.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexReminder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexReminder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexReminder.ForeSelColor = System.Drawing.Color.Black;
			this.flexReminder.HorizontalItemMargin = 0;
			this.flexReminder.ImageWidth = 0;
			this.flexReminder.IndicatorColor = System.Drawing.Color.Black;
			this.flexReminder.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Single;
			this.flexReminder.Location = new System.Drawing.Point(368, 376);
			this.flexReminder.Name = "flexReminder";
			this.flexReminder.Size = new System.Drawing.Size(160, 21);
			this.flexReminder.TabIndex = 13;
			this.flexReminder.VerticalItemMargin = 0;
			this.flexReminder.SelectedIndexChanged += new System.EventHandler(this.flexReminder_SelectedIndexChanged);
			// 
			// frmDownLoads
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(760, 416);
			this.Controls.Add(this.flexReminder);
			this.Controls.Add(this.imgDownLoad);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblAutoUpdateText);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.imgClose);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDownLoads";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "List of Downloads";
			this.Load += new System.EventHandler(this.frmDownLoads_Load);
			this.Controls.SetChildIndex(this.imgClose, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.lblAutoUpdateText, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.imgDownLoad, 0);
			this.Controls.SetChildIndex(this.flexReminder, 0);
			this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion
        #endregion

        #region Functions
        /// <summary>
        /// Blocks until the dialog closes. The out values are copied only after ShowDialog returns,
        /// so they reflect whichever handler closed the form.
        /// </summary>
        public void ShowForm(object objForm, out bool blnretValue, int intDisplayType, XmlNode objXmlNode, out string strSelectedUpdates, out long lngTicks, out bool blnOnZafariStartup)
		{
			m_intDisplayType = intDisplayType;
			m_blnRetValue=false;
			m_objXmlNode=objXmlNode;
			m_lngTicks = 0;
            blnOnZafariStartup = false;
            
            int intPriority=0;
			int intTop=0;

			// Each package takes an 80-pixel band in pnlUpdate: checkbox at +30, size at +45,
			// remarks at +60.
			for(int intCount=0;intCount<objXmlNode.ChildNodes.Count;intCount++)
			{
				intPriority= int.Parse(objXmlNode.ChildNodes[intCount].Attributes["Priority"].Value);
                CheckBox chkComponents=new CheckBox();
				chkComponents.Text=objXmlNode.ChildNodes[intCount].Attributes["Name"].Value;
				chkComponents.BackColor=System.Drawing.Color.LightGray;
                chkComponents.Width=this.pnlUpdate.Width-80;
				// Checked is set before the handlers are attached, so this does not fire
				// CheckedChanged.
				chkComponents.Checked=true;
				chkComponents.Click +=new EventHandler(chkBox_Click);
				chkComponents.CheckedChanged +=new EventHandler(chkBox_CheckedChanged);
				chkComponents.Top=intTop+30;
				chkComponents.Left=30;
				chkComponents.Height=16;
				// Packs the priority and id as "priority~id", for example "2~17".
				chkComponents.Tag=intPriority.ToString() + "~" + objXmlNode.ChildNodes[intCount].Attributes["Id"].Value;
				chkComponents.ForeColor = intPriority==2 ? Color.Red : Color.Black;
				chkComponents.Font = new Font("", 8, FontStyle.Bold);
				
				this.pnlUpdate.Controls.Add(chkComponents);
				// Adds a leading "~" only while the string is one character or shorter. Ids "A"
				// then "B" give "~A~" and then "~A~B~".
				m_strSelectedUpdates +=(m_strSelectedUpdates.Trim().Length>1?"":"~") + objXmlNode.ChildNodes[intCount].Attributes["Id"].Value + "~";

				Label lblSize = new Label();
				// SizeOfFile is taken as bytes. For 1536, dividing by 1024 and rounding to 2
				// places shows "1.5 KB".
				decimal dlgFileSize= int.Parse(objXmlNode.ChildNodes[intCount].Attributes["SizeOfFile"].Value);
				dlgFileSize=dlgFileSize/1024;
				dlgFileSize=decimal.Round(dlgFileSize,2);
				lblSize.Text="Download size"+ " : "	+ dlgFileSize.ToString() +" KB";
				lblSize.Top=intTop+45;
                lblSize.Width=this.pnlUpdate.Width-80;
                lblSize.Height=50;
				lblSize.Left=45;
				lblSize.Height=16;
				lblSize.ForeColor=System.Drawing.Color.Blue;
				this.pnlUpdate.Controls.Add(lblSize);

				Label lblRemarks = new Label();
				lblRemarks.Text= objXmlNode.ChildNodes[intCount].Attributes["Remarks"].Value;
				lblRemarks.Top=intTop+60;
                lblRemarks.Width = this.pnlUpdate.Width - 80;
                lblRemarks.Height = 50;
				lblRemarks.Left=45;
				lblRemarks.ForeColor=System.Drawing.Color.Blue;
				this.pnlUpdate.Controls.Add(lblRemarks);

				intTop+=80;
			}
			strSelectedUpdates="";
			
			//Reminder Duration
            this.flexReminder.SelectedIndex = 0;

			this.ShowDialog((Form)objForm);
			blnretValue=m_blnRetValue;
			strSelectedUpdates=m_strSelectedUpdates;
			lngTicks=m_lngTicks;
            blnOnZafariStartup = m_blnOnZafariStartup;
		}
		#endregion

		private void lblAutoUpdateText_Click(object sender, System.EventArgs e)
		{

		}

		private void chkBox_Click(object sender, System.EventArgs e)
		{

		}

		private void chkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The flag is cleared while the handler runs. When it forces Checked back to true, the
			// nested CheckedChanged then returns at once.
			if (blnStart)
			{
				blnStart = false;
                string strTag = ((CheckBox)sender).Tag.ToString();
				// Only the first character of the tag is read as the priority. Priority 2 boxes
				// cannot be unchecked, and their id always stays in the selection string.
				if(int.Parse(strTag.Substring(0,1).ToString())==2)
					((CheckBox)sender).Checked=true;
				else if (((CheckBox)sender).Checked)
					m_strSelectedUpdates = m_strSelectedUpdates + strTag.Substring(2) + "~";
				else if (!((CheckBox)sender).Checked)
					m_strSelectedUpdates = m_strSelectedUpdates.Replace("~" + strTag.Substring(2) + "~","~");

				blnStart = true;
			}
		}

		private void tblOption_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Picks the result from the button text. Any text other than "Close" or "DownLoad"
			// sets a reminder one hour ahead.
			switch (e.Button.Text)
			{
				case "Close":
                    m_blnRetValue = false;
                    m_blnOnZafariStartup = true;
                    this.Close();
					break;
				case "DownLoad":
                    m_blnRetValue = true;
					this.Close();
					break;
				default:
						System.Globalization.Calendar calendar = CultureInfo.InvariantCulture.Calendar; 
		                m_lngTicks = calendar.AddHours(DateTime.Now,1).Ticks;
                        this.Close();
					break;

			}//switch
		}

		

        /// <summary>
        /// Returns no download and no reminder, and marks the startup flag.
        /// </summary>
        private void imgClose_Click(object sender, EventArgs e)
        {
            m_blnOnZafariStartup = true;
            m_blnRetValue = false;
            m_lngTicks = 0;
            this.Close();
        }

        /// <summary>
        /// The only handler that makes ShowForm return true.
        /// </summary>
        private void imgDownLoad_Click(object sender, EventArgs e)
        {
            m_blnOnZafariStartup = false;
            m_blnRetValue = true;
            m_lngTicks = 0;
            this.Close();
        }

        private void flexReminder_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Picking a duration closes the dialog at once with no download. For "24", the
                // ticks are for now plus 24 hours.
                if (flexReminder.SelectedIndex > 0)
                {
                    m_blnOnZafariStartup = false;
                    m_blnRetValue = false; 
                    System.Globalization.Calendar calendar = CultureInfo.InvariantCulture.Calendar;
                    // If the item value does not parse, the exception is caught and discarded, and
                    // the form stays open.
                    m_lngTicks = calendar.AddHours(DateTime.Now, int.Parse(((FlexListItem)flexReminder.SelectedItem).ItemValue)).Ticks;
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }

	}//ClassEnd
}//Namespace End
