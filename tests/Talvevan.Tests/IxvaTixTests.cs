using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// PEDs at zones 1 and 2; the Ixva Tix page polls the one at zone 2.
  /// </summary>
  public class PedWindow : MainWindow
  {
    public PedWindow() : base("1:PED4-0000-AAAA", "2:PED4-0000-AAAA")
    {
    }
  }

  /// <summary>
  /// The Ixva Tix page, its polling started with Pedestal Start.
  /// </summary>
  public class IxvaTixTests : IClassFixture<PedWindow>
  {
    private readonly MainWindow window;

    public IxvaTixTests(PedWindow window)
    {
      this.window = window;
    }

    /// <summary>
    /// Sets a value in the device with a write through the program's transaction manager.
    /// </summary>
    internal static void Hold(DeviceClass device, byte cls, byte member, byte instance, float value)
    {
      device.TransManagerRef.QueueRequest(new Transaction
      {
        Command = "WriteSingle", DataType = "Float", FloatValue = value, Class = cls, Member = member, Instance = instance,
        Device = device, Address = device.DeviceInfo.WatbusAddress, WatbusDevice = device.WatbusDevice,
        Connection = device.WatbusConnections[0], ReadCallback = t => { }
      });
    }

    /// <summary>
    /// Clicks a button as the user does, on its page shown.
    /// </summary>
    internal static void Click(Form1 form, string name)
    {
      Button button = MainWindow.Find<Button>(form, name);
      for (Control c = button; c != null; c = c.Parent)
        if (c is TabPage)
          ((TabControl)c.Parent).SelectedTab = (TabPage)c;
      Assert.True(StandIn.PumpUntil(() => button.Enabled, 20000), name + " not enabled");
      button.PerformClick();
    }

    private static DeviceClass Ped(Form1 form, int zone)
    {
      MainWindow.Device(form, "PED4-0000-AAAA");
      Assert.True(StandIn.PumpUntil(() => MainWindow.Nodes(MainWindow.Find<TreeView>(form, "treeViewDevices").Nodes)
        .Select(n => n.Tag as DeviceClass).Count(d => d != null && d.Type == "PED" && d.ClassesKnown) == 2, 30000));
      return MainWindow.Nodes(MainWindow.Find<TreeView>(form, "treeViewDevices").Nodes)
        .Select(n => n.Tag as DeviceClass).First(d => d != null && d.Type == "PED" && d.DeviceInfo.Zone == zone);
    }

    [Fact]
    public void TheAllZonesViewShowsEachPedsProcessValue()
    {
      window.Run(form =>
      {
        Hold(Ped(form, 1), 0x81, 35, 1, 11.5f);
        Hold(Ped(form, 2), 0x81, 35, 1, 22.5f);
        Click(form, "buttonPedestalStart");

        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewIxvaTixAllZones");
        Assert.True(StandIn.PumpUntil(() => grid.Rows.Count == 4 &&
          "11.5".Equals(grid.Rows[0].Cells[1].Value) && "22.5".Equals(grid.Rows[2].Cells[1].Value), 20000));
      });
    }

    [Fact]
    public void TwoWireIsWrittenToBothZonesAndShownInTheLiveGrid()
    {
      window.Run(form =>
      {
        Ped(form, 2);
        Click(form, "buttonPedestalStart");
        Click(form, "button109");

        DataGridView live = MainWindow.Find<DataGridView>(form, "dataGridViewPedLive");
        Assert.True(StandIn.PumpUntil(() => live.Rows.Cast<DataGridViewRow>().Any(r => "Control via".Equals(r.Cells[0].Value) &&
          r.Cells.Cast<DataGridViewCell>().Count(c => "Two Wire".Equals(c.Value)) == 2), 20000));
      });
    }

    [Fact]
    public void ZoneTwoPrintNineAndTheRtoTTableAreReadFromTheDevice()
    {
      window.Run(form =>
      {
        DeviceClass ped = Ped(form, 2);
        Hold(ped, 200, 17, 9, 3);         // print 9 (zone 2's first print) is a PID print
        Hold(ped, 0x82, 0x24, 2, 150);    // zone 2's first R-to-T point is at 150
        Click(form, "buttonPedestalStart");

        DataGridView print = MainWindow.Find<DataGridView>(form, "dataGridViewPrint2_1");
        DataGridView rtot = MainWindow.Find<DataGridView>(form, "dataGridViewRtotOuter");
        Assert.True(StandIn.PumpUntil(() => print.Rows.Count > 0 && "PID".Equals(print.Rows[0].Cells[1].Value) &&
          rtot.Rows.Count > 0 && "150.0".Equals(rtot.Rows[0].Cells[1].Value), 20000));
      });
    }
  }
}
