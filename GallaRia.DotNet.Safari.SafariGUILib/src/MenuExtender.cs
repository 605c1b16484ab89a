/*
 * An extender component that owner-draws MenuItem objects. SetIcon records an icon per item in a
 * hashtable and, on first use, switches the item to owner drawing and hooks OnMeasureItem and
 * OnDrawItem. Measuring gives every item a fixed height, 5 for separators and 23 otherwise, at the
 * configured width. Drawing paints the background or selection, a left bar, the text or a
 * separator line, a submenu icon, and in the bar either a flat check box or the stored icon.
 * Colours, font and width are read at each draw, so changes show the next time a menu paints.
 */
namespace GallaRia.DotNet.Safari.SafariGUILib
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Text;
	using System.Windows.Forms;

	#region Class Summary
	/// <summary>
	/// Represents a Windows Control that provides extended menu option control.
	/// </summary> 
	/// <version>
	/// 1.0.0
	/// </version>
	#endregion
	[ProvideProperty("Icon", typeof(MenuItem))]
	public class MenuExtender : Component, IExtenderProvider
	{
		#region Member variables
		/// <summary>
		/// Maps each MenuItem to its Icon, which may be null; a key's presence also marks that the
		/// draw handlers are already attached.
		/// </summary>
		private Hashtable m_htblMenuItems;
		private Color m_clrBG;
		private Color m_clrSelBGLeft;
		private Color m_clrSelBGRight;
		private Color m_clrSelBorder;
		private Color m_clrSelText;
		private Color m_clrText;
		private Color m_clrBar;
		/// <summary>
		/// Width of the left column holding icons and check boxes; it matches the 23-pixel item
		/// height.
		/// </summary>
		private int m_intBarWidth;
		private int m_intMenuItemWidth;
		private Icon m_icnSubMenu;
		private Font m_fntMenu;
		#endregion

		#region Constructor
		public MenuExtender(IContainer container) : this()
		{
			// Registers with the designer's container so the component is disposed along with its
			// form.
			container.Add(this);
		}
		public MenuExtender()
		{
			this.m_htblMenuItems	= new Hashtable();
			this.m_clrBG			= SystemColors.Control;
			this.m_clrSelBGLeft		= Color.Blue;
			this.m_clrSelBGRight	= Color.Blue;
			this.m_clrSelText		= Color.White;
			this.m_clrText			= Color.Black;
			this.m_clrSelBorder		= Color.Blue;
			this.m_clrBar			= Color.Gray;
			this.m_intBarWidth		= 23;
			this.m_intMenuItemWidth = 200;
			this.m_icnSubMenu		= null;
			this.m_fntMenu			= SystemInformation.MenuFont;
		}
		#endregion
		
		#region Custom Properties
		/// <summary>
		/// Gets or sets the background color of the menu.
		/// </summary>
		public Color BackGround
		{
			get
			{
				return this.m_clrBG;
			}
			set
			{
				this.m_clrBG = value;
			}
		}
		/// <summary>
		/// Gets or sets the selected left background color of the menu.
		/// </summary>
		public Color SelectedLeft
		{
			get
			{
				return this.m_clrSelBGLeft;
			}
			set
			{
				this.m_clrSelBGLeft = value;
			}
		}
		/// <summary>
		/// Gets or sets the selected right background color of the menu.
		/// </summary>
		public Color SelectedRight
		{
			get
			{
				return this.m_clrSelBGRight;
			}
			set
			{
				this.m_clrSelBGRight = value;
			}
		}
		/// <summary>
		/// Gets or sets the selected border color for the menu.
		/// </summary>
		public Color SelectedBorder
		{
			get
			{
				return this.m_clrSelBorder;
			}
			set
			{
				this.m_clrSelBorder = value;
			}
		}
		/// <summary>
		/// Gets or sets the text color of the menu.
		/// </summary>
		public Color Text
		{
			get
			{
				return this.m_clrText;
			}
			set
			{
				this.m_clrText = value;
			}
		}
		/// <summary>
		/// Gets or sets the selected text color of the menu.
		/// </summary>
		public Color SelectedText
		{
			get
			{
				return this.m_clrSelText;
			}
			set
			{
				this.m_clrSelText = value;
			}
		}
		/// <summary>
		/// Gets or sets the left margin bar color of the menu.
		/// </summary>
		public Color Bar
		{
			get
			{
				return this.m_clrBar;
			}
			set
			{
				this.m_clrBar = value;
			}
		}
		/// <summary>
		/// Gets or sets the width of the menuitem height (point).
		/// </summary>
		public int MenuItemWidth
		{
			get
			{
				return this.m_intMenuItemWidth;
			}
			set
			{
				this.m_intMenuItemWidth	= value;
			}
		}
		/// <summary>
		/// Gets or sets the sub menu icon of the menu.
		/// </summary>
		public Icon SubMenuIcon
		{
			get
			{
				return this.m_icnSubMenu;
			}
			set
			{
				this.m_icnSubMenu = value;
			}
		}
		/// <summary>
		/// Gets or sets the menu font for the menu.
		/// </summary>
		public Font MenuFont
		{
			get
			{
				return this.m_fntMenu;
			}
			set
			{
				this.m_fntMenu = value;
			}
		}
		#endregion

		#region Custom Methods
		public bool CanExtend(object objComponent)
		{
			// The designer offers the Icon property only on MenuItem objects.
			return (objComponent is MenuItem);
		}
		
		public void SetIcon(Component cmpntInstance, Icon icnInstance)
		{
			// Handlers are attached only on the first call for an item, so repeated calls just
			// replace the icon. Even a null icon makes the item owner-drawn, and the component
			// must be a MenuItem for the cast.
			if(!this.m_htblMenuItems.Contains(cmpntInstance))
			{
				this.m_htblMenuItems.Add(cmpntInstance, icnInstance);
				MenuItem miItem	= (MenuItem)cmpntInstance;

				miItem.OwnerDraw		= true;
				miItem.MeasureItem		+= new MeasureItemEventHandler(this.OnMeasureItem);
				miItem.DrawItem			+= new DrawItemEventHandler(this.OnDrawItem);
			}
			else
				this.m_htblMenuItems[cmpntInstance] = icnInstance;
		}

		public Icon GetIcon(Component cmpntInstance)
		{
			// Items never passed to SetIcon have no icon.
			if(this.m_htblMenuItems.Contains(cmpntInstance))
				return (Icon)this.m_htblMenuItems[cmpntInstance];
			else
				return null;
		}

		private void OnMeasureItem(object sender, MeasureItemEventArgs e)
		{
			// Separators are recognised by the text "-" and get a thin 5-pixel row.
			if(((MenuItem)sender).Text == "-")
				e.ItemHeight = 5;
			else
				e.ItemHeight = 23;

			e.ItemWidth = this.m_intMenuItemWidth;
		}

		private void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			Brush  brsMenu;
			Pen penMenu;
			MenuItem miItem	= (MenuItem)sender;
			// The highlight is used only when the item is also enabled, so a selected disabled
			// item is drawn like an unselected one.
			bool blnIsSelected		= (e.State & DrawItemState.Selected) == DrawItemState.Selected;
			bool blnIsEnabled;
			Graphics gfx	= e.Graphics;
			Rectangle rctBounds, rctTmp;
			Rectangle rctOrigBounds = rctBounds = e.Bounds;

			blnIsEnabled = miItem.Enabled;

			#region Background Selected color
			if(blnIsSelected && blnIsEnabled)
			{
				// Equal colours use a solid brush; otherwise the gradient runs horizontally (angle
				// 0) from the left colour to the right across the item's bounds.
				if(this.m_clrSelBGLeft == this.m_clrSelBGRight)
				{
					brsMenu = new SolidBrush(this.m_clrSelBGLeft);
				}
				else
				{
					brsMenu = new LinearGradientBrush(rctBounds, this.m_clrSelBGLeft, this.m_clrSelBGRight, 0f);
				}
			}
			else
				brsMenu		= new SolidBrush(this.m_clrBG);
			gfx.FillRectangle(brsMenu, rctBounds);
			brsMenu.Dispose();
			#endregion
			
			// Bar color
			if(!(blnIsSelected && blnIsEnabled))
			{
				brsMenu = new SolidBrush(this.m_clrBar);
				rctTmp	= new Rectangle(rctBounds.X, rctBounds.Y, this.m_intBarWidth,  rctBounds.Height);
				gfx.FillRectangle(brsMenu, rctTmp);
				brsMenu.Dispose();
			}
			
			#region Selected border and text color
			// border color
			penMenu	= new Pen(this.m_clrSelBorder);
			if(blnIsEnabled)	// Enabled
			{
				if(blnIsSelected)
				{
					rctTmp = rctBounds;
					// Shrinking by one pixel keeps the right and bottom border edges inside the
					// item's bounds.
					rctTmp.Width	-= 1;
					rctTmp.Height	-= 1;
					gfx.DrawRectangle(penMenu, rctTmp);

					brsMenu			= new SolidBrush(this.m_clrSelText);
				}
				else
					brsMenu			= new SolidBrush(this.m_clrText);
			}
			else				// Disabled
				brsMenu		= new SolidBrush(Color.Gray);
			#endregion
			
			// Text color + formatting + writing...
			rctBounds.X += this.m_intBarWidth + 5;
			if(miItem.Text == "-")
			{
				rctBounds.Y += 2;
				gfx.DrawLine(penMenu, rctBounds.X, rctBounds.Y, rctBounds.X + rctBounds.Width, rctBounds.Y);
			}
			else
			{
				StringFormat sfrmtTmpFormat = new StringFormat();
				sfrmtTmpFormat.HotkeyPrefix = HotkeyPrefix.Show;
				// The vertical offset centres a line of the menu font height: in a 23-pixel
				// item with a 15-pixel font, text starts 4 pixels down. HotkeyPrefix.Show
				// underlines the mnemonic character.
				gfx.DrawString(miItem.Text, this.m_fntMenu, brsMenu, rctBounds.Left, rctOrigBounds.Top + (rctOrigBounds.Height - this.m_fntMenu.Height) / 2, sfrmtTmpFormat);
				sfrmtTmpFormat.Dispose();
			}
			penMenu.Dispose();
			brsMenu.Dispose();
			
			// subitem icon
			if(miItem.IsParent && this.m_icnSubMenu != null)
			{
				using(Bitmap bmpSubMenu = this.m_icnSubMenu.ToBitmap())
					gfx.DrawImage(bmpSubMenu, rctOrigBounds.Left + rctOrigBounds.Width - 16, rctOrigBounds.Top + (rctOrigBounds.Height - 16) / 2, 16, 16);
			}
					   
			// item's and checkbox icon
			rctOrigBounds.X += 1;
			// The icon cell starts 1 pixel in and is BarWidth - 2 wide, 21 pixels by default.
			rctOrigBounds.Width = this.m_intBarWidth - 2;

			// Centres a 23-pixel cell in the item: the offset is 0 for a normal item and (5 - 23)
			// / 2 = -9 for a separator.
			rctOrigBounds.Y		= rctOrigBounds.Top + (rctOrigBounds.Height - 23) / 2;

			if(miItem.Checked)
			{
				// A checked item shows a flat check box instead of its icon, marked inactive when
				// the item is disabled.
				ButtonState bsCheck = ButtonState.Checked;
				if(miItem.Checked)
					bsCheck |= ButtonState.Flat;
				if(!blnIsEnabled)
					bsCheck |= ButtonState.Inactive;

				ControlPaint.DrawCheckBox(gfx, rctOrigBounds.X, rctOrigBounds.Y, rctOrigBounds.Width, rctOrigBounds.Height, bsCheck);
			}
			else
			{
				// The stored icon is drawn scaled into the cell; an unregistered item or a null
				// icon draws nothing.
				Icon icnTmp = GetIcon((Component)sender);
				if(icnTmp != null)
				{
					gfx.DrawIcon(icnTmp, rctOrigBounds);
				}
			}
		}
		#endregion
	}
}
