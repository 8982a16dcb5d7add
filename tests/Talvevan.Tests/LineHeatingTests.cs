using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Line Heating page with the README's devices: two or more devices are found, so its
  /// four heaters are the RMG's (zone 2) instances 1 to 4.
  /// </summary>
  public class LineHeatingTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public LineHeatingTests(ReadmeWindow window)
    {
      this.window = window;
    }

    /// <summary>
    /// Shows the page and starts it, as the user does once the device scan is done.
    /// </summary>
    private static DeviceClass StartedRmg(Form1 form)
    {
      // Device waits up to 30 s for the RMG's node and its classes, so the page is not started
      // before the RMG is known.
      DeviceClass rmg = MainWindow.Device(form, "RMG4-0000-AAAA");
      MainWindow.Find<TabControl>(form, "tabControl1").SelectedTab = MainWindow.Find<TabPage>(form, "tabPageLineHeating");
      Button start = MainWindow.Find<Button>(form, "buttonLineHeatStart");
      // Start is pressed only once it is enabled; the test fails if that takes longer than 30 s.
      Assert.True(StandIn.PumpUntil(() => start.Enabled, 30000));
      start.PerformClick();
      return rmg;
    }

    [Fact]
    public void StartupRunAndIdleWriteTheHeaterState()
    {
      window.Run(form =>
      {
        DeviceClass rmg = StartedRmg(form);
        MainWindow.Find<Button>(form, "buttonStartupLineHeat").PerformClick();
        // Each button's effect is read from class 193 member 21 instance 1: Startup gives 1, Run 5
        // and Idle 0.
        Assert.True(Held.Holds(rmg, 193, 21, 1, p => p.ByteValue == 1));
        MainWindow.Find<Button>(form, "buttonRunHeaters").PerformClick();
        Assert.True(Held.Holds(rmg, 193, 21, 1, p => p.ByteValue == 5));
        MainWindow.Find<Button>(form, "buttonIdle").PerformClick();
        Assert.True(Held.Holds(rmg, 193, 21, 1, p => p.ByteValue == 0));
      });
    }

    [Fact]
    public void BaselineSendsTheBaselineCommandToEachHeater()
    {
      window.Run(form =>
      {
        DeviceClass rmg = StartedRmg(form);
        MainWindow.Find<Button>(form, "buttonBaseLine").PerformClick();
        // Instances 1 to 4 are the four heaters, and each must hold 106 as a UInt16 in class 29
        // member 27.
        for (byte instance = 1; instance <= 4; instance++)
          Assert.True(Held.Holds(rmg, 29, 27, instance, p => p.UInt16Value == 106), "heater " + instance);
      });
    }

    [Fact]
    public void ASettingWrittenFromTheSettingsGridReachesTheHeaterAndShowsInTheGrid()
    {
      window.Run(form =>
      {
        DeviceClass rmg = StartedRmg(form);
        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewLineHeatSettings");
        // Heater 2's rows follow heater 1's eight.
        DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Skip(8).First(r => "Expected Resistance".Equals(r.Cells[0].Value));
        // Column 2 takes the value to write. Column 1 shows what the heater reports, so it changes
        // only after the write is read back, which is why it is pumped for.
        row.Cells[2].Value = "123.5";
        MainWindow.Find<Button>(form, "buttonWriteLineHeat").PerformClick();

        Assert.True(Held.Holds(rmg, 198, 36, 2, p => p.FloatValue == 123.5f));
        Assert.True(StandIn.PumpUntil(() => "123.5".Equals(row.Cells[1].Value), 10000));
      });
    }

    [Fact]
    public void AutoScaleAfterAZoomFitsTheChartToItsDataAgain()
    {
      window.Run(form =>
      {
        StartedRmg(form);
        Chart chart = MainWindow.Find<Chart>(form, "chartLineHeating");
        Assert.True(StandIn.PumpUntil(() => chart.Series.Any(s => s.Points.Count > 0), 20000));
        // The fitted maximum is taken only once points have arrived, so it reflects the data and
        // not an empty chart.
        double fitted = chart.ChartAreas[0].AxisY.Maximum;
        for (int i = 0; i < 3; i++)
          MainWindow.Find<Button>(form, "buttonIncATS").PerformClick();
        Assert.True(chart.ChartAreas[0].AxisY.Maximum > fitted);

        MainWindow.Find<Button>(form, "buttonLineGeneralAutoscale").PerformClick();
        // Autoscale must bring back exactly the maximum recorded before the three zoom steps.
        Assert.Equal(fitted, chart.ChartAreas[0].AxisY.Maximum);
      });
    }

    [Fact]
    public void TheHeaterCalTabShowsTheGainTheRmgHolds()
    {
      window.Run(form =>
      {
        // The gain is written before the page starts, so the cal tab's first read sees 1.25, which
        // it shows with five decimals.
        Held.Write(MainWindow.Device(form, "RMG4-0000-AAAA"), 29, 10, 1, 1.25f);
        StartedRmg(form);

        // Row 1 is channel 1's Current Gain.
        DataGridView cal = MainWindow.Find<DataGridView>(form, "dataGridViewHeaterCal");
        Assert.True(StandIn.PumpUntil(() => cal.Rows.Count > 1 && "1.25000".Equals(cal.Rows[1].Cells[1].Value), 20000));
      });
    }
  }
}
