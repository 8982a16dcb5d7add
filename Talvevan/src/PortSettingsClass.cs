namespace Talvevan
{
    /// <summary>
    /// Which ports the program uses to find devices, and the settings that go with them.
    /// </summary>
    public class PortSettingsClass
    {
        public bool UseSerial { get; set; } = false;
        public string SerialPort { get; set; } = "COM3";
        public bool UseUSB { get; set; } = false;
        public bool UseEthernet { get; set; } = true;
        public bool UseEtherCAT { get; set; } = false;
        public string EtherCATPort { get; set; } = "";
        public string EtherCatEniFile { get; set; } = "";
        public bool ParameterAutosave { get; set; } = false;
        public int LoggingInterval { get; set; } = 1000;
    }
}
