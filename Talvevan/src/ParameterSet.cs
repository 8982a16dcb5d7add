/*
 * Loads parameter descriptions from per-product CSV templates and from saved parameter files into
 * ParameterClass lists held by ParameterSetClass objects, and shows them in a WinForms TreeView.
 * ParamChooserClass builds one set for each template file it finds at construction, then fills a
 * tree either from those sets or from its Devices list, finding each device's set by matching
 * Device.Type to ProductType. ParameterSetClass can rebuild its list from a template, turning each
 * row into one parameter per instance. It can merge values from a saved file, matched by class,
 * member and instance, and write the list back as CSV. Template reloads and class/member/instance
 * lookups both lock the Parameters list, so on different threads they do not run at the same time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.Windows.Forms;
using System.IO;
using System.Dynamic;


namespace Talvevan
{
    /// <summary>
    /// Holds the product parameter sets loaded at start-up and the TreeView they are drawn into;
    /// the tree methods all draw into Tree, so one of the two LoadThisTreeView methods has to run
    /// before BuildTreeByDeviceType.
    /// </summary>
    class ParamChooserClass
    {
        /// <summary>
        /// Never assigned in this class; it must be filled from outside before
        /// LoadThisTreeViewFromOnLine, which walks it.
        /// </summary>
        public List<DeviceClass> Devices;
        public List<ParameterSetClass> ParameterSets;
        /// <summary>
        /// After construction this points at the last set that was loaded, or stays null if no
        /// template file was found.
        /// </summary>
        public ParameterSetClass ParameterSet;
        /// <summary>
        /// Shared source of class-name containers; the constructor and both tree builders use it to
        /// give each set its Classes.
        /// </summary>
        public ObjectSet ClassObjects;

        /// <summary>
        /// Set by LoadThisTreeView or LoadThisTreeViewFromOnLine and reused by
        /// BuildTreeByDeviceType, which does not set it itself.
        /// </summary>
        public TreeView Tree;

        //*****************************************************************
        public ParamChooserClass()
        {
            ParameterSets = new List<ParameterSetClass>();

            ClassObjects = new ObjectSet();

            #region Load All the Param Sets

            // Each block loads one product's template only if its CSV exists under that relative
            // name in the current working directory; the order of these blocks fixes the order of
            // ParameterSets and so the order of the sets in the tree.
            if (File.Exists("Parameters_RMZ.csv"))
            {
                // A new ParameterSetClass is made for each file, so the sets share no list; the
                // ParameterSet field is simply overwritten each time.
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMZ.csv");
                ParameterSet.ProductType = "RMZ";
                // Class names are taken from ClassObjects by the product code just stored in
                // ProductType, so ProductType has to be set before this line.
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMF.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMF.csv");
                ParameterSet.ProductType = "RMF";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMG.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMG.csv");
                ParameterSet.ProductType = "RMG";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_PED.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_PED.csv");
                ParameterSet.ProductType = "PED";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_PGL.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_PGL.csv");
                ParameterSet.ProductType = "PGL";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_ATS.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_ATS.csv");
                ParameterSet.ProductType = "ATS";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_AC4.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_AC4.csv");
                ParameterSet.ProductType = "AC4";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_BRK.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_BRK.csv");
                ParameterSet.ProductType = "BRK";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMT.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMT.csv");
                ParameterSet.ProductType = "RMT";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMC.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMC.csv");
                ParameterSet.ProductType = "RMC";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMH.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMH.csv");
                ParameterSet.ProductType = "RMH";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMA.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMA.csv");
                ParameterSet.ProductType = "RMA";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMU.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMU.csv");
                ParameterSet.ProductType = "RMU";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RME.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RME.csv");
                ParameterSet.ProductType = "RME";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RML.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RML.csv");
                ParameterSet.ProductType = "RML";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMB.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMB.csv");
                ParameterSet.ProductType = "RMB";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMS.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMS.csv");
                ParameterSet.ProductType = "RMS";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_STx.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_STx.csv");
                ParameterSet.ProductType = "STx";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_PMx.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_PMx.csv");
                ParameterSet.ProductType = "PMx";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            #endregion Load All the Param Sets

        }//constructor
        //*****************************************************************
        public void LoadMembers(List<ParameterClass> Parameters, string FileName)
        {
            string S;
            List<string> Words;

            // Opening with FileShare.ReadWrite lets the template be read even while another
            // program has it open for writing.
            FileStream TextFile = new FileStream(FileName,
                FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            StreamReader Reader = new StreamReader(TextFile);

            #region read the header
            // The first line must be the column header; each column is then found by name, so the
            // columns may come in any order.
            S = Reader.ReadLine();
            Words = S.Split(',').ToList();
            // A header name that is not present gives IndexOf a result of -1, and indexing a row
            // with -1 throws, so every name looked up here has to be in the header.
            int NameColumn = Words.IndexOf("Name");
            int CoeIndexColumn = Words.IndexOf("CoeIndex");
            int CoeSubIndexColumn = Words.IndexOf("CoeSubIndex");
            int CoeDistanceColumn = Words.IndexOf("CoeDistance");
            int ClassColumn = Words.IndexOf("Class");
            int MemberColumn = Words.IndexOf("Member");
            int MaxInstanceColumn = Words.IndexOf("MaxInstance");
            int InstanceColumn = Words.IndexOf("Instance");
            int DataTypeColumn = Words.IndexOf("DataType");
            int AccessColumn = Words.IndexOf("Access");
            int SaveParamColumn = Words.IndexOf("SaveParameter");
            #endregion

            // The target list is emptied first, so calling this again replaces the parameters
            // instead of adding to them.
            Parameters.Clear();
            while (!Reader.EndOfStream)
            {
                S = Reader.ReadLine();
                Words = S.Split(',').ToList();
                byte MaxInstance;

                // Rows whose Class cell is empty or a single space are skipped; every other row
                // must have all the looked-up columns filled.
                if ((Words[ClassColumn] != "") && (Words[ClassColumn] != " "))
                {
                    // MaxInstance is read in decimal, while Class, Member, CoeIndex, CoeSubIndex
                    // and CoeDistance are read in hexadecimal; Convert with base 16 accepts an
                    // optional 0x prefix, so "0x1A" and "1A" both give 26.
                    MaxInstance = Convert.ToByte(Words[MaxInstanceColumn], 10);

                    ParameterClass P = new ParameterClass();
                    P.Name = Words[NameColumn];
                    P.Class = Convert.ToByte(Words[ClassColumn], 16);
                    P.Member = Convert.ToByte(Words[MemberColumn], 16);
                    P.CoeDistance = Convert.ToUInt16(Words[CoeDistanceColumn], 16);
                    P.CoeIndex = Convert.ToUInt16(Words[CoeIndexColumn], 16);
                    P.CoeSubIndex = Convert.ToByte(Words[CoeSubIndexColumn], 16);
                    // Only instance 1 is created per row here, with MaxInstance recorded;
                    // LoadParameterTemplateFromFile is the method that expands rows into every
                    // instance.
                    P.Instance = 1;
                    P.MaxInstance = MaxInstance;
                    P.Access = Words[AccessColumn];
                    P.DataType = Words[DataTypeColumn];
                    // Convert.ToBoolean accepts only "True" or "False", in any case, and throws on
                    // anything else, including an empty cell.
                    P.SaveParameter = Convert.ToBoolean(Words[SaveParamColumn]);
                    Parameters.Add(P);
                }
            }
            Reader.Close();

            // Sorting uses ParameterClass's own default comparison; the tree builders start a new
            // class node each time Class changes, so parameters of one class end up under one node
            // only when the sort keeps them together.
            Parameters.Sort();
        }//method
        //*****************************************************************
        public void LoadThisTreeView(TreeView TreeToLoad)
        {
            // A null tree leaves both Tree and the current nodes untouched.
            if (TreeToLoad == null) return;

            Tree = TreeToLoad;

            // The old nodes are cleared before the sets are added, so repeated calls rebuild the
            // tree rather than add to it.
            Tree.Nodes.Clear();
            foreach (ParameterSetClass TheSet in ParameterSets)
            {
                 BuildTreeView(TheSet);
            }
        }//method
        //*****************************************************************
        public void LoadThisTreeViewFromOnLine(TreeView TreeToLoad)
        {
            if (TreeToLoad == null) return;

            Tree = TreeToLoad;
            Tree.Nodes.Clear();

            // Devices whose Type matches no loaded set, or whose model number is null, add no
            // node; see BuildTreeViewForDevice.
            foreach (DeviceClass Device in Devices)
            {
                BuildTreeViewForDevice(Device);
            }
        }//method
        //*****************************************************************
        public void BuildTreeByDeviceType(string DeviceType)
        {
            // Relies on Tree having been set by an earlier LoadThisTreeView call; the DeviceType
            // argument does not affect which sets are drawn, as every set is rebuilt.
            Tree.Nodes.Clear();
            DeviceClass Device = Devices[0];
            foreach (ParameterSetClass TheSet in ParameterSets)
            {
                BuildTreeView(TheSet);
            }
        }//method
        //*****************************************************************
        public ParameterSetClass GetSetByName(string DeviceType)
        {
            // Returns the first set whose ProductType equals DeviceType exactly (case-sensitive),
            // or null when none matches.
            foreach (ParameterSetClass TheSet in ParameterSets)
            {
                if (TheSet.ProductType == DeviceType) return TheSet;
            }
            return null;
        }
        //*****************************************************************
        private void BuildTreeViewForDevice(DeviceClass Device)
        {
            // A device with no model number gets no root node, because that text is what labels
            // the node.
            if (Device.DeviceInfo.ModelNumber == null) return;
            TreeNode Node;
            TreeNode ClassNode=null;
            TreeNode ParamNodeRoot;
            byte CurrentClass;
            ParameterSetClass ParamSet = GetSetByName(Device.Type);
            if (ParamSet == null) return;

            // RMB devices are left out of the tree even when an RMB set was loaded.
            if (Device.Type == "RMB") return;
            CurrentClass = 0;
            ClassNode = null;

            // When the set got no class names at load time, the last container in ClassObjects
            // whose DeviceType matches the product type is used; the loop does not stop at the
            // first match.
            if (ParamSet.Classes.Items.Count == 0)
            {
                foreach (ObjectsContainer ObjSet in ClassObjects.Objects)
                {
                    if (ObjSet.DeviceType == ParamSet.ProductType)
                        ParamSet.Classes = ObjSet;
                }
            }


            // The root node is tagged with the DeviceClass, and each leaf below it with its
            // ParameterClass, so a selection handler can tell the two apart by the type of Tag.
            Node = new TreeNode();
            Node.Text = Device.DeviceInfo.ModelNumber;
            Node.Tag = Device;
            Tree.Nodes.Add(Node);


            foreach (ParameterClass Param in ParamSet.Parameters)
            {
                // CurrentClass starts at 0, so the first parameter with a nonzero class opens the
                // first class node, and a new node is opened each time the class changes from one
                // parameter to the next.
                if (Param.Class != CurrentClass)
                {
                    //Make the Class Node
                    ClassNode = new TreeNode();
                    // For Class 5 whose first parameter has CoeIndex 0x2000 the text is
                    // "0x05/0x2000   " followed by the class name; the CoE index shown is the one
                    // of the first parameter of that class in the list.
                    ClassNode.Text = "0x" + Param.Class.ToString("X2") +
                                     "/0x" + Param.CoeIndex.ToString("X4") + "   " +
                                      ParamSet.Classes.FindClassNameByClassNumber(Param.Class);
                    Node.Nodes.Add(ClassNode);
                    CurrentClass = Param.Class;
                }
                //Make the Param Node
                ParamNodeRoot = new TreeNode();
                ParamNodeRoot.Tag = Param;
                ParamNodeRoot.Text = Param.Name;

                // Each parameter goes under the class node most recently opened.
                ClassNode.Nodes.Add(ParamNodeRoot);
            }
        }//method
        //*****************************************************************
        private void BuildTreeView(ParameterSetClass ParamSet)
        {
            // Sets with an empty ModelNumber are skipped; ParameterSetClass's constructor leaves
            // ModelNumber empty, so a set appears here only once something has given it a model
            // number.
            if (ParamSet == null) return;
            if (ParamSet.ModelNumber == "") return;
            // Compares only the first three characters, so any model number starting with RMB is
            // left out; a model number shorter than three characters makes Substring throw.
            if (ParamSet.ModelNumber.Substring(0, 3) == "RMB") return;
            
            TreeNode Node;
            TreeNode ClassNode=null;
            TreeNode ParamNodeRoot;
            byte CurrentClass=0;
            ClassNode = null;

            // Same fallback as in BuildTreeViewForDevice: with no class names yet, the last
            // matching container in ClassObjects is used.
            if (ParamSet.Classes.Items.Count==0)
            {
                foreach (ObjectsContainer ObjSet in ClassObjects.Objects)
                {
                    if (ObjSet.DeviceType == ParamSet.ProductType) 
                        ParamSet.Classes = ObjSet;
                }
            }

                       
            // Unlike the device tree, the root here is labelled with the set's model number and
            // has no Tag.
            Node = new TreeNode();
            Node.Text = ParamSet.ModelNumber;
            Tree.Nodes.Add(Node);
            

            // Grouping works as in BuildTreeViewForDevice: a class node is opened whenever
            // Param.Class differs from the previous parameter's class.
            foreach (ParameterClass Param in ParamSet.Parameters)
            {
                if (Param.Class != CurrentClass)
                {
                    //Make the Class Node
                    ClassNode = new TreeNode();
                    ClassNode.Text = "0x" + Param.Class.ToString("X2") +
                                     "/0x" + Param.CoeIndex.ToString("X4") + "   " +   
                        ParamSet.Classes.FindClassNameByClassNumber(Param.Class);
                    Node.Nodes.Add(ClassNode);
                    CurrentClass = Param.Class;
                }
                //Make the Param Node
                ParamNodeRoot = new TreeNode();
                ParamNodeRoot.Tag = Param;
                ParamNodeRoot.Text = Param.Name;

                ClassNode.Nodes.Add(ParamNodeRoot);
            }
        }//method
        //*****************************************************************
    }//class
    //*********************************************************************
    public class ParameterSetClass
    {
        /// <summary>
        /// One product's parameter list; the list object is also the lock that
        /// LoadParameterTemplateFromFile and FindParamViaCMI take, so it must not be replaced while
        /// other threads use it.
        /// </summary>
        public List<ParameterClass> Parameters;
        /// <summary>
        /// Class-name container for this product; the tree builders read class names from it and
        /// refill it from ClassObjects when it is empty.
        /// </summary>
        public ObjectsContainer Classes;
        /// <summary>
        /// Source of enum text dictionaries, looked up by class and member when parameters are
        /// created or loaded.
        /// </summary>
        public EnumsClass AllEnums;

        /// <summary>
        /// Set by LoadFromFile once it reads a line whose first cell is not blank; it stays empty
        /// when the file is missing or has only blank lines.
        /// </summary>
        public string LoadedFileName;

        // Info
        public string TemplateName;
        public string FormatVersion;
        public string IdNumber;

        public string ProductType;
        /// <summary>
        /// Kept in step with ModelNumber by its setter; it can also be written directly, as the
        /// constructor does.
        /// </summary>
        public byte ActiveLoopCount;

        /// <summary>
        /// Backing field for ModelNumber; writing it directly skips the loop-count update the
        /// property does.
        /// </summary>
        public string _ModelNumber;

        public string ModelNumber
        {
            // Each assignment runs the model-number decoder and takes the loop count from it, so
            // ActiveLoopCount always follows the latest ModelNumber set through the property.
            set
            {
                _ModelNumber = value;
                ModelNumberDecoderClass Decoder = new ModelNumberDecoderClass();
                Decoder.ModelNumber = _ModelNumber;
                // NumberOfLoops is cast to byte, so only its low eight bits are kept.
                ActiveLoopCount = (byte)Decoder.NumberOfLoops;
            }
            get
            {
                return _ModelNumber;
            }
        }

        //*****************************************************************
        public ParameterSetClass()
        {
            // All lists and strings start non-null, so callers can read them before anything is
            // loaded.
            Parameters = new List<ParameterClass>();
            Classes = new ObjectsContainer();
            AllEnums = new EnumsClass();
            LoadedFileName = "";
            TemplateName = "";
            FormatVersion = "";
            // Setting ModelNumber runs the decoder on an empty string; ActiveLoopCount is set to 1
            // on the next line, after that, so the decoder's result does not stay.
            ModelNumber = "";
            ActiveLoopCount = 1;
            ProductType = "";
        }//constructor
        //*****************************************************************
        #region Load from File
        public void LoadFromFile(string FileName, bool ReferenceLoad)
        {
            List<string> Words;
            string S;
            List<string> Tokens;
            ParameterClass Item; 

            //Column variables for the Header
            int NameColumn = 0;
            int CoeIndexLoc = 0;
            int CoeSubIndexLoc = 0;
            int ClassLoc = 0;
            int MemberLoc = 0;
            int InstanceLoc = 0;
            int DataTypeLoc = 0;
            int AccessLoc = 0;
            int ValueColumn = 0;
            int MaxInstanceColumn = 0;
            int CoeIndexDistanceColumn = 0;
            int SaveableColumn = 0;
            int ArrayOffsetLoc = 0;

            // A missing file is ignored and the set keeps what it already holds.
            if (!File.Exists(FileName)) return;

            // Loads a saved parameter file into the existing list: # lines give set information,
            // one header line names the columns, and every other line updates or adds a parameter.
            StreamReader Reader = new StreamReader(FileName);
            while (!Reader.EndOfStream)
            {
                S = Reader.ReadLine();
                Tokens = S.Split(',').ToList();

                // Skips blank lines and lines whose first cell is empty or a single space.
                if (
                (S == null) ||
                (Tokens.Count == 0) ||
                (Tokens[0] == "") ||
                (Tokens[0] == " "))
                {
                    continue;
                }

                LoadedFileName = FileName;
                #region Read Header Data From File
                // # lines hold set-wide information; Format, Model, Template and IdNumber take
                // their value from the second cell, and other # lines (such as the #DateTime that
                // SaveToFile writes) are ignored.
                if (S.StartsWith("#Format"))
                {
                    FormatVersion = Tokens[1];
                    continue;
                }
                else if (S.StartsWith("#Model"))
                {
                    // Goes through the ModelNumber property, so ActiveLoopCount is recomputed as
                    // well.
                    ModelNumber = Tokens[1];
                    continue;
                }
                else if (S.StartsWith("#Template"))
                {
                    TemplateName = Tokens[1];
                    continue;
                }
                else if (S.StartsWith("#IdNumber"))
                {
                    IdNumber = Tokens[1];
                    continue;
                }
                else if (S.StartsWith("#"))
                {
                    continue;
                }

                //Now read the column headers
                if (S.StartsWith("Name,CoeIndex"))
                {
                    // Column positions start at 0 and keep those values until this header is read,
                    // so data lines before the header are parsed against column 0.
                    Words = S.Split(',').ToList();
                    NameColumn = Words.IndexOf("Name");
                    CoeIndexLoc = Words.IndexOf("CoeIndex");
                    CoeSubIndexLoc = Words.IndexOf("CoeSubIndex");
                    // These header names (CoeIndexDistance, MaxInstances, Saveable) are the ones
                    // SaveToFile writes and differ from the template's CoeDistance, MaxInstance
                    // and SaveParameter.
                    CoeIndexDistanceColumn = Words.IndexOf("CoeIndexDistance");
                    ClassLoc = Words.IndexOf("Class");
                    MemberLoc = Words.IndexOf("Member");
                    MaxInstanceColumn = Words.IndexOf("MaxInstances");
                    InstanceLoc = Words.IndexOf("Instance");
                    DataTypeLoc = Words.IndexOf("DataType");
                    AccessLoc = Words.IndexOf("Access");
                    ValueColumn = Words.IndexOf("Value");
                    // Offset is not in the header SaveToFile writes, so for files it produced
                    // ArrayOffsetLoc is -1 and the offset is left as it was.
                    SaveableColumn = Words.IndexOf("Saveable");
                    ArrayOffsetLoc = Words.IndexOf("Offset");
                }
                else //Everything else should be parameter specifications
                {
                    byte Class;
                    byte Member;
                    byte Instance;

                    //These words hold the Class, Member, and Instance numbers
                    Class = Convert.ToByte(Tokens[ClassLoc], 16);
                    // Class and Member are hexadecimal with an optional 0x prefix, matching what
                    // SaveToFile writes; Instance is decimal.
                    Member = Convert.ToByte(Tokens[MemberLoc], 16);
                    Instance = Convert.ToByte(Tokens[InstanceLoc], 10);

                    //Not the easiest, but this is how we find and locate parameters
                    Item = FindParamViaCMI(Class, Member, Instance);
                    
                    //If the param is not in the set, create the new param
                    if (Item == null)
                    {
                        // A line whose class, member and instance match no existing parameter is
                        // added at the end; the list is not sorted again afterwards.
                        Item = new ParameterClass();
                        Parameters.Add(Item);
                    }
                                        
                    Item.Name = Tokens[NameColumn];
                    Item.Class = Class;
                    Item.Member = Member;
                    Item.Instance = Instance;
                    // DataType is upper-cased so the switch below matches whatever case the file
                    // uses.
                    Item.DataType = Tokens[DataTypeLoc].ToUpper();

                    // CoeIndexDistance is read in decimal here, as SaveToFile writes it, while the
                    // template loader reads CoeDistance in hexadecimal.
                    Item.CoeDistance = Convert.ToUInt16(Tokens[CoeIndexDistanceColumn], 10);
                    Item.CoeIndex = Convert.ToUInt16(Tokens[CoeIndexLoc], 16);
                    Item.CoeSubIndex = Convert.ToByte(Tokens[CoeSubIndexLoc], 16);
                    Item.MaxInstance = Convert.ToByte(Tokens[MaxInstanceColumn], 10);
                    Item.CoeIndex = Convert.ToUInt16(Tokens[CoeIndexLoc], 16);
                    Item.Access = Tokens[AccessLoc];
                    Item.SaveParameter = Convert.ToBoolean(Tokens[SaveableColumn]);

                    // Offset is optional in saved files; without the column the existing
                    // ArrayOffset is kept.
                    if (ArrayOffsetLoc>=0) Item.ArrayOffset = Convert.ToUInt16(Tokens[ArrayOffsetLoc], 10);

                    // Both the live value and the reference value get the enum dictionary for this
                    // class and member.
                    Item.Value.Enums = AllEnums.GetDictionary(Item.Class, Item.Member);
                    Item.ReferenceValue.Enums = AllEnums.GetDictionary(Item.Class, Item.Member);

                    // An empty Value cell keeps the parameter's existing value.
                    if (Tokens[ValueColumn] != "")
                    {
                        // ReferenceLoad decides whether the file's value goes into ReferenceValue
                        // or into Value; the parameter's description is updated either way.
                        switch (Item.DataType)
                        {
                            case "STRING":
                                {
                                    if (ReferenceLoad)
                                        Item.ReferenceValue.String = Tokens[ValueColumn];
                                    else
                                        Item.Value.String = Tokens[ValueColumn];
                                }
                                break;
                            case "REAL":
                            case "FLOAT":
                            case "EXP":
                                {
                                    // REAL, FLOAT and EXP are parsed with the invariant culture,
                                    // so the file must use a dot as the decimal point, for example
                                    // "1.5".
                                    if (ReferenceLoad)
                                        Item.ReferenceValue.Float = Convert.ToSingle(Tokens[ValueColumn], System.Globalization.CultureInfo.InvariantCulture);
                                    else
                                        Item.Value.Float = Convert.ToSingle(Tokens[ValueColumn], System.Globalization.CultureInfo.InvariantCulture);
                                }
                                break;
                            case "BOOL":
                            case "BYTE":
                            case "INT":
                            case "UINT":
                            case "USINT":
                            case "WORD":
                            case "LONG":
                            case "ENUM":
                            case "ENUM8":
                                {
                                    float v;
                                    if (Tokens[ValueColumn] == "")
                                        v = 0;
                                    else
                                        v = Convert.ToSingle(Tokens[ValueColumn]);

                                    if (ReferenceLoad)
                                        Item.ReferenceValue.UInt32 = (UInt32)v;
                                    else
                                        Item.Value.UInt32 = (UInt32)v;
                                }
                                break;
                            case "CMI":
                                // For CMI rows only the reference value is set, to 0, whatever
                                // ReferenceLoad and the cell hold.
                                Item.ReferenceValue.UInt32 = 0;
                                break;
                            default:
                                {
                                    // Other types are parsed as a signed Int32 and then cast, so
                                    // "-1" is stored as 4294967295.
                                    if (ReferenceLoad)
                                        Item.ReferenceValue.UInt32 = (UInt32)Convert.ToInt32(Tokens[ValueColumn]);
                                    else
                                        Item.Value.UInt32 = (UInt32)Convert.ToInt32(Tokens[ValueColumn]);
                                    break;
                                }
                        }//case
                    }
                }
                #endregion
            }//while
            Reader.Close();

            // After reading, the model number is taken again from the device's model-number
            // parameter (instance 1), when one exists, and replaces the #Model value.
            Item = FindParamViaCMI(Protocol.Classes.Device, Protocol.DeviceMembers.ModelNumber, 1);
            if (Item != null)
                ModelNumber=Item.Value.String;
        }//method
        #endregion Load from File
        //*****************************************************************
       


        //**************************************************************************************
        /// <summary>
        /// Pass in product type like RMC
        /// </summary>
        /// <param name="Type"></param>
        public void LoadParameterTemplateFromFile(string Type)
        {
            // ModelNumber starts as "" and is not null unless set so from outside, so this return
            // is taken only in that case.
            if (ModelNumber == null) return;

            //This is a fix for passing in the model number not just type
            if (Type.Length > 4)
            {
                // A Type longer than four characters is cut to its first three, so a full model
                // number such as "RMC1234" selects RMC; a Type of exactly four characters is kept
                // whole and so falls to the default case.
                Type = Type.Substring(0, 3);
            }

            string S;
            List<string> Words;
            byte MaxInstance;
            string Text;
            List<string> Tokens;
            ParameterClass P;

            byte Instance;
            byte StartingInstance;
            StreamReader Reader;

            #region Create the appropriate stream reader
            // Each known product code opens its own template CSV from the working directory; a
            // missing file throws here, before any lock is taken or the list is changed.
            switch (Type)
            {
                case "RMC":
                    FileStream TextFileRMC = new FileStream("Parameters_RMC.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMC);
                    break;
                case "RME":
                    FileStream TextFileRME = new FileStream("Parameters_RME.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRME);
                    break;
                case "RMF":
                    FileStream TextFileRMF = new FileStream("Parameters_RMF.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMF);
                    break;
                case "RMH":
                    FileStream TextFileRMH = new FileStream("Parameters_RMH.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMH);
                    break;
                case "RMA":
                    FileStream TextFileRMA = new FileStream("Parameters_RMA.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMA);
                    break;
                case "RMU":
                    FileStream TextFileRMU = new FileStream("Parameters_RMU.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMU);
                    break;
                case "RMS":
                    FileStream TextFileRMS = new FileStream("Parameters_RMS.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMS);
                    break;
                case "RML":
                    FileStream TextFileRML = new FileStream("Parameters_RML.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRML);
                    break;


                case "RMZ":
                    FileStream TextFileRMZ = new FileStream("Parameters_RMZ.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMZ);
                    break;
                case "RMG":
                    FileStream TextFileRMG = new FileStream("Parameters_RMG.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMG);
                    break;

                case "PED":
                    FileStream TextFilePED = new FileStream("Parameters_PED.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFilePED);
                    break;
                case "PGL":
                    FileStream TextFilePGL = new FileStream("Parameters_PGL.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFilePGL);
                    break;
                case "ATS":
                    FileStream TextFileATS = new FileStream("Parameters_ATS.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileATS);
                    break;
                case "AC4":
                    FileStream TextFileAC4 = new FileStream("Parameters_AC4.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileAC4);
                    break;
                case "BRK":
                    FileStream TextFileBRK = new FileStream("Parameters_BRK.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileBRK);
                    break;
                case "RMT":
                    FileStream TextFileRMT = new FileStream("Parameters_RMT.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMT);
                    break;
                case "RMB":
                    FileStream TextFileRMB = new FileStream("Parameters_RMB.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMB);
                    break;
                // Type "STP" reads the STx template file.
                case "STP":
                    FileStream TextFileSTx = new FileStream("Parameters_STx.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileSTx);
                    break;
                // Any code not listed here loads the RMC template.
                default:
                    FileStream TextFileRMC2 = new FileStream("Parameters_RMC.csv",
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Reader = new StreamReader(TextFileRMC2);
                    break;
            }//case
            #endregion

            // The first line is the header; its column names match those read by
            // ParamChooserClass.LoadMembers, plus Offset.
            Text = Reader.ReadLine();
            Words = Text.Split(',').ToList();

            #region Get the column assignments
            int NameColumn = Words.IndexOf("Name");
            int CoeIndexColumn = Words.IndexOf("CoeIndex");
            int CoeSubIndexColumn = Words.IndexOf("CoeSubIndex");
            int CoeDistanceColumn = Words.IndexOf("CoeDistance");
            int ClassColumn = Words.IndexOf("Class");
            int MemberColumn = Words.IndexOf("Member");
            int MaxInstanceColumn = Words.IndexOf("MaxInstance");
            int InstanceColumn = Words.IndexOf("Instance");
            int DataTypeColumn = Words.IndexOf("DataType");
            int AccessColumn = Words.IndexOf("Access");
            int SaveParamColumn = Words.IndexOf("SaveParameter");
            int ArrayOffsetLoc = Words.IndexOf("Offset");
            #endregion

            // LockTaken tells the finally block whether Monitor.Enter really took the lock, so the
            // lock is released only if it was taken.
            bool LockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(Parameters, ref LockTaken);
                
                // The list is cleared under the lock, so a FindParamViaCMI on another thread waits
                // and never sees it half rebuilt.
                Parameters.Clear();
                while (!Reader.EndOfStream)
                {
                    S = Reader.ReadLine();
                    Tokens = S.Split(',').ToList();

                    // Rows with an empty or single-space Class cell are skipped, as in
                    // LoadMembers.
                    if ((Tokens[ClassColumn] != "") &&
                        (Tokens[ClassColumn] != " "))
                    {
                        // MaxInstance is decimal; 0 creates no parameters from the row, and 3
                        // creates instances 1, 2 and 3.
                        MaxInstance = Convert.ToByte(Tokens[MaxInstanceColumn], 10);

                        StartingInstance = 1;

                        for (Instance = StartingInstance; Instance <= MaxInstance; Instance++)
                        {
                            P = new ParameterClass();
                            P.Name = Tokens[NameColumn];
                            P.Class = Convert.ToByte(Tokens[ClassColumn], 16);
                            P.Member = Convert.ToByte(Tokens[MemberColumn], 16);
                            P.CoeDistance = Convert.ToUInt16(Tokens[CoeDistanceColumn], 16);
                            // Each instance moves the CoE index on by CoeDistance (hex); with
                            // CoeIndex 0x2000, CoeDistance 0x10 and instance 3 the index is 0x2000
                            // + 2×0x10 = 0x2020, and the cast to UInt16 wraps sums above 0xFFFF.
                            P.CoeIndex = (UInt16)(Convert.ToUInt16(Tokens[CoeIndexColumn], 16) + ((Instance - 1) * P.CoeDistance));
                            P.CoeSubIndex = Convert.ToByte(Tokens[CoeSubIndexColumn], 16);
                            P.Instance = Instance;
                            P.MaxInstance = MaxInstance;
                            P.Access = Tokens[AccessColumn];
                            P.DataType = Tokens[DataTypeColumn];
                            P.SaveParameter = Convert.ToBoolean(Tokens[SaveParamColumn]);
                            P.ArrayOffset = Convert.ToUInt16(Tokens[ArrayOffsetLoc], 10);
                            // Only ENUM, USINT and ENUM8 get their enum texts; every other type
                            // gets its own empty dictionary, so Enums is never left null.
                            if (P.DataType == "ENUM" || P.DataType == "USINT" || P.DataType == "ENUM8")
                            {
                                P.Value.Enums = AllEnums.GetDictionary(P.Class, P.Member);
                            }
                            else
                            {
                                P.Value.Enums = new Dictionary<UInt16, string>();
                            } 

                            Parameters.Add(P);
                        }//for each instance
                    }
                }//while
                Reader.Close();
                // ProductType keeps the possibly shortened Type and is set only after the whole
                // file has been read.
                ProductType = Type;
                // Sorted while the lock is still held, so other threads see only the finished,
                // ordered list.
                Parameters.Sort();
            }
            finally
            {
                // Released in finally so that a parse error part way through the file does not
                // leave the list locked; the reader is not closed on that path.
                if (LockTaken) System.Threading.Monitor.Exit(Parameters);
            }
            
        }//method
        //**************************************************************************************
        public void SaveToFile(string FileName)
        {
            string S, M;

            // Creates or overwrites the file and writes # information lines, one header line, then
            // one line per parameter in list order, in the layout LoadFromFile reads back.
            StreamWriter Writer = new StreamWriter(FileName);

            Writer.WriteLine("#Format,1");
            Writer.WriteLine("#Model," + ModelNumber);
            Writer.WriteLine("#Template,Template.csv");
            // Masking with 16777215 (0xFFFFFF) keeps the low 24 bits of the tick count, so the ID
            // is between 0 and 16777215.
            long ID = DateTime.Now.Ticks & 16777215;
            
            Writer.WriteLine("#IdNumber," + ID.ToString());
            Writer.WriteLine("#DateTime," + DateTime.Now.ToString());

            // No Offset column is written, so a reload through LoadFromFile leaves ArrayOffset
            // unchanged.
            S = "Name,CoeIndex,CoeSubIndex,Class,Member,Instance,DataType,Access,MaxInstances,CoeIndexDistance,Saveable,Value";
            Writer.WriteLine(S);

            foreach (ParameterClass P in Parameters)
            {
                S = P.Name.ToString() + ",";
                S = S + "0x" + P.CoeIndex.ToString("X4") + ",";
                S = S + "0x" + P.CoeSubIndex.ToString("X2") + ",";
                S = S + "0x" + P.Class.ToString("X2") + ",";
                S = S + "0x" + P.Member.ToString("X2") + ",";
                S = S + P.Instance.ToString() + ",";
                S = S + P.DataType + ",";
                S = S + P.Access + ",";
                S = S + P.MaxInstance + ",";
                S = S + P.CoeDistance + ",";
                S = S + P.SaveParameter.ToString() + ",";
                
                // Only REAL values are written from Float, with four decimals and the invariant
                // culture (for example 1.5 gives "1.5000"); CMI values are written as
                // Class|Member|Instance and all others through Value.String.
                if (P.DataType == "REAL")
                    S = S + P.Value.Float.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
                else if (P.DataType == "CMI")
                    S = S +  P.Value.CMI.Class + "|" + P.Value.CMI.Member + "|" + P.Value.CMI.Instance;
                else
                S = S + P.Value.String;
                
                Writer.WriteLine(S);
            }//all the parameters

            // The writer is closed only after every line is written; an exception part way through
            // skips this line.
            Writer.Close();
        }//method
        //***********************************************************************
        #region Find
        //***********************************************************************
        public ParameterClass FindParamViaCMI(byte Class, byte Member, byte Instance)
        {
            //This method will iterate over all the parameters
            //in the set and select only the parameter that
            //matches the requested class, member, and instance numbers

            bool LockTaken=false;

            try
            {
                // Takes the same lock as LoadParameterTemplateFromFile, so a lookup waits for a
                // reload to finish instead of scanning a list being rebuilt.
                System.Threading.Monitor.Enter(Parameters, ref LockTaken);
                
                // A linear scan that returns the first parameter matching all three numbers, so
                // with duplicates the earlier one in the list wins; returning from inside try
                // still runs the finally and releases the lock.
                for (int i = 0; i < Parameters.Count; i++)
                {
                    ParameterClass P = Parameters[i];
                    if (P.Class == Class)
                    {
                        if (P.Member == Member)
                        {
                            if (P.Instance == Instance)
                                return P;
                        }
                    }
                }//each parameter
            }
            finally
            {
                if (LockTaken) System.Threading.Monitor.Exit(Parameters);
            }
            
            return null;
        }//method
        //************************************************************************
        public ParameterClass FindParamViaCoE(UInt16 CoeIndex, byte SubIndex)
        {
            //This method will iterate over all the parameters
            //in the set and select only the parameter that
            //matches the requested coe subindex numbers

            foreach (ParameterClass P in Parameters)
            {
                // Returns the first parameter with both this CoE index and subindex, without
                // taking the list lock that FindParamViaCMI uses.
                if (P.CoeIndex == CoeIndex)
                    if (P.CoeSubIndex == SubIndex)
                    {
                        return P;
                    }
            }
            // Null means no parameter in the set has this index and subindex.
            return null;
        }//method
        #endregion
        //***********************************************************************
    }//class
}//namespace
