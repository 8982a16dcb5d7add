/*
 * Drives the assembly page of the shared README window from start to finish. It selects the RMZ in
 * the assembly builder tree, reads its write assembly and maps member 1 to class 225 member 17
 * instance 1. It then accepts and writes that mapping, writes a value through it and saves the
 * setup to a CSV. Each step needs the one before it: the value in column 7 can only be written
 * once the mapping has been accepted and written, and the saved line must end with the same
 * class|member|instance triple.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Assemblies page with the README's devices.
  /// </summary>
  public class AssembliesTests : IClassFixture<ReadmeWindow>
  {
    /// <summary>
    /// xUnit builds one ReadmeWindow for every test in this class, so a mapping left on the RMZ
    /// here is still there for the other tests.
    /// </summary>
    private readonly MainWindow window;

    public AssembliesTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void AnAssemblyIsReadMappedGivenAValueAndSaved()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageAssemblies"];
        TreeView tree = MainWindow.Find<TreeView>(form, "treeViewAssemblyBuilderDeviceTree");
        tree.SelectedNode = MainWindow.Nodes(tree.Nodes).First(n => n.Text.StartsWith("RMZ4-1204-AAAA"));
        DataGridView assembly = MainWindow.Find<DataGridView>(form, "dataGridViewWriteAssemblies");
        MainWindow.Find<Button>(form, "buttonReadAssembly").PerformClick();
        // The read counts as complete only when all 40 rows exist and row 0 shows UNUSED with type
        // Float. A check on the count alone could pass before the cells are filled.
        Assert.True(StandIn.PumpUntil(() => assembly.Rows.Count == 40 && "UNUSED".Equals(assembly.Rows[0].Cells[1].Value) && "Float".Equals(assembly.Rows[0].Cells[5].Value), 10000));

        // Member 1 of the write assembly maps the loop 1 target set point (class 0xE1 member 17).
        assembly.Rows[0].Cells[2].Value = "225";
        assembly.Rows[0].Cells[3].Value = "17";
        assembly.Rows[0].Cells[4].Value = "1";
        MainWindow.Find<Button>(form, "buttonAcceptChanges").PerformClick();
        MainWindow.Find<Button>(form, "buttonWriteAssembly").PerformClick();

        TabPage writeAssembly = MainWindow.Find<TabPage>(form, "tabWriteAssembly");
        ((TabControl)writeAssembly.Parent).SelectedTab = writeAssembly;
        assembly.Rows[0].Cells[7].Value = "42.5";
        MainWindow.Find<Button>(form, "buttonWriteValuetoAssembly").PerformClick();
        Assert.True(StandIn.PumpUntil(() => "42.5".Equals(assembly.Rows[0].Cells[6].Value), 10000));

        // The old file is deleted first, so the assertion below can only see what button23 writes
        // and not a file from an earlier run.
        File.Delete("AssemblyFile.csv");
        MainWindow.Find<Button>(form, "button23").PerformClick();
        Assert.Contains(File.ReadAllLines("AssemblyFile.csv"), l => l.StartsWith("AssemblySetup1,") && l.EndsWith(",225|17|1"));
      });
    }
  }
}
