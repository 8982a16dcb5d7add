using System;
using System.Collections.Generic;
using System.Linq;
using System.IO; 
using System.Windows.Forms; 
using System.IO.Ports; 


/*  Constructing class instances and instance members from file
    initially all class information is read from file. The information is organized as follows:
    a list of classes contains all classes the device supports. 
    for each class a list of instance is maintained. Each instance has its own ID
    for every instance a list of members is maintained. Each member has its own ID

    Devices can descripe which classes they support in two ways:  
     These are the steps to determine what information is stored for each device.

    1a.  Does the device have a class list file. If so, use this information
    1b.  I don't have a device list use the common class list
    2.   Based on this information construct the classes along with all the members for the MAX number instances
    3.   Read the info from the device
    4a.  If device info shows only 1 instance, delete the second instance
    4b.  If device info shows more than 2 instances, List all classes in drop down menu 
    5.   Maintain the Import button for each device
    6.   Allow export files to be created

 */

namespace Talvevan
{
    public class DataClass                      // data structure that contains all the description of the device from the device data files       
    {
        private DeviceClass Parent; 
        public List<byte> Functions; 
        public List<WatbusClassesClass> Classes;
        private string DeviceFile;
        private List<IdClass> ClassIds;

        public DataClass(DeviceClass MyParent)
        {
            Parent = MyParent; 
            Classes = new List<WatbusClassesClass>();
            Functions = new List<byte>();
            ClassIds = new List<IdClass>();
            // Must run before ConstructFromTemplate, because building the classes looks up member
            // file names in ClassIds.
            LoadMasterClassInfoFromFile(); 
            ConstructFromTemplate("RMH"); 
        }


        public void ConstructFromDevice()
        {

        }
        // Steps needed to Construct all classes and class instances from file
        //  read device file to determine what classes are supported
        //  read class file to determine what members are supported for each class
        // populate the tree view 
        public void ConstructFromTemplate(string DeviceType)
        {
            // An empty string means the device list is missing or has no row for this type, so
            // nothing is built.
            DeviceFile = GetDeviceFile(DeviceType);
            if (DeviceFile == "") return; 
            GetDeviceObjectsFromFile(DeviceFile);
        }

// Function to retrieve filename of device file containing list of supported classes
// determined by device ModBus Objects
        private string GetDeviceFile(string DeviceType)
        {
            string FileName;
            string Line;
            string[] Temp; 
            FileName = "DeviceData/DevicesFiles.csv";
           
            if (!File.Exists(FileName))
            {
                MessageBox.Show("Couldn't find file: " + FileName);
                return ""; 
            }
            StreamReader SR = new StreamReader(FileName); 
            while (!SR.EndOfStream)
            {
                Line = SR.ReadLine();
                Temp = Line.Split(',');
                // Exact, case-sensitive match on the first column; the first matching row wins and
                // its second column is the file name.
                if (Temp[0] == DeviceType)
                {
                    return Temp[1]; 
                }   
            }
            SR.Close(); 
            return ""; 
        }
        // Function to read device file containing list of objects supported by the device 
// where objects are defined by their modbus object IDs

