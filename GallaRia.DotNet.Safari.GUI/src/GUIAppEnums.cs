namespace GallaRia.DotNet.Safari.GUI
{
	public enum ZMEdition
	{
		Professional,
		Standard,
		OEM,
		Custom_CallaBex,
		StandardForCloud,
		// Editions the code tests for that the installer never writes (it writes 0 to 4)
		Enterprise,
		Laptop_GC,
		Express,
		Free,
		iMobile,
		Client
	}

	public enum OEMCard
	{
		None,
		LightSpeed
	}

	public enum ExternalApplications
	{
		VPN = 1,
		Intranet,
		Web,
		IM,
		Email,
		Custom
	}
	
	public enum UserAction
	{
		NewCreate,
		EditUpdate,
		View
	}

	public enum DeviceSwitchingState
	{
		None,
		Enabling,
		Disabling
	}

	public enum TrialExpiryStatus
	{
		None,
		OnlinePurchaseBegan,
		OperationCancelled,
		TrialUpgradeSuccess,
		TrialUpgradeFailure
	}

	public enum CriticalMsgStatus
	{
		None,
		DeviceRemove,
		DeviceRemoveDone,
		DeviceAdd,
		DeviceAddDone
	}

	// intDisplayType of frmAutoUpdate.ShowForm: 1 shows the downloaded-updates message
	public enum enAutoUpdateUIStatus
	{
		UpdateDownLoaded = 1
	}

	// intDisplayType of frmDownLoads.ShowForm
	public enum enDownLoadUIStatus
	{
		DownLoadUpdates = 0
	}
}
