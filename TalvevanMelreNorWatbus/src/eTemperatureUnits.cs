namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This defines the different values that can be set for temperature units.
    /// </summary>
    public enum eTemperatureUnits : byte
    {
        eTEMPERATURE_UNITS_NATIVE = 0x00,
        eTEMPERATURE_UNITS_FAHRENHEIT,
        eTEMPERATURE_UNITS_CELSIUS,
        eTEMPERATURE_UNITS_KELVIN,
        // Other names for the same units: C and F select the two read and write function
        // codes, and Legacy, which the program passes, the Celsius codes the library's own
        // requests use.
        C = eTEMPERATURE_UNITS_CELSIUS,
        F = eTEMPERATURE_UNITS_FAHRENHEIT,
        Legacy = eTEMPERATURE_UNITS_CELSIUS
    }
}
