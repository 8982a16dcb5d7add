/*
 * Edits two instances of Target Set Point on the RMZ through the On Line Edit page. It then checks
 * that both change on the device and that an untouched instance keeps its value. All three devices
 * are waited for first, so the page's tree holds them.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The On Line Edit page with the README's devices.
  /// </summary>
  public class OnLineEditTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public OnLineEditTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void NewValuesForTwoInstancesOfAParameterReachThoseInstances()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Device(form, "RMG4-0000-AAAA");
        MainWindow.Device(form, "RMC4-0000-AAAA");
        // Waits until the RMZ's class 0xE1 lists twelve instances, so the grid below can show all
        // of them.
        Assert.True(StandIn.PumpUntil(() => rmz.DiscoveredClasses.Any(c => c.ClassId == 0xE1 && c.InstanceList != null && c.InstanceList.Count == 12), 30000));
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageOnLineEdit"];
        TreeView tree = MainWindow.Find<TreeView>(form, "treeViewOnLineEdit");
        // The node sits two levels below the RMZ's node; Single fails if the name matches no node
        // or several.
        tree.SelectedNode = MainWindow.Nodes(tree.Nodes).Single(n => n.Parent != null && n.Parent.Parent != null &&
          n.Parent.Parent.Text == "RMZ4-1204-AAAA" && ((ParameterClass)n.Tag).Name == "Target Set Point");

        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridOnLineEdit");
        // Finds a row by the instance number in cell 0, converted with Convert.ToInt32 whatever
        // its type. Returns cell 2, the value read from the device, or null when no row matches.
        System.Func<int, object> value = i => grid.Rows.Cast<DataGridViewRow>().Where(r => i.Equals(System.Convert.ToInt32(r.Cells[0].Value))).Select(r => r.Cells[2].Value).FirstOrDefault();
        Assert.True(StandIn.PumpUntil(() => grid.Rows.Count == 12, 20000));
        // Instance 12's value before the write, kept to prove it is left alone.
        object twelfth = value(12);
        grid.Rows.Cast<DataGridViewRow>().Single(r => 2.Equals(System.Convert.ToInt32(r.Cells[0].Value))).Cells[3].Value = "123.5";
        grid.Rows.Cast<DataGridViewRow>().Single(r => 5.Equals(System.Convert.ToInt32(r.Cells[0].Value))).Cells[3].Value = "77.25";
        // The read-back shows three decimals, so 123.5 comes back as 123.500 and 77.25 as 77.250.
        MainWindow.Find<Button>(form, "buttonWriteOnLineValues").PerformClick();

        // The page reads every instance back from the device after the write.
        Assert.True(StandIn.PumpUntil(() => "123.500".Equals(value(2)) && "77.250".Equals(value(5)) && twelfth.Equals(value(12)), 20000),
          "instance 2: " + value(2) + ", 5: " + value(5) + ", 12: " + value(12));
      });
    }
  }
}
