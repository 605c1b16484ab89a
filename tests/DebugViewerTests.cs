/*
 * Starts DebugViewer.exe under mono and collects each line it prints into a blocking collection. A
 * separate python3 process loads libzwin32.so through ctypes and calls OutputDebugStringA once per
 * message, in argument order. Messages sent before the viewer is ready are lost, so the test
 * resends "ready" until the viewer echoes it. Only then does it send the two messages it checks.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class DebugViewerTests
    {
        /// <summary>
        /// Bin is the parent of the test's base directory, where the viewer and the native library
        /// are looked for.
        /// </summary>
        static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));

        /// <summary>Writes the messages to the debug output from a process of its own, through the stand-in.</summary>
        static void Write(params string[] messages)
        {
            string calls = "";
            foreach (string m in messages)
                calls += "; d.OutputDebugStringA(b'" + m + "')";
            var psi = new ProcessStartInfo("python3", "-c \"import ctypes; d = ctypes.CDLL('" + Path.Combine(Bin, "libzwin32.so") + "')" + calls + "\"") { UseShellExecute = false };
            using (Process p = Process.Start(psi))
                Assert.True(p.WaitForExit(30000));
        }

        [Fact]
        public void MessagesFromAnotherProcessArePrintedInOrder()
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "DebugViewer.exe") + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Bin
            };
            var lines = new BlockingCollection<string>();
            using (Process viewer = Process.Start(psi))
            {
                viewer.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
                viewer.BeginOutputReadLine();
                try
                {
                    // Messages written before the viewer has made its objects are dropped, as on Windows.
                    string line = null;
                    // At most 60 rounds with a 500 ms wait each, so about 30 s for the viewer to
                    // start echoing.
                    for (int i = 0; i < 60 && line != "ready"; i++)
                    {
                        Write("ready");
                        lines.TryTake(out line, 500);
                    }
                    Assert.Equal("ready", line);

                    Write("first message", "second message");
                    // Extra "ready" lines echoed from earlier rounds can still be queued, so they
                    // are skipped before the first real message.
                    do Assert.True(lines.TryTake(out line, 10000)); while (line == "ready");
                    Assert.Equal("first message", line);
                    Assert.True(lines.TryTake(out line, 10000));
                    Assert.Equal("second message", line);
                }
                finally
                {
                    // The viewer is killed in finally, so a failed assertion does not leave it
                    // running.
                    viewer.Kill();
                    viewer.WaitForExit(10000);
                }
            }
        }
    }
}
