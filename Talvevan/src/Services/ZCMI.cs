using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan.Services
{
    class ZCMIClass
    {
        public string Name;
        public string Units;

        public byte Zone;
        public byte Class;
        public byte Member;
        public byte Instance;

        public Int32 Channel;

        public string DataType;

        public HeaterClass Heater;  // null means we're not created. some classes (e.g., Inputs) don't have heaters

        public System.Windows.Forms.DataVisualization.Charting.Series ChartSeries;
    }

    /// <summary>
    /// Per-channel heater readings, alarm limits and calibration. Only calibration, limits,
    /// baselines and the resistance filter time pass through StreamOut and StreamIn.
    /// </summary>
    class HeaterClass
    {
        public Int32 ChannelNumber;  // Same as base class Channel, also used as index into the heater array; only used for storage, not for XCI GET/SET parameters
        public DeviceClass MyDevice;   // backward pointer to ensure we have acess to the connection and the device's unique ID

        public Byte InitialHeaterState;  // value upon upload, used during <VERIFY>
        public Byte RequestedHeaterState;      // enable or disable, states are global and refer to ALL heaters
        public Byte ActualHeaterState;         // other possible states: ENABLED_DUE_TO_DIAGNOSTIC_REQUEST, DISABLED_DUE_TO_RESTRICTED_SETPOINT, DISABLED_DUE_TO_OVER_TEMP, DISABLED_DUE_TO_MODULE_OVER_TEMP
        public uint FaultFlags;                // note that we don't change heater state in response to these, it's only recorded for information purposes

        public float LoadResistance;           // read-only, callibration corrected,units per user settings
        public float LoadCurrent;              //read-only, callibration corrected, amperes
        public float LoadWattage;              // read-only
        public float LoadVoltage;              // read-only, callibration corrected
        public float ActualPower;              // read-only
        public float LeakageCurrent;           // read-only
        public float DeviceTemperature;        // read-only

        public float FilterTimeResistance;     // seconds used for resistance and load current filtering
        public float FilterTimeVoltage;
        public float FilterTimeCurrent;

        public float OutputPowerScaleHigh;      // Percentage scale for what heat engine offers for output, only applies to solid state relay (SSR) type outputs.  0-25 is acceptable
        public float OutputPowerScaleLow;

        public UInt16 ResistanceAlarmState;    // enable or disable
        public float ResistanceAlarmHighSetpoint;
        public float ResistanceAlarmLowSetpoint;

        public UInt16 ResistanceShiftAlarmState;
        public float ResistanceAlarmHighShift;
        public float ResistanceAlarmLowShift;

        public UInt16 CurrentAlarmState;       // enable or disable
        public float CurrentAlarmHighSetpoint;
        public float CurrentAlarmLowSetpoint;

        public UInt16 LeakageAlarmState;       // enable or disable
        public float LeakageHighSetPoint;
        public float LeakageLowSetPoint;

        public float OverTempHighSetPoint; // 0.0 to 399.9; 0.0 = off

        public float ResistanceBaseLine;       // at 25 C, e.g, 14 ohms
        public float CurrentBaseLine;	       // at 25 C, e.g., 1.2 amperes
        public float LeakageBaseLine;	       // at 25 C, e.g., .030 amperes
        public float ExpectedResistance;       // a calculated value; 1 to 2000 ohms

        public float VoltageGain;
        public float VoltageOffset;
        public float CurrentGain;
        public float CurrentOffset;

        public Byte ZoneAddress;      // Zone address of the heater, not necessarily the same as the QBE's zone address
        public Byte Instance;         // arbitrary but  used to check download details match the controller

        public bool DeltaFault;
        public bool ShortFault;

        public HeaterClass()
        {
            // All other fields keep the zero or false default.
            LoadResistance = 0.0f;
            LoadCurrent = 0.0f;
            ResistanceBaseLine = 0.0f;
            CurrentBaseLine = 0.0f;
            DeltaFault = false;
            ShortFault = false;
        }

        /// <summary>
        /// These names must match the ones StreamIn looks up, in the same order StreamOut writes
        /// them.
        /// </summary>
        public string StreamHeader()
        {
            return "Zone,Channel,CurrentGain,CurrentOffset,VoltageGain,VoltageOffset,RSpecHigh,RSpecLow,RShiftHigh,RShiftLow,IHigh,ILow,RBaseline,IBaseline,RFilterTime";
        }

        public string StreamOut()
        {
            // Every value, including the last, ends with a comma. A row therefore splits into 16
            // fields against 15 header names; StreamIn matches by name, so the empty last field is
            // ignored.
            string Out = ZoneAddress.ToString() + ",";
            Out += ChannelNumber.ToString() + ",";
            // Gains and offsets keep six decimals, resistance values two, currents three. For
            // example, 1.2 written with F3 gives "1.200".
            Out += CurrentGain.ToString("F6", CultureInfo.InvariantCulture) + ",";
            Out += CurrentOffset.ToString("F6", CultureInfo.InvariantCulture) + ",";
            Out += VoltageGain.ToString("F6", CultureInfo.InvariantCulture) + ",";
            Out += VoltageOffset.ToString("F6", CultureInfo.InvariantCulture) + ",";
            Out += ResistanceAlarmHighSetpoint.ToString("F2", CultureInfo.InvariantCulture) + ",";
            Out += ResistanceAlarmLowSetpoint.ToString("F2", CultureInfo.InvariantCulture) + ",";
            Out += ResistanceAlarmHighShift.ToString("F2", CultureInfo.InvariantCulture) + ",";
            Out += ResistanceAlarmLowShift.ToString("F2", CultureInfo.InvariantCulture) + ",";
            Out += CurrentAlarmHighSetpoint.ToString("F3", CultureInfo.InvariantCulture) + ",";
            Out += CurrentAlarmLowSetpoint.ToString("F3", CultureInfo.InvariantCulture) + ",";
            Out += ResistanceBaseLine.ToString("F2", CultureInfo.InvariantCulture) + ",";
            Out += CurrentBaseLine.ToString("F3", CultureInfo.InvariantCulture) + ",";
            Out += FilterTimeResistance.ToString("F2", CultureInfo.InvariantCulture) + ",";

            return Out;
        }

        /// <summary>
        /// Columns are found by name, so their order may differ and extra columns are ignored.
        /// Names must match exactly, so "Zone, Channel" with a space after the comma does not match
        /// "Channel".
        /// </summary>
        public void StreamIn(string Header, string Entry)
        {
            string[] Headers, Entries;

            Headers = Header.Split(',');
            Entries = Entry.Split(',');

            // A missing column makes IndexOf return -1 and the index go out of range, as does a
            // short row; a bad number fails to parse. All are caught and shown as "Bad File
            // Format". Fields set before the failure keep their new values; later ones keep their
            // old values.
            try
            {
                // Zone and Channel are written by StreamOut but never read back here.
                CurrentGain = float.Parse(Entries[Array.IndexOf(Headers, "CurrentGain")], CultureInfo.InvariantCulture);
                CurrentOffset = float.Parse(Entries[Array.IndexOf(Headers, "CurrentOffset")], CultureInfo.InvariantCulture);
                VoltageGain = float.Parse(Entries[Array.IndexOf(Headers, "VoltageGain")], CultureInfo.InvariantCulture);
                VoltageOffset = float.Parse(Entries[Array.IndexOf(Headers, "VoltageOffset")], CultureInfo.InvariantCulture);
                ResistanceAlarmHighSetpoint = float.Parse(Entries[Array.IndexOf(Headers, "RSpecHigh")], CultureInfo.InvariantCulture);
                ResistanceAlarmLowSetpoint = float.Parse(Entries[Array.IndexOf(Headers, "RSpecLow")], CultureInfo.InvariantCulture);
                ResistanceAlarmHighShift = float.Parse(Entries[Array.IndexOf(Headers, "RShiftHigh")], CultureInfo.InvariantCulture);
                ResistanceAlarmLowShift = float.Parse(Entries[Array.IndexOf(Headers, "RShiftLow")], CultureInfo.InvariantCulture);
                CurrentAlarmHighSetpoint = float.Parse(Entries[Array.IndexOf(Headers, "IHigh")], CultureInfo.InvariantCulture);
                CurrentAlarmLowSetpoint = float.Parse(Entries[Array.IndexOf(Headers, "ILow")], CultureInfo.InvariantCulture);
                ResistanceBaseLine = float.Parse(Entries[Array.IndexOf(Headers, "RBaseline")], CultureInfo.InvariantCulture);
                CurrentBaseLine = float.Parse(Entries[Array.IndexOf(Headers, "IBaseline")], CultureInfo.InvariantCulture);
                FilterTimeResistance = float.Parse(Entries[Array.IndexOf(Headers, "RFilterTime")], CultureInfo.InvariantCulture);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Bad File Format");
            }
        }
    }

}
