using System.Collections.Generic;

namespace Talvevan
{
    public class InstanceClass        // one of these for every instance of a watbus class
    {
        public byte InstanceId;
        public List<MembersClass> Members;

        /// <summary>
        /// Members starts empty; AddMembersToInstance fills it from the class's member file.
        /// </summary>
        public InstanceClass()
        {
            Members = new List<MembersClass>();
        }
    }
}
