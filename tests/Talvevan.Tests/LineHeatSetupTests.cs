using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Talvevan.Services;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Line Heat Setup page: its service on its own, and the page with the README's devices,
  /// the Line Heating page not started.
  /// </summary>
  public class LineHeatSetupTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public LineHeatSetupTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void StartShowsTheChosenHeatersExpectedResistance()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMC4-0000-AAAA");   // the heaters are bound to the RMG once the scan has found all three
        Held.Write(MainWindow.Device(form, "RMG4-0000-AAAA"), 198, 36, 1, 120f);
        WindowActions.Click(form, "buttonStartLineHeaterSetup");

        // Row 1 of the resistance lane is heater 1's expected resistance.
        DataGridView lane = MainWindow.Find<DataGridView>(form, "dataGridViewLineHeatSetupR");
        Assert.True(StandIn.PumpUntil(() => lane.Rows.Count > 1 && "120.0  Ω".Equals(lane.Rows[1].Cells[1].Value), 20000));

        // The % limit takes a new value; the ohm limit computed from it (row 4) does not.
        Func<int, bool> editable = r => { lane.CurrentCell = lane.Rows[r].Cells[2]; bool edits = lane.BeginEdit(true); lane.EndEdit(); return edits; };
        Assert.True(editable(2));
        Assert.False(editable(4));
      });
    }

    [Fact]
    public void SaveWritesTheFourHeatersAndLoadReadsThemBack()
    {
      StandIn.GiveThreadAMessageQueue();
      TransactionManagerClass manager = new TransactionManagerClass();
      LineHeatSetupClass setup = new LineHeatSetupClass();
      setup.TransManagerRef = manager;
      setup.Heater = new HeaterClass { MyDevice = new DeviceClass(), ZoneAddress = 6 };
      string file = Path.GetTempFileName();
      File.Delete(file);

      setup.SaveSettingsToDisk(file);

      // Answer each heater's class 29 and class 198 reads as the device would: member 25 of
      // class 198 (resistance high limit) is 10 x the instance, member 10 of class 29 (current
      // gain) 1.5 x the instance.
      Assert.Equal(8, manager.WatbusClient.TxQueue.Count);
      Transaction t;
      while (manager.WatbusClient.TxQueue.TryDequeue(out t))
      {
        t.State = "Success";
        t.PointsList = new List<CmiPoint> { new CmiPoint { Class = t.Class, Member = (byte)(t.Class == 29 ? 10 : 25), Instance = t.Instance, FloatValue = (t.Class == 29 ? 1.5f : 10f) * t.Instance } };
        manager.WatbusClient.RxQueue.Enqueue(t);
      }
      for (int i = 0; i < 300 && !File.Exists(file); i++)
      {
        Application.DoEvents();
        Thread.Sleep(10);
      }
      manager.Terminate();

      string[] lines = File.ReadAllLines(file);
      Assert.Equal(5, lines.Length);
      Assert.Contains(",40.00,", lines[4]);
      Assert.Contains(",6.000000,", lines[4]);

      setup.ReadFromDisk(file);
      var loaded = (List<HeaterClass>)typeof(LineHeatSetupClass)
        .GetField("CapturedHeaterData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(setup);
      Assert.Equal(new[] { 10f, 20f, 30f, 40f }, loaded.ConvertAll(h => h.ResistanceAlarmHighSetpoint));
      File.Delete(file);
    }
  }
}