        private void GetDeviceObjectsFromFile(string DeviceFile)
        {
            string FileName;
            string Line;
            List<string> Temp;
            List<string> Headings;
            WatbusClassesClass NewClassDefinition;
            InstanceClass NewInstClass;
            IdClass IdReference;
            int InstanceIndex;

            FileName = "DeviceData/" + DeviceFile;
            if (!File.Exists(FileName))
            {
                MessageBox.Show("There is an issue find file " + FileName);
                return;
            }
            StreamReader SR = new StreamReader(FileName);
            Line = SR.ReadLine();                           //headings
            // Columns are found by heading text; a missing heading gives -1 and indexing a row
            // with it throws.
            Headings = Line.Split(',').ToList();              // generate headings insures order of columns doesn't matter
            int ClassIdOffset = Headings.IndexOf("Class");
            int ObjectNameOffset = Headings.IndexOf("Object");
            int InstanceOffset = Headings.IndexOf("Instances");
            while (!SR.EndOfStream)
            {
                Line = SR.ReadLine();
                Temp = Line.Split(',').ToList(); 
                NewClassDefinition = new WatbusClassesClass(); 
                // Hex text without a prefix, for example "2A" gives 42; text above FF or not hex
                // throws.
                NewClassDefinition.ClassId = Convert.ToByte(Temp[ClassIdOffset],16);    // Hexadecimal
                NewClassDefinition.ClassName = Temp[ObjectNameOffset];                  // grab from file, but we will verify later when we get
                // Only classes listed in Objects.csv get a member file; otherwise MemberFileName
                // stays null.
                IdReference = FindMasterClassById(NewClassDefinition.ClassId);           // Master Class file
                if (IdReference != null)
                {
                    NewClassDefinition.MemberFileName = IdReference.MemberFileName;
                }
                else
                {
                    MessageBox.Show("No members defined for class " + NewClassDefinition.ClassName);
                }
                // The name in the master class list takes precedence over the name in the device
                // file.
                if (IdReference != null && NewClassDefinition.ClassName != IdReference.Name)
                {
                    NewClassDefinition.ClassName = IdReference.Name; 
                }
                // Decimal text; "0" gives a class with no instances, and a value above 255 throws.
                NewClassDefinition.NumberOfInstance = Convert.ToByte(Temp[InstanceOffset],10); 
                for(InstanceIndex = 0; InstanceIndex < NewClassDefinition.NumberOfInstance; InstanceIndex++)
                {
                    NewInstClass = new InstanceClass();                                     // create all the instances for class
                    NewInstClass.InstanceId = (byte) (InstanceIndex + 1);                    // instance Ids start from 1
                    // The member file is read again for each instance, so every instance gets its
                    // own MembersClass objects and ComplexValue.
                    AddMembersToInstance(NewClassDefinition.MemberFileName,NewInstClass);   // add the members to instances
                    NewClassDefinition.Instances.Add(NewInstClass);
                }
                Classes.Add(NewClassDefinition); 
            }
            SR.Close(); 
        }

        private void AddMembersToInstance(string MemberFileName, InstanceClass NewInstance)
        {
            string FileName;
            string Line;
            List<string> Temp;
            List<string> Headings;
            MembersClass NewMember;
            FileName = "DeviceData/" + MemberFileName;

            if (!File.Exists(FileName))
            {
                // With no member file the instance keeps an empty member list and no message is
                // shown.
                return;
            }
            StreamReader SR = new StreamReader(FileName);
            if (SR.EndOfStream)
                return; 
            Line = SR.ReadLine();                           //headings
            Headings = Line.Split(',').ToList();              // generate headings insures order of columns doesn't matter
            int MemberNameOffset = Headings.IndexOf("Name");
            int MemberIdOffset = Headings.IndexOf("Member");
            int MemberDataTypeOffset = Headings.IndexOf("DataType");
            int MemberAccessOffset = Headings.IndexOf("Access");
            int MemberLevelOffset = Headings.IndexOf("Level");
            while (!SR.EndOfStream)
            {
                Line = SR.ReadLine();
                // Lines starting with '/' are comment lines in member files.
                if (Line.Length > 0 && Line[0] == '/') continue;
                Temp = Line.Split(',').ToList();
                if (Temp.Count == 0) continue;
                // An empty line splits into one empty field and is skipped here.
                if (Temp[0] == "") continue;
                NewMember = new MembersClass();
                NewMember.MemberId = Convert.ToByte(Temp[MemberIdOffset],16);    // Hexadecimal
                NewMember.Name = Temp[MemberNameOffset]; 
                NewMember.Access = Temp[MemberAccessOffset]; 
                NewMember.DataType = Temp[MemberDataTypeOffset];
                NewMember.Value = new ComplexValue(); 
                // DisplayLevel is parsed as decimal and must fit in a byte.
                NewMember.DisplayLevel = Convert.ToByte(Temp[MemberLevelOffset], 10); 
                NewInstance.Members.Add(NewMember);
            }
            SR.Close(); 
        }


