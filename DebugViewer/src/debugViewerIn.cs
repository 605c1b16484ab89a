/*
 * Receives the messages other programs send to the Windows debug channel through named shared
 * objects. Initialize creates the auto-reset events DBWIN_DATA_READY and DBWIN_BUFFER_READY and
 * maps a read-only view of the shared buffer DBWIN_BUFFER. StartReading then runs Run on a new
 * thread, and Run, Initialize and the stop methods all share the static handles, so Initialize
 * must succeed first. Each pass of Run waits for the ready event, decodes the process id and text,
 * raises DebugTraceEvent and signals the ack event. StopReading ends the thread, and DeInitialize
 * releases the handles after that.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;

namespace DebugViewer
{
	//----------------------------------------------------------
	//
	//		Win32API Class
	//
	//----------------------------------------------------------
	public class Win32API
	{
		//Constants
		public const UInt32 FILE_MAP_READ = 0x0004;
		public const UInt32 PAGE_READWRITE = 0x0004;
		/// <summary>
		/// Passing this as the file handle to CreateFileMapping backs the mapping with the paging
		/// file rather than a disk file.
		/// </summary>
		public static readonly IntPtr InvalidHandleValue = (IntPtr)(-1);
		//API Functions calls
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetEvent(IntPtr ptrEvent);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool ResetEvent(IntPtr ptrEvent);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr OpenEvent(uint uintDesiredAccess, bool blnInheritHandle, string strName);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern uint GetLastError();
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr CreateEvent(IntPtr ptrEventAttributes, bool blnManualReset,bool blnInitialState, string strName);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr ptrObject);
		[DllImport("Kernel32")]
        public static extern IntPtr CreateFileMapping(
								IntPtr ptrFile,
								IntPtr ptrAttributes,
								UInt32 uintProtect,
								UInt32 uintMaximumSizeHigh,
								UInt32 uintMaximumSizeLow,
								string strName);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr MapViewOfFile(
								IntPtr ptrFileMappingObject,
								UInt32 uintDesiredAccess,
								UInt32 uintFileOffsetHigh,
								UInt32 uintFileOffsetLow,
								UInt32 uintNumberOfBytesToMap);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool UnmapViewOfFile(IntPtr ptrBaseAddress);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern UInt32 WaitForSingleObject(IntPtr ptrHandle,int intMilliseconds);
	}
	//---------------------------------------------------------
	//
	//		DebugTraceEventArgs class
	//
	//---------------------------------------------------------
	public class DebugTraceEventArgs : EventArgs
	{
		//internal variables
		uint	m_intAppId;
		string	m_strMessage;

		public DebugTraceEventArgs(uint intAppId, string strMessage)
		{
			m_intAppId = intAppId;
			m_strMessage = strMessage;
		}
		
		//Public property access to internal variables
		public uint AppId
		{
			get
			{
				return m_intAppId;
			}
		}
		public string Message
		{
			get
			{
				return m_strMessage;
			}
		}
	}
	//------------------------------------------------------------
	//
	//		DebugTraceEventHandler Delegate
	//
	//------------------------------------------------------------
	public delegate void DebugTraceEventHandler(DebugTraceEventArgs e);
	//------------------------------------------------------------
	//
	//		DebugTracer class
	//
	//------------------------------------------------------------
	public class DebugTracer
	{
		//Event delegate
		public static event DebugTraceEventHandler DebugTraceEvent;
		
		//internal variables
		static IntPtr m_ptrReady;		//event
		/// <summary>
		/// A writer signals m_ptrReady once the buffer holds a message, and this reader signals
		/// m_ptrAck to tell writers the buffer is free again.
		/// </summary>
		static IntPtr m_ptrAck;			//event
		static IntPtr m_ptrSharedFile;	//memory mapped file
		/// <summary>
		/// Base of the 512-byte view: the first 4 bytes hold the sender's process id and the text
		/// starts after them.
		/// </summary>
		static IntPtr m_ptrShareAddress;//memory address (pointer to the shared memory)
		
		/// <summary>
		/// Loop flag read by Run on the reader thread; StartReading sets it and StopReading clears
		/// it.
		/// </summary>
		static bool m_blnReading;
		
		//size of the mapped view of the shared memory
		private const int m_intViewSize = 512;
		
		private Thread m_objThread;
		
		/// <summary>
		/// The handles are static, so every instance shares them and constructing one clears them.
		/// </summary>
		public DebugTracer()
		{
			m_ptrReady = IntPtr.Zero;
			m_ptrAck = IntPtr.Zero;
			m_ptrSharedFile = IntPtr.Zero;
			m_ptrShareAddress = IntPtr.Zero;
			m_blnReading = false;
		}

		/// <summary>
		/// Each object is created only if the one before it succeeded, so strError names the first
		/// step that failed. The mapping is 1024 bytes, but only its first 512 are mapped, and only
		/// for reading.
		/// </summary>
		public bool Initialize(out string strError)
		{
			strError = "";
			bool blnRetValue = false;
			//create the events
			m_ptrReady = Win32API.CreateEvent(IntPtr.Zero,false,false,"DBWIN_DATA_READY");
			if (m_ptrReady != IntPtr.Zero)
			{
				m_ptrAck = Win32API.CreateEvent(IntPtr.Zero,false, false, "DBWIN_BUFFER_READY");
				if (m_ptrAck != IntPtr.Zero)
				{
					//create a shared memory file of 1K	
					m_ptrSharedFile = Win32API.CreateFileMapping(Win32API.InvalidHandleValue, IntPtr.Zero, Win32API.PAGE_READWRITE,
																0, 1024, "DBWIN_BUFFER");
					if (m_ptrSharedFile != IntPtr.Zero)
					{
						//map the mamory , and get an access pointer
						m_ptrShareAddress = 
							Win32API.MapViewOfFile(	m_ptrSharedFile,Win32API.FILE_MAP_READ,	0,0,(UInt32)m_intViewSize);
						if (m_ptrShareAddress != IntPtr.Zero)
							blnRetValue = true;
						else
							strError = "Error to map file";
					}
					else
						strError = "Error to create memory map file DBWIN_BUFFER";
				}
				else
					strError = "Error to create event DBWIN_BUFFER_READY";
			}
			else
				strError = "Error to create event DBWIN_DATA_READY";

			return blnRetValue;
		}

		/// <summary>
		/// The first SetEvent is needed because writers wait on the ack event before they fill the
		/// buffer, so without it no message would arrive.
		/// </summary>
		public static void Run()
		{
			//write to the ACK event the first time
			Win32API.SetEvent(m_ptrAck);

			while (m_blnReading)
			{
				// -1 waits forever, so the thread blocks until a writer or StopReading signals the
				// ready event.
				Win32API.WaitForSingleObject(m_ptrReady, -1);
				if (!m_blnReading)
					break;
				
				//read the process id
				uint intProcessedId = (UInt32)Marshal.ReadInt32(m_ptrShareAddress);
				
				// The copy stops at a carriage return (13), a zero byte, or after 508 bytes (512
				// minus the 4-byte id), so the 2000-byte array is never filled and its unused
				// bytes stay zero.
				byte[] arrBuffer = new byte[2000];
				int intCounter;
				byte bytToRead;
				//read the message char by char
				for (intCounter = 0; intCounter < m_intViewSize - 4 && intCounter < arrBuffer.Length; intCounter++)
				{
					bytToRead = Marshal.ReadByte(m_ptrShareAddress, intCounter + 4);
					if ((bytToRead == (byte)13) || (bytToRead == 0))
						break;
					else
						arrBuffer[intCounter] = bytToRead;
				}
				//transform the chars to string using ASCII encoding
			
				Encoding objASCII = Encoding.ASCII;
				// GetString decodes all 2000 bytes, so the cut at the first '\0' removes the zero
				// padding; "hello" is 5 characters followed by 1995 zeros before the cut.
				string strMessage = objASCII.GetString(arrBuffer);
				int intPos = strMessage.IndexOf("\0");
				if (intPos != -1)
					strMessage = strMessage.Substring(0, intPos);
			
				// Removes leftover whitespace such as a trailing line feed, which the copy loop
				// keeps because it stops only on byte 13 or 0.
				strMessage = strMessage.Trim();
			
				DebugTraceEventArgs objDebugEventArgs = new DebugTraceEventArgs(intProcessedId,strMessage);
				// The event is invoked without a null check, so a handler must be subscribed
				// before StartReading. The ack is sent only after the handler returns, so writers
				// wait while it runs.
				DebugTraceEvent(objDebugEventArgs);
			
				//send the ack event
				Win32API.SetEvent(m_ptrAck);
			}
		}

		/// <summary>
		/// The &amp;&amp; short-circuits: if one call fails, the later calls are skipped and the
		/// result is false.
		/// </summary>
		public bool DeInitialize()
		{
			bool blnRetValue = false;
			if (Win32API.CloseHandle(m_ptrReady) &&
				Win32API.CloseHandle(m_ptrAck) &&
				Win32API.UnmapViewOfFile(m_ptrShareAddress))
				blnRetValue = true;

			return blnRetValue;
		}

		/// <summary>
		/// Run is static and uses the shared handles set by Initialize.
		/// </summary>
		public bool StartReading()
		{
			bool blnRetValue = true;
			
			// set m_blnReading and start reading thread
			m_blnReading = true;
			m_objThread = new Thread(new ThreadStart(Run));
			m_objThread.Start();
			return blnRetValue;
		}

		/// <summary>
		/// Clearing the flag and then signalling the ready event wakes Run from its endless wait so
		/// it can leave the loop, and the thread is then aborted and joined.
		/// </summary>
		public bool StopReading()
		{
			bool blnRetValue = false;
			m_blnReading = false;
			Win32API.SetEvent(m_ptrReady);
			m_objThread.Abort();
			m_objThread.Join();
			return blnRetValue;
		}	
	}
}
