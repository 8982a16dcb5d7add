/*
 * Holds one control zone's live values as plain public fields that are filled elsewhere, and turns
 * a few coded fields into labels for display. Each AsString method reads only its own field
 * through its own switch, except ControlSensorAsString, which checks State first, and
 * SpSourceSelectAsString, which also reads SpZone and SpInstance. The constructor builds only the
 * print set; every other field starts at zero or null.
 */
using System;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// One zone's control loop values, with helpers that turn coded fields into display text. Any
    /// code without a case shows "???".
    /// </summary>
    public class ModelPidClass
    {
        /// <summary>
        /// Inst is passed to the print set, where 1 selects device prints 9 to 16.
        /// </summary>
        public ModelPidClass(byte Inst)
        {
            // Inst reaches only AllPrintsClass; the zone keeps no copy of it.
            this.PrintSet = new AllPrintsClass(Inst);
        }

        public string PowerMappingAsString()
        {
            // Codes are matched exactly; for example, 1697 gives Linear Wattage, and any other
            // value, zero included, falls to the default.
            switch (this.PowerMapping)
            {
                case 1509:
                    return ("Linear Voltage");
                case 1697:
                    return ("Linear Wattage");
                case 1139:
                    return ("Wattage Servo");
                default:
                    return ("???");
            }
        }

        /// <summary>
        /// Codes 0 to 10 have labels; anything higher shows "???".
        /// </summary>
        public string CurrentPrintTypeAsString()
        {
            switch (this.CurrentPrintType)
            {
                case 0:
                    return ("Off");
                case 1:
                    return ("Soft Start");
                case 2:
                    return ("Rate");
                case 3:
                    return ("PID");
                case 4:
                    return ("Manual");
                case 5:
                    return ("Remote Power");
                case 6:
                    return ("Powering Up");
                case 7:
                    return ("Ramping");
                case 8:
                    return ("Syncing");
                case 9:
                    return ("Shutting Down");
                case 10:
                    return ("Recovery");
                default:
                    return ("???");
            }
        }

        /// <summary>
        /// State 4 takes precedence over the sensor code, so the sensor name is never shown during
        /// auto calibration.
        /// </summary>
        public string ControlSensorAsString()
        {
            if (this.State == 4) return ("Auto Cal");

            // Code 2057 is shared in the same way, Two Wire here and Local SP for SpSourceSelect.
            switch (this.ControlSensor)
            {
                case 95:
                    return ("Pedestal TC");
                case 1458:
                    return ("Load<Filament");
                case 1183:
                    return ("Filament");
                case 1329:
                    return ("Wafer TC");
                case 2057:
                    return ("Two Wire");
                default:
                    return ("???");
            }
        }

        /// <summary>
        /// Code 4 is the state that ControlSensorAsString checks first.
        /// </summary>
        public string StateAsString()
        {
            // State is a byte, so the values 7 to 255 reach the default.
            switch (State)
            {
                case 0:
                    return ("Off");
                case 1:
                    return ("Starting");
                case 2:
                    return ("Running");
                case 3:
                    return ("Faulted");
                case 4:
                    return ("AutoCal");
                case 5:
                    return ("Shut Down");
                case 6:
                    return ("Hot Start");
                default:
                    return ("???");
            }
        }

        /// <summary>
        /// Code 1329 builds a label from SpZone and SpInstance: zone 2 and instance 3 give "Zone
        /// 2-3". ControlSensorAsString uses the same number for "Wafer TC", so each field is read
        /// with its own table.
        /// </summary>
        public string SpSourceSelectAsString()
        {
            switch (SpSourceSelect)
            {
                case 1329:
                    // The label reads SpZone and SpInstance, not SpSource, and prints them as
                    // decimal bytes; zone 12 and instance 0 give Zone 12-0.
                    return ("Zone " + SpZone.ToString() + "-" + SpInstance.ToString());
                case 2057:
                    return ("Local SP");
                default:
                    return ("???");
            }

        }

        /// <summary>
        /// Only 62 and 63 have labels. The default 0, before any value is set, shows "???".
        /// </summary>
        public string LoadPowerAvailableAsString()
        {
            switch (this.LoadPowerAvailable)
            {
                // Off and On come from codes 62 and 63 only, so a plain 0 or 1 in this 16-bit
                // field is not read as a boolean.
                case 62:
                    return ("Off");
                case 63:
                    return ("On");
                default:
                    return ("???");
            }

        }

        /// <summary>
        /// Fields stay zero until set, so for such a zone State and CurrentPrintType show "Off" and
        /// PowerMapping shows "???".
        /// </summary>
        public int CurrentPrintNumber;
        /// <summary>
        /// Null until assigned; nothing in this class sets it.
        /// </summary>
        public FingerPrintClass CurrentPrint;
        public float UserSp;
        public float RemoteSp;
        /// <summary>
        /// Unlike the UInt16 source fields, this is an int; SpSourceSelectAsString maps it and uses
        /// SpZone and SpInstance for one case.
        /// </summary>
        public int SpSourceSelect;
        public float ActualSp;
        public float UserMv;
        public float Rate;
        public float RateSp;
        public float ActualRateSp;
        public float ControlPv;
        public UInt16 ControlPvError;
        public float RefPv;
        public float HeaterTemp;
        public float LoadTemp;
        public float TcSensor;
        public float WaferTcSensor;
        /// <summary>
        /// Read by StateAsString and by ControlSensorAsString, where the value 4 hides the sensor
        /// label.
        /// </summary>
        public byte State;
        public byte ClearFaultRequest;
        public byte AutoCalState;
        public byte AutoCurrentStep;
        public byte AutoCalCommand;
        public float AutoCalDwellTime;
        public byte AutoCalFirstStep;
        public byte AutoCalLastStep;
        public float AutoCalDwellTimeRemaining;
        public UInt16 AutoCalControlSensor;
        public UInt16 AutoCalCalSensor;
        public float AutoCalSpStability;
        public float AutoCalTolerance;
        public float Pb;
        public float Ti;
        public float Td;
        public float ModelEffort;
        public float RequestOutputVoltage;
        public float HeaterPercentOutput;
        public float PTerm;
        public float ITerm;
        public float DTerm;
        public float SaturationPoint;
        public UInt16 LoadPowerAvailable;
        /// <summary>
        /// Read by CurrentPrintTypeAsString; as a byte its range is 0 to 255.
        /// </summary>
        public byte CurrentPrintType;
        /// <summary>
        /// The only field set by the constructor, so it is never null after construction.
        /// </summary>
        public AllPrintsClass PrintSet;
        public UInt16 RefSensorSource;
        public byte RefSensorInstance;
        public byte RefSensorZone;
        public UInt16 RefSensorError;
        public float RefSensorValue;
        public UInt16 CalSensorSource;
        public byte CalSensorInstance;
        public byte CalSensorZone;
        public UInt16 CalSensorError;
        public float CalSensorValue;
        public UInt16 SpSource;
        /// <summary>
        /// Together with SpZone below, used only in the Zone label of SpSourceSelectAsString.
        /// </summary>
        public byte SpInstance;
        public byte SpZone;
        public float SourcedSpValue;
        public UInt16 SourcedSpError;
        public UInt16 SourcedRemotePowerSource;
        public byte SourcedRemotePowerInstance;
        public byte SourcedRemotePowerZone;
        public float SourcedRemotePowerValue;
        public UInt16 SourcedRemotePowerError;
        public float DigValue;
        public UInt16 DigError;
        public UInt16 DigSource;
        public byte DigInstance;
        public byte DigZone;
        public byte SetPrintCommand;
        /// <summary>
        /// Mapped by ControlSensorAsString, but only when State is not 4.
        /// </summary>
        public UInt16 ControlSensor;
        public float PeerPv1Value;
        public UInt16 PeerPv1Error;
        public UInt16 PeerPv1Source;
        public byte PeerPv1Instance;
        public byte PeerPv1Zone;
        public float PeerPv2Value;
        public UInt16 PeerPv2Error;
        public UInt16 PeerPv2Source;
        public byte PeerPv2Instance;
        public byte PeerPv2Zone;
        public float OutputVoltagePercent;
        /// <summary>
        /// Mapped by PowerMappingAsString, where three codes have labels.
        /// </summary>
        public UInt16 PowerMapping;
        public float MaxLoadVoltage;
        public float ExpectedLineVoltage;
        public float MinimumOutputVoltage;
        public float MinimumOutputVoltagePercentage;
        public float RampingSP;
        public float RampingTargetSp;
        public float VoltageSlew;
        public float HotStartThreshold;
    }
}
