/*
 * A DataGrid that, while DisableTAB is true (the default), reports Tab key-down and sys-key-down
 * messages as already handled, so the base grid never processes them.
 */
using System.Windows.Forms;

namespace GallaRia.DotNet.Safari.GUI
{
	internal class CustomDataGrid : DataGrid
	{
		private bool m_DisableTAB = true;
		public bool DisableTAB
		{
			get
			{
				return m_DisableTAB;
			}
			set
			{
				m_DisableTAB = value;
			}
		}
		public CustomDataGrid()
		{
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			const int WM_KEYDOWN = 256; 
			const int WM_SYSKEYDOWN = 260; 
			if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
			{
				switch(msg.WParam.ToInt32())
				{
					case 9:
						// With DisableTAB false this returns false, leaving Tab to normal key
						// routing while still skipping the base grid's command-key handling.
						return m_DisableTAB;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
