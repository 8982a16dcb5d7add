using System.Collections.Generic;

namespace Talvevan
{
    /// <summary>
    /// Delcaration and defintion of the watbus class-name space; basis for instances and member naming conventions.<br/>
    /// Seeks to catch the numeric byte assigned to the class, instance and member names. 
    /// </summary>
    public class ClassInfoClass
    {
        /// <summary>
        /// The detail timer treats a null InstanceList with InstancesRequested false as never
        /// asked, and sets both before it sends the request.
        /// </summary>
        public byte ClassId;
        public string Name;
        /// <summary>
        /// Boolean to designate whether the specific class has been asked for any additional instances associated with that class definition. <br/> 
        /// I.E. are there any instances of the Sets class on the QS  device? 
        /// </summary>
        public bool InstancesRequested;
        /// <summary>
        /// Boolean to designate whether the specific device has a request out for any members that are defined in the specific instance of the parent's Class parameters. <br/> 
        /// I.E. are there any member parameters for the Sets that we've seen on QS: Set #1, Set#2, Set #3 and Set #4? If so, there's human readable text associated with those numerals. 
        /// </summary>
        public bool MembersRequested;
        /// <summary>
        /// The bytes associated with a class type, nominally, but available for any discovery seeking the collection of locations that the Classes reside. <br/>
        /// An example of this is the Configurations list: Which devices on which networks are currenty operating as Configuration modules? Who's acting as users, who's acting as
        /// masters? What about gateways? Class Identification with an Instance to validate and process device-to-devce communication. 
        /// </summary>
        public List<byte> InstanceList;
        /// <summary>
        /// The byte assigned to a portion of a class type, nominally, but available for any discovery seeking the namespace location for a specific member
        /// of that class. 
        /// </summary>
        public List<byte> MemberList;
        /// <summary>
        /// Constructor: Seed the class with no expectations as yet for any additional instances or members. 
        /// </summary>
        public ClassInfoClass()
        {
            // InstanceList and MemberList start null, which the timer reads as not yet asked. An
            // empty list means a reply came back with nothing.
            InstancesRequested = false;
            MembersRequested = false;
        }
    }
}
