/*
 * Console entry point: the static constructor creates a single DebugTracer, and Main initializes
 * it, subscribes a handler that prints each message, starts the reader thread, blocks on console
 * input, then stops reading and releases the tracer.
 */
using System;
using DebugViewer;


namespace DebugViewer
{
	//------------------------------------------------------------
	//	Class debugTracerClient
	//------------------------------------------------------------	
	internal class debugTracerClient
	{
		private static DebugTracer m_objTracer;

		static debugTracerClient()
		{
			//Create an object instance
			m_objTracer = new DebugTracer();
		}

		/// <summary>
		/// Runs on the reader thread and prints only the text, not the process id.
		/// </summary>
		private	static void DebugTracer_DebugTraceEvent(DebugTraceEventArgs e)
		{
			//trace message
			Console.WriteLine(e.Message);
		}

		/// <summary>
		/// Subscribing before StartReading gives the reader thread a handler for its first message.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			//variables
			string strError;
		
			//Init the tracer
			if (!m_objTracer.Initialize(out strError))
			{
				Console.WriteLine(strError);
				return;
			}
			//set the event delagate
			DebugTracer.DebugTraceEvent += new DebugTraceEventHandler(DebugTracer_DebugTraceEvent);
			//star reading
			m_objTracer.StartReading();
			//block until user press a key
			Console.Read();
			//Stop reading
			m_objTracer.StopReading();
		
			//De-Init tracer
			m_objTracer.DeInitialize();
		}
	}
}
