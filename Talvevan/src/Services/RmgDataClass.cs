namespace Talvevan.Services
{
    /// <summary>
    /// One class and member to poll; the instance is added when the request is built.
    /// </summary>
    public class PollPoint
    {
        public int ClassId;
        public int MemberId;
    }

    /// <summary>
    /// The values last read for one heater instance of the RMG diagnostics page: the RMG heater
    /// (class 192, 198), its output source (class 6), the RMU control TC (class 4) and the RMZ
    /// loop that drives it (class 194, 224, 192).
    /// </summary>
    public class RmgDataClass
    {
        public byte Instance;

        public byte HeaterFaulted;
        public uint HeaterFaultFlags;
        public float HeaterCurrent;
        public float HeaterVoltage;
        public float HeaterResistance;
        public float HeaterWattage;
        public float HeaterLeakage;
        public float DeviceTemperature;
        public float HeaterPower;
        public byte ActualHeaterControlState;
        public string ActualHeaterControlStateAsString;
        public byte TargetHeaterControlState;
        public string TargetHeaterControlStateAsString;

        public float SourcePower;
        public byte SourceZone;
        public byte SourceInstance;
        public ushort SourceFunction;
        public string SourceFunctionAsString;

        public float ControlTc;
        public float LimitTc;

        public byte RmzSensorBus;
        public byte RmzSensorZone;
        public byte RmzSensorInstance;
        public byte RmzLineHeatingBus;
        public byte RmzLineHeatingZone;
        public byte RmzLineHeatingInstance;
        public byte RmzHeatOutputBus;
        public byte RmzHeatOutputZone;
        public byte RmzHeatOutputInstance;
        public float RmzOutputPower;
        public float RmzControllingSP;
        public float RmzControlTc;
        public float RmzLimitTc;
        public byte RmzControlState;
    }
}
