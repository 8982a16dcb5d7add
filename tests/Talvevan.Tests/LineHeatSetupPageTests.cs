using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Line Heat Setup page with the README's devices, on its own: the Line Heating page is not
  /// started.
  /// </summary>
  public class LineHeatSetupPageTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public LineHeatSetupPageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void StartShowsTheChosenHeatersExpectedResistance()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMC4-0000-AAAA");   // the heaters are bound to the RMG once all three are found
        IxvaTixTests.Hold(MainWindow.Device(form, "RMG4-0000-AAAA"), 198, 36, 1, 120);
        IxvaTixTests.Click(form, "buttonStartLineHeaterSetup");

        // Row 1 of the resistance lane is heater 1's expected resistance.
        DataGridView lane = MainWindow.Find<DataGridView>(form, "dataGridViewLineHeatSetupR");
        Assert.True(StandIn.PumpUntil(() => lane.Rows.Count > 1 && "120.0  Ω".Equals(lane.Rows[1].Cells[1].Value), 20000));
      });
    }
  }
}
