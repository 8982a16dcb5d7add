using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Devices page of the main window, with the README's devices.
  /// </summary>
  public class DevicesPageTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public DevicesPageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    private static bool ShowsTheRmz(TabPage tab)
    {
      return ((ParameterTabControlClass)tab).Grid.Rows.Cast<DataGridViewRow>().Any(r => "Device Name".Equals(r.Cells["Name"].Value) && "RMZ zone 1".Equals(r.Cells["Value"].Value));
    }

    [Fact]
    public void UploadingADeviceASecondTimeFillsItsNewTab()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        TreeNode node = MainWindow.DeviceNode(form, "RMZ4-1204-AAAA");
        node.TreeView.SelectedNode = node;
        TabControl sets = MainWindow.Find<TabControl>(form, "tabControlParameterSets");
        node.ContextMenuStrip.Items["uploadToolStripMenuItem"].PerformClick();
        TabPage first = sets.SelectedTab;
        Assert.True(StandIn.PumpUntil(() => ShowsTheRmz(first), 60000));

        node.ContextMenuStrip.Items["uploadToolStripMenuItem"].PerformClick();
        TabPage second = sets.SelectedTab;
        Assert.NotSame(first, second);
        Assert.True(StandIn.PumpUntil(() => ShowsTheRmz(second), 60000));
      });
    }
  }
}
