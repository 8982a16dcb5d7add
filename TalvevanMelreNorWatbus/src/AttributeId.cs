namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This defines the attribute id numbers as seen in the MelreNor Watbus Protocol spec.
    /// </summary>
    public enum AttributeId : int
    {
        /// <summary>
        /// Numbering starts at 1, so default(AttributeId), which is 0, matches no named attribute.
        /// </summary>
        Name = 1,
        Representation = 2,
        MaxValue = 3,
        MinValue = 4,
        Active = 5,
        Access = 6,
        EnumerationList = 7,
        Presentation = 8,
        Security = 9,
        Value = 10,
        // Other names for the same attributes.
        Enumeration = EnumerationList,
        Max = MaxValue,
        Min = MinValue,
        kAttrValue = Value,
        ValueProperty = Value,
        PidImmediateReadValue = Value
    }
}
