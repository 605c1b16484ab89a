/*
 * Stand-in for Crownwood.DotNetMagic (a third-party WinForms library not available here): the
 * tab control the GUI uses. A TabControl draws a row of tabs, one per TabPage, with each page's
 * Title, at its top (PositionTop) or bottom, and shows the selected page below them; a click on a
 * tab selects its page and raises SelectionChanged. A tab shows its page's ToolTip under the
 * pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
	/// <summary>
	/// A tab strip control: adding pages through TabPageCollection hides each page, makes it a
	/// child of the control, then selects a page that set Selected beforehand, else the pending
	/// SelectedIndex or the first page. Selecting shows only the chosen page and raises
	/// SelectionChanged with the old and new page. Tab rectangles are measured from the titles on
	/// every paint and hit test, laid left to right from x 2, and each page fills the area beside
	/// the strip.
	/// </summary>
	public delegate void SelectTabHandler(TabControl sender, TabPage oldPage, TabPage newPage);

	public class TabPage : Panel
	{
		public enum Property
		{
			Title,
			ToolTip,
			Selected
		}

		public delegate void PropChangeHandler(TabPage page, Property prop, object oldValue);

		private string m_strTitle = "";
		private string m_strToolTip = "";
		private bool m_blnSelected;
		private Color m_clrInactiveBack = Color.Empty;
		private Color m_clrInactiveTextBack = Color.Empty;
		private Color m_clrInactiveText = Color.Empty;
		private Color m_clrSelectBack = Color.Empty;
		private Color m_clrSelectTextBack = Color.Empty;
		private Color m_clrSelectText = Color.Empty;

		public event PropChangeHandler PropertyChanged;

		private void changed(Property prop, object oldValue)
		{
			if (this.Parent is TabControl) this.Parent.Invalidate();
			if (PropertyChanged != null) PropertyChanged(this, prop, oldValue);
		}

		public string Title
		{
			get { return m_strTitle; }
			set { string strOld = m_strTitle; m_strTitle = value; changed(Property.Title, strOld); }
		}

		public string ToolTip
		{
			get { return m_strToolTip; }
			set { string strOld = m_strToolTip; m_strToolTip = value; changed(Property.ToolTip, strOld); }
		}

		/// <summary>True for the page its TabControl shows; setting it true selects the page.</summary>
		public bool Selected
		{
			get { return this.Parent is TabControl ? ((TabControl)this.Parent).SelectedTab == this : m_blnSelected; }
			set
			{
				bool blnOld = this.Selected;
				m_blnSelected = value;
				if (value && this.Parent is TabControl) ((TabControl)this.Parent).SelectedTab = this;
				if (blnOld != value) changed(Property.Selected, blnOld);
			}
		}

		/// <summary>Colours of the tab; Color.Empty takes the control's own.</summary>
		public Color InactiveBackColor { get { return m_clrInactiveBack; } set { m_clrInactiveBack = value; changed(Property.Title, null); } }
		public Color InactiveTextBackColor { get { return m_clrInactiveTextBack; } set { m_clrInactiveTextBack = value; changed(Property.Title, null); } }
		public Color InactiveTextColor { get { return m_clrInactiveText; } set { m_clrInactiveText = value; changed(Property.Title, null); } }
		public Color SelectBackColor { get { return m_clrSelectBack; } set { m_clrSelectBack = value; changed(Property.Title, null); } }
		public Color SelectTextBackColor { get { return m_clrSelectTextBack; } set { m_clrSelectTextBack = value; changed(Property.Title, null); } }
		public Color SelectTextColor { get { return m_clrSelectText; } set { m_clrSelectText = value; changed(Property.Title, null); } }

		/// <summary>Whether the page asked to be selected before it was added.</summary>
		internal bool WantsSelection
		{
			get { return m_blnSelected; }
		}
	}

	public class TabPageCollection : IEnumerable
	{
		private TabControl m_objOwner;
		private List<TabPage> m_lstPages = new List<TabPage>();

		internal TabPageCollection(TabControl objOwner)
		{
			m_objOwner = objOwner;
		}

		public TabPage Add(TabPage value)
		{
			m_lstPages.Add(value);
			m_objOwner.pagesAdded(new TabPage[] { value });
			return value;
		}

		public void AddRange(TabPage[] values)
		{
			m_lstPages.AddRange(values);
			m_objOwner.pagesAdded(values);
		}

		public int Count
		{
			get { return m_lstPages.Count; }
		}

		public TabPage this[int index]
		{
			get { return m_lstPages[index]; }
		}

		public int IndexOf(TabPage value)
		{
			return m_lstPages.IndexOf(value);
		}

		public IEnumerator GetEnumerator()
		{
			return m_lstPages.GetEnumerator();
		}
	}

	public class TabControl : Control
	{
		private TabPageCollection m_colPages;
		private TabPage m_pgSelected;
		private int m_intPendingIndex = -1;
		private bool m_blnPositionTop;
		private bool m_blnShowArrows;
		private bool m_blnIDEPixelArea;
		private bool m_blnDragOverSelect;
		private System.Windows.Forms.ToolTip m_ttTabs = new System.Windows.Forms.ToolTip();
		private TabPage m_pgToolTip;

		public event SelectTabHandler SelectionChanged;

		public TabControl()
		{
			m_colPages = new TabPageCollection(this);
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		public TabPageCollection TabPages
		{
			get { return m_colPages; }
		}

		public bool PositionTop
		{
			get { return m_blnPositionTop; }
			set { m_blnPositionTop = value; this.PerformLayout(); this.Invalidate(); }
		}

		/// <summary>
		/// In this stub the flag is only stored and no scroll arrows are ever drawn, whereas the
		/// DotNetMagic control shows arrows to scroll through tabs that do not fit.
		/// </summary>
		public bool ShowArrows
		{
			get { return m_blnShowArrows; }
			set { m_blnShowArrows = value; }
		}

		public bool IDEPixelArea
		{
			get { return m_blnIDEPixelArea; }
			set { m_blnIDEPixelArea = value; }
		}

		/// <summary>
		/// Only stored here, so dragging over a tab never selects it, as it does in DotNetMagic
		/// when this is set.
		/// </summary>
		public bool DragOverSelect
		{
			get { return m_blnDragOverSelect; }
			set { m_blnDragOverSelect = value; }
		}

		public TabPage SelectedTab
		{
			get { return m_pgSelected; }
			set
			{
				if (value == m_pgSelected || m_colPages.IndexOf(value) < 0) return;
				select(value);
			}
		}

		/// <summary>Index of the selected page, -1 for none; an index set before the pages are added is used once they are.</summary>
		public int SelectedIndex
		{
			get { return m_pgSelected == null ? -1 : m_colPages.IndexOf(m_pgSelected); }
			set
			{
				if (value >= 0 && value < m_colPages.Count) SelectedTab = m_colPages[value];
				else m_intPendingIndex = value;
			}
		}
		#endregion

		private void select(TabPage pgNew)
		{
			TabPage pgOld = m_pgSelected;

			m_pgSelected = pgNew;
			foreach (TabPage pg in m_colPages)
				pg.Visible = pg == pgNew;
			this.Invalidate();
			if (SelectionChanged != null) SelectionChanged(this, pgOld, pgNew);
		}

		internal void pagesAdded(TabPage[] arrPages)
		{
			TabPage pgSelect = null;

			foreach (TabPage pg in arrPages)
			{
				pg.Visible = false;
				this.Controls.Add(pg);
				if (pg.WantsSelection) pgSelect = pg;
			}
			this.PerformLayout();

			if (pgSelect != null)
				select(pgSelect);
			else if (m_pgSelected == null && m_colPages.Count > 0)
				select(m_colPages[m_intPendingIndex >= 0 && m_intPendingIndex < m_colPages.Count ? m_intPendingIndex : 0]);
			else
				this.Invalidate();
		}

		private int getTabsHeight()
		{
			return this.Font.Height + 8;
		}

		/// <summary>The tab rectangles, in page order.</summary>
		private Rectangle[] getTabRects(Graphics grx)
		{
			Rectangle[] arrRects = new Rectangle[m_colPages.Count];
			int intX = 2;
			int intY = m_blnPositionTop ? 0 : this.ClientSize.Height - getTabsHeight();

			for (int i = 0; i < m_colPages.Count; i++)
			{
				int intWidth = (int)grx.MeasureString(m_colPages[i].Title, this.Font).Width + 16;
				arrRects[i] = new Rectangle(intX, intY, intWidth, getTabsHeight());
				intX += intWidth;
			}
			return arrRects;
		}

		private int tabAt(Point pt)
		{
			using (Graphics grx = this.CreateGraphics())
			{
				Rectangle[] arrRects = getTabRects(grx);
				for (int i = 0; i < arrRects.Length; i++)
					if (arrRects[i].Contains(pt)) return i;
			}
			return -1;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			int intTabs = getTabsHeight();
			Rectangle rctPage = new Rectangle(0, m_blnPositionTop ? intTabs : 0, this.ClientSize.Width, Math.Max(0, this.ClientSize.Height - intTabs));

			foreach (TabPage pg in m_colPages)
				pg.Bounds = rctPage;
			base.OnLayout(levent);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grx = e.Graphics;
			Rectangle[] arrRects = getTabRects(grx);
			StringFormat strfrmt = new StringFormat(StringFormatFlags.NoWrap);

			strfrmt.Alignment = StringAlignment.Center;
			strfrmt.LineAlignment = StringAlignment.Center;
			strfrmt.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

			using (Brush brs = new SolidBrush(this.BackColor))
				grx.FillRectangle(brs, this.ClientRectangle);

			for (int i = 0; i < arrRects.Length; i++)
			{
				TabPage pg = m_colPages[i];
				bool blnSel = pg == m_pgSelected;
				Color clrBack = blnSel ? (pg.SelectBackColor != Color.Empty ? pg.SelectBackColor : pg.BackColor)
					: (pg.InactiveBackColor != Color.Empty ? pg.InactiveBackColor : SystemColors.Control);
				Color clrTextBack = blnSel ? pg.SelectTextBackColor : pg.InactiveTextBackColor;
				Color clrText = blnSel ? (pg.SelectTextColor != Color.Empty ? pg.SelectTextColor : this.ForeColor)
					: (pg.InactiveTextColor != Color.Empty ? pg.InactiveTextColor : SystemColors.GrayText);
				Rectangle rct = arrRects[i];

				using (Brush brs = new SolidBrush(clrBack))
					grx.FillRectangle(brs, rct);
				if (clrTextBack != Color.Empty)
					using (Brush brs = new SolidBrush(clrTextBack))
						grx.FillRectangle(brs, Rectangle.Inflate(rct, -3, -3));
				using (Brush brs = new SolidBrush(clrText))
					grx.DrawString(pg.Title, this.Font, brs, rct, strfrmt);
				grx.DrawRectangle(SystemPens.ControlDark, rct.X, rct.Y, rct.Width - 1, rct.Height - (blnSel ? 0 : 1));
			}
			strfrmt.Dispose();

			// The line between the tabs and the page, open under the selected tab.
			int intLine = m_blnPositionTop ? getTabsHeight() - 1 : this.ClientSize.Height - getTabsHeight();
			grx.DrawLine(SystemPens.ControlDark, 0, intLine, this.ClientSize.Width, intLine);
			if (m_pgSelected != null)
				using (Pen pen = new Pen(m_pgSelected.BackColor))
				{
					Rectangle rct = arrRects[m_colPages.IndexOf(m_pgSelected)];
					grx.DrawLine(pen, rct.X + 1, intLine, rct.Right - 2, intLine);
				}
			base.OnPaint(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			int intIndex = tabAt(new Point(e.X, e.Y));

			if (e.Button == MouseButtons.Left && intIndex >= 0) SelectedTab = m_colPages[intIndex];
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			int intIndex = tabAt(new Point(e.X, e.Y));
			TabPage pg = intIndex >= 0 ? m_colPages[intIndex] : null;

			if (pg != m_pgToolTip)
			{
				m_pgToolTip = pg;
				m_ttTabs.SetToolTip(this, pg == null ? null : pg.ToolTip);
			}
			base.OnMouseMove(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.PerformLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) m_ttTabs.Dispose();
			base.Dispose(disposing);
		}
	}
}
