namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Enumerates the possible states of the RoundForm.
	/// </summary>
	public enum RoundFormState
	{
		/// <summary>The RoundForm is in the normal state.</summary>
		Normal,
		
		/// <summary>The RoundForm is in semi minimized state. Only the caption of the form is visible.</summary>
		SemiMinimized,
		
		/// <summary>The RoundForm is minimized. Neither the caption nor the body is visible.</summary>
		Minimized,

		/// <summary>The RoundForm floats apart from its usual place.</summary>
		Floating
	}
	/// <summary>
	/// The delegate to define the signature of the event handler for the StateChanged event of the RoundForm class.
	/// </summary>
	/// <param name="enState">The current state of the RoundForm.</param>
	public delegate void RoundFormStateChangedHandler(RoundFormState enState);
}
