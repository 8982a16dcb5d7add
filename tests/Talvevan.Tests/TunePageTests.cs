using System.Linq;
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
    public void TheTunePageShowsTheLoopsPTerm()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Device(form, "RMG4-0000-AAAA");
        // The loop's P term in the device: class 75 member 48 of loop 1.
        ParameterClass pTerm = rmz.FindParamViaCMI(75, 48, 1);
        pTerm.WriteValue.Float = 12.5f;
        pTerm.DoWrite(rmz, rmz.TransManagerRef);

        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageTune"];
        MainWindow.Find<Button>(form, "buttonStartLoop").PerformClick();
        DataGridView outputs = MainWindow.Find<DataGridView>(form, "dataGridViewOutputValues");
        Assert.True(StandIn.PumpUntil(() => outputs.Rows.Cast<DataGridViewRow>().Any(r => "P Term".Equals(r.Cells[0].Value) && "12.50".Equals(r.Cells[1].Value)), 10000));
      });
    }
  }
}
