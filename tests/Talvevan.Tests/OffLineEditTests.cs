/*
 * Uploads the RMZ's parameters into a set from the menu. It then uses the parameter selector and
 * the edit grid to write values into that set, not to the device. The values are checked through
 * FindParamViaCMI by class, member and instance, and both tests share the ReadmeWindow fixture.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// Off-line editing: one parameter across the loops of the set in parameter tab 1.
  /// </summary>
  public class OffLineEditTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public OffLineEditTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TwoLoopsOfTheChosenParameterAreWrittenIntoTheSetOfTabOne()
    {
      window.Run(form =>
      {
        ParameterTabControlClass tab = MainWindow.UploadFromMenu(form, "RMZ4-1204-AAAA");
        TabControl sets = MainWindow.Find<TabControl>(form, "tabControlParameterSets");
        // The uploaded set lands in tab index 1, the tab the write button fills.
        Assert.Same(tab, sets.TabPages[1]);
        // The upload may take up to 60 s.
        Assert.True(StandIn.PumpUntil(() => tab.Grid.Rows.Count > 0, 60000));
        ParameterSetClass set = tab.MyParameterSet;

        WindowActions.ChooseParameter(form, "buttonSelectParam", "RMZ4-1204-AAAA", "PV Bias");
        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridOnLineEdit");
        // The grid lists PV Bias's twelve instances, numbered 1 to 12 as text.
        Assert.Equal(Enumerable.Range(1, 12).Select(i => i.ToString()), grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        grid.Rows[1].Cells[3].Value = "1.5";
        grid.Rows[4].Cells[3].Value = "-2.25";
        WindowActions.Click(form, "buttonWriteToParamSet");

        Assert.Equal(1.5f, set.FindParamViaCMI(226, 35, 2).Value.Float);
        Assert.Equal(-2.25f, set.FindParamViaCMI(226, 35, 5).Value.Float);
        // Instance 3 was not edited and stays 0, so only the edited rows reach the set.
        Assert.Equal(0f, set.FindParamViaCMI(226, 35, 3).Value.Float);
      });
    }

    [Fact]
    public void TextEnteredForAStringParameterIsWrittenIntoTheSet()
    {
      window.Run(form =>
      {
        ParameterTabControlClass tab = MainWindow.UploadFromMenu(form, "RMZ4-1204-AAAA");
        Assert.True(StandIn.PumpUntil(() => tab.Grid.Rows.Count > 0, 60000));

        WindowActions.ChooseParameter(form, "buttonSelectParam", "RMZ4-1204-AAAA", "Device Name");
        MainWindow.Find<DataGridView>(form, "dataGridOnLineEdit").Rows[0].Cells[3].Value = "Oven A";
        WindowActions.Click(form, "buttonWriteToParamSet");

        // Device Name is member 11 of class 1, instance 1, and its text is kept in the value's
        // String.
        Assert.Equal("Oven A", tab.MyParameterSet.FindParamViaCMI(1, 11, 1).Value.String);
      });
    }
  }
}
