/*
 * Allocates and frees unmanaged buffers through kernel32 LocalAlloc and LocalFree, with the memory
 * fixed in place and zero-filled. Buffers taken from AllocateMemory are meant to be returned
 * through DeallocateMemory.
 */
using System;
using System.Runtime.InteropServices;

namespace WLAN
{
	/// <summary>
	/// This class allows memory allocation and de-allocation.
	/// Unmanaged members use this class. C# managed members dont use this class.
	/// </summary>
	public class MarshalMemory
	{
		const uint LMEM_FIXED	= 0x0000;
		const uint LMEM_ZEROINIT= 0x0040;
		/// <summary>
		/// Combining the flags gives fixed memory, so the returned handle is a usable pointer, and
		/// zero-initialises it, so bytes the caller never writes read as 0.
		/// </summary>
		const uint LPTR			= (LMEM_FIXED | LMEM_ZEROINIT);

		[DllImport("kernel32.dll")]
		static extern IntPtr LocalAlloc(uint uFlags, uint Bytes);

		[DllImport("kernel32.dll")]
		static extern IntPtr LocalFree(IntPtr hMem);

		/// <summary>
		/// This method allocates memory of the size equal to the param sent
		/// </summary>
		/// <param name="uintSize"></param>
		/// <returns></returns>
		public static IntPtr AllocateMemory(uint uintSize)
		{
			// LocalAlloc returns a null handle when it fails, and callers see that as IntPtr.Zero.
			return LocalAlloc( LPTR, uintSize);
		}

		/// <summary>
		/// This method de-allocates the memory allocated
		/// </summary>
		/// <param name="ptrSource"></param>
		public static void DeallocateMemory(IntPtr ptrSource)
		{
			// A zero pointer is skipped, so freeing a buffer that was never allocated does
			// nothing.
			if ( ptrSource != IntPtr.Zero )
				LocalFree(ptrSource);
		}
	}
}
