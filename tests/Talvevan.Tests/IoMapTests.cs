using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The I/O map page with the README's devices.
  /// </summary>
  public class IoMapTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public IoMapTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TheLimitInputsViewShowsTheRmzsLimitInputs()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageIoMap"];
        // Selecting the page queues the reads of the RMZ's 48 loops.
        Assert.True(StandIn.PumpUntil(() => rmz.TransManagerRef.GetWatbusRequestQueueSize() == 0, 30000));

        // The Refresh button of the chooser's "Limit Inputs and Settings" row.
        DataGridView chooser = MainWindow.Find<DataGridView>(form, "dataGridViewAnalysisChooser");
        typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(chooser, new object[] { new DataGridViewCellMouseEventArgs(1, 1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewAnalysis");
        DataGridViewRow loop1 = grid.Rows.Cast<DataGridViewRow>().First();
        Assert.Equal(new object[] { "1", "Limit Inputs and Settings", "0", "0", "0", "Off" }, loop1.Cells.Cast<DataGridViewCell>().Take(6).Select(c => c.Value));
      });
    }
  }
}
