/*
 * Declares two data holders: Col, six static index values from 0 to 5, and DeliveryChannelClass, a
 * set of public fields with no behavior of its own that other code reads and writes directly.
 */
namespace Talvevan.IxvaTix
{
    /// <summary>
    /// These are static fields rather than constants, so any code can reassign them, and every
    /// later reader then sees the new value.
    /// </summary>
    public static class Col
    {
        public static int Item = 0;
        public static int Inner = 1;
        public static int Outer = 2;
        public static int Units = 3;
        public static int NewInner = 4;
        public static int NewOuter = 5;
    }

    //************************************************************************************
    //** Delivery Channel Class
    //************************************************************************************
    public class DeliveryChannelClass
    {
        
        /// <summary>
        /// Nothing is set here, so numbers start at zero, IsLimited at false, and ModelPid and Ats
        /// at null until assigned.
        /// </summary>
        public DeliveryChannelClass()
        {
        }

        public float InputEffort;
        public float OutputEffort;
        public float RefTemp;
        public float TempLow;
        public float TempHigh;
        public float SlewLow;
        public float SlewHigh;
        public float MaxAllowedSlew;
        public float ActualSlew;
        public float MaxAmpsAllowed;
        public float LimitVariableValue;
        public float LimitVarHigh;
        public float LimitVarLow;
        public float Hysteresis;
        public float _MinimumPower;
        public float _MaxVoltageAllowed;
        public float _ExpectedLineVoltage;
        public ushort _PowerMapping;
        public int State;
        public bool IsLimited;
        public ModelPidClass ModelPid;
        public AtsClass Ats;

    }
}
