using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// An RMZ at zone 1 and the RMG at zone 6, where the RMG page looks for it.
  /// </summary>
  public class RmgAtZone6Window : MainWindow
  {
    public RmgAtZone6Window() : base("1:RMZ4-1204-AAAA", "6:RMG4-0000-AAAA")
    {
    }
  }

  /// <summary>
  /// The RMG page: the diagnostics grid of the RMG at zone 6 and its fault clearing.
  /// </summary>
  public class RmgPageTests : IClassFixture<RmgAtZone6Window>
  {
    private readonly MainWindow window;

    public RmgPageTests(RmgAtZone6Window window)
    {
      this.window = window;
    }

    [Fact]
    public void TheGridShowsTheValuesOfTheRmgAtZone6()
    {
      window.Run(form =>
      {
        DeviceClass rmg = MainWindow.Device(form, "RMG4-0000-AAAA");
        Held.Write(rmg, 192, 24, 1, "Float", 2.5f);
        Held.Write(rmg, 192, 24, 2, "Float", 1.25f);
        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewRMG_6_7");

        Assert.True(StandIn.PumpUntil(() =>
        {
          DataGridViewRow current = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => "Current".Equals(r.Cells[0].Value));
          return current != null && "2.50".Equals(current.Cells[1].Value) && "1.25".Equals(current.Cells[2].Value);
        }, 10000));
      });
    }

    [Fact]
    public void ClearRmgFaultsWritesClass193Member23()
    {
      window.Run(form =>
      {
        DeviceClass rmg = MainWindow.Device(form, "RMG4-0000-AAAA");
        Held.Write(rmg, 193, 23, 1, "Byte", 0);
        StandIn.PumpUntil(() => false, 1000);

        WindowActions.Click(form, "buttonClearRmgFaults");

        Assert.True(Held.Holds(rmg, 193, 23, 1, p => p.ByteValue == 1));
      });
    }
  }
}
