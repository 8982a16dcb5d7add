/*
 * Tests start-up of the main window through MainWindow, which runs a callback against the live
 * form. Settings such as FeatureSet flags and command-line switches are set before the window is
 * built.
 */
using System.Windows.Forms;
using Talvevan.Services;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The main window started while no device answers: its start page and its flags.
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
            // The Devices tab is selected first because a button on a hidden page ignores
            // PerformClick.
            MainWindow.Find<TabControl>(form, "tabControl1").SelectTab("tabDevices");
            MainWindow.Find<Button>(form, "buttonRescan").PerformClick();
            // PumpUntil waits up to 20000 ms, giving the rescan time to add the device node.
            Assert.True(StandIn.PumpUntil(() => MainWindow.DeviceNode(form, "RMZ4-1204-AAAA") != null, 20000));
          });
      }
    }

    [Fact]
    public void AStartPageThatTheLimitedDashboardRemovedLeavesTheRmgPageShown()
    {
      // FeatureSet is static, so both values are saved here and restored in finally for later
      // tests.
      bool fullDashboard = FeatureSet.FullDashboard;
      string startTab = FeatureSet.StartTab;
      FeatureSet.FullDashboard = false;
      FeatureSet.StartTab = "RMT";
      try
      {
        using (MainWindow window = new MainWindow())
          window.Run(form => Assert.Equal("tabPageRMG", MainWindow.Find<TabControl>(form, "tabControl1").SelectedTab.Name));
      }
      finally
      {
        FeatureSet.FullDashboard = fullDashboard;
        FeatureSet.StartTab = startTab;
      }
    }

    [Fact]
    public void TheHideFlagHidesTheWindowAndTheShowFlagKeepsItShown()
    {
      using (MainWindow window = new MainWindow(new[] { "-h" }, new string[0]))
        window.Run(form => Assert.True(StandIn.PumpUntil(() => !form.Visible, 5000)));
      // Adding "-s" keeps the form shown for the full 2000 ms despite "-h".
      using (MainWindow window = new MainWindow(new[] { "-h", "-s" }, new string[0]))
        window.Run(form => Assert.False(StandIn.PumpUntil(() => !form.Visible, 2000)));
    }
  }
}
