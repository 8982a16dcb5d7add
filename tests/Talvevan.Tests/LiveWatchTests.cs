using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Live Watch page: items chosen with the parameter selector, values written from its grid,
  /// logged to a CSV, and the watch list kept in LiveWatch.txt from one start to the next.
  /// </summary>
  public class LiveWatchTests
  {
    [Fact]
    public void TwoItemsAreAddedAndAValueWrittenFromTheGridReachesTheDevice()
    {
      KeepingTheWatchList(() =>
      {
        using (MainWindow window = new ReadmeWindow())
          window.Run(form =>
          {
            DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
            WindowActions.ChooseParameter(form, "buttonSelectLiveWatch", "RMZ4-1204-AAAA", "PV Bias");
            // Choosing PV Bias twice gives two rows, with instances 1 and 2 in column 3.
            WindowActions.ChooseParameter(form, "buttonSelectLiveWatch", "RMZ4-1204-AAAA", "PV Bias");
            DataGridView grid = MainWindow.Find<DataGridView>(form, "dataGridViewLiveWatch");
            Assert.Equal(new object[] { (byte)1, (byte)2 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));

            // Only row 2's write column is set, so instance 1 must still read 0 afterwards.
            grid.Rows[1].Cells[5].Value = "3.5";
            WindowActions.Click(form, "btnWriteNewLiveValue");

            Assert.True(Held.Holds(rmz, 226, 35, 2, p => p.FloatValue == 3.5f));
            Assert.Equal(0f, Held.Read(rmz, 226, 35, 1).FloatValue);

            // A reading above 3.1 in the first row does not stop the rows after it.
            Held.Write(rmz, 226, 35, 1, 5f);
            WindowActions.Click(form, "button6");
            Assert.True(StandIn.PumpUntil(() => (string)grid.Rows[1].Cells[4].Value == "3.50", 5000));
            WindowActions.Click(form, "button6");
          });
      });
    }

    [Fact]
    public void StartWithAnItemTickedForLoggingWritesItsValuesToACsv()
    {
      KeepingTheWatchList(() =>
      {
        using (MainWindow window = new ReadmeWindow())
          window.Run(form =>
          {
            MainWindow.Device(form, "RMZ4-1204-AAAA");
            // Set one second back so that a log written right after the start still passes the
            // LastWriteTime filter when file times are coarse.
            DateTime started = DateTime.Now.AddSeconds(-1);
            WindowActions.ChooseParameter(form, "buttonSelectLiveWatch", "RMZ4-1204-AAAA", "Build Number");
            // Column 6 is the item's Log tick; only ticked items are written to the CSV.
            MainWindow.Find<DataGridView>(form, "dataGridViewLiveWatch").Rows[0].Cells[6].Value = true;
            WindowActions.Click(form, "button6");
            // The condition is never true, so this only pumps for 3.5 s. That gives the timers
            // time to log the header plus at least two rows.
            StandIn.PumpUntil(() => false, 3500);
            WindowActions.Click(form, "button6");

            // SingleOrDefault fails the test if more than one CSV was written since the start.
            string file = new DirectoryInfo("DataLogs").GetFiles("*.csv").Where(f => f.LastWriteTime > started).Select(f => f.FullName).SingleOrDefault();
            Assert.NotNull(file);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("DateTime,Build Number 1", lines[0]);
            Assert.True(lines.Length > 2);
            Assert.EndsWith(",100", lines[lines.Length - 1]);
          });
      });
    }

    [Fact]
    public void TheWatchListIsSavedOnCloseAndLoadedAtTheNextStart()
    {
      KeepingTheWatchList(() =>
      {
        using (MainWindow window = new ReadmeWindow())
          window.Run(form =>
          {
            MainWindow.Device(form, "RMZ4-1204-AAAA");
            WindowActions.ChooseParameter(form, "buttonSelectLiveWatch", "RMZ4-1204-AAAA", "PV Bias");
          });
        // Disposing the first window closes it, and that writes the item to LiveWatch.txt with Log
        // False because it was never ticked.
        Assert.Contains("PV Bias,226,35,1,1,REAL,RMZ,WatbusEthernet,False", File.ReadAllLines("LiveWatch.txt"));

        using (MainWindow window = new ReadmeWindow())
          window.Run(form =>
          {
            // Single checks that the second window loaded exactly the one saved item.
            DataGridViewRow row = MainWindow.Find<DataGridView>(form, "dataGridViewLiveWatch").Rows.Cast<DataGridViewRow>().Single();
            Assert.Equal(new object[] { "PV Bias", "RMZ", (byte)1, (byte)1 }, row.Cells.Cast<DataGridViewCell>().Take(4).Select(c => c.Value));
          });
      });
    }

    /// <summary>
    /// Starts from the empty watch list the program ships, and puts LiveWatch.txt back as it was
    /// afterwards, for the windows of other tests.
    /// </summary>
    private static void KeepingTheWatchList(System.Action scenario)
    {
      string file = Path.Combine(StandIn.Folder, "LiveWatch.txt");
      // The existing list is read before it is overwritten, and the finally block restores it even
      // when the scenario throws.
      string[] kept = File.ReadAllLines(file);
      // A file holding only the header line is the empty watch list.
      File.WriteAllLines(file, new[] { "Name,Class,Member,Instance,Zone,DataType,DeviceType,Connection,Log" });
      try
      {
        scenario();
      }
      finally
      {
        File.WriteAllLines(file, kept);
      }
    }
  }
}
