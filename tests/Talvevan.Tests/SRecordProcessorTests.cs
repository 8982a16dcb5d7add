using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Talvevan.FlashLoader;
using Talvevan.MelreNor.Watbus;
using Talvevan.MelreNor.Watbus.Connection;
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
  
    [Fact]
    public void AFileIsFlashedIntoTheDevice()
    {
      using (StandIn device = new StandIn("1:RMZ4-1204-AAAA"))
      {
        IWatbusData connection = WatbusFactory.GetWatbusConnection(WatbusFactory.AddLocation("127.0.0.1", "bench"));
        BlockingCollection<WatbusEventArgs> joined = new BlockingCollection<WatbusEventArgs>();
        connection.DeviceJoinedBus += (o, e) => joined.Add(e);
        connection.DiscoverDevices(DeviceType.Control, 1, 1);
        WatbusEventArgs rmz;
        Assert.True(joined.TryTake(out rmz, 5000));

        string file = Path.GetTempFileName();
        File.WriteAllLines(file, new[] { "S00600004844521B", "S107000001020304EE", "S9030000FC" });
        SRecordProcessor processor = new SRecordProcessor();
        processor.FileName = file;
        processor.SelectDevice(rmz);
        processor.SetConnection(connection as IWatbusComplete);
        ManualResetEvent complete = new ManualResetEvent(false);
        int sent = 0;
        processor.RecordSent += (s, e) => sent++;
        processor.UpdateComplete += (s, e) => complete.Set();
        processor.UpdateDevice();

        Assert.True(complete.WaitOne(10000));
        Assert.Equal(3, sent);
        Assert.Equal("flash image: 3 records, 4 bytes from 0x0", device.ReadLine());
        connection.Close();
        File.Delete(file);
      }
    }
  }
}
