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
        CommsCard,
        // Other names for the same types: Limit devices answer at the controller addresses,
        // Watview displays at the remote user interface addresses, Control devices at the
        // custom addresses, and H at the PC's.
        Limit = Controller,
        V = RUI,
        Watview = RUI,
        H = PC,
        Custom = CommsCard,
        Control = CommsCard
    };
}
