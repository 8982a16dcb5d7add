/*
 * Builds a WinForms page for assembling gateway mapping rows: parameter definitions are read from
 * per-product CSV files into ParameterSets, and a tree of device, class and member nodes is built
 * from the shared Devices list. Double-clicking a member node appends a grid row describing it.
 * LoadCsvFile reads an existing mapping file through GatewayFileClass, and RefreshGrid rewrites
 * the grid from its parsed lines. The caller must assign ChooserTree, CsvGrid, ClassObjects and
 * Devices before Setup runs and before the startup timer's first tick. After that, the timer
 * rebuilds the tree every two seconds whenever the number of devices with known classes changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Talvevan.Data_Dictionary;


namespace Talvevan.Services
{
   class GatewayBuilderClass
   {

      /// <summary>uses
      /// Links to all methods and data that must be sent from the top level code into the EasyZone
      /// services layer to allow the services to access this top level form.
      /// </summary>
      #region Interface data
      public TreeView ChooserTree = null;
      /// <summary>
      /// Columns are addressed by position: 0 Register, 1 Bus, 2 Segment, 3 Zone, 4 Class, 5
      /// Instance, 6 Member, 8 model number, 9 class name, 10 member or parameter name.
      /// </summary>
      public DataGridView CsvGrid = null;
      /// <summary>
      /// Filled by LoadParameters, with at most one set per product type per call. BuildTreeView
      /// looks sets up by device type.
      /// </summary>
      public List< ParameterSetClass > ParameterSets;
      public ObjectSet ClassObjects = null;
      /// <summary>
      /// Shared with other code. LoadTreeView locks this list while it walks it.
      /// </summary>
      public List< DeviceClass > Devices = null;

      private System.Windows.Forms.Timer StartupTimer;

      /// <summary>
      /// Holds the contents of the last CSV chosen in LoadCsvFile. RefreshGrid reads its
      /// ParsedContents and column positions.
      /// </summary>
      GatewayFileClass GatewayFile;

      // count of devices with known classes when the tree was last refreshed
      private int LastDevCount;

      public GatewayBuilderClass()
      {
         GatewayFile = new GatewayFileClass();
         ParameterSets = new List< ParameterSetClass >();

         // The timer is started here, so the first tick can happen before Setup has been called.
         StartupTimer = new System.Windows.Forms.Timer();
         // Fires on the UI thread every 2000 ms, first 2000 ms after construction. Devices and
         // ChooserTree must be set by then.
         StartupTimer.Interval = 2000;
         StartupTimer.Tick += new EventHandler( StartupTimer_Tick );
         StartupTimer.Enabled = true;

      }
      void StartupTimer_Tick( object sender, EventArgs e )
      {
          // The timer keeps running, so the tree follows the discovery as it learns the devices'
          // classes.
          LoadTreeView();

      }
      /// <summary>
      /// Build and configure the page controls
      /// </summary>
      public void Setup()
      {
         // Initialize from definitions
         LoadParameters();
 
         // Build tree based on discovered devices
         LoadTreeView();
         // Each call to Setup adds one more DoubleClick subscription.
         ChooserTree.DoubleClick += new EventHandler( ChooserTree_DoubleClick );
      }

      /// <summary>
      /// Double click on an element in the tree
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      void ChooserTree_DoubleClick( object sender, EventArgs e )
      {
         // if a leaf node
         if ( ChooserTree.SelectedNode != null && ChooserTree.SelectedNode.Level > 1 )
         {
            // Only member nodes carry a ParameterClass tag. Device nodes carry a DeviceClass tag
            // and class nodes carry none.
            if ( ChooserTree.SelectedNode.Tag is ParameterClass )
            {
                ParameterClass Clicked = ( ParameterClass ) ChooserTree.SelectedNode.Tag;
                // A member node sits at level 2, so its grandparent is the device node whose Tag
                // BuildTreeView set to the DeviceClass.
                DeviceClass Device = (DeviceClass) ChooserTree.SelectedNode.Parent.Parent.Tag;

                byte Class = Clicked.Class;
                byte Member = Clicked.Member;
                byte Instance = Clicked.Instance;

                // The new row gets Bus 1 and Segment 0, the device's zone, and the parameter's
                // class, instance and member. Columns 0 and 7 stay empty. Instance comes from
                // LoadMembers, which always sets it to 1.
                int rowindex = CsvGrid.Rows.Add();
                CsvGrid.Rows[rowindex].Cells[1].Value = 1;
                CsvGrid.Rows[rowindex].Cells[2].Value = 0;
                CsvGrid.Rows[rowindex].Cells[3].Value = Device.DeviceInfo.Zone;
                CsvGrid.Rows[rowindex].Cells[4].Value = Class;
                CsvGrid.Rows[rowindex].Cells[5].Value = Instance;
                CsvGrid.Rows[rowindex].Cells[6].Value = Member;
                CsvGrid.Rows[rowindex].Cells[8].Value = Device.DeviceInfo.ModelNumber;
                CsvGrid.Rows[rowindex].Cells[9].Value = ClassObjects.FindClassNameByNumber(Class);
                CsvGrid.Rows[rowindex].Cells[10].Value = Clicked.Name;
            }
         }


      }
      public void LoadCsvFile()
      {
         OpenFileDialog Chooser = new OpenFileDialog();
         Chooser.Multiselect = false;      // disallow select multiple files
         Chooser.DefaultExt = "CSV|*.csv";
         DialogResult result = Chooser.ShowDialog();
         if ( result == DialogResult.OK )
         {
            // Load must come before Parse, and Parse before RefreshGrid, because the grid is
            // rebuilt from ParsedContents.
            GatewayFile.Load( Chooser.FileName );
            GatewayFile.Parse();
            RefreshGrid();
         }
      }

      public void RefreshGrid()
      {
         byte Class = 0;
         byte Member = 0;
         // Rows are cleared first, so rows added by double-clicking are lost when a file is
         // loaded.
         CsvGrid.Rows.Clear();
         // Each parsed line becomes one row. A column is filled only when IndexOfToken finds that
         // header, because a negative index means the file has no such column.
         foreach ( ParsedLineClass parsed_line in GatewayFile.ParsedContents )
         {
            int rowindex = CsvGrid.Rows.Add();
            DataGridViewRow row = CsvGrid.Rows[ rowindex ];

            // IndexOfToken is called again to index TokenValue, so each lookup happens twice per
            // row.
            if ( !( GatewayFile.IndexOfToken( "Register" ) < 0 ) )
               row.Cells[ 0 ].Value = parsed_line.TokenValue[ GatewayFile.IndexOfToken( "Register" ) ];

            if ( !( GatewayFile.IndexOfToken( "Bus" ) < 0 ) )
               row.Cells[ 1 ].Value = parsed_line.TokenValue[ GatewayFile.IndexOfToken( "Bus" ) ];

            if ( !( GatewayFile.IndexOfToken( "Segment" ) < 0 ) )
               row.Cells[ 2 ].Value = parsed_line.TokenValue[ GatewayFile.IndexOfToken( "Segment" ) ];

            if ( !( GatewayFile.IndexOfToken( "Zone" ) < 0 ) )
               row.Cells[ 3 ].Value = parsed_line.TokenValue[ GatewayFile.IndexOfToken( "Zone" ) ];

            if ( !( GatewayFile.IndexOfToken( "Class" ) < 0 ) )
            {
               row.Cells[ 4 ].Value = parsed_line.TokenValue[ GatewayFile.IndexOfToken( "Class" ) ];
               // Byte.Parse reads the cell as decimal text. For example, "12" gives 12, while text
               // over 255 or non-numeric text throws and stops the refresh.
               Class = System.Byte.Parse( row.Cells[ 4 ].Value.ToString() );
               // Class is declared outside the loop. If a file has no Class column, it stays 0 for
               // every row, and member names are then looked up under class 0.
               String ClassName = EzDictionary.GetClassName( Class );
               row.Cells[ 9 ].Value = ClassName;
            }

            if ( !( GatewayFile.IndexOfToken( "Instance" ) < 0 ) )
               row.Cells[ 5 ].Value = parsed_line.TokenValue[ GatewayFile.IndexOfToken( "Instance" ) ];

            if ( !( GatewayFile.IndexOfToken( "Member" ) < 0 ) )
            {
               row.Cells[ 6 ].Value = parsed_line.TokenValue[ GatewayFile.IndexOfToken( "Member" ) ];
               // The member name is resolved against the Class value set for this row. If the file
               // has no Class column, that value is 0.
               Member = System.Byte.Parse( row.Cells[ 6 ].Value.ToString() );
               row.Cells[ 10 ].Value = EzDictionary.GetMemberName( Class, Member );
            }
         }

      }
      /// <summary>
      /// Populate the treeview from the list of devices
      /// </summary>
      public void LoadTreeView()
      {
         // The tree is rebuilt only when the count of devices whose classes are known changes.
         // LastDevCount starts at 0, so until a device's classes are known the tree is untouched,
         // and a device replaced without a change in count is not shown.
         if ( Devices.Count( d => d.ClassesKnown ) == LastDevCount )
            return;

         // The nodes are cleared before the lock is taken. Selection and expansion are lost on
         // every rebuild.
         ChooserTree.Nodes.Clear();

         // Holding the lock on Devices keeps this walk from overlapping other code that locks the
         // same list. Every device, known or not, is passed to BuildTreeView.
         lock ( Devices )
         {
            LastDevCount = Devices.Count( d => d.ClassesKnown );
            foreach ( DeviceClass device in Devices )
            {
               BuildTreeView( device );
            }
         }
      }

      /// <summary>
      /// Build a treeview node for this device
      /// </summary>
      /// <param name="Device"></param>
      private void BuildTreeView( DeviceClass Device )
      {
         // The AfterSelect subscription is made each time a device node is built.
         ChooserTree.AfterSelect += new TreeViewEventHandler( SelectionMovedHandler );

         // must have device info to disect
         if ( Device.DeviceInfo.ModelNumber == null )
            return;

         // get set of parameters that match this device type
         ParameterSetClass set = GetSetByName( Device.Type );
         // If no CSV file was found for this device's Type, the device gets no node.
         if ( set == null )
            return;

         // RMB devices are never shown, even when Parameters_RMB.csv was loaded.
         if ( Device.Type == "RMB" )
            return;

         // add root tree node for this device
         byte CurrentClass = 0;
         TreeNode classnode = null;

         // If the set has no class definitions, the loop takes them from ClassObjects. It does not
         // stop at the first match, so the last container whose DeviceType equals ProductType
         // wins.
         if ( set.Classes.Items.Count == 0 )
         {
            foreach ( ObjectsContainer o in ClassObjects.Objects )
            {
               if ( o.DeviceType == set.ProductType )
                  set.Classes = o;

            }
         }

         TreeNode tn = new TreeNode();
         tn.Text = Device.DeviceInfo.ModelNumber;
         tn.Tag = Device;
         ChooserTree.Nodes.Add( tn );

         // The loop walks the parameters in the order left by Parameters.Sort in LoadMembers.
         foreach ( ParameterClass param in set.Parameters )
         {
            // if its not discovered, skip it
            if ( Device.DiscoveredClasses.Find(
                               item => item.ClassId == param.Class )
                             == null && Device.EtherCATDevice == null )
               continue;

            // A new class node starts whenever the class differs from the previous shown
            // parameter. Parameters of one class share a node only when they are adjacent in the
            // list.
            if ( classnode == null || param.Class != CurrentClass )
            {
               classnode = new TreeNode();

               // CoeIndex 0x2001 gives "0x2001   " plus the class name. An EtherCAT parameter with
               // CoeIndex 0 shows "0x0000". A Watbus class 12 shows "12 (0x0C)". If none of these
               // cases applies, the text stays empty.
               if( param.CoeIndex > 0 )
                  classnode.Text = "0x" + param.CoeIndex.ToString("X4")+ "   " + set.Classes.FindClassNameByClassNumber(param.Class);
               else if( Device.EtherCATDevice != null )
                  classnode.Text = "0x" + param.CoeIndex.ToString("X4") + "   " + set.Classes.FindClassNameByClassNumber(param.Class);
               else if( Device.WatbusDevice != null )
                  classnode.Text = param.Class.ToString() + " (0x" + param.Class.ToString("X2")+ ")"  + "   " + set.Classes.FindClassNameByClassNumber(param.Class);

               tn.Nodes.Add( classnode );
               CurrentClass = param.Class;
            }
             // for EtherCAT, members are subindeces from the same index
            TreeNode membernode = new TreeNode();
            membernode.Tag = param;

            // An EtherCAT member shows its subindex as two hex digits, so 3 gives "0x03". A Watbus
            // member shows its member number in decimal. When both device kinds are set, the
            // Watbus text is written last and wins.
            if( Device.EtherCATDevice != null )
               membernode.Text = param.Name + "     0x" + param.CoeSubIndex.ToString("X2");

            if( Device.WatbusDevice != null )
               membernode.Text = param.Name + "     " + param.Member.ToString();

            classnode.Nodes.Add( membernode );
         }
      }
      private void SelectionMovedHandler( object sender, TreeViewEventArgs e )
      {
         // Expand and collapse actions, nodes without text, untagged nodes and nodes whose tag is
         // not a ParameterClass are ignored. This leaves only member nodes.
         if ( e.Action == TreeViewAction.Expand ||
              e.Action == TreeViewAction.Collapse )
         {
            return;
         }
         else if ( e.Node.Text == "" )
            return;
         else if ( e.Node.Tag == null )
            return;
         else if ( e.Node.Tag.GetType() != typeof( ParameterClass ) )
            return;

         ParameterClass param = ( ParameterClass )e.Node.Tag;
         TreeNode classnode = e.Node.Parent;
         // Walks up from member to class to device node, which is the same layout that
         // ChooserTree_DoubleClick relies on.
         TreeNode presentationnode = classnode.Parent;
         DeviceClass device = ( DeviceClass ) presentationnode.Tag;
      }

      public void LoadParameters()
      {
         // try rmz
         ParameterSetClass set = null;

         // The file names are relative, so they are resolved against the process's current
         // directory. A missing file is skipped, and that product type then has no set.
         if ( File.Exists( "Parameters_RMZ.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMZ.csv" );
            set.ProductType = "RMZ";
            // ClassObjects must be assigned before this runs. Classes may be refilled later in
            // BuildTreeView when the set has no items.
            set.Classes = ClassObjects.FindByName("RMZ");
            // Calling LoadParameters again appends further sets. GetSetByName keeps returning the
            // first one added for each type.
            ParameterSets.Add( set );
         }

         // try rmf
         if ( File.Exists( "Parameters_RMF.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMF.csv" );
            set.ProductType = "RMF";
            set.Classes = ClassObjects.FindByName( "RMF" );
            ParameterSets.Add( set );
         }

         // try rmg
         if ( File.Exists( "Parameters_RMG.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMG.csv" );
            set.ProductType = "RMG";
            set.Classes = ClassObjects.FindByName( "RMG" );
            ParameterSets.Add( set );
         }

         // try PED
         if ( File.Exists( "Parameters_PED.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_PED.csv" );
            set.ProductType = "PED";
            set.Classes = ClassObjects.FindByName( "PED" );
            ParameterSets.Add( set );
         }

         // try PGL
         if ( File.Exists( "Parameters_PGL.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_PGL.csv" );
            set.ProductType = "PGL";
            set.Classes = ClassObjects.FindByName( "PGL" );
            ParameterSets.Add( set );
         }

         // try ATS
         if ( File.Exists( "Parameters_ATS.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_ATS.csv" );
            set.ProductType = "ATS";
            set.Classes = ClassObjects.FindByName( "ATS" );
            ParameterSets.Add( set );
         }

         // try AC4
         if ( File.Exists( "Parameters_AC4.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_AC4.csv" );
            set.ProductType = "AC4";
            set.Classes = ClassObjects.FindByName( "AC4" );
            ParameterSets.Add( set );
         }

         // try BRK
         if ( File.Exists( "Parameters_BRK.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_BRK.csv" );
            set.ProductType = "BRK";
            set.Classes = ClassObjects.FindByName( "BRK" );
            ParameterSets.Add( set );
         }

         // try RMT
         if ( File.Exists( "Parameters_RMT.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMT.csv" );
            set.ProductType = "RMT";
         set.Classes = ClassObjects.FindByName( "RMT" );
            ParameterSets.Add( set );
         }

         // try RMC
         if ( File.Exists( "Parameters_RMC.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMC.csv" );
            set.ProductType = "RMC";
            set.Classes = ClassObjects.FindByName( "RMC" );
            ParameterSets.Add( set );
         }

         // try RMH
         if ( File.Exists( "Parameters_RMH.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMH.csv" );
            set.ProductType = "RMH";
            set.Classes = ClassObjects.FindByName( "RMH" );
            ParameterSets.Add( set );
         }

         // try RMA
         if ( File.Exists( "Parameters_RMA.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMA.csv" );
            set.ProductType = "RMA";
            set.Classes = ClassObjects.FindByName( "RMA" );
            ParameterSets.Add( set );
         }

         // try RMS
         if ( File.Exists( "Parameters_RMS.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMS.csv" );
            set.ProductType = "RMS";
            set.Classes = ClassObjects.FindByName( "RMS" );
            ParameterSets.Add( set );
         }

         // try RMU
         if ( File.Exists( "Parameters_RMU.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMU.csv" );
            set.ProductType = "RMU";
            set.Classes = ClassObjects.FindByName( "RMU" );
            ParameterSets.Add( set );
         }

         // try RME
         if ( File.Exists( "Parameters_RME.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RME.csv" );
            set.ProductType = "RME";
            set.Classes = ClassObjects.FindByName( "RME" );
            ParameterSets.Add( set );
         }

         // try RML
         if ( File.Exists( "Parameters_RML.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RML.csv" );
            set.ProductType = "RML";
            set.Classes = ClassObjects.FindByName( "RML" );
            ParameterSets.Add( set );
         }

         // try RMB
         if ( File.Exists( "Parameters_RMB.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_RMB.csv" );
            set.ProductType = "RMB";
            set.Classes = ClassObjects.FindByName( "RMB" );
            ParameterSets.Add( set );
         }

         // try STx
         if ( File.Exists( "Parameters_STx.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_STx.csv" );
            set.ProductType = "STx";
            set.Classes = ClassObjects.FindByName( "STx" );
            ParameterSets.Add( set );
         }

         // try PMx
         if ( File.Exists( "Parameters_PMx.csv" ) )
         {
            set = new ParameterSetClass();
            LoadMembers( set.Parameters, "Parameters_PMx.csv" );
            set.ProductType = "PMx";
            set.Classes = ClassObjects.FindByName( "PMx" );
            ParameterSets.Add( set );
         }
      }



      /// <summary>
      /// Using the class file to load member information into a structure
      /// </summary>
      /// <param name="Parameters">destination for the values</param>
      /// <param name="FileName">input class file</param>
      private void LoadMembers( List< ParameterClass > Parameters, string FileName )
      {
         String line;
         List< String > tokens;

         // FileShare.ReadWrite lets the file be opened while another program has it open for
         // writing.
         FileStream fstream = new FileStream( FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite );
         StreamReader sreader = new StreamReader( fstream );
         // The first line is a header naming the columns. Each column is located by exact header
         // text, so the columns may appear in any order.
         line = sreader.ReadLine();
         tokens = line.Split( new char[] { ',' } ).ToList< String >();

         int NameIndex = tokens.IndexOf( "Name" );
         int CoeIndex = tokens.IndexOf( "CoeIndex" );
         int CoeSubIndex = tokens.IndexOf( "CoeSubIndex" );
         int CoeDistance = tokens.IndexOf( "CoeDistance" );
         int ClassIndex = tokens.IndexOf( "Class" );
         int MemberIndex = tokens.IndexOf( "Member" );
         int MaxInstanceIndex = tokens.IndexOf( "MaxInstance" );
         int InstanceIndex = tokens.IndexOf( "Instance" );
         int DataTypeIndex = tokens.IndexOf( "DataType" );
         int AccessIndex = tokens.IndexOf( "Access" );
         int SaveParameterIndex = tokens.IndexOf("SaveParameter");

         // The destination list is emptied, so it ends up holding only this file's rows.
         Parameters.Clear();

         while ( !sreader.EndOfStream )
         {
            line = sreader.ReadLine();
            // Lines are split on every comma, with no handling of quoted fields.
            tokens = line.Split( new char[] { ',' } ).ToList< String >();

            // is this a valid class entry?
            if ( tokens[ ClassIndex ] != "" && tokens[ ClassIndex ] != " " )
            {
               // MaxInstance is read as decimal, while Class, Member and the Coe fields below are
               // read as hex. For example, "1A" gives 26 and "10" gives 16.
               byte Max = Convert.ToByte( tokens[ MaxInstanceIndex ], 10 );

                  // fill in member info
                  ParameterClass Param = new ParameterClass();
                  Param.Name = tokens[ NameIndex ];
                  Param.Class = Convert.ToByte( tokens[ ClassIndex ], 16 );
                  Param.Member = Convert.ToByte( tokens[ MemberIndex ], 16 );
                  Param.CoeDistance = Convert.ToUInt16( tokens[ CoeDistance ], 16 );
                  Param.CoeIndex = Convert.ToUInt16( tokens[ CoeIndex ], 16 );
                  Param.CoeSubIndex = Convert.ToByte( tokens[ CoeSubIndex ], 16 );
                  // Instance is always set to 1, whatever MaxInstance is.
                  Param.Instance = 1;
                  Param.MaxInstance = Max;
                  Param.Access = tokens[ AccessIndex ];
                  Param.DataType = tokens[ DataTypeIndex ];
                  // Convert.ToBoolean accepts "True" or "False" in any case. Any other text throws
                  // a FormatException.
                  Param.SaveParameter = Convert.ToBoolean(tokens[ SaveParameterIndex ]);

                  Parameters.Add( Param );
            }
         }

         sreader.Close();

         // Parameters.Sort uses ParameterClass's own comparison, and BuildTreeView groups class
         // nodes by the resulting order.
         Parameters.Sort();
      }

      /// <summary>
      /// Search the API sets for the specified device name
      /// </summary>
      /// <param name="DeviceType">name of the device to find</param>
      /// <returns>matching set or null</returns>
      private ParameterSetClass GetSetByName( String DeviceType )
      {
         // The search is linear and uses ordinal, case-sensitive equality, so "STx" does not match
         // "STX". The first match is returned.
         foreach ( ParameterSetClass set in ParameterSets )
         {
            if ( set.ProductType == DeviceType )
               return set;
         }

         // A null result makes BuildTreeView skip the device.
         return null;
      }

      #endregion
   }
}
