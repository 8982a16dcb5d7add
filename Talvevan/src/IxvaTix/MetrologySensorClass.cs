/*
 * Holds the column layout for a metrology sensor grid, along with plain data holders for sensor
 * groups and individual sensors.
 */
using System.Collections.Generic;
using System.Windows.Forms;


namespace Talvevan.IxvaTix
{
    /// <summary>
    /// These are mutable static ints, not constants. Columns 0 to 7 hold current values and columns
    /// 8 to 11 hold the matching New entries.
    /// </summary>
    public static class MetrologyCol
    {
        public static int SensorNumber = 0;
        public static int SensorName   = 1;
        public static int Value        = 2;
        public static int Error        = 3;
        public static int Group        = 4;
        public static int Source       = 5;
        public static int Zone         = 6;
        public static int Instance     = 7;
        public static int NewGroup     = 8;
        public static int NewSource    = 9;
        public static int NewZone      = 10;
        public static int NewInstance  = 11;
        public static int RemoteDevice = 12;
        public static int X            = 13;
        public static int Y            = 14;
    }

    /// <summary>
    /// The constructor only creates an empty Values list. Ave, StdDev, Max and Min are never
    /// computed here and stay zero until they are set.
    /// </summary>
    public class GroupClass
    {
        public byte Number;

        public float Ave;
        public float StdDev;
        public float Max;
        public float Min;


        public List<float> Values;

        public GroupClass()
        {
            Values = new List<float>();
        }
    }

    /// <summary>
    /// The empty constructor leaves Name and DeviceModel null and every numeric field zero.
    /// </summary>
    public class MetrologySensorClass
    {
        public string Name;
        public float SensorValue;
        public ushort SensorError;
        public ushort Source;
        public byte Group;
        public byte Zone;

        public byte ClassId;
        public byte MemberId;
        public byte ErrorMemberId;

        public byte Instance;

        public string DeviceModel;

        public MetrologySensorClass()
        {
        }
    }

    /// <summary>
    /// A sensor logged alongside the auto-cal run (SourcesClass, RtoTClass). It holds the same
    /// fields as a metrology sensor.
    /// </summary>
    public class LoggingSensorClass : MetrologySensorClass
    {
    }
}
