/*
 * Stand-in for Crownwood.DotNetMagic (a third-party WinForms library not available here): the
 * menu types the GUI uses, built on WinForms ToolStrip menus. A MenuCommand holds the text,
 * state and sub-commands of one entry; a MenuControl shows its commands as a menu bar and a
 * PopupMenu shows them as a context menu at a screen point. Each drop-down raises its command's
 * PopupStart and is then filled from the command's current MenuCommands, so sub-commands may be
 * changed at any time; choosing a command without sub-commands raises its Click. A command whose
 * text is "-" is a separator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Menus
{
	public delegate void CommandHandler(MenuCommand item);

	/// <summary>How drop-downs appear; the stand-in uses the system's way.</summary>
	public enum Animation
	{
		System
	}

	public class MenuCommand : Component
	{
		private string m_strText = "";
		private string m_strDescription = "";
		private bool m_blnBold;
		private bool m_blnVisible = true;
		private bool m_blnEnabled = true;
		private bool m_blnChecked;
		private bool m_blnRadioCheck;
		private ImageList m_imglImages;
		private int m_intImageIndex = -1;
		private object m_objTag;
		private MenuCommandCollection m_colCommands = new MenuCommandCollection();

		public event EventHandler Click;
		public event CommandHandler PopupStart;

		/// <summary>Raised when a property that changes how the command is shown changes.</summary>
		internal event EventHandler Changed;

		public MenuCommand()
		{
		}

		public MenuCommand(string text)
		{
			m_strText = text;
		}

		public MenuCommand(string text, ImageList imageList, int imageIndex)
		{
			m_strText = text;
			m_imglImages = imageList;
			m_intImageIndex = imageIndex;
		}

		private void changed()
		{
			if (Changed != null) Changed(this, EventArgs.Empty);
		}

		public string Text
		{
			get { return m_strText; }
			set { m_strText = value; changed(); }
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		public bool IsBold
		{
			get { return m_blnBold; }
			set { m_blnBold = value; changed(); }
		}

		public bool Visible
		{
			get { return m_blnVisible; }
			set { m_blnVisible = value; changed(); }
		}

		public bool Enabled
		{
			get { return m_blnEnabled; }
			set { m_blnEnabled = value; changed(); }
		}

		public bool Checked
		{
			get { return m_blnChecked; }
			set { m_blnChecked = value; changed(); }
		}

		/// <summary>A checked radio command shows a dot instead of a tick.</summary>
		public bool RadioCheck
		{
			get { return m_blnRadioCheck; }
			set { m_blnRadioCheck = value; changed(); }
		}

		public ImageList ImageList
		{
			get { return m_imglImages; }
			set { m_imglImages = value; changed(); }
		}

		public int ImageIndex
		{
			get { return m_intImageIndex; }
			set { m_intImageIndex = value; changed(); }
		}

		public object Tag
		{
			get { return m_objTag; }
			set { m_objTag = value; }
		}

		public MenuCommandCollection MenuCommands
		{
			get { return m_colCommands; }
		}

		public void PerformClick()
		{
			if (Click != null) Click(this, EventArgs.Empty);
		}

		internal void OnPopupStart()
		{
			if (PopupStart != null) PopupStart(this);
		}
	}

	public class MenuCommandCollection : IEnumerable
	{
		private List<MenuCommand> m_lstCommands = new List<MenuCommand>();

		/// <summary>Raised when commands are added or removed.</summary>
		internal event EventHandler Changed;

		private void changed()
		{
			if (Changed != null) Changed(this, EventArgs.Empty);
		}

		public MenuCommand Add(MenuCommand value)
		{
			m_lstCommands.Add(value);
			changed();
			return value;
		}

		public void AddRange(MenuCommand[] values)
		{
			m_lstCommands.AddRange(values);
			changed();
		}

		public void Insert(int index, MenuCommand value)
		{
			m_lstCommands.Insert(index, value);
			changed();
		}

		public void Clear()
		{
			m_lstCommands.Clear();
			changed();
		}

		public bool Contains(MenuCommand value)
		{
			return m_lstCommands.Contains(value);
		}

		public int Count
		{
			get { return m_lstCommands.Count; }
		}

		public MenuCommand this[int index]
		{
			get { return m_lstCommands[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_lstCommands.GetEnumerator();
		}
	}

	/// <summary>
	/// Makes and updates the ToolStrip items that show MenuCommands, for MenuControl and PopupMenu.
	/// </summary>
	internal class CommandItems
	{
		private CommandHandler m_delSelected;
		private Dictionary<MenuCommand, ToolStripItem> m_dicItems = new Dictionary<MenuCommand, ToolStripItem>();

		/// <summary>The command chosen last, for PopupMenu.TrackPopup.</summary>
		internal MenuCommand Chosen;

		internal CommandItems(CommandHandler delSelected)
		{
			m_delSelected = delSelected;
		}

		/// <summary>Replaces the items of colItems by items for the commands in colCommands.</summary>
		internal void fill(ToolStripItemCollection colItems, MenuCommandCollection colCommands)
		{
			foreach (ToolStripItem objItem in colItems)
				if (objItem.Tag is MenuCommand) forget((MenuCommand)objItem.Tag);
			colItems.Clear();
			foreach (MenuCommand objCommand in colCommands)
				colItems.Add(createItem(objCommand));
		}

		private void forget(MenuCommand objCommand)
		{
			objCommand.Changed -= new EventHandler(command_Changed);
			objCommand.MenuCommands.Changed -= new EventHandler(subCommands_Changed);
			m_dicItems.Remove(objCommand);
		}

		private ToolStripItem createItem(MenuCommand objCommand)
		{
			ToolStripItem objItem;

			forget(objCommand);
			if (objCommand.Text == "-")
				objItem = new ToolStripSeparator();
			else
			{
				ToolStripMenuItem objMenuItem = new ToolStripMenuItem();
				objMenuItem.Click += new EventHandler(item_Click);
				objMenuItem.MouseEnter += new EventHandler(item_MouseEnter);
				objMenuItem.DropDownOpening += new EventHandler(item_DropDownOpening);
				objItem = objMenuItem;
			}
			objItem.Tag = objCommand;
			m_dicItems[objCommand] = objItem;
			objCommand.Changed += new EventHandler(command_Changed);
			objCommand.MenuCommands.Changed += new EventHandler(subCommands_Changed);
			apply(objItem, objCommand);
			return objItem;
		}

		/// <summary>Shows the command's state on its item.</summary>
		private void apply(ToolStripItem objItem, MenuCommand objCommand)
		{
			objItem.Visible = objCommand.Visible;
			if (!(objItem is ToolStripMenuItem)) return;

			ToolStripMenuItem objMenuItem = (ToolStripMenuItem)objItem;
			objMenuItem.Text = objCommand.Text;
			objMenuItem.Enabled = objCommand.Enabled;
			objMenuItem.Checked = objCommand.Checked && !objCommand.RadioCheck;
			objMenuItem.Image = null;
			if (objCommand.Checked && objCommand.RadioCheck)
				objMenuItem.Image = radioImage();
			else if (objCommand.ImageList != null && objCommand.ImageIndex >= 0 && objCommand.ImageIndex < objCommand.ImageList.Images.Count)
				objMenuItem.Image = objCommand.ImageList.Images[objCommand.ImageIndex];
			objMenuItem.Font = objCommand.IsBold ? new Font(objMenuItem.Font, FontStyle.Bold) : null;

			// A command with sub-commands gets a placeholder, so the item shows its arrow; the
			// real items are made when the drop-down opens.
			if (objCommand.MenuCommands.Count > 0 && objMenuItem.DropDownItems.Count == 0)
				objMenuItem.DropDownItems.Add(new ToolStripMenuItem());
			else if (objCommand.MenuCommands.Count == 0 && objMenuItem.DropDownItems.Count > 0)
				fill(objMenuItem.DropDownItems, objCommand.MenuCommands);
		}

		private static Image radioImage()
		{
			Bitmap bmp = new Bitmap(16, 16);
			using (Graphics grx = Graphics.FromImage(bmp))
			{
				grx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				grx.FillEllipse(SystemBrushes.MenuText, 5, 5, 6, 6);
			}
			return bmp;
		}

		private void command_Changed(object sender, EventArgs e)
		{
			ToolStripItem objItem;
			if (m_dicItems.TryGetValue((MenuCommand)sender, out objItem))
				apply(objItem, (MenuCommand)sender);
		}

		private void subCommands_Changed(object sender, EventArgs e)
		{
			foreach (KeyValuePair<MenuCommand, ToolStripItem> objPair in m_dicItems)
				if (objPair.Key.MenuCommands == sender)
				{
					ToolStripMenuItem objMenuItem = objPair.Value as ToolStripMenuItem;
					if (objMenuItem == null) return;
					if (objMenuItem.DropDown.Visible)
						fill(objMenuItem.DropDownItems, objPair.Key.MenuCommands);
					else
						apply(objMenuItem, objPair.Key);
					return;
				}
		}

		private void item_DropDownOpening(object sender, EventArgs e)
		{
			ToolStripMenuItem objMenuItem = (ToolStripMenuItem)sender;
			MenuCommand objCommand = (MenuCommand)objMenuItem.Tag;

			objCommand.OnPopupStart();
			fill(objMenuItem.DropDownItems, objCommand.MenuCommands);
		}

		private void item_Click(object sender, EventArgs e)
		{
			MenuCommand objCommand = (MenuCommand)((ToolStripItem)sender).Tag;

			if (objCommand.MenuCommands.Count == 0 && objCommand.Enabled)
			{
				Chosen = objCommand;
				objCommand.PerformClick();
			}
		}

		private void item_MouseEnter(object sender, EventArgs e)
		{
			if (m_delSelected != null) m_delSelected((MenuCommand)((ToolStripItem)sender).Tag);
		}
	}

	/// <summary>
	/// A menu bar showing MenuCommands; each command's sub-commands drop down from it.
	/// </summary>
	public class MenuControl : MenuStrip
	{
		private MenuCommandCollection m_colCommands = new MenuCommandCollection();
		private CommandItems m_objItems;
		private bool m_blnAllowLayered;
		private Animation m_enAnimateStyle;
		private int m_intAnimateTime;
		private Direction m_enDirection;
		private Color m_clrHighlightText = SystemColors.MenuText;
		private Color m_clrItemBack = Color.Empty;
		private Color m_clrLeftBar = Color.Empty;
		private Color m_clrSelItemBack = Color.Empty;
		private Form m_frmMdiContainer;
		private VisualStyle m_enStyle;
		private bool m_blnUseCustomColors;

		/// <summary>Raised when the pointer moves onto a command.</summary>
		public event CommandHandler Selected;

		public MenuControl()
		{
			m_objItems = new CommandItems(new CommandHandler(onSelected));
			m_colCommands.Changed += new EventHandler(commands_Changed);
			this.Dock = DockStyle.Top;
		}

		private void onSelected(MenuCommand objCommand)
		{
			if (Selected != null) Selected(objCommand);
		}

		private void commands_Changed(object sender, EventArgs e)
		{
			m_objItems.fill(this.Items, m_colCommands);
			applyColors();
		}

		public MenuCommandCollection MenuCommands
		{
			get { return m_colCommands; }
		}

		public bool AllowLayered
		{
			get { return m_blnAllowLayered; }
			set { m_blnAllowLayered = value; }
		}

		public Animation AnimateStyle
		{
			get { return m_enAnimateStyle; }
			set { m_enAnimateStyle = value; }
		}

		public int AnimateTime
		{
			get { return m_intAnimateTime; }
			set { m_intAnimateTime = value; }
		}

		public Direction Direction
		{
			get { return m_enDirection; }
			set { m_enDirection = value; }
		}

		public Form MdiContainer
		{
			get { return m_frmMdiContainer; }
			set { m_frmMdiContainer = value; }
		}

		public VisualStyle Style
		{
			get { return m_enStyle; }
			set { m_enStyle = value; }
		}

		/// <summary>With UseCustomColors the colour properties below are used for the bar's items.</summary>
		public bool UseCustomColors
		{
			get { return m_blnUseCustomColors; }
			set { m_blnUseCustomColors = value; applyColors(); }
		}

		public Color HighlightTextColor
		{
			get { return m_clrHighlightText; }
			set { m_clrHighlightText = value; applyColors(); }
		}

		public Color ItemBackColor
		{
			get { return m_clrItemBack; }
			set { m_clrItemBack = value; applyColors(); }
		}

		public Color LeftBarColor
		{
			get { return m_clrLeftBar; }
			set { m_clrLeftBar = value; }
		}

		public Color SelItemBackColor
		{
			get { return m_clrSelItemBack; }
			set { m_clrSelItemBack = value; }
		}

		private void applyColors()
		{
			if (!m_blnUseCustomColors) return;
			foreach (ToolStripItem objItem in this.Items)
			{
				if (m_clrItemBack != Color.Empty) objItem.BackColor = m_clrItemBack;
				if (m_clrHighlightText != Color.Empty) objItem.ForeColor = m_clrHighlightText;
			}
		}
	}

	/// <summary>
	/// A context menu of MenuCommands, shown at a screen point by TrackPopup.
	/// </summary>
	public class PopupMenu
	{
		private MenuCommandCollection m_colCommands = new MenuCommandCollection();

		public MenuCommandCollection MenuCommands
		{
			get { return m_colCommands; }
		}

		public MenuCommand TrackPopup(Point screenPos)
		{
			return TrackPopup(screenPos, false);
		}

		/// <summary>
		/// Shows the menu at screenPos and returns when it closes, with the command chosen (whose
		/// Click has been raised), or null. With selectFirst the first command is highlighted.
		/// </summary>
		public MenuCommand TrackPopup(Point screenPos, bool selectFirst)
		{
			CommandItems objItems = new CommandItems(null);

			using (ContextMenuStrip cms = new ContextMenuStrip())
			{
				objItems.fill(cms.Items, m_colCommands);
				cms.Show(screenPos);
				if (selectFirst && cms.Items.Count > 0) cms.Items[0].Select();
				while (cms.Visible)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
				objItems.fill(cms.Items, new MenuCommandCollection());
			}
			return objItems.Chosen;
		}
	}
}
