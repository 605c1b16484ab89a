namespace GallaRia.DotNet.Safari.GUI
{
	public enum ZMEdition
	{
		Professional,
		Standard,
		OEM,
		Custom_CallaBex,
		StandardForCloud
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
}
