namespace Talvevan.IxvaTix
{
    /// <summary>
    /// The process value and setpoint last read from one controller's model class (members 35
    /// and 27), for the all-zones chart and grid.
    /// </summary>
    public class AllZonesClass
    {
        public float Pv;
        public float Sp;
        public DeviceClass DevRef;
    }
}
