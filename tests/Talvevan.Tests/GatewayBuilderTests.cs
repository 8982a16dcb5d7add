/*
 * Selects the Gateway Builder page and waits until the RMZ's Target Set Point appears in the tree.
 * It then selects Target Set Point and then Integral, each time raising Control's protected
 * OnDoubleClick on the tree. The grid must end up with exactly one row per parameter, in click
 * order, with the values given below.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Gateway Builder page with the README's devices.
  /// </summary>
  public class GatewayBuilderTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public GatewayBuilderTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TheTreeHoldsADevicesParametersAndADoubleClickAddsTheirRows()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageGatewayBuilder"];
        TreeView tree = MainWindow.Find<TreeView>(form, "treeViewGatewayBuilder");
        // Level-2 nodes carry a ParameterClass in Tag, and their grandparent's text is the device
        // model. The lookup therefore skips parameters with the same name under other devices.
        System.Func<string, TreeNode> parameter = name => MainWindow.Nodes(tree.Nodes).FirstOrDefault(n => n.Level == 2 &&
          n.Parent.Parent.Text == "RMZ4-1204-AAAA" && ((ParameterClass)n.Tag).Name == name);
        Assert.True(StandIn.PumpUntil(() => parameter("Target Set Point") != null, 10000), "no Target Set Point under the RMZ");

        foreach (string name in new[] { "Target Set Point", "Integral" })
        {
          tree.SelectedNode = parameter(name);
          typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { System.EventArgs.Empty });
        }

        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewGatewayBuilder");
        // Columns 3, 4, 5, 6, 8, 9 and 10 are joined with spaces. The first row's 225 and 17 match
        // class 0xE1 member 17 in the assembly test.
        Assert.Equal(new[] { "1 225 1 17 RMZ4-1204-AAAA Etg7000Outputs Target Set Point", "1 226 1 39 RMZ4-1204-AAAA Etg8000Settings Integral" },
          grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", new[] { 3, 4, 5, 6, 8, 9, 10 }.Select(c => r.Cells[c].Value))));
      });
    }
  }
}
