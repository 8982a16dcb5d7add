/*
 * Exercises the I/O map page of the running window against the RMZ. ShowView selects the page and
 * waits for the manager's Watbus queue to drain. It then clicks a chooser row through reflection
 * until the analysis grid has enough rows. Each test then edits or reads that grid, or clicks a
 * page button, and checks the device through Held, which keeps reading until the expected value
 * shows or 10 s pass.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The I/O map page: the RMZ's mappings shown, edited, written and committed, and its limit
  /// inputs shown.
  /// </summary>
  public class IoMapTests : IClassFixture<ReadmeWindow>
  {
    /// <summary>
    /// The ReadmeWindow fixture is held as a MainWindow, and every test of this class shares it.
    /// </summary>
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
        DataGridView grid = ShowView(form, 0);
        DataGridViewRow loop2 = grid.Rows.Cast<DataGridViewRow>().First(r => "2".Equals(r.Cells[0].Value.ToString()));
        // Loop 2's zone column, set to 7, must reach class 194, member 19, instance 2; the
        // instance number follows the loop number.
        loop2.Cells[AnalysisServiceClass.COL_ZONE].Value = "7";

        WindowActions.Click(form, "buttonWriteIoMap");

        Assert.True(Held.Holds(rmz, 194, 19, 2, p => p.ByteValue == 7));
      });
    }

    [Fact]
    public void ALineHeatingFaultEnablesAboveOneByteReachesTheRmz()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        DataGridView grid = ShowView(form, 4);
        // The flex columns appear after the view is shown, so the test waits until column 10 is
        // FaultEnables.
        Assert.True(StandIn.PumpUntil(() => grid.Columns.Count > 10 && grid.Columns[10].HeaderText == "FaultEnables", 10000));
        DataGridViewRow loop2 = grid.Rows.Cast<DataGridViewRow>().First(r => "2".Equals(r.Cells[0].Value.ToString()));
        // 300 does not fit in a byte, where it would become 44. Reading back 300 as a UInt16
        // therefore shows the value was written at full width.
        loop2.Cells[AnalysisServiceClass.COL_FIRST_FLEX_COLUMN + 3].Value = "300";

        WindowActions.Click(form, "buttonWriteIoMap");

        Assert.True(Held.Holds(rmz, 198, 37, 2, p => p.UInt16Value == 300));
      });
    }

    [Fact]
    public void TheCommitSavesTheRmzToNonVolatileMemory()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        // Set to 0 first, so a 106 read after the commit can only come from the commit.
        Held.Write(rmz, 1, 49, 1, "WideEnum", 0);

        WindowActions.Click(form, "buttonIoMapNvCommit");

        Assert.True(Held.Holds(rmz, 1, 49, 1, p => p.UInt16Value == 106));
      });
    }

    [Fact]
    public void TheLimitInputsViewShowsTheRmzsLimitInputs()
    {
      window.Run(form =>
      {
        DataGridViewRow loop1 = ShowView(form, 1).Rows.Cast<DataGridViewRow>().First();
        // These are the first six cells of loop 1's row.
        Assert.Equal(new object[] { "1", "Limit Inputs and Settings", "0", "0", "0", "Off" }, loop1.Cells.Cast<DataGridViewCell>().Take(6).Select(c => c.Value));
      });
    }

    [Fact]
    public void TheAlarmGroupsViewShowsTheRmzsAlarmGroupOutputs()
    {
      window.Run(form =>
      {
        // The alarm groups are row 12 of the chooser, and only 8 grid rows are waited for.
        DataGridViewRow group1 = ShowView(form, 12, 8).Rows.Cast<DataGridViewRow>().First();
        Assert.Equal("Alarm Group 1 Output", group1.Cells[1].Value);
      });
    }

    /// <summary>
    /// Opens the page, which reads the RMZ's mappings, and clicks Refresh on a row of the chooser:
    /// 0 Control Sensor Inputs, 1 Limit Inputs and Settings, 12 Alarm Groups; then waits for the
    /// view's rows.
    /// </summary>
    private static DataGridView ShowView(Form1 form, int view, int rows = 12)
    {
      DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
      TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
      pages.SelectedTab = pages.TabPages["tabPageIoMap"];
      // Selecting the page queues the reads of the RMZ's loops.
      Assert.True(StandIn.PumpUntil(() => rmz.TransManagerRef.GetWatbusRequestQueueSize() == 0, 30000));
      DataGridView chooser = MainWindow.Find<DataGridView>(form, "dataGridViewAnalysisChooser");
      DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewAnalysis");
      Assert.True(StandIn.PumpUntil(() =>
      {
        // OnCellMouseClick is protected, so reflection raises it on column 1 of row view, as a
        // left click would. The click is repeated every second, for up to 30 s, until the grid has
        // the requested number of rows.
        typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(chooser, new object[] { new DataGridViewCellMouseEventArgs(1, view, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        return StandIn.PumpUntil(() => grid.Rows.Count >= rows, 1000);
      }, 30000));
      return grid;
    }
  }
}
