/*
 * One class from a device file: ID, name, member file, and one InstanceClass per declared
 * instance, numbered from 1.
 */
using System.Collections.Generic;

namespace Talvevan 
{
    public class WatbusClassesClass
    {
        public byte ClassId;
        public string ClassName;
        public string MemberFileName;
        public byte NumberOfInstance;
        public List<InstanceClass> Instances;

        public WatbusClassesClass()
        {
            Instances = new List<InstanceClass>();
        }
    }
}
