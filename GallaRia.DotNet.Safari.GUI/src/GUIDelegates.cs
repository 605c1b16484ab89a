/*
 * Declares delegate types used across the GUI for callbacks and asynchronous calls. They carry
 * only signatures; the methods bound to them supply the behaviour.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Ras = GallaRia.DotNet.Safari.Management.Ras;
using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Management.Ras;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.GUI
{
	public delegate void VoidDelegate();
	public delegate void WiFiDBLoadDelegate(string strPath, bool blnEncrypt);
	
	/// <summary>
	/// Callers receive a Hashtable result and three out strings, and the method bound to the
	/// delegate decides what they contain.
	/// </summary>
	public delegate Hashtable WiFiAsyncProcDelegate(WiFiDBUtil.BinaryDataTable objBDT, 
													string strKeyColName,  string strValColName1, string strValColName2,
													out string strKeyCol, out string strValCol1, out string strValCol2);
	
	public delegate void RASConnectionStateChangeHandler(RASCONNSTATE enState);
		
	// Delegate used for filling FlexComboBox
	internal delegate void ComboFillDelegate(FlexComboBox cmbSource);
	// Delegate used for selecting row in Combo Column
	// of DataGridFlatTextBox
	internal delegate void ComboControlSelectDelegate(int intRow, int intCol,out bool blnCombo,
				TextBox txtSelect);

	public delegate void AsnycProcDelegate();

}
