/*
 * Checks that the Debug page's Tx Sent and Rx Received counters, rows 3 and 4 of its grid, each
 * rise by at least twelve after twelve reads sent to the RMZ. Both starting values are taken only
 * once the grid has all eight rows. The check uses "at least" because other traffic on the shared
 * window can also add to the counters.
 */
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Debug page's communication counters.
  /// </summary>
  public class DebugPageTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public DebugPageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TheSentAndReceivedCountersRiseWithTraffic()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageDebug"];
        DataGridView counters = MainWindow.Find<DataGridView>(form, "dataGridViewDebugItems");
        Assert.True(StandIn.PumpUntil(() => counters.RowCount == 8, 5000));
        Assert.Equal("Tx Sent", counters.Rows[3].Cells[0].Value);
        Assert.Equal("Rx Received", counters.Rows[4].Cells[0].Value);
        long sent = System.Convert.ToInt64(counters.Rows[3].Cells[1].Value);
        long received = System.Convert.ToInt64(counters.Rows[4].Cells[1].Value);

        // Each loop instance from 1 to 12 of class 226 member 35 is read separately, so at least
        // twelve sends and twelve replies are expected.
        for (byte loop = 1; loop <= 12; loop++)
          Held.Read(rmz, 226, 35, loop);

        Assert.True(StandIn.PumpUntil(() => System.Convert.ToInt64(counters.Rows[3].Cells[1].Value) >= sent + 12 &&
                                            System.Convert.ToInt64(counters.Rows[4].Cells[1].Value) >= received + 12, 5000));
      });
    }
  }
}
