/*
 * Event data for a flat text box on a data grid cell. It carries the cell's font, its row and
 * column, a prefix space count and a border colour. The constructor sets every value except the
 * border colour, which starts empty. Every property can be reassigned afterwards.
 */
using System;
using System.Drawing;

namespace GallaRia.DotNet.Safari.GUI
{
    public class DataGridFlatTextBoxEventArgs : System.EventArgs
    {
        private System.Drawing.Font m_fntCell;
        private int m_intRow;
        private int m_intCol;
        private int m_intSpace;
        private System.Drawing.Color m_clrBorder;
        public System.Drawing.Font CellFont
        {
            get
            {
                return m_fntCell;
            }
            set
            {
                m_fntCell = value;
            }
        }

        public int Row
        {
            get
            {
                return m_intRow;
            }
            set
            {
                m_intRow = value;
            }
        }

        public int Col
        {
            get
            {
                return m_intCol;
            }
            set
            {
                m_intCol = value;
            }
        }

        /// <summary>
        /// Holds the intSpace constructor value unchanged, with no unit or range enforced.
        /// </summary>
        public int PrefixSpace
        {
            get
            {
                return m_intSpace;
            }
            set
            {
                m_intSpace = value;
            }
        }

        public System.Drawing.Color BorderColor
        {
            get
            {
                return m_clrBorder;
            }
            set
            {
                m_clrBorder = value;
            }
        }

        public DataGridFlatTextBoxEventArgs(Font fntCell, int intRow, int intCol, int intSpace)
        {
            m_fntCell = fntCell;
            m_intRow = intRow;
            m_intCol = intCol;
            m_intSpace = intSpace;
            // Color.Empty means no border colour has been chosen yet; a reader can test IsEmpty
            // before using the colour.
            m_clrBorder = System.Drawing.Color.Empty;
        }

    }

}
