using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The main window started while no device answers.
  /// </summary>
  public class StartTests
  {
    [Fact]
    public void TheWindowOpensWithNoDeviceAnsweringAndRescanFindsTheStandInOnceItRuns()
    {
      using (MainWindow window = new MainWindow())
      {
        window.Run(form => Assert.DoesNotContain(MainWindow.Nodes(MainWindow.Find<TreeView>(form, "treeViewDevices").Nodes), n => n.Tag is DeviceClass));
        using (new StandIn("1:RMZ4-1204-AAAA"))
          window.Run(form =>
          {
            MainWindow.Find<TabControl>(form, "tabControl1").SelectTab("tabDevices");
            MainWindow.Find<Button>(form, "buttonRescan").PerformClick();
            Assert.True(StandIn.PumpUntil(() => MainWindow.DeviceNode(form, "RMZ4-1204-AAAA") != null, 20000));
          });
      }
    }
  }
}
