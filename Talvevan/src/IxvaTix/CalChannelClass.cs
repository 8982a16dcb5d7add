/*
 * Holds one channel's calibration data: reference high and low values for sensed voltage, terminal
 * voltage and current, the load resistance, the matching raw counts, and lists for averaging raw
 * samples. It also holds slope and intercept fields and gain and offset fields. The class computes
 * nothing, so these numeric fields stay at zero until other code sets them.
 */
using System;
using System.Collections.Generic;

namespace Talvevan.IxvaTix
{
    public class CalChannelClass
    {
        public AtsClass AtsRef = null;
        public ModelPidClass ModelPidRef = null;
        public List<ulong> AveSensedVoltCounts;
        public List<ulong> AveTerminalVoltCounts;
        public List<ulong> AveAmpCounts;

        public float HiVolts;
        public float LoVolts;
        public float HiTerminalVolts;
        public float LoTerminalVolts;
        public float LoadResistance;
        public float HiAmps;
        public float LoAmps;
        public float VoltsM;	// Slope for global gain
        public float VoltsB;	// Intercept for global zero 
        public float AmpsM;		// Slope for global gain
        public float AmpsB;		// Intercept for global zero 
        public float TermVoltsM;	// Slope for global gain
        public float TermVoltsB;	// Intercept for global zero 
        public UInt32 HighVoltCounts;
        public UInt32 LowVoltCounts;
        public UInt32 HighAmpsCounts;
        public UInt32 LowAmpsCounts;
        public UInt32 HighTerminalVoltCounts;
        public UInt32 LowTerminalVoltCounts;

        public float VGain;
        public float VOffset;
        public float IGain;
        public float IOffset;
        public float VTermGain;
        public float VTermOffset;
        public float VLineGain;
        public float VLineOffset;

        public CalChannelClass()
        {
            AveSensedVoltCounts = new List<ulong>();
            AveTerminalVoltCounts = new List<ulong>();
            AveAmpCounts = new List<ulong>();

            // Default two-point references, with each terminal reference slightly above the
            // matching sensed voltage; the current references span 1 to 10 A.
            HiVolts = 106.333f;
            HiTerminalVolts = 106.5f;
            LoVolts = 68.8f;
            LoTerminalVolts = 69.0f;
            HiAmps = 10f;
            LoAmps = 1f;
            LoadResistance = 12.103f;
        }
    }
}
