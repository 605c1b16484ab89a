/*
 * Holds one list entry's display text, value and image. ToString, which list controls call for
 * display, returns the stored text unless a display delegate is set. In that case it returns the
 * delegate's result for this item, and falls back to the stored text if the delegate throws.
 */
using System;
using System.Drawing;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	public class FlexListItem
	{
		private string m_strText;
		private string m_strValue;
		private Image  m_imgItem;
		private showItemDelegate m_delShowItem;

		public string ItemText
		{
			get{return m_strText;}
			set{m_strText = value;}
		}
		
		public string ItemValue
		{
			get{return m_strValue;}
			set{m_strValue= value;}
		}

		public Image ItemImage
		{
			get { return m_imgItem;}
			set { m_imgItem = value;}
		}

		public override string ToString()
		{
			if (m_delShowItem == null) return m_strText;
			try
			{
				return DisplayItemMethod(this);
			}
			catch(Exception)
			{
				return m_strText;
			}
		}

		public showItemDelegate DisplayItemMethod
		{
			get {return m_delShowItem;}
			set {m_delShowItem = value;}
		}

		public FlexListItem()
		{
			m_strText = "";
			m_strValue= "";
			m_imgItem = null;
		}

		public FlexListItem(string strText,string strValue) : this(strText, strValue, null)
		{
		}

		public FlexListItem(string strText,string strValue, Image imgItem)
		{
			m_strText = strText;
			m_strValue= strValue;
			m_imgItem = imgItem;
		}
	}
}
