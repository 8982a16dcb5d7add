using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The main window as Program.Main starts it, with the README's devices.
  /// </summary>
  public class Form1Tests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public Form1Tests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TheMainWindowStartsAndShowsTheStandInsDevicesInItsDeviceTree()
    {
      window.Run(form =>
        Assert.True(StandIn.PumpUntil(() => MainWindow.DeviceNode(form, "RMZ4-1204-AAAA") != null && MainWindow.DeviceNode(form, "RMG4-0000-AAAA") != null, 20000)));
    }

    [Fact]
    public void UploadingADeviceFromItsMenuOpensATabWithItsValues()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        TreeNode node = MainWindow.DeviceNode(form, "RMZ4-1204-AAAA");
        node.TreeView.SelectedNode = node;
        node.ContextMenuStrip.Items["uploadToolStripMenuItem"].PerformClick();

        TabControl sets = MainWindow.Find<TabControl>(form, "tabControlParameterSets");
        Assert.True(StandIn.PumpUntil(() =>
          sets.SelectedTab.Text == node.Text &&
          ((ParameterTabControlClass)sets.SelectedTab).Grid.Rows.Cast<DataGridViewRow>().Any(r => "Device Name".Equals(r.Cells["Name"].Value) && "RMZ zone 1".Equals(r.Cells["Value"].Value)), 60000));
      });
    }
  }
}
