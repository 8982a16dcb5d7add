using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// The action behind the data log:<br/>
    /// Captures the user's setting about how often to take a data set for logging. <br/>
    /// Captures the user's checked boxes and which parameters are associated with those members.<br/>
    /// Provides for the actions needed to stop and begin logging by virtue of an on-off (stop-start) capability. <br/>
    /// Each data log is currently tied to the specific dates on which the data is logged; the log rolls over to another file on a new day, as opposed to becoming a catch-all 
    /// log file that must be filtered based on date.
    /// </summary>
    class LoggingServiceClass
    {
        /// <summary>
        /// The Log inteval is carried over from a numeric up/down on the GUI user interface.<br/>
        /// The log interval is then adopted to the timer component used by the data logger in DataLoggingForm to periodically log the members as selected by the user.
        /// </summary>
        public int UserInterval;
        /// <summary>
        /// Used to store the logging data into a CSV file: Excel compatible and an ordinary text viewer compatible (Wordpad, Notepad, etc.). <br/>
        /// Stream writing is a dedicated function team, separate from direct sets of a file and / or data to the file. 
        /// </summary>
        public string LoggingFileName;
        /// <summary>
        /// Writer for the currently opened log file.
        /// </summary>
        private StreamWriter Writer;
        /// <summary>
        /// A multi-column container for the use of the iTools: Talvevan Diagnostic Tool, but useful for Excel and other programs in the processing of a "spreadsheet" or "grid" 
        /// of data. <br/>
        /// The data grid view component that was populated with the WatbusObject collection data from NetInstance, followed by the user's keyboard and mouse clicks to reduce the
        /// list to a managable subset.
        /// </summary>
        public DataGridView MyGrid;
        /// <summary>
        /// The timer class dedicated to the LoggingServiceClass, allows periodic capture, from the user interface, of the last known state of the selected parameters. <br/>
        /// These specific writes are written to the opened file by the StreamWriter Writer object. 
        /// </summary>
        private Timer LoggingTimer;
        /// <summary>
        /// Trap variable for the current date; once tripped, GoLogging starts a new file so that a day's worth of data is capable of being captured and, as the next day 
        /// passes by, the next file to capture data for all group members picks up accordingly.
        /// </summary>
        private DateTime CurrentDate;
        /// <summary>
        /// Rows whose columns are in the header of the currently opened log file, in header order.
        /// </summary>
        private List<DataGridViewRow> LoggedRows = new List<DataGridViewRow>();

        /// <summary>
        /// Constructor: Define the timer components.
        /// </summary>
        public LoggingServiceClass()
        {
            // The timer stays off until StartLogging. The 2000 ms value only delays the first row;
            // each tick then applies UserInterval, so with 1000 the rows follow two seconds after
            // start and then every second.
            LoggingTimer = new Timer();
            LoggingTimer.Enabled = false;
            LoggingTimer.Interval = 2000;
            LoggingTimer.Tick += new EventHandler(LoggingTimer_Tick);
            // The value is in milliseconds and is read at each tick, so a change takes effect one
            // tick later.
            UserInterval = 1000;
            CurrentDate = DateTime.Now;
        }
        
        /// <summary>
        /// Starting point for capturing user-selected parameters, their names, the rate at which to capture the data, etc.
        /// </summary>
        public void StartLogging()
        {
            try
            {
                if (MyGrid == null)
                    return;
                CurrentDate = DateTime.Now;
                // Example: a start on a Tuesday, month 3, day 5 at 14:07 gives
                // "DataLogs/Tuesday-3-5_14_7.csv". DataLogs must already exist; otherwise the
                // writer throws, the catch swallows it and the timer stays off.
                LoggingFileName = "DataLogs/" + DateTime.Now.DayOfWeek + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";
                string Line = "DateTime";
                LoggedRows = new List<DataGridViewRow>();
                foreach (DataGridViewRow row in MyGrid.Rows)
                {
                    // Column 6 must hold the checkbox and each row's Tag must be a ChartItemClass.
                    // The rows chosen here are kept for every tick, so changing a box after start
                    // takes effect at the next start.
                    DataGridViewCheckBoxCell Current = (DataGridViewCheckBoxCell)row.Cells[6];
                    if ((bool)Current.Value == true)
                    {
                        ChartItemClass Item = (ChartItemClass)row.Tag;
                        Line = Line + "," + Item.Decription + " " + Item.Instance;
                        LoggedRows.Add(row);
                    }
                }
                // This constructor overwrites any existing file of the same name, such as a second
                // start within the same minute.
                Writer = new StreamWriter(LoggingFileName);
                Writer.WriteLine(Line);
                LoggingTimer.Enabled = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// End point of capturing user-selected parameters, their names, the rate at which to capture the data, etc.
        /// </summary>
        public void StopLogging()
        {
            LoggingTimer.Enabled = false;
            if (Writer != null)
                Writer.Close();
        }
        /// <summary>
        /// Logging Timer Component that writes the comma values separated file to the opened text file that was started in StartLogging, and continues to capture member data
        /// until stopped by the user.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoggingTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // New Date
                if (CurrentDate.Date != DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }
                LoggingTimer.Interval = UserInterval;
                // The timestamp uses a 24-hour clock with no milliseconds, so ticks within one
                // second share a timestamp.
                string Line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                foreach (DataGridViewRow row in LoggedRows)
                {
                    ChartItemClass Item = (ChartItemClass)row.Tag;
                    // Only these type names select the float or 32-bit views. Every other type
                    // is written as UInt16.
                    if (Item.DataType == "REAL" || Item.DataType == "Float")
                    {
                        Line = Line + "," + Item.Value.Float.ToString();
                    }
                    else if (Item.DataType == "LONG" || Item.DataType == "ULONG")
                    {
                        Line = Line + "," + Item.Value.UInt32.ToString();
                    }
                    else
                    {
                        Line = Line + "," + Item.Value.UInt16.ToString();
                    }
                }
                // The writer is buffered, so rows may not reach the file until the buffer fills or
                // StopLogging closes it.
                Writer.WriteLine(Line);
            }
            catch
            {
            }
        }
    }
}
