namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This class identifies a consumer's id, enum, instnace and zone in one structure.
    /// </summary>
    public class ConsumerData
    {
        /// <summary>
        /// ConsumerId names the consumer. The three Source fields name what it reads, with
        /// SourceZone being the zone that holds that source.
        /// </summary>
        public int ConsumerId;
        public int SourceEnum;
        public int SourceInstance;
        public int SourceZone;

        /// <summary>
        /// This constructor simply allows the class member to be set when creating a new
        /// consumer.
        /// </summary>
        /// <param name="myId">The consumer id.</param>
        /// <param name="myEnum">The source enumeration.</param>
        /// <param name="myInstance">The source instance.</param>
        /// <param name="myZone">The zone where the source lives.</param>
        public ConsumerData(int myId, int myEnum, int myInstance, int myZone)
        {
            // All four are int, so arguments swapped at the call site compile without complaint.
            ConsumerId = myId;
            SourceEnum = myEnum;
            SourceInstance = myInstance;
            SourceZone = myZone;
        }
    }
}
