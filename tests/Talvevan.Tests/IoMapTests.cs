using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The I/O map page: the RMZ's mappings shown, edited, written and committed.
  /// </summary>
  public class IoMapTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public IoMapTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void AMappingValueWrittenReachesTheRmz()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        DataGridView grid = ShowSensorInputs(form);
        DataGridViewRow loop2 = grid.Rows.Cast<DataGridViewRow>().First(r => "2".Equals(r.Cells[0].Value.ToString()));
        loop2.Cells[AnalysisServiceClass.COL_ZONE].Value = "7";

        WindowActions.Click(form, "buttonWriteIoMap");

        Assert.True(Held.Holds(rmz, 194, 19, 2, p => p.ByteValue == 7));
      });
    }

    [Fact]
    public void TheCommitSavesTheRmzToNonVolatileMemory()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        Held.Write(rmz, 1, 49, 1, "WideEnum", 0);

        WindowActions.Click(form, "buttonIoMapNvCommit");

        Assert.True(Held.Holds(rmz, 1, 49, 1, p => p.UInt16Value == 106));
      });
    }

    /// <summary>
    /// Opens the page, which reads the RMZ's mappings, and clicks Refresh on Control Sensor Inputs.
    /// </summary>
    private static DataGridView ShowSensorInputs(Form1 form)
    {
      TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
      pages.SelectedTab = pages.TabPages["tabPageIoMap"];
      DataGridView chooser = MainWindow.Find<DataGridView>(form, "dataGridViewAnalysisChooser");
      DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewAnalysis");
      Assert.True(StandIn.PumpUntil(() =>
      {
        typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(chooser, new object[] { new DataGridViewCellMouseEventArgs(1, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        return StandIn.PumpUntil(() => grid.Rows.Count >= 12, 1000);
      }, 30000));
      return grid;
    }
  }
}
