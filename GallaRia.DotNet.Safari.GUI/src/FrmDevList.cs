/*
 * Lists the detected devices whose bearer is shared by more than one device, lets the user check
 * one device per bearer, and on OK activates each checked device. Load fills the list and records
 * each shared bearer in a comma-separated string. The ItemCheck handler keeps at most one item per
 * bearer checked. The OK handler checks that every recorded bearer has a checked item, then
 * selects those devices and closes the form. IsDevSelected exposes that check's result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.SafariGUILib;
using System.Text.RegularExpressions;
using GallaRia.DotNet.Safari.Language;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for frmDevList.
	/// </summary>
	public class FrmDevList : RoundForm
	{
		/// <summary>
		/// Set only by the OK handler, so it stays false if the form is closed any other way.
		/// </summary>
		private bool m_blnDevSelected;
		/// <summary>
		/// Each bearer is followed by a comma, e.g. "USB,Serial,", so splitting it yields an empty
		/// last entry.
		/// </summary>
		private string m_strBearers;
		
		private ImgButton imgButtonOk;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Container components = null;
		private System.Windows.Forms.CheckedListBox chklstDevs;
		private System.Windows.Forms.Label lblCaption;

		public FrmDevList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			GUIFuncLib.initDialogImages( this, false );

			chklstDevs.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			chklstDevs.ItemCheck += new ItemCheckEventHandler(chklstDevs_ItemCheck);
			this.Text = GUIContext.ActiveLang.getString( Common.Select ) + " " +
				GUIContext.ActiveLang.getString( Common.Device );

			lblCaption.Font		= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblCaption.ForeColor= GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblCaption.Text		= GUIContext.ActiveLang.getString( Common.ZMDetectExtraDev );

			imgButtonOk.Caption	= GUIContext.ActiveLang.getString( Common.Ok );
			GUIFuncLib.initImgButton2( imgButtonOk );
			m_blnDevSelected	= false;
			m_strBearers		= "";
		}

		public bool IsDevSelected
		{
			get
			{
				return m_blnDevSelected;
			}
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

			this.imgButtonOk = new ImgButton();
			this.chklstDevs = new System.Windows.Forms.CheckedListBox();
			this.lblCaption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "Ok";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(368, 232);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = false;
			this.imgButtonOk.Size = new System.Drawing.Size(80, 24);
			this.imgButtonOk.TabIndex = 25;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// chklstDevs
			// 
			this.chklstDevs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.chklstDevs.CheckOnClick = true;
			this.chklstDevs.Location = new System.Drawing.Point(16, 72);
			this.chklstDevs.Name = "chklstDevs";
			this.chklstDevs.Size = new System.Drawing.Size(432, 149);
			this.chklstDevs.TabIndex = 26;
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(16, 27);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(432, 40);
			this.lblCaption.TabIndex = 27;
			// 
			// FrmDevList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(464, 272);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.chklstDevs);
			this.Controls.Add(this.imgButtonOk);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmDevList";
			this.Text = "Select Device";
			this.Load += new System.EventHandler(this.FrmDevList_Load);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.chklstDevs, 0);
			this.Controls.SetChildIndex(this.lblCaption, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmDevList_Load(object sender, System.EventArgs e)
		{
			ArrayList arlDevices = GUIContext.AppConManager.Devices;
			for ( int i = 0; i < arlDevices.Count; i++ )
			{
				// Devices without a usable bearer are never listed.
				if ( ((HardwareDevice)arlDevices[i]).Bearer == "Unknown" ||
					((HardwareDevice)arlDevices[i]).Bearer.Length == 0
					)
				{
					continue;
				}
				// A device is listed only when its bearer occurs at least twice among all devices.
				if ( !ExtraDevsPresent( ((HardwareDevice)arlDevices[i]).Bearer ) )
				{
					continue;
				}
				if ( m_strBearers.IndexOf( ((HardwareDevice)arlDevices[i]).Bearer ) == -1 )
				{
					m_strBearers += ((HardwareDevice)arlDevices[i]).Bearer + ",";
				}

				chklstDevs.Items.Add(arlDevices[i]);
			}
		}
		/// <summary>
		/// Counts devices with this bearer and stops at two. For example, bearers USB, USB, Serial
		/// give true for "USB" and false for "Serial".
		/// </summary>
		private bool ExtraDevsPresent( string strBearer )
		{
			int iCount			= 0;
			ArrayList arlDevices = GUIContext.AppConManager.Devices;
			foreach ( HardwareDevice hwDevice in arlDevices )
			{
				if ( hwDevice.Bearer == strBearer )
					iCount ++;

				if ( iCount > 1 )
					break;
			}
			return iCount > 1;
		}
		private bool validateSelection()
		{
			bool blnRval		= false;
			// With nothing checked the result is false, even when no bearers were recorded.
			if ( chklstDevs.CheckedItems.Count > 0 )
			{
				blnRval		= true;
				int i;
				// The trailing comma produces an empty final entry, which IsDevSelectedForBearer
				// accepts.
				string[] strValues = Regex.Split( m_strBearers, "," );
				for (i=0; i<strValues.Length; i++)
				{
					if ( !IsDevSelectedForBearer( strValues[i] ) )
					{
						blnRval = false;
						break;
					}
				}
			}
			return blnRval;
		}
		private bool IsDevSelectedForBearer( string strBearer )
		{
			bool blnRval		= false;
			// The empty entry left by the split counts as satisfied.
			if ( strBearer.Length == 0 ) 
			{
				blnRval = true;
				return blnRval;
			}
			
			foreach ( object objItem in chklstDevs.CheckedItems )
			{
				if ( ((HardwareDevice)objItem).Bearer == strBearer )
				{
					blnRval		= true;
					break;
				}
			}

			return blnRval;
		}
		private void chklstDevs_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Acts only when an item becomes checked. The SetItemChecked calls below raise this
			// event again with NewValue Unchecked, so they do not cascade.
			if ( e.CurrentValue == CheckState.Unchecked &&
				e.NewValue == CheckState.Checked
				)
			{
				HardwareDevice hwDevice = (HardwareDevice)chklstDevs.Items[e.Index];
				for (int i=0; i<chklstDevs.Items.Count; i++)
				{
					if ( i != e.Index )
					{
						if ( ((HardwareDevice)chklstDevs.Items[i]).Bearer == hwDevice.Bearer )
						{
							chklstDevs.SetItemChecked(i, false);
						}
					}
				}
			}
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			// The result is stored before activation. An exception while selecting devices is
			// logged and sets IsDevSelected to false.
			m_blnDevSelected	= validateSelection();
			try
			{
				if ( m_blnDevSelected )
				{
					foreach ( object objItem in chklstDevs.CheckedItems )
					{
						HardwareDevice hwDevice= (HardwareDevice)objItem;
						GUIFuncLib.getDevWrapper( hwDevice.Bearer ).SelectDevice( hwDevice, 0 );
					}
				}
			}
			catch ( Exception exc )
			{
				GUIContext.AppBugsHandler.Log( exc, false );
				m_blnDevSelected	= false;
			}
			// The form closes whether or not validation passed, so callers must read
			// IsDevSelected.
			this.Close();
		}
	}
}