        public void LoadValuesFromDevice()
        {
        
        }

        /// <summary>
        /// Fills ClassIds from Objects.csv, one entry per row; rows are appended, never replaced.
        /// </summary>
        public void LoadMasterClassInfoFromFile()
        {
            string FileName;
            string Line;
            List<string> Temp;
            List<string> Headings;
            IdClass NewClassId;
            FileName = "DeviceData/Objects.csv"; 
            if (!File.Exists(FileName))
            {
                MessageBox.Show("There is an issue find file " + FileName);
                return;
            }
            StreamReader SR = new StreamReader(FileName);

            Line = SR.ReadLine();                           //headings
            Headings = Line.Split(',').ToList();              // generate headings insures order of columns doesn't matter
            int ClassIdOffset = Headings.IndexOf("ClassId");
            int ObjectNameOffset = Headings.IndexOf("Name");
            int CoeIndexOffset = Headings.IndexOf("CoeIndex");
            int MemberFileOffset = Headings.IndexOf("MemberFile"); 
            while (!SR.EndOfStream)
            {
                Line = SR.ReadLine();
                Temp = Line.Split(',').ToList();
                NewClassId = new IdClass(); 
                NewClassId.ClassId = Convert.ToByte(Temp[ClassIdOffset], 16);    // Hexadecimal
                NewClassId.Name = Temp[ObjectNameOffset];                  // grab from file, but we will verify later when we get
                NewClassId.MemberFileName = Temp[MemberFileOffset];
                // Parsed as decimal, so "8192" gives 0x2000; on failure CoeIndex is left at 0.
                ushort.TryParse(Temp[CoeIndexOffset], out NewClassId.CoeIndex); 
                ClassIds.Add(NewClassId);
            }
            SR.Close();
        }

        /// <summary>
        /// Appends entries without a MemberFileName; since lookups return the first match, entries
        /// added earlier take precedence.
        /// </summary>
        public void LoadMemberInfoFromFile()
        {
            string FileName;
            string Line;
            List<string> Temp;
            List<string> Headings;
            IdClass NewClassId;
            FileName = "DeviceData/Objects.csv";
            if (!File.Exists(FileName))
            {
                MessageBox.Show("There is an issue find file " + FileName);
                return;
            }
            StreamReader SR = new StreamReader(FileName);

            Line = SR.ReadLine();                           //headings
            Headings = Line.Split(',').ToList();              // generate headings insures order of columns doesn't matter
            int ClassIdOffset = Headings.IndexOf("ClassId");
            int ObjectNameOffset = Headings.IndexOf("Name");
            int CoeIndexOffset = Headings.IndexOf("CoeIndex");
            while (!SR.EndOfStream)
            {
                Line = SR.ReadLine();
                Temp = Line.Split(',').ToList();
                NewClassId = new IdClass();
                NewClassId.ClassId = Convert.ToByte(Temp[ClassIdOffset], 16);    // Hexadecimal
                NewClassId.Name = Temp[ObjectNameOffset];                  // grab from file, but we will verify later when we get
                ushort.TryParse(Temp[CoeIndexOffset], out NewClassId.CoeIndex);
                ClassIds.Add(NewClassId);
            }
            SR.Close();
        }

        /// <summary>
        /// Returns the first entry with this Id, or null when none matches.
        /// </summary>
        public IdClass FindMasterClassById(byte IdNumber)
        {   
            IdClass IdReference = ClassIds.Find(C => C.ClassId == IdNumber);
            return IdReference; 
        }
    }

    public class IdClass  
    {
        public byte ClassId;
        public string Name;
        public ushort CoeIndex;
        public string MemberFileName; 
    }
}
