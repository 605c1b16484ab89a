/*
 * Defines copies of the Win32 SYSTEMTIME and SYSTEM_INFO structures with matching memory layout
 * for platform calls. GetSystemInfo fills SYSTEM_INFO, and SysInfo reads its processor fields.
 */
namespace GallaRia.DotNet.Safari.Security
{
	using System;
	using System.Runtime.InteropServices;

	#region System information structures

#region SystemTime
[StructLayout(LayoutKind.Sequential)]
public struct SYSTEMTIME

{
	/// <summary>
	/// Each field is marshalled as an unsigned 16-bit value but held as a signed short, so a value
	/// above 32767 reads back negative.
	/// </summary>
	[MarshalAs(UnmanagedType.U2)] public short Year;
	[MarshalAs(UnmanagedType.U2)] public short Month;
	[MarshalAs(UnmanagedType.U2)] public short DayOfWeek;
	[MarshalAs(UnmanagedType.U2)] public short Day;
	[MarshalAs(UnmanagedType.U2)] public short Hour;
	[MarshalAs(UnmanagedType.U2)] public short Minute;
	[MarshalAs(UnmanagedType.U2)] public short Second;
	[MarshalAs(UnmanagedType.U2)] public short Milliseconds;
}
#endregion
#region CpuInformation
/// <summary>
/// Explicit offsets make these fields a union: dwOemId covers bytes 0 to 3, while the architecture
/// word and the reserved word share its low and high halves.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct _PROCESSOR_INFO_UNION
{
	/// <summary>
	/// Depreciated - Obsolete
	/// </summary>
	[FieldOffset(0)]
	internal uint dwOemId; 

	/// <summary>
	/// Processor architecture ID
	/// </summary>
	[FieldOffset(0)]
	internal ushort wProcessorArchitecture; 

	/// <summary>
	/// Reserved
	/// </summary>
	[FieldOffset(2)]
	internal ushort wReserved; 
}
#endregion
#region MemoryInformation
[StructLayout(LayoutKind.Sequential)]
public struct SYSTEM_INFO

{
	/// <summary>
	/// Field order must match the native structure, since sequential layout maps fields by
	/// position; the union fills the first four bytes.
	/// </summary>
	internal _PROCESSOR_INFO_UNION uProcessorInfo;
	public uint dwPageSize;
	public UIntPtr lpMinimumApplicationAddress;
	public UIntPtr lpMaximumApplicationAddress;
	public UIntPtr dwActiveProcessorMask;
	public uint dwNumberOfProcessors;
	public uint dwProcessorType;
	public uint dwAllocationGranularity;
	/// <summary>
	/// Level and revision are 16-bit values, matching the native WORD fields, unlike the 32-bit
	/// processor type before them.
	/// </summary>
	public ushort dwProcessorLevel;
	public ushort dwProcessorRevision;
}
#endregion
#endregion

}
