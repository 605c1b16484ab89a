namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for MsgWaitIndication.
	/// </summary>
	public enum MsgWaitIndication {
		VoiceMailWaiting = 0,
		FaxWaiting,
		EmailWaiting,
		OtherMsgWaiting
	}
}
