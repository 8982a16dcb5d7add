/*
 * Tests the Ixva Tix page with two PEDs. IxvaTixWindow waits for both PEDs to appear in the device
 * tree, keeps them in Peds and the zone-2 one in Ped, then starts polling and waits past the first
 * tick. One such window is shared by every test in IxvaTixTests. Each test edits one of the page's
 * grids, through a cell value, the editing control or a protected handler raised by reflection. It
 * then clicks a write button and checks the PED through Held, or it writes the PED through Held
 * and waits for a grid to show the value. Rows are found by the text of their first cell, and
 * every wait has a time limit.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// PEDs at zones 1 and 2, with the Ixva Tix page polling the one at zone 2 (the page's zone box
  /// starts at 2).
  /// </summary>
  public class IxvaTixWindow : MainWindow
  {
    /// <summary>
    /// Both PEDs found in the device tree.
    /// </summary>
    public DeviceClass[] Peds;
    /// <summary>
    /// The zone-2 PED, which is the one the page polls.
    /// </summary>
    public DeviceClass Ped;

    public IxvaTixWindow() : base("1:PED4-0000-AAAA", "2:PED4-0000-AAAA")
    {
      Run(form =>
      {
        // A device counts once its tree node's Tag is a PED DeviceClass whose classes are known.
        // The wait below allows 30 s for both.
        Func<DeviceClass[]> peds = () => Nodes(Find<TreeView>(form, "treeViewDevices").Nodes)
          .Select(n => n.Tag as DeviceClass).Where(d => d != null && d.Type == "PED" && d.ClassesKnown).ToArray();
        Assert.True(StandIn.PumpUntil(() => peds().Length == 2, 30000));
        Peds = peds();
        Ped = Peds.Single(d => d.DeviceInfo.Zone == 2);
        WindowActions.Click(form, "buttonPedestalStart");
        // The polling timer's first tick, 2 s after Start, hands the device to the page's parts.
        StandIn.PumpUntil(() => false, 2500);
      });
    }
  }

  /// <summary>
  /// The PEDs and the page's state carry over from one test to the next, because all these tests
  /// share a single window.
  /// </summary>
  public class IxvaTixTests : IClassFixture<IxvaTixWindow>
  {
    private readonly IxvaTixWindow window;

    public IxvaTixTests(IxvaTixWindow window)
    {
      this.window = window;
    }

    /// <summary>
    /// Waits up to 10 s for a row whose first cell equals item. A cell holding a non-string value
    /// never matches, and item is used as the failure message.
    /// </summary>
    private static DataGridViewRow Row(DataGridView grid, string item)
    {
      DataGridViewRow row = null;
      Assert.True(StandIn.PumpUntil(() => (row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => item.Equals(r.Cells[0].Value))) != null, 10000), item);
      return row;
    }

    /// <summary>
    /// Types the text into the cell as the user does: edit, type, leave.
    /// </summary>
    private static void Type(DataGridViewCell cell, string text)
    {
      // BeginEdit(true) selects the cell's text, so the new text replaces it. EndEdit then commits
      // the text through the grid's own editing, which a plain Value assignment does not go
      // through.
      DataGridView grid = cell.DataGridView;
      grid.CurrentCell = cell;
      grid.BeginEdit(true);
      grid.EditingControl.Text = text;
      grid.EndEdit();
    }

    [Fact]
    public void PollingShowsThePedsValuesAndALiveValueWrittenReachesIt()
    {
      window.Run(form =>
      {
        DataGridView live = WindowActions.Shown<DataGridView>(form, "dataGridViewPedLive");
        // Column 4 takes the new value. Column 1 shows the value polled from the PED, and it must
        // come back as 123.4.
        DataGridViewRow localSp = Row(live, "Local SP");
        localSp.Cells[4].Value = "123.4";
        WindowActions.Click(form, "buttonWriteNewPedestal");

        // Held addresses the PED by its zone, 2, so instance 1 here means the first instance on
        // that device.
        Assert.True(Held.Holds(window.Ped, 0x81, 29, 1, p => p.FloatValue == 123.4f));
        Assert.True(StandIn.PumpUntil(() => "123.4".Equals(localSp.Cells[1].Value), 10000));
      });
    }

    [Fact]
    public void APrintWrittenFromItsGridReachesThePed()
    {
      window.Run(form =>
      {
        DataGridView print = WindowActions.Shown<DataGridView>(form, "dataGridViewPrint1");
        // Column 3 of the Type row, set to 3, must reach class 200, member 17, instance 1.
        Row(print, "Type").Cells[3].Value = "3";
        WindowActions.Click(form, "buttonWritePrint1");

        Assert.True(Held.Holds(window.Ped, 200, 17, 1, p => p.ByteValue == 3));
      });
    }

    [Fact]
    public void PrintsSavedToAFileAreWrittenBackToThePedWhenLoaded()
    {
      window.Run(form =>
      {
        string file = Path.Combine(StandIn.Folder, "prints.txt");
        // The file is deleted first, so the line checked below comes from this run's save.
        File.Delete(file);
        DataGridView print = WindowActions.Shown<DataGridView>(form, "dataGridViewPrint2");
        Row(print, "Type").Cells[3].Value = "4";
        WindowActions.Click(form, "buttonPrint2");
        // Print 2 is instance 2 of the same member.
        Assert.True(Held.Holds(window.Ped, 200, 17, 2, p => p.ByteValue == 4));
        // The page polls one print of each zone at a time.
        Assert.True(StandIn.PumpUntil(() => "Manual".Equals(Row(print, "Type").Cells[1].Value), 20000));

        // The answer is set before the click, so the file dialog that the click opens receives
        // this path.
        WindowActions.AnswerFileDialog(file);
        WindowActions.Click(form, "buttonSaveAllPrints");
        // The file's third line must start with print 2's Type, 4.
        Assert.StartsWith("4,", File.ReadAllLines(file)[2]);

        // Print 2 is changed to 1 on the PED, so only the load can bring back 4.
        Row(print, "Type").Cells[3].Value = "1";
        WindowActions.Click(form, "buttonPrint2");
        Assert.True(Held.Holds(window.Ped, 200, 17, 2, p => p.ByteValue == 1));
        WindowActions.AnswerFileDialog(file);
        WindowActions.Click(form, "buttonLoadAllPrints");
        Assert.True(Held.Holds(window.Ped, 200, 17, 2, p => p.ByteValue == 4));
      });
    }

    [Fact]
    public void CalibrationIsCalculatedFromTwoCapturesAndCommittedToThePed()
    {
      window.Run(form =>
      {
        DataGridView cal = WindowActions.Shown<DataGridView>(form, "dataGridViewPedCal");
        WindowActions.Click(form, "buttonEnableCalibration");
        // Before any capture, the enable must show on the PED as 0x248D in class 1, member 15.
        Assert.True(Held.Holds(window.Ped, 1, 15, 1, p => p.UInt16Value == 0x248D));

        // The heater at 240 V gives 42000 voltage counts and 25000 current counts, at 20 V 2000
        // and 3000; the load is 10 ohms.
        Action<uint, uint> capture = (volts, amps) =>
        {
          // Each capture writes the counts to the PED and waits until the grid shows both values.
          // It then starts a capture and waits 1.2 s before the next step.
          Held.Write(window.Ped, 0x85, 8, 1, volts);
          Held.Write(window.Ped, 0x85, 6, 1, amps);
          Assert.True(StandIn.PumpUntil(() => volts.ToString().Equals(Row(cal, "Sensed Volt Counts").Cells[1].Value) &&
                                              amps.ToString().Equals(Row(cal, "Current Counts").Cells[1].Value), 10000));
          WindowActions.Click(form, "buttonStartCapture");
          StandIn.PumpUntil(() => false, 1200);
        };
        capture(42000, 25000);
        // The first capture, at the high counts, is taken as high; the second, at the low counts,
        // is taken as low.
        WindowActions.Click(form, "buttonCaptureHigh");
        capture(2000, 3000);
        WindowActions.Click(form, "buttonCaptureLow");
        Row(cal, "Hi Volts").Cells[4].Value = "240";
        Row(cal, "Lo Volts").Cells[4].Value = "20";
        Row(cal, "Load Resistance").Cells[4].Value = "10";
        // button51 must derive High Amps as Hi Volts over Load Resistance: 240 / 10 = 24.000.
        WindowActions.Click(form, "button51");
        Assert.True(StandIn.PumpUntil(() => "24.000".Equals(Row(cal, "High Amps").Cells[1].Value), 10000));
        WindowActions.Click(form, "buttonCalculate");
        WindowActions.Click(form, "buttonCommitCal");

        // The four values fit straight lines through the two captures, with low amps at 20 / 10 =
        // 2. For volts: (240 − 20) / (42000 − 2000) = 0.0055 per count, with offset 240 − 42000 ×
        // 0.0055 = 9. For amps: (24 − 2) / (25000 − 3000) = 0.001 per count, with offset 24 −
        // 25000 × 0.001 = −1.
        Assert.True(Held.Holds(window.Ped, 211, 84, 1, p => Math.Abs(p.FloatValue - 0.0055f) < 1e-6));
        Assert.True(Held.Holds(window.Ped, 211, 85, 1, p => Math.Abs(p.FloatValue - 9f) < 1e-3));
        Assert.True(Held.Holds(window.Ped, 211, 88, 1, p => Math.Abs(p.FloatValue - 0.001f) < 1e-6));
        Assert.True(Held.Holds(window.Ped, 211, 89, 1, p => Math.Abs(p.FloatValue + 1f) < 1e-3));
      });
    }

    [Fact]
    public void AnRtoTGridEntryIsWrittenToThePed()
    {
      window.Run(form =>
      {
        DataGridView grid = WindowActions.Shown<DataGridView>(form, "dataGridViewRtotInner");
        // The grid must hold 16 rows before row 3, at index 2, is edited.
        Assert.True(StandIn.PumpUntil(() => grid.Rows.Count >= 16, 10000));
        // Row 3's time, member 51, is not shown; the page reads it with the rest of the row.
        Held.Write(window.Ped, 130, 51, 1, 12f);
        // Waits the full 1.5 s so the page can read the new time before the row is written.
        StandIn.PumpUntil(() => false, 1500);
        Type(grid.Rows[2].Cells[1], "250");
        WindowActions.Click(form, "buttonRtoTWrite");

        // Row 3's calibration set point is member 52 of class 130, zone 1.
        Assert.True(Held.Holds(window.Ped, 130, 52, 1, p => p.FloatValue == 250f));
        // The time written through Held must still be 12 after the page writes the row.
        Assert.Equal(12f, Held.Read(window.Ped, 130, 51, 1).FloatValue);
      });
    }

    [Fact]
    public void AnAutoCalChoiceOutlastsTheRefreshAndIsSavedToThePed()
    {
      window.Run(form =>
      {
        DataGridView grid = WindowActions.Shown<DataGridView>(form, "dataGridViewAutoCal");
        Row(grid, "Control with").Cells[3].Value = "Pedestal TC";
        // The choice must still be in the grid after 1.5 s of refreshes, when button121 saves it.
        // The test then expects 95 in class 0x81, member 52.
        StandIn.PumpUntil(() => false, 1500);
        WindowActions.Click(form, "button121");

        Assert.True(Held.Holds(window.Ped, 0x81, 52, 1, p => p.UInt16Value == 95));
      });
    }

    [Fact]
    public void AProtectionLimitEditedIsWrittenToThePed()
    {
      window.Run(form =>
      {
        DataGridView grid = WindowActions.Shown<DataGridView>(form, "dataGridViewZoneProtects");
        DataGridViewCell cell = Row(grid, "Shutdown High").Cells[1];
        grid.CurrentCell = cell;
        // OnPreviewKeyDown is protected, so reflection raises it with the 4 key on the current
        // cell before the value is set.
        typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new PreviewKeyDownEventArgs(Keys.D4) });
        cell.Value = "412.5";
        WindowActions.Click(form, "buttonWriteProtection");

        Assert.True(Held.Holds(window.Ped, 132, 24, 1, p => p.FloatValue == 412.5f));
      });
    }

    [Fact]
    public void ASetPointScaleEditedIsWrittenToThePed()
    {
      window.Run(form =>
      {
        DataGridView grid = WindowActions.Shown<DataGridView>(form, "dataGridViewSpScaling");
        Assert.True(StandIn.PumpUntil(() => grid.Rows.Count >= 8, 10000));
        // Step 3 of zone 1 is member 6 of class 131.
        Type(grid.Rows[2].Cells[2], "1.25");
        WindowActions.Click(form, "button114");

        Assert.True(Held.Holds(window.Ped, 131, 6, 1, p => p.FloatValue == 1.25f));
      });
    }

    [Fact]
    public void AnEffortLimitWrittenReachesThePedAndShowsInTheGrid()
    {
      window.Run(form =>
      {
        DataGridView grid = WindowActions.Shown<DataGridView>(form, "dataGridViewPedLimiting");
        DataGridViewRow high = Row(grid, "High Limit");
        // Column 4 is written to the PED; column 1 then shows the value polled back from it.
        high.Cells[4].Value = "12.5";
        WindowActions.Click(form, "buttonWriteEffortLimit");

        Assert.True(Held.Holds(window.Ped, 128, 9, 1, p => p.FloatValue == 12.5f));
        Assert.True(StandIn.PumpUntil(() => "12.5".Equals(high.Cells[1].Value), 10000));
      });
    }

    [Fact]
    public void ASourceWrittenReachesThePed()
    {
      window.Run(form =>
      {
        DataGridView grid = WindowActions.Shown<DataGridView>(form, "dataGridViewPedSources");
        DataGridViewRow row = null;
        // Convert.ToString lets column 1 match "1" even when it holds a number rather than a
        // string.
        Assert.True(StandIn.PumpUntil(() => (row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r =>
          "Pedestal TC Sensor".Equals(r.Cells[0].Value) && "1".Equals(Convert.ToString(r.Cells[1].Value)))) != null, 10000));
        // Column 10 goes to member 3 of class 129, and column 11 to member 2.
        row.Cells[10].Value = "5";
        row.Cells[11].Value = "3";
        WindowActions.Click(form, "buttonWritePedSources");

        Assert.True(Held.Holds(window.Ped, 129, 3, 1, p => p.ByteValue == 5));
        Assert.True(Held.Holds(window.Ped, 129, 2, 1, p => p.ByteValue == 3));
      });
    }

    [Fact]
    public void ASetPointSourceChosenFromTheMenuReachesThePed()
    {
      window.Run(form =>
      {
        Held.Write(window.Ped, 129, 37, 1, "WideEnum", 2057f);    // heater 1 on Local SP
        DataGridView grid = WindowActions.Shown<DataGridView>(form, "dataGridViewPedSources");
        DataGridViewRow row = null;
        Assert.True(StandIn.PumpUntil(() => (row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r =>
          "Set Point Source".Equals(r.Cells[0].Value) && "1".Equals(Convert.ToString(r.Cells[1].Value)))) != null, 10000));
        // Column 8 of the row is made current, then Remote SP is clicked by raising the protected
        // OnItemClicked. The PED must then hold 1329 in place of the preset 2057.
        grid.CurrentCell = row.Cells[8];
        ToolStripItem remote = grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "Remote SP");
        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(grid.ContextMenuStrip, new object[] { new ToolStripItemClickedEventArgs(remote) });
        WindowActions.Click(form, "buttonWritePedSources");

        Assert.True(Held.Holds(window.Ped, 129, 37, 1, p => p.UInt16Value == 1329));
      });
    }

    [Fact]
    public void AnAtsResetClickedInItsGridIsSentToThePed()
    {
      window.Run(form =>
      {
        DataGridView grid = WindowActions.Shown<DataGridView>(form, "dataGridViewATS");
        DataGridViewRow reset = Row(grid, "Send Manual Reset");
        // The first cell reading "Click" is made current, then the grid's protected OnClick is
        // raised. The PED must then hold 0x6A in class 0x85, member 0x40.
        DataGridViewCell click = reset.Cells.Cast<DataGridViewCell>().First(c => "Click".Equals(c.Value));
        grid.CurrentCell = click;
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });

        Assert.True(Held.Holds(window.Ped, 0x85, 0x40, 1, p => p.UInt16Value == 0x6A));
      });
    }

    [Fact]
    public void TheAllZonesViewShowsEachPedsProcessValue()
    {
      window.Run(form =>
      {
        foreach (DeviceClass ped in window.Peds)
          Held.Write(ped, 0x81, 35, 1, ped.DeviceInfo.Zone * 11 + 0.5f);
        WindowActions.Click(form, "buttonPedestalStart");

        DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewIxvaTixAllZones");
        // The grid must have four rows, with zone 1's value in row 0 and zone 2's value in row 2.
        Assert.True(StandIn.PumpUntil(() => grid.Rows.Count == 4 &&
          "11.5".Equals(grid.Rows[0].Cells[1].Value) && "22.5".Equals(grid.Rows[2].Cells[1].Value), 20000));
      });
    }

    [Fact]
    public void TwoWireIsWrittenToBothZonesAndShownInTheLiveGrid()
    {
      window.Run(form =>
      {
        WindowActions.Click(form, "button109");

        DataGridView live = MainWindow.Find<DataGridView>(form, "dataGridViewPedLive");
        // The Control via row must contain exactly two Two Wire cells, one for each zone.
        Assert.True(StandIn.PumpUntil(() => live.Rows.Cast<DataGridViewRow>().Any(r => "Control via".Equals(r.Cells[0].Value) &&
          r.Cells.Cast<DataGridViewCell>().Count(c => "Two Wire".Equals(c.Value)) == 2), 20000));
      });
    }

    [Fact]
    public void ZoneTwoPrintNineAndTheRtoTTableAreReadFromTheDevice()
    {
      window.Run(form =>
      {
        Held.Write(window.Ped, 200, 17, 9, 3f);         // print 9 (zone 2's first print) is a PID print
        Held.Write(window.Ped, 0x82, 0x24, 2, 150f);    // zone 2's first R-to-T point is at 150
        // Start is clicked again after the writes, and both grids must then show the values just
        // written to zone 2.
        WindowActions.Click(form, "buttonPedestalStart");

        DataGridView print = MainWindow.Find<DataGridView>(form, "dataGridViewPrint2_1");
        DataGridView rtot = MainWindow.Find<DataGridView>(form, "dataGridViewRtotOuter");
        // The R-to-T value is shown with one decimal place, as 150.0.
        Assert.True(StandIn.PumpUntil(() => print.Rows.Count > 0 && "PID".Equals(print.Rows[0].Cells[1].Value) &&
          rtot.Rows.Count > 0 && "150.0".Equals(rtot.Rows[0].Cells[1].Value), 20000));

        Held.Write(window.Ped, 200, 17, 9, 8f);         // then a Sync print: its Type and exit rows
        // The same grid must change to Sync within 20 s, without another click on Start.
        Assert.True(StandIn.PumpUntil(() => "Sync".Equals(print.Rows[0].Cells[1].Value), 20000));
      });
    }
  }
}
