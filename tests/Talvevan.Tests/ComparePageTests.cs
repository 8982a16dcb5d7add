/*
 * Writes two small parameter CSVs that share one header and differ only in the Output Function
 * value (3 against 61). It compares them on the Compare page and exports the result as HTML. The
 * refresh buttons must list both files, because each tree node is then picked out by its tooltip,
 * which holds the full path, and Single throws if the file is missing or listed twice. The HTML
 * check pairs headings with cells by their position. For the single differing row it therefore
 * relies on one th and one td per column, in the same order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Compare page of the main window.
  /// </summary>
  public class ComparePageTests
  {
    [Fact]
    public void ComparingFilesThatDifferInAnIntegerShowsBothNumbersAndTheHtmlPutsEachUnderItsHeading()
    {
      // The header fixes the column order that the data rows below follow; Value is the twelfth
      // column, which holds 1, 3 or 61.
      string header = "#Format,1\n#Model,RMZ4-1204-AAAA\nName,CoeIndex,CoeSubIndex,Class,Member,Instance,DataType,Access,MaxInstances,CoeIndexDistance,Saveable,Value\n";
      string folder = Path.Combine(StandIn.Folder, "ConfigFiles", "ComparePage");
      string html = Path.Combine(StandIn.Folder, "ComparePage.html");
      Directory.CreateDirectory(folder);
      File.WriteAllText(Path.Combine(folder, "new.csv"), header + "Loop Enable,0x0008,0x01,0x08,0x01,1,USINT,RW,12,16,True,1\nOutput Function,0x0006,0x05,0x06,0x05,1,UINT,RW,12,16,True,3\n");
      File.WriteAllText(Path.Combine(folder, "reference.csv"), header + "Loop Enable,0x0008,0x01,0x08,0x01,1,USINT,RW,12,16,True,1\nOutput Function,0x0006,0x05,0x06,0x05,1,UINT,RW,12,16,True,61\n");
      using (MainWindow window = new MainWindow())
        window.Run(form =>
        {
          MainWindow.Find<TabControl>(form, "tabControl1").SelectTab("tabPageCompare");
          MainWindow.Find<Button>(form, "buttonFile1Refresh").PerformClick();
          MainWindow.Find<Button>(form, "buttonFile2Refresh").PerformClick();
          TreeView newTree = MainWindow.Find<TreeView>(form, "treeViewNewFile");
          TreeView referenceTree = MainWindow.Find<TreeView>(form, "treeViewReferenceFile");
          newTree.SelectedNode = MainWindow.Nodes(newTree.Nodes).Single(n => n.ToolTipText == Path.Combine(folder, "new.csv"));
          referenceTree.SelectedNode = MainWindow.Nodes(referenceTree.Nodes).Single(n => n.ToolTipText == Path.Combine(folder, "reference.csv"));
          MainWindow.Find<Button>(form, "buttonRunCompare").PerformClick();

          // Only the parameter that differs is listed.
          DataGridViewRow row = Assert.Single(MainWindow.Find<DataGridView>(form, "dataGridViewCompare").Rows.Cast<DataGridViewRow>());
          // Cells 7 and 8 of the only row hold the new and reference values, so "3" must come from
          // new.csv and "61" from reference.csv.
          Assert.Equal(new object[] { "3", "61" }, new[] { row.Cells[7].Value, row.Cells[8].Value });

          WindowActions.AnswerFileDialog(html);
          MainWindow.Find<Button>(form, "button10").PerformClick();
        });
      // Both patterns are non-greedy, so each match stops at the first closing tag. Heading i and
      // cell i then describe the same column, which the two IndexOf lookups below depend on.
      string[] headings = Regex.Matches(File.ReadAllText(html), "<th>(.*?)</th>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
      string[] cells = Regex.Matches(File.ReadAllText(html), "<td>(.*?)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
      Assert.Equal("3", cells[Array.IndexOf(headings, "New Value")]);
      Assert.Equal("61", cells[Array.IndexOf(headings, "Reference Value")]);
      // This cleanup runs only when every assertion above has passed; a run that stops earlier
      // leaves the folder and the HTML file in place.
      Directory.Delete(folder, true);
      File.Delete(html);
    }
  }
}
