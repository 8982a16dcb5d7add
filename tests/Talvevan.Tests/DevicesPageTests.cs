/*
 * Uses the shared README window to check four things: the device tree, repeated uploads from the
 * menu, factory defaults for all devices or only the selected one, and a model number change
 * followed by a rescan. The default tests first write 0 to class 1 member 13 instance 1 through
 * Held and then expect 31. A pass therefore shows that the default action itself wrote the value.
 * The model number test leaves the RMC renamed to RMC4-0000-AAAB for any later test in the same
 * window.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Devices page and the Tools menu with the README's devices: the device tree, uploads,
  /// factory defaults and the model number.
  /// </summary>
  public class DevicesPageTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public DevicesPageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TheMainWindowStartsAndShowsTheStandInsDevicesInItsDeviceTree()
    {
      window.Run(form =>
        Assert.True(StandIn.PumpUntil(() => MainWindow.DeviceNode(form, "RMZ4-1204-AAAA") != null && MainWindow.DeviceNode(form, "RMG4-0000-AAAA") != null, 20000)));
    }

    private static bool ShowsTheRmz(TabPage tab)
    {
      // A tab shows the RMZ once its grid has a Device Name row valued "RMZ zone 1". The cast
      // throws if the upload put some other kind of tab there.
      return ((ParameterTabControlClass)tab).Grid.Rows.Cast<DataGridViewRow>().Any(r => "Device Name".Equals(r.Cells["Name"].Value) && "RMZ zone 1".Equals(r.Cells["Value"].Value));
    }

    [Fact]
    public void UploadingADeviceASecondTimeFillsItsNewTab()
    {
      window.Run(form =>
      {
        TabPage first = MainWindow.UploadFromMenu(form, "RMZ4-1204-AAAA");
        Assert.True(StandIn.PumpUntil(() => ShowsTheRmz(first), 60000));

        TabPage second = MainWindow.UploadFromMenu(form, "RMZ4-1204-AAAA");
        // NotSame shows that the second upload opened a tab of its own instead of reusing the
        // first, and that new tab must fill too.
        Assert.NotSame(first, second);
        Assert.True(StandIn.PumpUntil(() => ShowsTheRmz(second), 60000));
      });
    }

    [Fact]
    public void FactoryDefaultsFromTheToolsMenuRestoreEveryDevice()
    {
      window.Run(form =>
      {
        // The RMC's model number may have been changed by the test below.
        string[] models = { "RMZ4-1204-AAAA", "RMG4-0000-AAAA", "RMC4-0000-AAA" };
        foreach (string model in models)
          Held.Write(MainWindow.Device(form, model), 1, 13, 1, "WideEnum", 0);

        WindowActions.AnswerMessageBox(DialogResult.Yes);
        WindowActions.MenuItem(form, "defaultAllDevicesToolStripMenuItem").PerformClick();

        foreach (string model in models)
          Assert.True(Held.Holds(MainWindow.Device(form, model), 1, 13, 1, p => p.UInt16Value == 31), model);
      });
    }

    [Fact]
    public void FactoryDefaultsRestoreTheSelectedDeviceOnly()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        DeviceClass rmg = MainWindow.Device(form, "RMG4-0000-AAAA");
        Held.Write(rmz, 1, 13, 1, "WideEnum", 0);
        Held.Write(rmg, 1, 13, 1, "WideEnum", 0);

        TreeNode node = MainWindow.DeviceNode(form, "RMG4-0000-AAAA");
        node.TreeView.SelectedNode = node;
        WindowActions.Click(form, "buttonFullDefaults");

        Assert.True(Held.Holds(rmg, 1, 13, 1, p => p.UInt16Value == 31));
        // Read directly instead of waiting with Holds: the RMZ must still hold the 0 written
        // above, which shows that only the selected RMG was defaulted.
        Assert.Equal(0, Held.Read(rmz, 1, 13, 1).UInt16Value);
      });
    }

    [Fact]
    public void AChangedModelNumberIsReadBackAfterRescan()
    {
      window.Run(form =>
      {
        DeviceClass rmc = MainWindow.Device(form, "RMC4-0000-AAAA");
        ListBox devices = MainWindow.Find<ListBox>(form, "listBoxDevices");
        devices.SelectedItem = "RMC4-0000-AAAA";
        MainWindow.Find<TextBox>(form, "textBoxModelNumber").Text = "RMC4-0000-AAAB";
        WindowActions.Click(form, "buttonChangeModelNumber");
        Assert.True(Held.Holds(rmc, 1, 9, 1, p => p.StringValue == "RMC4-0000-AAAB"));

        // The rescan must find the device under its new model, both in listBoxDevices and in the
        // tree.
        WindowActions.Click(form, "buttonRescan");

        Assert.True(StandIn.PumpUntil(() => devices.Items.Contains("RMC4-0000-AAAB") && MainWindow.DeviceNode(form, "RMC4-0000-AAAB") != null, 30000));
      });
    }
  }
}
