/*
 * Drives the Line Heat Config page of the window shared through the ReadmeWindow fixture. One test
 * writes two grid cells to the RMZ, commits them, and sees one read back. The other switches from
 * an RMZ loop to the RMG and checks that the loop list and chart keep working. Calling
 * MainWindow.Device first makes sure each device is present before the page is used.
 */
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Line Heat Config page with the README's devices: it opens on the RMZ's loops.
  /// </summary>
  public class LineHeatConfigTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public LineHeatConfigTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TwoCellsWrittenReachTheRmzAndCommitSavesItToNonVolatileMemory()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Find<TabControl>(form, "tabControl1").SelectedTab = MainWindow.Find<TabPage>(form, "tabPageLineHeatConfig");
        ComboBox devices = MainWindow.Find<ComboBox>(form, "comboBoxLineHeatDevice");
        devices.SelectedIndex = devices.Items.IndexOf("RMZ4-1204-AAAA");
        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewLineHeatConfig");
        // Columns are found by header text, so their order does not matter; Single throws if a
        // header is missing or repeated.
        int expected = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Expected").Index;
        int resMax = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "R_Max%").Index;
        Assert.True(StandIn.PumpUntil(() => grid.Rows.Count >= 3, 10000));

        grid.Rows[0].Cells[expected].Value = "250.5";
        grid.Rows[2].Cells[resMax].Value = "12.5";
        MainWindow.Find<Button>(form, "buttonWriteLineHeatChanges").PerformClick();
        MainWindow.Find<Button>(form, "buttonCommitNvLineHeat").PerformClick();

        Assert.True(Held.Holds(rmz, 0xC6, 36, 1, p => p.FloatValue == 250.5f));
        // Grid row index 2 is instance 3, one more than the index; row 0 is instance 1.
        Assert.True(Held.Holds(rmz, 0xC6, 25, 3, p => p.FloatValue == 12.5f));
        Assert.True(Held.Holds(rmz, 1, 49, 1, p => p.UInt16Value == 106));
        Assert.True(StandIn.PumpUntil(() => "12.5".Equals(grid.Rows[2].Cells[resMax].Value), 10000));
      });
    }

    [Fact]
    public void AfterLoop30OfTheRmzTheRmgShowsAndChartsItsLoops()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Device(form, "RMG4-0000-AAAA");
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageLineHeatConfig"];
        ComboBox devices = MainWindow.Find<ComboBox>(form, "comboBoxLineHeatDevice");
        ComboBox loops = MainWindow.Find<ComboBox>(form, "comboBoxLineHeatLoop");
        devices.SelectedIndex = devices.Items.IndexOf("RMZ4-1204-AAAA");
        // Index 29 is loop 30, beyond the RMG's four loops, so switching devices must bring the
        // loop choice back into range.
        loops.SelectedIndex = 29;
        devices.SelectedIndex = devices.Items.IndexOf("RMG4-0000-AAAA");

        Assert.Equal(4, loops.Items.Count);
        Assert.Contains(loops.Text, new[] { "1", "2", "3", "4" });
        Series pv = MainWindow.Find<Chart>(form, "chartLineHeatPvSp").Series[0];
        int charted = pv.Points.Count;
        // The chart must gain more than two points within 3 s of the switch; otherwise the series
        // has stopped updating.
        Assert.True(StandIn.PumpUntil(() => pv.Points.Count > charted + 2, 3000), "the chart stopped");
      });
    }
  }
}
