namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This enumeration defines the values that device types can have. They make a basic device
    /// type definition, and the purposes of the enumerated values are to allow for easily distinguishing
    /// one device from another.
    /// </summary>
    public enum DeviceType
    {
        Controller = 0x00,
        /// <summary>
        /// RUI, PC and CommsCard follow implicitly as 1, 2 and 3, so inserting a member renumbers
        /// them.
        /// </summary>
        RUI,
        PC,
        CommsCard
    };
}
