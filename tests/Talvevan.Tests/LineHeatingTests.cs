using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Line Heating page with the README's devices; its heaters are the RMG's.
  /// </summary>
  public class LineHeatingTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public LineHeatingTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TheHeaterCalTabShowsTheGainTheRmgHolds()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMC4-0000-AAAA");   // the heaters are bound to the RMG once all three are found
        IxvaTixTests.Hold(MainWindow.Device(form, "RMG4-0000-AAAA"), 29, 10, 1, 1.25f);
        IxvaTixTests.Click(form, "buttonLineHeatStart");

        // Row 1 is channel 1's Current Gain.
        DataGridView cal = MainWindow.Find<DataGridView>(form, "dataGridViewHeaterCal");
        Assert.True(StandIn.PumpUntil(() => cal.Rows.Count > 1 && "1.25000".Equals(cal.Rows[1].Cells[1].Value), 20000));
      });
    }
  }
}
