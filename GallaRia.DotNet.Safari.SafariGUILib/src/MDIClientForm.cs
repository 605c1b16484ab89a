/*
 * A borderless form used as an MDI child that takes its bounds from its owner. Handlers attached
 * to GetDimensions fill in a rectangle, and setDimensions applies it when the form loads and again
 * each time the MDI parent resizes.
 */
namespace GallaRia.DotNet.Safari.SafariGUILib 
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Handlers report the desired client bounds through the out parameter.
	/// </summary>
	public delegate void MDIClientGetDimensionsHandler(out Rectangle rctClientDims);

	#region Class Summary
	/// <summary>
	/// Represents the MDIClient form with custom dimensions as per the desired width and height.
	/// </summary> 
	/// <version>
	/// 1.0.0
	/// </version>
	#endregion
	public class MDIClientForm : Form
	{
		#region Member variables
		private MDIClientGetDimensionsHandler			m_mdicghGetDimensions;
		#endregion

		#region Constructor
		public MDIClientForm()
		{
			this.FormBorderStyle	= FormBorderStyle.None;
			this.Height				= this.Width = 100;
            // Turns off font-based automatic scaling so the supplied bounds are applied unchanged.
            this.AutoScale          = false;
		}
		#endregion

		#region Overridden Methods
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// MdiParent must be assigned before the form loads, or neither the initial bounds nor
			// the resize tracking are set up.
			if(this.MdiParent != null)
			{
				this.MdiParent.Resize	+= new EventHandler(this.MdiParent_Resize);

				if(this.m_mdicghGetDimensions != null)
				{
					Rectangle rctClientDims;

					// With several handlers attached, the rectangle written by the last one
					// invoked is the one applied.
					this.m_mdicghGetDimensions(out rctClientDims);
					this.setDimensions(rctClientDims);
				}
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			if(this.MdiParent != null)
				this.MdiParent.Resize	-= new EventHandler(this.MdiParent_Resize);
		}
		#endregion

		#region Custom Methods
		private void setDimensions(Rectangle rctClientDims)
		{
			// A rectangle with zero or negative width or height is ignored, and the current bounds
			// stay.
			if(rctClientDims.Height > 0 && rctClientDims.Width > 0)
			{
				this.Top	= rctClientDims.Y;
				this.Left	= rctClientDims.X;
				this.Width  = rctClientDims.Width;
				this.Height	= rctClientDims.Height;
			}
		}
		#endregion
		#region Events
		/// <summary>
		/// An event that is called when the dimensions of the client is required.
		/// </summary>
		public event MDIClientGetDimensionsHandler GetDimensions
		{
			add
			{
				this.m_mdicghGetDimensions += value;
			}
			remove
			{
				this.m_mdicghGetDimensions -= value;
			}
		}
		#endregion

		#region Event Handlers
		private void MdiParent_Resize(object sender, EventArgs e)
		{
			if(this.m_mdicghGetDimensions != null)
			{
				Rectangle rctClientDims;

				this.m_mdicghGetDimensions(out rctClientDims);
				this.setDimensions(rctClientDims);
			}
		}
		#endregion
	}
}
