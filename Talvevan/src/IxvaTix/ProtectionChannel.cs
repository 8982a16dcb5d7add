/*
 * Defines column index tables for several protection grid layouts and a record that holds the data
 * of one protection channel. Each static column class gives the cell index of each named column in
 * one layout. ProtectionChannelClass has no methods; it only holds readings, limits, fault codes
 * and override flags for one channel.
 */
using System;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// The indexes are static int fields rather than constants, so they can be reassigned at run
    /// time and cannot serve as switch case labels.
    /// </summary>
    internal static class MasterCol
    {
        public static int Name = 0;
        public static int Zone = 1;
        public static int Instance = 2;
        public static int Reading = 3;
        public static int Status = 4;
        public static int Delta = 5;
        public static int ShutdownHigh = 6;
        public static int ShutdownLow = 7;
        public static int ShutdownDelay = 8;
        public static int ReductionHigh = 9;
        public static int Reduction = 10;
        public static int Output = 11;
        public static int Allowed = 12;
        public static int Override = 13;
    }

    /// <summary>
    /// Matches MasterCol except that Delta is replaced by Leading and Trailing, which moves each
    /// later column up by one; Override is 14 here and 13 in MasterCol.
    /// </summary>
    internal static class GroupCol
    {
        public static int Name = 0;
        public static int Zone = 1;
        public static int Instance = 2;
        public static int Reading = 3;
        public static int Status = 4;
        public static int Leading = 5;
        public static int Trailing = 6;
        public static int ShutdownHigh = 7;
        public static int ShutdownLow = 8;
        public static int ShutdownDelay = 9;
        public static int ReductionHigh = 10;
        public static int Reduction = 11;
        public static int Output = 12;
        public static int Allowed = 13;
        public static int Override = 14;
    }

    /// <summary>
    /// Has no reduction columns; Heater and Delta sit between Status and the shutdown limits, which
    /// puts Output at 10.
    /// </summary>
    internal static class TcCol
    {
        public static int Name = 0;
        public static int Zone = 1;
        public static int TcInstance = 2;
        public static int TcReading = 3;
        public static int Status = 4;
        public static int Heater = 5;
        public static int Delta = 6;
        public static int ShutdownHigh = 7;
        public static int ShutdownLow = 8;
        public static int ShutdownDelay = 9;
        public static int Output = 10;
        public static int Override = 11;
    }

    /// <summary>
    /// Has no zone or instance columns, so Reading starts at 1.
    /// </summary>
    internal static class RateCol
    {
        public static int Name = 0;
        public static int Reading = 1;
        public static int Status = 2;
        public static int ShutdownHigh = 3;
        public static int ShutdownDelay = 4;
        public static int ReductionHigh = 5;
        public static int Reduction = 6;
        public static int Output = 7;
        public static int Allowed = 8;
        public static int Override = 9;
    }

    /// <summary>
    /// Indexes 5, 6 and 8 are left unassigned so that Output at 7 and Override at 9 stay at the
    /// same positions as in RateCol and GeneralCol.
    /// </summary>
    internal static class TcRateCol
    {
        public static int Name = 0;
        public static int Reading = 1;
        public static int Status = 2;
        public static int ShutdownHigh = 3;
        public static int ShutdownDelay = 4;

        public static int Output = 7;
        public static int Override = 9;
    }

    /// <summary>
    /// Uses the same numbering as TcRateCol, including the gaps at 5, 6 and 8.
    /// </summary>
    internal static class OverCurrentCol
    {
        public static int Name = 0;
        public static int Reading = 1;
        public static int Status = 2;
        public static int ShutdownHigh = 3;
        public static int ShutdownDelay = 4;

        public static int Output = 7;
        public static int Override = 9;
    }


    /// <summary>
    /// Uses the same indexes as RateCol, member for member.
    /// </summary>
    internal static class GeneralCol
    {
        public static int Name = 0;
        public static int Reading = 1;
        public static int Status = 2;
        public static int ShutdownHigh = 3;
        public static int ShutdownDelay = 4;
        public static int ReductionHigh = 5;
        public static int Reduction = 6;
        public static int Output = 7;
        public static int Allowed = 8;
        public static int Override = 9;
    }
    /// <summary>
    /// Has only public fields and no constructor, so each value stays zero or false until it is
    /// assigned.
    /// </summary>
    internal class ProtectionChannelClass
    {
        public bool IsMaster;
        public bool IsUsed;
        /// <summary>
        /// Zone and instance numbers are bytes, which limits each to 0 to 255.
        /// </summary>
        public byte AtsZone;
        public byte AtsInstance;
        public byte TcZone;
        public byte TcInstance;

        /// <summary>
        /// Status bits are packed into 16 bits and OverRideBits into 32; the separate bool override
        /// fields are not derived from these bits here.
        /// </summary>
        public UInt16 StatusBits;
        public float Reduction;
        public bool RelayState;
        public float HeaterTemperature;
        public float TcTemperature;
        public float FetTemperature;
        public float Rate;

        /// <summary>
        /// The Master and Group sets hold the quantities named by the MasterCol and GroupCol
        /// columns, with Leading and Trailing taking the place of Delta in the group set.
        /// </summary>
        public float MasterDelta;
        public float MasterShutdownHigh;
        public float MasterShutdownLow;
        public float MasterShutdownDelay;
        public float MasterReductionHigh;
        public float MasterReductionAmount;
        public float MasterReduction;

        public float GroupLeading;
        public float GroupTrailing;
        public float GroupShutdownHigh;
        public float GroupShutdownLow;
        public float GroupShutdownDelay;
        public float GroupReductionHigh;
        public float GroupReductionAmount;
        public float GroupReduction;

        public float TcDelta;      
        public float TcShutdownHigh;       
        public float TcShutdownLow;       
        public float TcShutdownDelay;

        /// <summary>
        /// The TcRunaway and OverCurrent sets each hold only a high limit, a delay and a reading,
        /// the same three values that TcRateCol and OverCurrentCol give columns for.
        /// </summary>
        public float TcRunawayShutdownHigh;
        public float TcRunawayShutdownDelay;
        public float TcRunawayReading;

        public float OverCurrentShutdownHigh;
        public float OverCurrentShutdownDelay;
        public float OverCurrentReading;

        public float LineVoltageShutdownHigh;
        public float LineVoltageShutdownDelay;
        public float LineVoltageReading;

        public float MaxTempShutdownHigh;
        public float MaxTempShutdownDelay;
        public float MaxTempDelta;

        public float MaxRateShutdownHigh;
        public float MaxRateShutdownDelay;
        public float MaxRateReductionHigh;
        public float MaxRateReductionAmount;
        public float RateDelta;
        public float RateReduction;

        public float HeatSinkShutdownHigh;
        public float HeatSinkShutdownDelay;
        public float HeatSinkTemperature;
        public float HeatSinkDelta;

        /// <summary>
        /// One fault byte per protection set, nine in all; this record does not interpret their
        /// values.
        /// </summary>
        public byte MasterFault;
        public byte GroupFault;
        public byte TcFault;
        public byte MaxTempFault;
        public byte RateFault;
        public byte HeatsinkFault;
        public byte TcRunawayFault;
        public byte OverCurrentFault;
        public byte LineVoltageFault;

        public UInt32 OverRideBits;
         public bool HeatSinkOverride;
         public bool OverTempOverride;
         public bool RateOverride;

        /// <summary>
        /// Zone-level and full override flags are stored independently of OverRideBits, and nothing
        /// in this record keeps the two in step.
        /// </summary>
        public bool ZoneZoneOverride;     
        public bool ZoneTcOverride;    
        public bool ZoneMasterOverride;      
        public bool FullOverride;

    } //channel

}
