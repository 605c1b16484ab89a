/*
 * Stand-in for AxSHDocVw.AxWebBrowser, the Windows Forms wrapper of the Internet Explorer ActiveX
 * browser control, which does not exist under Mono on Linux. It carries only the members the GUI
 * calls: the designer's OcxState and ISupportInitialize, and Navigate. It does not render the page:
 * it keeps the address it was sent to and paints that address as plain text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private AxHost.State ocxState;
		private string locationURL = "";

		/// <summary>Persisted control state from the form's resources; kept as given.</summary>
		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		/// <summary>The address last passed to Navigate.</summary>
		public string LocationURL
		{
			get { return locationURL; }
		}

		public void BeginInit() {}

		public void EndInit() {}

		/// <summary>Goes to the given address; the optional arguments are ignored as the control ignores null ones.</summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			locationURL = URL;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, locationURL, Font, ClientRectangle, ForeColor,
				TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak);
		}
	}
}
