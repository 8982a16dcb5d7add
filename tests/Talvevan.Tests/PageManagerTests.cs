/*
 * Tests the setup, file viewer and parameter tab managers directly on controls made in code, with
 * no form shown. xUnit builds a new class instance for each test, so each gets a fresh, empty
 * working directory. The constructor creates and enters a uniquely named temporary folder, and
 * Dispose returns to the old directory and deletes it. The collection below keeps these tests from
 * running alongside others, because the working directory belongs to the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The working directory is the whole process's, so these tests run apart from the others.
  /// </summary>
  [CollectionDefinition("WorkingDirectory", DisableParallelization = true)]
  public class WorkingDirectoryCollection
  {
  }

  /// <summary>
  /// The settings, file-tree and parameter-tab pages, driven without showing a window. The tests
  /// that use files run in a temporary working directory.
  /// </summary>
  [Collection("WorkingDirectory")]
  public class PageManagerTests : IDisposable
  {
    private readonly string OldDirectory;
    private readonly string TempDirectory;

    public PageManagerTests()
    {
      OldDirectory = Directory.GetCurrentDirectory();
      // The Guid in N format, 32 hex digits, gives each test its own folder name.
      TempDirectory = Path.Combine(Path.GetTempPath(), "TalvevanTests" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(TempDirectory);
      Directory.SetCurrentDirectory(TempDirectory);
    }

    public void Dispose()
    {
      Directory.SetCurrentDirectory(OldDirectory);
      // The old directory is restored first, because Windows does not delete a directory that is
      // still current.
      Directory.Delete(TempDirectory, true);
    }

    private static DataGridViewRow SettingRow(DataGridView Grid, string Name)
    {
      // Single throws if no row, or more than one row, has that name.
      return Grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == Name);
    }

    [Fact]
    public void SavedSettingsAreReadBackByTheNextSetupPage()
    {
      SetupPageMgr Setup = new SetupPageMgr();
      Setup.MyGrid = new DataGridView();
      Setup.RefreshSetupTab();
      SettingRow(Setup.MyGrid, "SerialPort").Cells[1].Value = "COM7";
      SettingRow(Setup.MyGrid, "UseUSB").Cells[1].Value = true;
      SettingRow(Setup.MyGrid, "LoggingInterval").Cells[1].Value = "250";
      // SaveSettings stores the grid's values so that a new SetupPageMgr reads them back.
      Setup.SaveSettings();

      // The new manager has its settings from construction, before any grid is attached.
      SetupPageMgr Next = new SetupPageMgr();
      Assert.Equal("COM7", Next.PortSettings.SerialPort);
      Assert.True(Next.PortSettings.UseUSB);
      // The text 250 is stored as the number 250.
      Assert.Equal(250, Next.PortSettings.LoggingInterval);

      Next.MyGrid = new DataGridView();
      Next.RefreshSetupTab();
      Assert.Equal("COM7", SettingRow(Next.MyGrid, "SerialPort").Cells[1].Value);
    }

    [Fact]
    public void ASettingThatDoesNotParseKeepsItsValue()
    {
      SetupPageMgr Setup = new SetupPageMgr();
      Setup.MyGrid = new DataGridView();
      Setup.RefreshSetupTab();
      SettingRow(Setup.MyGrid, "LoggingInterval").Cells[1].Value = "fast";
      Setup.SaveSettings();

      // The default 1000 is kept in the saved settings, and the grid cell now holds the number
      // instead of the text fast.
      Assert.Equal(1000, new SetupPageMgr().PortSettings.LoggingInterval);
      Assert.Equal(1000, SettingRow(Setup.MyGrid, "LoggingInterval").Cells[1].Value);
    }

    [Fact]
    public void FileViewerListsConfigFilesUnderOneRoot()
    {
      TreeView Tree = new TreeView();
      FileViewerClass Viewer = new FileViewerClass(Tree);
      Viewer.PopulateTreeView();
      // With no files, the tree still has one root and no children.
      Assert.Single(Tree.Nodes);
      Assert.Empty(Tree.Nodes[0].Nodes);

      // ConfigFiles already exists in the empty folder because PopulateTreeView made it; otherwise
      // WriteAllText would throw.
      File.WriteAllText(Path.Combine("ConfigFiles", "b.csv"), "");
      File.WriteAllText(Path.Combine("ConfigFiles", "a.csv"), "");
      Viewer.RefreshTreeView();
      Assert.Single(Tree.Nodes);
      TreeNode Root = Tree.Nodes[0];
      // Files are listed by name, though b.csv was written first.
      Assert.Equal(new[] { "a.csv", "b.csv" }, Root.Nodes.Cast<TreeNode>().Select(n => n.Text));
      Assert.Equal(Path.GetFullPath(Path.Combine("ConfigFiles", "a.csv")), Root.Nodes[0].ToolTipText);
      // Each file sits one level under the root and has its full path as its tooltip.
      Assert.Equal(1, Root.Nodes[0].Level);
    }

    [Fact]
    public void ParameterTabShowsTheSetItIsGiven()
    {
      ParameterTabsClass Tabs = new ParameterTabsClass();
      Tabs.MyTabs = new TabControl();
      ParameterTabControlClass Tab = Tabs.AddTab("Set");
      Tab.MyParameterSet = new ParameterSetClass();
      foreach (string Name in new[] { "Set Point", "Process Value" })
      {
        ParameterClass Param = new ParameterClass();
        Param.Name = Name;
        Param.DataType = "REAL";
        Param.Value.Float = 1.5F;
        Tab.MyParameterSet.Parameters.Add(Param);
      }
      // BuildPage finds the tab by name and fills its grid from the tab's set.
      Tabs.BuildPage("Set");

      Assert.Equal(new[] { "Set Point", "Process Value" }, Tab.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value));
      // A REAL value shows with four decimals, so 1.5 appears as 1.5000.
      Assert.Equal("1.5000", Tab.Grid.Rows[1].Cells["Value"].Value);
    }
  }
}
