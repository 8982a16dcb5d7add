using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Line Heat Config page with the README's devices.
  /// </summary>
  public class LineHeatConfigTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public LineHeatConfigTests(ReadmeWindow window)
    {
      this.window = window;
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
        loops.SelectedIndex = 29;
        devices.SelectedIndex = devices.Items.IndexOf("RMG4-0000-AAAA");

        Assert.Equal(4, loops.Items.Count);
        Assert.Contains(loops.Text, new[] { "1", "2", "3", "4" });
        Series pv = MainWindow.Find<Chart>(form, "chartLineHeatPvSp").Series[0];
        int charted = pv.Points.Count;
        Assert.True(StandIn.PumpUntil(() => pv.Points.Count > charted + 2, 3000), "the chart stopped");
      });
    }
  }
}
