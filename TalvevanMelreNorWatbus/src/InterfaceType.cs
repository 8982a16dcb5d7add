namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This is an enumeration of the different interface types that we have today in EZ Zone controlers
    /// and future devices.
    /// </summary>
    public enum InterfaceType : int
    {
        /// <summary>
        /// Implicit values run from 0 to 3. Usb is 0, so an unset field reads as Usb.
        /// </summary>
        Usb,
        Serial,
        Ethernet,
        Unconnected
    };
}
