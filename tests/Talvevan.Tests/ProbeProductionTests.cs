using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Probe Production page. Its probe sits at zone 8 of a USB link, which the stand-in does
  /// not play, so the readings captured are the page's first ones.
  /// </summary>
  public class ProbeProductionTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public ProbeProductionTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void ACaptureIsAddedToTheGridAndLoggedToProbeProductionCsv()
    {
      window.Run(form =>
      {
        string log = Path.Combine(StandIn.Folder, "ProbeProduction.csv");
        File.Delete(log);
        MainWindow.Find<TabControl>(form, "tabControl1").SelectedTab = MainWindow.Find<TabPage>(form, "tabPageProbeProduction");
        MainWindow.Find<Button>(form, "button22").PerformClick();
        MainWindow.Find<Button>(form, "buttonCaptureTemp").PerformClick();
        MainWindow.Find<Button>(form, "button17").PerformClick();
        MainWindow.Find<Button>(form, "button21").PerformClick();

        string[] lines = File.ReadAllLines(log);
        Assert.Equal("Time,WorkOrder,PartNumber,SerialNumber,Temperature,LedCurrent", lines[0]);
        Assert.EndsWith(",123,456,111111,0.00,0.000", lines[1]);
        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewProbeProduction");
        Assert.Equal("111111", grid.Rows[0].Cells["SerialNumber"].Value);
      });
    }
  }
}
