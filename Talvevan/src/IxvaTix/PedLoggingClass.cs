/*
 * Writes a CSV log of heater-control readings to a file under PedDataLogs, driven by a Windows
 * Forms timer. Starting logging creates the folder, names the file from the weekday, month, day,
 * hour and minute, writes a header row and enables the timer. Each tick appends one row built from
 * Model, Ats.AtsZone and every metrology sensor, then flushes it to disk. When the calendar date
 * changes, a tick closes the file and starts a new one. Model, Ats and MetrologySensors must be
 * assigned before starting, because every exception is swallowed and only leaves the file or the
 * row unwritten.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace Talvevan.IxvaTix
{
    public class PedLoggingClass
    {

        /// <summary>
        /// Tick period in milliseconds. It is applied on each tick, so the first row comes 2000 ms
        /// after starting and later rows come at this interval.
        /// </summary>
        public int UserInterval;
        public string LoggingFileName;
        /// <summary>
        /// The two-zone row reads indexes 0 and 1, so the list needs at least two entries;
        /// otherwise each tick throws and no row is written.
        /// </summary>
        public List<ModelPidClass> Model;
        public AtsClass Ats;
        /// <summary>
        /// The list order sets the order of the trailing columns in both the header and each row.
        /// If the list is null, starting fails before any file is opened.
        /// </summary>
        public List<MetrologySensorClass> MetrologySensors;


        /// <summary>
        /// Null whenever no log file is open; StopLogging closes it and sets it back to null.
        /// </summary>
        private System.IO.StreamWriter Writer;
        
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread's message loop, so ticks never run at
        /// the same time as other UI event handlers.
        /// </summary>
        private Timer LoggingTimer;
        /// <summary>
        /// Date on which the current file was opened; ticks compare it with today to detect
        /// midnight.
        /// </summary>
        private DateTime CurrentDate;

        public PedLoggingClass()
        {
            

            LoggingTimer = new Timer();
            LoggingTimer.Enabled = false;
            LoggingTimer.Interval = 2000;
            LoggingTimer.Tick += new EventHandler(LoggingTimer_Tick);
            UserInterval = 1000;
            CurrentDate = DateTime.Now;
        }

        //******************************************************************************************************
        //** Start Logging
        //******************************************************************************************************
        public void StartLogging()
        {
            
            // Always uses the two-zone layout, which matches the row that the active tick handler
            // writes.
            StartLogging2Zone();

        }

        //******************************************************************************************************
        //** Start Logging
        //******************************************************************************************************
        public void StartLoggingOneZone()
        {

            // Any failure, such as an I/O error or a null sensor list, ends up in the empty catch.
            // The timer is then left disabled and no file is open.
            try
            {
                


                // This is a relative path, so the folder is created under the process's current
                // working directory.
                if (System.IO.Directory.Exists(@"PedDataLogs/"))
                {
                    //nothing needed
                }
                else
                {
                    System.IO.Directory.CreateDirectory(@"PedDataLogs/");
                }
                CurrentDate = DateTime.Now;
                // The name has no year and no zero padding, and it changes only once a minute, so
                // two starts in the same minute give the same path, and the StreamWriter then
                // overwrites that file.
                LoggingFileName = @"PedDataLogs/" +
                    DateTime.Now.DayOfWeek.ToString() + "-" +DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" +  DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";

                // Every column after DateTime is added with a trailing comma, so the header, like
                // each row, ends with a comma and an empty last field.
                string Header = "DateTime";


                Header += ",PrintNumber,";
                Header += "PrintType,";
                Header += "FilamentTemp,";
                Header += "LoadTemp,";
                Header += "TcRefSensor,";
                Header += "ControlSP,";
                Header += "Rate,";
                Header += "RateSP,";
                Header += "PidEffort,";
                Header += "P_Term,";
                Header += "I_Term,";
                Header += "D_Term,";
                Header += "HeaterVoltage,";
                Header += "HtrCurrent,";
                Header += "HtrVoltage,";
                Header += "HtrResistance,";
                Header += "Wattage,";
                Header += "DeliveredVoltage,";
                Header += "LineVoltage,";
                Header += "LineFreq,";
                Header += "FetTemp,";

                // One column per sensor, named after the sensor, in list order.
                foreach (MetrologySensorClass sensor in MetrologySensors)
                {
                    Header += sensor.Name + ",";
                }




                Writer = new System.IO.StreamWriter(LoggingFileName);
                Writer.WriteLine(Header);
                // The timer is enabled only after the file is open and the header written, so a
                // tick never finds Writer unset on this path.
                LoggingTimer.Enabled = true;

            }
            catch
            {
            }

        }

        //******************************************************************************************************
        //** Start Logging
        //******************************************************************************************************
        public void StartLogging2Zone()
        {

            try
            {



                if (System.IO.Directory.Exists(@"PedDataLogs/"))
                {
                    //nothing needed
                }
                else
                {
                    System.IO.Directory.CreateDirectory(@"PedDataLogs/");
                }
                CurrentDate = DateTime.Now;
                LoggingFileName = @"PedDataLogs/" +
                    DateTime.Now.DayOfWeek.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";

                // Each zone gets 20 columns, in the same order in which the tick appends its
                // values. Some names differ from the fields they hold: FilamentTemp comes from
                // HeaterTemp, TargetSP from ActualSp, PidEffort from ModelEffort,
                // RequestedHtrVolts from RequestOutputVoltage, MeasuredHtrVolts from
                // FilteredHeaterVoltage and FetTemp from HeatSinkTemp.
                string Header = "DateTime";


                Header += ",PrintNumber1,";
                Header += "PrintType1,";
                Header += "FilamentTemp1,";
                Header += "LoadTemp1,";
                Header += "TcRefSensor1,";
                Header += "TargetSP1,";
                Header += "RampingSP1,";
                Header += "Rate1,";
                Header += "RateSP1,";
                Header += "ActualRateSP1,";
                Header += "PidEffort1,";
                Header += "P_Term1,";
                Header += "I_Term1,";
                Header += "RequestedHtrVolts1,";
                Header += "MeasuredHtrVolts1,";
                Header += "HtrCurrent1,";
                Header += "HtrResistance1,";
                Header += "Wattage1,";
                Header += "LineVoltage1,";
                Header += "FetTemp1,";


                // The second zone repeats the first zone's 20 columns with the suffix 2, filled
                // from Model[1] and AtsZone[1].
                Header += "PrintNumber2,";
                Header += "PrintType2,";
                Header += "FilamentTemp2,";
                Header += "LoadTemp2,";
                Header += "TcRefSensor2,";
                Header += "TargetSP2,";
                Header += "RampingSP2,";
                Header += "Rate2,";
                Header += "RateSP2,";
                Header += "ActualRateSP2,";
                Header += "PidEffort2,";
                Header += "P_Term2,";
                Header += "I_Term2,";
                Header += "RequestedHtrVolts2,";
                Header += "MeasuresHtrVolts2,";
                Header += "HtrCurrent2,";
                Header += "HtrResistance2,";
                Header += "Wattage2,";
                Header += "LineVoltage2,";
                Header += "FetTemp2,";
              
                foreach (MetrologySensorClass sensor in MetrologySensors)
                {
                    Header += sensor.Name + ",";
                }




                Writer = new System.IO.StreamWriter(LoggingFileName);
                Writer.WriteLine(Header);
                LoggingTimer.Enabled = true;

            }
            catch
            {
            }

        }

        //******************************************************************************************************
        //** Stop Logging
        //******************************************************************************************************
        public void StopLogging()
        {
            // The timer is disabled before the writer closes, so no tick runs while the file is
            // being closed.
            LoggingTimer.Enabled = false;

            if (Writer != null)
            {
                Writer.Flush();
                Writer.Close();
                // Setting the writer back to null makes a second StopLogging call do nothing.
                Writer = null;
            }

        }

        //******************************************************************************************************
        //** Logging Timer
        //******************************************************************************************************
        void LoggingTimer_Tick(object sender, EventArgs e)
        {
          
            // Every tick uses the two-zone row, which matches the header that StartLogging writes.
            LoggingTimer_Tick_2Zone();
   
        }

        //******************************************************************************************************
        //** Logging Timer
        //******************************************************************************************************
        void LoggingTimer_Tick_1Zone()
        {

            try
            {

                // StopLogging disables the timer and StartLogging enables it again only if it
                // succeeds. A failed restart therefore stops logging, and the row below throws on
                // the null writer and is skipped.
                if (CurrentDate.Date != DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }

                LoggingTimer.Interval = UserInterval;

                // With FFF, trailing zeros of the fraction are dropped, so the timestamp width
                // varies from row to row.
                string Line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF") + ",";

                Line += Model[0].CurrentPrintNumber.ToString() + ",";
                Line += Model[0].CurrentPrintTypeAsString() + ",";
                Line += Model[0].HeaterTemp.ToString() + ",";
                Line += Model[0].LoadTemp.ToString() + ",";
                Line += Model[0].TcSensor.ToString() + ",";
                Line += Model[0].ActualSp.ToString() + ",";
                Line += Model[0].Rate.ToString() + ",";
                Line += Model[0].RateSp.ToString() + ",";
                Line += Model[0].ModelEffort.ToString() + ",";
                Line += Model[0].PTerm.ToString() + ",";
                Line += Model[0].ITerm.ToString() + ",";
                Line += Model[0].RequestOutputVoltage.ToString() + ",";

                Line += Ats.AtsZone[0].FilteredHeaterVoltage.ToString() + ",";
                Line += Ats.AtsZone[0].FilteredHeaterCurrent.ToString() + ",";
                Line += Ats.AtsZone[0].FilteredHeaterResistance.ToString() + ",";
                Line += Ats.AtsZone[0].FilteredWattage.ToString() + ",";
                Line += Ats.AtsZone[0].LineVoltage.ToString() + ",";
                Line += Ats.AtsZone[0].HeatSinkTemp.ToString() + ",";

  
                // The raw value is written for every sensor, whatever its error code.
                foreach (MetrologySensorClass sensor in MetrologySensors)
                {
                    Line += sensor.SensorValue + ",";
                }

                Writer.WriteLine(Line);
                Writer.Flush();

            }
            catch
            {
            }

     
        }

        //******************************************************************************************************
        //** Logging Timer
        //******************************************************************************************************
        void LoggingTimer_Tick_2Zone()
        {

            try
            {

                if (CurrentDate.Date != DateTime.Now.Date)
                {
                    StopLogging();
                    StartLogging();
                }

                // Reapplying the interval on each tick means a change to UserInterval takes effect
                // from the next tick.
                LoggingTimer.Interval = UserInterval;

                string Line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF") + ",";

                Line += Model[0].CurrentPrintNumber.ToString() + ",";
                Line += Model[0].CurrentPrintTypeAsString() + ",";
                Line += Model[0].HeaterTemp.ToString() + ",";
                Line += Model[0].LoadTemp.ToString() + ",";
                Line += Model[0].TcSensor.ToString() + ",";
                Line += Model[0].ActualSp.ToString() + ",";
                Line += Model[0].RampingSP.ToString() + ",";
                Line += Model[0].Rate.ToString() + ",";
                Line += Model[0].RateSp.ToString() + ",";
                Line += Model[0].ActualRateSp.ToString() + ",";
                Line += Model[0].ModelEffort.ToString() + ",";
                Line += Model[0].PTerm.ToString() + ",";
                Line += Model[0].ITerm.ToString() + ",";
                Line += Model[0].RequestOutputVoltage.ToString() + ",";

                // ATS readings for zone 1 come from AtsZone[0], next to Model[0], which keeps the
                // zone's 20 columns in header order.
                Line += Ats.AtsZone[0].FilteredHeaterVoltage.ToString() + ",";
                Line += Ats.AtsZone[0].FilteredHeaterCurrent.ToString() + ",";
                Line += Ats.AtsZone[0].FilteredHeaterResistance.ToString() + ",";
                Line += Ats.AtsZone[0].FilteredWattage.ToString() + ",";
                Line += Ats.AtsZone[0].LineVoltage.ToString() + ",";
                Line += Ats.AtsZone[0].HeatSinkTemp.ToString() + ",";


                // Zone 2 uses the same 20 values in the same order, from Model[1] and AtsZone[1].
                Line += Model[1].CurrentPrintNumber.ToString() + ",";
                Line += Model[1].CurrentPrintTypeAsString() + ",";
                Line += Model[1].HeaterTemp.ToString() + ",";
                Line += Model[1].LoadTemp.ToString() + ",";
                Line += Model[1].TcSensor.ToString() + ",";
                Line += Model[1].ActualSp.ToString() + ",";
                Line += Model[1].RampingSP.ToString() + ",";
                Line += Model[1].Rate.ToString() + ",";
                Line += Model[1].RateSp.ToString() + ",";
                Line += Model[1].ActualRateSp.ToString() + ",";
                Line += Model[1].ModelEffort.ToString() + ",";
                Line += Model[1].PTerm.ToString() + ",";
                Line += Model[1].ITerm.ToString() + ",";
                Line += Model[1].RequestOutputVoltage.ToString() + ",";

                Line += Ats.AtsZone[1].FilteredHeaterVoltage.ToString() + ",";
                Line += Ats.AtsZone[1].FilteredHeaterCurrent.ToString() + ",";
                Line += Ats.AtsZone[1].FilteredHeaterResistance.ToString() + ",";
                Line += Ats.AtsZone[1].FilteredWattage.ToString() + ",";
                Line += Ats.AtsZone[1].LineVoltage.ToString() + ",";
                Line += Ats.AtsZone[1].HeatSinkTemp.ToString() + ",";


                foreach (MetrologySensorClass sensor in MetrologySensors)
                {
                    // Only error code 0x3D writes the reading. Codes 0x41, 0x7F and 0x651 write
                    // fixed text, zero writes 0, and any other code writes ---. Each sensor
                    // therefore fills exactly one column under its name.
                    if (sensor.SensorError == 0x3D)
                        Line += sensor.SensorValue + ",";
                    else if (sensor.SensorError == 0x41)
                        Line += "OPEN,";            
                    else if (sensor.SensorError == 0x7F)
                        Line += "SHORTED,";
                    else if(sensor.SensorError == 0x651)
                        Line += "STALE,";
                    else if (sensor.SensorError == 0)
                        Line += "0,";
                    else
                        Line += "---,";
                }

                // Each row is flushed as soon as it is written, so the file on disk stays current
                // even if the program exits without StopLogging.
                Writer.WriteLine(Line);
                Writer.Flush();

            }
            catch
            {
            }


        }


    }
}
