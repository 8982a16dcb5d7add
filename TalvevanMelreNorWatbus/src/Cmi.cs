namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This class holds the information needed to talk to every member in the device.
    /// </summary>
    public struct Cmi
    {
        /// <summary>
        /// default(Cmi) has all three ids at zero.
        /// </summary>
        public int ClassId;
        public int MemberId;
        public int InstanceId;
        /// <summary>
        /// This constructor allows the user to create the Cmi while simultaneously
        /// setting the class member values.
        /// </summary>
        public Cmi(int myClass, int myMember, int myInstance)
        {
            // Arguments go class, member, instance. All three are int, so a swapped pair still
            // compiles.
            ClassId = myClass;
            MemberId = myMember;
            InstanceId = myInstance;
        }
    }
}
