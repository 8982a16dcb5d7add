using System.IO;
using System.Threading;
using Talvevan.FlashLoader;
using Xunit;

namespace Talvevan.Tests
{
  public class SRecordProcessorTests
  {
    // Runs the processor with no device on a file of these lines; returns the record count
    // LoadComplete reported, or -1 if it was not raised. Without a device it always ends failed.
    private static int LoadAndFail(params string[] lines)
    {
      string file = Path.GetTempFileName();
      File.WriteAllLines(file, lines);
      SRecordProcessor processor = new SRecordProcessor();
      processor.FileName = file;
      ManualResetEvent failed = new ManualResetEvent(false);
      int count = -1;
      processor.LoadComplete += (s, e) => count = e.RecordCount;
      processor.UpdateFailed += (s, e) => failed.Set();
      processor.UpdateDevice();
      Assert.True(failed.WaitOne(5000));
      File.Delete(file);
      return count;
    }

    [Fact]
    public void ABadChecksumLineFailsTheUpdateBeforeTheFileCountsAsLoaded()
    {
      Assert.Equal(3, LoadAndFail("S00600004844521B", "S107000001020304EE", "S9030000FC"));
      // 0xEF instead of 0xEE.
      Assert.Equal(-1, LoadAndFail("S00600004844521B", "S107000001020304EF", "S9030000FC"));
    }

  }
}
