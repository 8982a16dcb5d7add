/*
 * Gives a name to each data representation code the device reports, 0x01 through 0x14, and gives
 * many of those codes further alias names that share the same number.
 */
using System;

namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This defines the data representations that are available from the device.
    /// </summary>
    public enum DataRepresentation : int
    {
        /// <summary>
        /// The codes run from 1 to 20 with no zero member, so a default DataRepresentation, such as
        /// a new WatbusAttributes.Representation, holds 0 and matches no name.
        /// </summary>
        Unsigned8Bit = 0x01,
        Signed8Bit = 0x02,
        Unsigned16Bit = 0x03,
        Signed16Bit = 0x04,
        Unsigned32Bit = 0x05,
        Signed32Bit = 0x06,
        EnumeratedList = 0x07,
        FloatingPoint = 0x08,
        NullTerminatedString = 0x09,
        ListOfBytes = 0x0A,
        Event = 0x0B,
        ParameterReference = 0x0C,
        Action = 0x0D,
        IndicatorList = 0x0E,
        WideEnumerationList = 0x0F,
        FlexList = 0x10,
        Raw = 0x11,
        RawShort = 0x12,
        NullTerminatedUTF16String = 0x13,
        ListOfInts = 0x14,
        // Other names for the same codes, as the connection and the program use them.
        BYTE = Unsigned8Bit,
        Byte = Unsigned8Bit,
        CHAR = Signed8Bit,
        SignedByte = Signed8Bit,
        UNSIGNED_SHORT = Unsigned16Bit,
        UWord = Unsigned16Bit,
        SIGNED_SHORT = Signed16Bit,
        Word = Signed16Bit,
        UNSIGNED_LONG = Unsigned32Bit,
        ULong = Unsigned32Bit,
        SIGNED_LONG = Signed32Bit,
        Long = Signed32Bit,
        EnumerationList = EnumeratedList,
        Enum = EnumeratedList,
        Float32 = FloatingPoint,
        Float = FloatingPoint,
        String = NullTerminatedString,
        CmiType = ParameterReference,
        CMI = ParameterReference,
        WideEnum = WideEnumerationList,
        ListOfNumbers = ListOfBytes,
        ListOfUnsignedShorts = ListOfInts,
        REGISTER = FlexList,
        UL = Raw,
        UI = RawShort
    }
}
