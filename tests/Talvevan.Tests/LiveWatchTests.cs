using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Live Watch page with the README's devices.
  /// </summary>
  public class LiveWatchTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public LiveWatchTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void StartWithAnItemTickedForLoggingWritesItsValuesToACsv()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        DateTime started = DateTime.Now.AddSeconds(-1);
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageLiveWatch"];
        MainWindow.Find<Button>(form, "buttonSelectLiveWatch").PerformClick();
        ParamSelectorForm selector = Application.OpenForms.OfType<ParamSelectorForm>().Single();
        TreeView tree = (TreeView)selector.Controls[0];
        TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "RMZ4-1204-AAAA").Nodes.Cast<TreeNode>()
          .First(n => ((ParameterClass)n.Tag).Name == "Build Number");
        typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });

        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewLiveWatch");
        DataGridViewRow row = grid.Rows[grid.Rows.Count - 1];
        row.Cells[6].Value = true;
        Button start = MainWindow.Find<Button>(form, "button6");
        start.PerformClick();
        StandIn.PumpUntil(() => false, 3500);
        start.PerformClick();
        // The item leaves the watch list, which the window saves as it closes.
        grid.ClearSelection();
        row.Cells[0].Selected = true;
        MainWindow.Find<Button>(form, "buttonRemove").PerformClick();

        string file = new DirectoryInfo("DataLogs").GetFiles("*.csv").Where(f => f.LastWriteTime > started).Select(f => f.FullName).SingleOrDefault();
        Assert.NotNull(file);
        string[] lines = File.ReadAllLines(file);
        Assert.Equal("DateTime,Build Number 1", lines[0]);
        Assert.True(lines.Length > 2);
        Assert.EndsWith(",100", lines[lines.Length - 1]);
      });
    }
  }
}
