using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talvevan.Tests
{
  /// <summary>
  /// Runs the device stand-in (stubs/DeviceStandIn) on 127.0.0.1 with the given devices
  /// ("zone:partnumber") and the program's data files, for as long as the test holds it.
  /// </summary>
  public sealed class StandIn : IDisposable
  {
    public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
    private readonly Process process;

    public StandIn(params string[] devices)
    {
      GiveThreadAMessageQueue();
      Directory.SetCurrentDirectory(Folder);
      string arguments = "\"" + Path.Combine(Folder, "DeviceStandIn.exe") + "\" --data \"" + Folder + "\"" +
                         string.Concat(devices.Select(d => " --device " + d));
      process = Process.Start(new ProcessStartInfo("mono", arguments)
      {
        UseShellExecute = false,
        RedirectStandardOutput = true,
        RedirectStandardInput = true
      });
      string line = process.StandardOutput.ReadLine();
      Assert.Contains("listening", line);
    }

    /// <summary>
    /// The next line the stand-in prints.
    /// </summary>
    public string ReadLine()
    {
      return process.StandardOutput.ReadLine();
    }

    public void Dispose()
    {
      process.Kill();
      process.WaitForExit();
    }

    /// <summary>
    /// Mono starts a window timer only on a thread that already has a message queue, and the
    /// program's classes start theirs as they are built; pumping once gives this thread its queue.
    /// </summary>
    public static void GiveThreadAMessageQueue()
    {
      Application.DoEvents();
    }

    /// <summary>
    /// Lets the window timers of the program's classes run until the condition holds.
    /// </summary>
    public static bool PumpUntil(Func<bool> condition, int milliseconds)
    {
      DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
      while (!condition())
      {
        if (DateTime.Now > end)
          return false;
        Application.DoEvents();
        Thread.Sleep(10);
      }
      return true;
    }
  }
}
