using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Talvevan
{
    /// <summary>
    /// One class of a device type: its number, name, CoE index and instances.
    /// </summary>
    public class ObjectClass
    {
        public byte Class;
        public string Name;
        public ushort CoeIndex;
        public byte FirstInstance;
        public byte LastInstance;
    }

    /// <summary>
    /// The classes of one device type.
    /// </summary>
    public class ObjectsContainer
    {
        public string DeviceType = "";
        public List<ObjectClass> Items = new List<ObjectClass>();

        public string FindClassNameByClassNumber(byte Class)
        {
            ObjectClass item = Items.Find(o => o.Class == Class);
            return item != null ? item.Name : "";
        }
    }

    /// <summary>
    /// The classes of every device type, read through DataClass from the device description
    /// files: DeviceData/DevicesFiles.csv names each type's class list, and Objects.csv gives the
    /// names and CoE indexes.
    /// </summary>
    public class ObjectSet
    {
        public List<ObjectsContainer> Objects = new List<ObjectsContainer>();

        public ObjectSet()
        {
            if (!File.Exists("DeviceData/DevicesFiles.csv"))
                return;
            DataClass data = new DataClass(null);
            foreach (string line in File.ReadAllLines("DeviceData/DevicesFiles.csv"))
            {
                string[] cells = line.Split(',');
                if (cells.Length < 2 || cells[0].Trim() == "")
                    continue;
                data.Classes.Clear();
                data.ConstructFromTemplate(cells[0]);
                ObjectsContainer container = new ObjectsContainer { DeviceType = cells[0] };
                foreach (WatbusClassesClass definition in data.Classes)
                {
                    IdClass id = data.FindMasterClassById(definition.ClassId);
                    container.Items.Add(new ObjectClass
                    {
                        Class = definition.ClassId,
                        Name = definition.ClassName,
                        CoeIndex = id != null ? id.CoeIndex : (ushort)0,
                        FirstInstance = 1,
                        LastInstance = definition.NumberOfInstance
                    });
                }
                Objects.Add(container);
            }
        }

        /// <summary>
        /// The classes of a device type, found by the type or by a model number that starts with
        /// it; an empty container when there is none.
        /// </summary>
        public ObjectsContainer FindByName(string Name)
        {
            ObjectsContainer found = Objects.Find(o => Name != null && Name.StartsWith(o.DeviceType));
            return found ?? new ObjectsContainer { DeviceType = Name };
        }

        /// <summary>
        /// The name of a class number in the first device type that has it; "" when none does.
        /// </summary>
        public string FindClassNameByNumber(byte Class)
        {
            foreach (ObjectsContainer container in Objects)
            {
                string name = container.FindClassNameByClassNumber(Class);
                if (name != "")
                    return name;
            }
            return "";
        }
    }
}
