/*
 * What a timed DisplayMessage dialog hands to its one-shot timer callback: the dialog to close and
 * the timer itself, so the callback can stop and dispose it.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	public class TimerState
	{
		public GallaRia.DotNet.Safari.SafariGUILib.RoundForm TimerForm;
		public System.Threading.Timer TimerOriginator;
	}
}
