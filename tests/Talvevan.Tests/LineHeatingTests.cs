using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Line Heating page with the README's devices: more than two devices are found, so its
  /// four heaters are the RMG's (zone 2) instances 1 to 4.
  /// </summary>
  public class LineHeatingTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public LineHeatingTests(ReadmeWindow window)
    {
      this.window = window;
    }

    /// <summary>
    /// Shows the page and starts it, as the user does once the device scan is done.
    /// </summary>
    private static DeviceClass StartedRmg(Form1 form)
    {
      DeviceClass rmg = MainWindow.Device(form, "RMG4-0000-AAAA");
      MainWindow.Find<TabControl>(form, "tabControl1").SelectedTab = MainWindow.Find<TabPage>(form, "tabPageLineHeating");
      Button start = MainWindow.Find<Button>(form, "buttonLineHeatStart");
      Assert.True(StandIn.PumpUntil(() => start.Enabled, 30000));
      start.PerformClick();
      return rmg;
    }

    [Fact]
    public void StartupRunAndIdleWriteTheHeaterState()
    {
      window.Run(form =>
      {
        DeviceClass rmg = StartedRmg(form);
        MainWindow.Find<Button>(form, "buttonStartupLineHeat").PerformClick();
        Assert.True(Held.Holds(rmg, 193, 21, 1, p => p.ByteValue == 1));
        MainWindow.Find<Button>(form, "buttonRunHeaters").PerformClick();
        Assert.True(Held.Holds(rmg, 193, 21, 1, p => p.ByteValue == 5));
        MainWindow.Find<Button>(form, "buttonIdle").PerformClick();
        Assert.True(Held.Holds(rmg, 193, 21, 1, p => p.ByteValue == 0));
      });
    }

    [Fact]
    public void BaselineSendsTheBaselineCommandToEachHeater()
    {
      window.Run(form =>
      {
        DeviceClass rmg = StartedRmg(form);
        MainWindow.Find<Button>(form, "buttonBaseLine").PerformClick();
        for (byte instance = 1; instance <= 4; instance++)
          Assert.True(Held.Holds(rmg, 29, 27, instance, p => p.UInt16Value == 106), "heater " + instance);
      });
    }

    [Fact]
    public void ASettingWrittenFromTheSettingsGridReachesTheHeaterAndShowsInTheGrid()
    {
      window.Run(form =>
      {
        DeviceClass rmg = StartedRmg(form);
        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewLineHeatSettings");
        // Heater 2's rows follow heater 1's eight.
        DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Skip(8).First(r => "Expected Resistance".Equals(r.Cells[0].Value));
        row.Cells[2].Value = "123.5";
        MainWindow.Find<Button>(form, "buttonWriteLineHeat").PerformClick();

        Assert.True(Held.Holds(rmg, 198, 36, 2, p => p.FloatValue == 123.5f));
        Assert.True(StandIn.PumpUntil(() => "123.5".Equals(row.Cells[1].Value), 10000));
      });
    }
  }

  /// <summary>
  /// What a device holds: a value read back through the device's transaction manager.
  /// </summary>
  public static class Held
  {
    public static CmiPoint Read(DeviceClass device, byte cls, byte member, byte instance)
    {
      Transaction answer = null;
      Transaction read = new Transaction();
      read.Command = "ReadSingle";
      read.Class = cls;
      read.Member = member;
      read.Instance = instance;
      read.Address = device.DeviceInfo.Zone;
      read.WatbusDevice = device.WatbusDevice;
      read.Connection = device.WatbusConnections[0];
      read.ReadCallback = t => answer = t;
      device.TransManagerRef.QueueRequest(read);
      Assert.True(StandIn.PumpUntil(() => answer != null, 10000));
      Assert.Equal("Success", answer.State);
      return answer.PointsList[0];
    }

    /// <summary>
    /// Sets a value on the device, as its own hardware would (a reading changing).
    /// </summary>
    public static void Write(DeviceClass device, byte cls, byte member, byte instance, uint value)
    {
      Transaction answer = null;
      Transaction write = new Transaction();
      write.Command = "WriteSingle";
      write.DataType = "ULong";
      write.ULongValue = value;
      write.Class = cls;
      write.Member = member;
      write.Instance = instance;
      write.Address = device.DeviceInfo.Zone;
      write.WatbusDevice = device.WatbusDevice;
      write.Connection = device.WatbusConnections[0];
      write.ReadCallback = t => answer = t;
      device.TransManagerRef.QueueRequest(write);
      Assert.True(StandIn.PumpUntil(() => answer != null, 10000));
      Assert.Equal("Success", answer.State);
    }

    /// <summary>
    /// Reads the value again until it is as expected, for up to ten seconds.
    /// </summary>
    public static bool Holds(DeviceClass device, byte cls, byte member, byte instance, Func<CmiPoint, bool> expected)
    {
      return StandIn.PumpUntil(() => expected(Read(device, cls, member, instance)), 10000);
    }
  }
}
