/*
 * Stand-in for NwtSetup.dll, the modem maker's driver setup helper, built into libzwin32.so.
 * NwtUninstallDriver removes the Windows driver of a hardware ID; no Windows driver is ever
 * installed on this machine, so there is nothing to remove and it reports success.
 */
int NwtUninstallDriver(const char *hardwareId)
{
	(void)hardwareId;
	return 1;
}
