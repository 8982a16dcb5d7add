using System.Linq;
using System.Windows.Forms;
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
        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewLineHeatConfig");
        int expected = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Expected").Index;
        int resMax = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "R_Max%").Index;
        Assert.True(StandIn.PumpUntil(() => grid.Rows.Count >= 3, 10000));

        grid.Rows[0].Cells[expected].Value = "250.5";
        grid.Rows[2].Cells[resMax].Value = "12.5";
        MainWindow.Find<Button>(form, "buttonWriteLineHeatChanges").PerformClick();
        MainWindow.Find<Button>(form, "buttonCommitNvLineHeat").PerformClick();

        Assert.True(Held.Holds(rmz, 0xC6, 36, 1, p => p.FloatValue == 250.5f));
        Assert.True(Held.Holds(rmz, 0xC6, 25, 3, p => p.FloatValue == 12.5f));
        Assert.True(Held.Holds(rmz, 1, 49, 1, p => p.UInt16Value == 106));
        Assert.True(StandIn.PumpUntil(() => "12.5".Equals(grid.Rows[2].Cells[resMax].Value), 10000));
      });
    }
  }
}
