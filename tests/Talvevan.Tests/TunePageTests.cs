/*
 * Tests the Tune page and the RMZ tools on one window that the ReadmeWindow class fixture shares
 * with every test in the class. Each test runs inside window.Run and looks devices up by part
 * number. It seeds or checks parameter values through Held, clicks buttons, and waits with
 * StandIn.PumpUntil until the form shows the expected value or the timeout in milliseconds runs
 * out.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Tune page: a loop's tuning rows and terms, and its RMZ tools: the RMZ mode and the global safe mode.
  /// </summary>
  public class TunePageTests : IClassFixture<ReadmeWindow>
  {
    /// <summary>
    /// xUnit creates one ReadmeWindow for the whole class and passes it to each test instance.
    /// </summary>
    private readonly MainWindow window;

    public TunePageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TheRmzModeIsReadThenToggledAndSaved()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        // Seeds the two values the RMZ mode buttons work on: 10085 at 1, 52, 1 and 0 at 1, 49, 1,
        // both as WideEnum.
        Held.Write(rmz, 1, 52, 1, "WideEnum", 10085);
        Held.Write(rmz, 1, 49, 1, "WideEnum", 0);
        TextBox mode = MainWindow.Find<TextBox>(form, "textBoxRmzMode");

        // button13 reads the mode, which must then show "EtherCAT Mode" for the seeded values.
        WindowActions.Click(form, "button13");
        Assert.True(StandIn.PumpUntil(() => mode.Text == "EtherCAT Mode", 10000));

        // button14 toggles and saves. The text must turn to "Device Net Mode", 1, 52, 1 must then
        // read 10087, and Held.Holds must find 106 at 1, 49, 1.
        WindowActions.Click(form, "button14");
        Assert.True(StandIn.PumpUntil(() => mode.Text == "Device Net Mode", 10000));
        Assert.Equal(10087, Held.Read(rmz, 1, 52, 1).UInt16Value);
        Assert.True(Held.Holds(rmz, 1, 49, 1, p => p.UInt16Value == 106));
      });
    }

    [Fact]
    public void TheGlobalSafeModeIsWrittenToEveryLoop()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Find<ComboBox>(form, "comboBoxGlobalSafeMode").SelectedItem = "Local";

        WindowActions.Click(form, "buttonSetGlobalSafeMode");

        // After "Local" is chosen, every loop from 1 through 12 must hold byte 4 at 226, 22. The
        // message names the loop that failed.
        for (byte loop = 1; loop <= 12; loop++)
          Assert.True(Held.Holds(rmz, 226, 22, loop, p => p.ByteValue == 4), "loop " + loop);
      });
    }

    [Fact]
    public void ARowWrittenTwiceOnLoop2ReachesLoop2BothTimes()
    {
      window.Run(form =>
      {
        // The returned devices are not used. The calls make sure both devices are found before the
        // Tune page is opened.
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Device(form, "RMG4-0000-AAAA");
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageTune"];
        MainWindow.Find<Button>(form, "buttonStartLoop").PerformClick();
        // Index 1 picks the second entry, the loop the test name calls loop 2. Row 1 of the PID
        // grid gets a Tag only once the page has polled.
        MainWindow.Find<ComboBox>(form, "comboBox6").SelectedIndex = 1;
        DataGridView pid = MainWindow.Find<DataGridView>(form, "dataGridViewPID");
        Assert.True(StandIn.PumpUntil(() => pid.Rows[1].Tag != null, 5000), "the page has not polled");
        // Writing two different values in turn shows that the second write reaches loop 2 as well,
        // not only the first. Each value goes into column 2 of row 1 and must come back in column
        // 1.
        foreach (string integral in new[] { "3.5", "4.5" })
        {
          pid.Rows[1].Cells[2].Value = integral;
          MainWindow.Find<Button>(form, "buttonWriteLoopTuner").PerformClick();
          // The page polls the chosen loop and shows its Integral.
          Assert.True(StandIn.PumpUntil(() => integral.Equals(pid.Rows[1].Cells[1].Value), 10000), "Integral shows " + pid.Rows[1].Cells[1].Value);
        }
      });
    }

    [Fact]
    public void TheTunePageShowsTheLoopsPTerm()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Device(form, "RMG4-0000-AAAA");
        // The loop's P term in the device: class 75 member 48 of loop 1.
        ParameterClass pTerm = rmz.FindParamViaCMI(75, 48, 1);
        // The value goes straight to the device, not through the page, so the page must read it
        // back itself; the grid shows 12.5 as "12.50".
        pTerm.WriteValue.Float = 12.5f;
        pTerm.DoWrite(rmz, rmz.TransManagerRef);

        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageTune"];
        MainWindow.Find<Button>(form, "buttonStartLoop").PerformClick();
        DataGridView outputs = MainWindow.Find<DataGridView>(form, "dataGridViewOutputValues");
        Assert.True(StandIn.PumpUntil(() => outputs.Rows.Cast<DataGridViewRow>().Any(r => "P Term".Equals(r.Cells[0].Value) && "12.50".Equals(r.Cells[1].Value)), 10000));
      });
    }
  }
}
