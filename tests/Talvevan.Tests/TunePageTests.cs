using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Tune page with the README's devices.
  /// </summary>
  public class TunePageTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public TunePageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void ARowWrittenTwiceOnLoop2ReachesLoop2BothTimes()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Device(form, "RMG4-0000-AAAA");
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageTune"];
        MainWindow.Find<Button>(form, "buttonStartLoop").PerformClick();
        MainWindow.Find<ComboBox>(form, "comboBox6").SelectedIndex = 1;
        DataGridView pid = MainWindow.Find<DataGridView>(form, "dataGridViewPID");
        Assert.True(StandIn.PumpUntil(() => pid.Rows[1].Tag != null, 5000), "the page has not polled");
        foreach (string integral in new[] { "3.5", "4.5" })
        {
          pid.Rows[1].Cells[2].Value = integral;
          MainWindow.Find<Button>(form, "buttonWriteLoopTuner").PerformClick();
          // The page polls the chosen loop and shows its Integral.
          Assert.True(StandIn.PumpUntil(() => integral.Equals(pid.Rows[1].Cells[1].Value), 10000), "Integral shows " + pid.Rows[1].Cells[1].Value);
        }
      });
    }
  }
}
