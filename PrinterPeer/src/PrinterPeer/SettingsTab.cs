namespace PrinterPeer
{
	/// <summary>
	/// The page frmSettings keeps; tabNone keeps the option pages.
	/// </summary>
	public enum SettingsTab
	{
		tabNone,
		tabPrinters,
		tabUsers,
		tabAlerts
	}
}
