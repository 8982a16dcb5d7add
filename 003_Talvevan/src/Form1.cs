using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection.Emit;
using System.Windows.Forms;


namespace Talvevan
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The three connection fields share the IWatbusData type, so code written against that
        /// interface works with any of them. All three start as null, and every use has to allow
        /// for that until one is assigned.
        /// </summary>
        private Talvevan.MelreNor.Watbus.Connection.IWatbusData EthernetConnection = null;
        private Talvevan.MelreNor.Watbus.Connection.IWatbusData UsbConnection = null;
        private Talvevan.MelreNor.Watbus.Connection.IWatbusData SerialConnection = null;

        /// <summary>
        /// This has no initializer, so it is null until assigned. The constructor does not assign
        /// it.
        /// </summary>
        private WatbusPollingEngine WatbusPolling;
        private EtherCatClientClass EtherCatClient = null;
       
        private LiveCharting LiveChart;

        /// <summary>
        /// Timer here resolves to System.Windows.Forms.Timer, because no other imported namespace
        /// declares a Timer. Its Tick runs on the UI thread, so a Tick handler can touch grid cells
        /// without Invoke. The queued cells still belong to their grid, and a row removed before
        /// its cells are dequeued takes those cells out of that grid.
        /// </summary>
        private Queue<DataGridViewCell> CellClearQueue;
        private Timer CellClearTimer;

        /// <summary>
        /// Queue&lt;T&gt; is not thread-safe. If any of these queues is filled on a background
        /// thread and drained on the UI thread, every Enqueue and Dequeue has to share a lock. The
        /// alternative is to marshal the producer onto the UI thread.
        /// </summary>
        Queue<string> FlashConsoleQueue;
        Queue<string> CommsMonitorQueue;
        Queue<string> LinkLayerMonitorQueue;
        Queue<string> TransactionMonitorQueue;
        Queue<string> ActionMessageQueue;
        /// <summary>
        /// A DataGridViewRow can belong to only one DataGridView at a time. Adding a queued row
        /// that still sits in a grid to another grid throws InvalidOperationException, so rows must
        /// be detached or cloned first.
        /// </summary>
        Queue<DataGridViewRow> ParameterSetQueue;
       
        /// <summary>
        /// None of the fields from here through RmgClass has an initializer, and the constructor
        /// assigns none of them. Each stays null until some later code sets it.
        /// </summary>
        ObjectSet ClassObjects;
        TransactionManagerClass TransactionManager;

        DiscoveryServiceClass DiscoveryService;
        LoggingServiceClass LoggingService;
        UploadServiceClass UploadService;
        JobServiceClass JobService;

        ProbeCalibrator ProbeCalibration;
        AssemblyBuilderClass AssemblyBuilder;
        AnalysisServiceClass AnalysisService;

        Talvevan.Services.LineHeatingClass LineHeaters;
        Talvevan.Services.LineHeatSetupClass LineHeatSetup;
        LineHeatConfigClass LineHeatConfig;

        OnLineParamEditorClass OnLineEditor;
        
        Talvevan.Services.DisconnectServiceClass DisconnectService;
        Talvevan.Services.ProbeProductionClass ProbeProduction;

        Talvevan.Services.LoopTuningClass LoopTuning;
        Talvevan.Services.LoopViewClass LoopViewer;
        SetupPageMgr SetupPage;
        DeviceTreeViewer DeviceTreeView;

        ParameterTabsClass ParameterTabs;
        FileViewerClass FileViewer;

        /// <summary>
        /// This is System.Windows.Forms.Timer as well. Tick runs on the UI thread, so a slow
        /// handler freezes the whole window while it runs. Setting Interval below 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        Timer TimerGuiRefresh;
        ParamChooserClass ParamChooser;
        CompareServiceClass CompareService;
        PedestalClass Pedestal;
        Talvevan.Services.FlashLoadGuiClass FlashLoader;
        Talvevan.Services.GatewayBuilderClass GatewayBuilder;
        Talvevan.Services.RmgDiagnosticClass RmgClass;
        

        //Class variables
        int JobId = 0;
        int LastJobId = 0;
        int CleaningCounter = 0;
        /// <summary>
        /// Null until assigned; the constructor never creates the list. List&lt;T&gt; has no
        /// locking of its own, so the same thread rule as the queues applies if devices are added
        /// off the UI thread.
        /// </summary>
        List<DeviceClass> Devices;
        /// <summary>
        /// Public and null until a caller sets it. The constructor does not read it, so it can be
        /// assigned after the form is created and before any code that uses it runs.
        /// </summary>
        public string[] CommandLineArgs; 




        /// <summary>
        /// Builds the default line-heating table of 500 numbered rows. Only row 0 gets non-zero
        /// seed values. The other rows start at "0".
        /// </summary>
        public Form1()
        {
            // This must come first. Until it runs, the grid, its columns and splitContainer1 are
            // still null, and every line below would throw NullReferenceException.
            InitializeComponent();
            LastJobId = 0;
            // Rows.Add(int) appends that many empty rows. The indexes 0 to 499 used below depend
            // on this count. If the grid were data-bound through DataSource, Rows.Add would throw
            // InvalidOperationException.
            dataGridViewLineHeating.Rows.Add(500);
            // Point numbers are stored as text and count from 1: row 0 holds "1" and row 499 holds
            // "500".
            dataGridViewLineHeating.Rows[0].Cells[this.colPointNr.Index].Value = "1";
            // Row 0 is the only seeded row, with "5", "30", "60" and "90" in four columns. Columns
            // are found through their Index property rather than a fixed number, so these writes
            // still hit the right column if the columns are reordered.
            dataGridViewLineHeating.Rows[0].Cells[dataGridViewTextBoxColumn1.Index].Value = "5";
            dataGridViewLineHeating.Rows[0].Cells[dataGridViewTextBoxColumn2.Index].Value = "30";
            dataGridViewLineHeating.Rows[0].Cells[dataGridViewTextBoxColumn3.Index].Value = "60";
            dataGridViewLineHeating.Rows[0].Cells[dataGridViewTextBoxColumn10.Index].Value = "90";
            // The loop starts at 1 so row 0's seed values are not overwritten. Its bound of 500
            // must match the count passed to Rows.Add. A larger bound makes Rows[jj] throw
            // ArgumentOutOfRangeException, and a smaller one leaves the last rows with no values.
            for (int jj = 1; jj < 500; jj++)
            {
                // String concatenation turns the number into text: for jj = 9 the cell gets "10".
                dataGridViewLineHeating.Rows[jj].Cells[this.colPointNr.Index].Value = "" + (jj + 1);
                // Every value is stored as the string "0", not a number, so code that reads these
                // cells has to parse them.
                dataGridViewLineHeating.Rows[jj].Cells[dataGridViewTextBoxColumn1.Index].Value = "0";
                dataGridViewLineHeating.Rows[jj].Cells[dataGridViewTextBoxColumn2.Index].Value = "0";
                dataGridViewLineHeating.Rows[jj].Cells[this.dataGridViewTextBoxColumn3.Index].Value = "0";
                dataGridViewLineHeating.Rows[jj].Cells[this.dataGridViewTextBoxColumn10.Index].Value = "0";
                // Only rows 1 to 499 receive a colNewOffset value in this constructor. Row 0 gets
                // none here.
                dataGridViewLineHeating.Rows[jj].Cells[colNewOffset.Index].Value = "0";
            }
            // This is set after InitializeComponent, so it replaces whatever distance the layout
            // gave the splitter. The value is in pixels from the left or top edge, depending on
            // the container's Orientation.
            this.splitContainer1.SplitterDistance = 300;
        }






        /// <summary>
        /// These fields spell out System.Windows.Forms in full. The file also imports
        /// System.Reflection.Emit, which has its own Label type, so a bare Label here would be
        /// ambiguous and would not compile. Each field starts as null. The constructor touches the
        /// line-heating grid and the splitter only after InitializeComponent has run.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPagePortMonitor;
        /// <summary>
        /// A System.Windows.Forms.Timer. Its Tick fires on the UI thread and only while the message
        /// loop is running, and it never overlaps itself. A handler that takes longer than Interval
        /// simply delays the next tick.
        /// </summary>
        private System.Windows.Forms.Timer RefreshRegisters;
        private System.Windows.Forms.TabPage tabPageProbeCalibration;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.TabPage tabPageLiveWatch;
        private System.Windows.Forms.TabPage tabPageFingerPrint;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRate;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRate;
        private System.Windows.Forms.Button buttonRateDec;
        private System.Windows.Forms.Button buttonIncRate;
        private System.Windows.Forms.TabPage tabPageLineHeating;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelATS;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button buttonDecATS;
        private System.Windows.Forms.Button buttonIncATS;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeating;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Chart series keep every point added until code removes it. A chart fed from a timer
        /// grows in memory and redraw time unless old points are trimmed.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLiveWatch;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.ContextMenuStrip contextMeuStripWriteGrid;
        private System.Windows.Forms.ToolStripMenuItem writeValuesToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Button buttonOverInMax;
        private System.Windows.Forms.Button buttonOverDecMax;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Button buttonOverIncMin;
        private System.Windows.Forms.Button buttonOverDecMin;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Button buttonIncMinTime;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem version020ToolStripMenuItem;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// ShowDialog returns DialogResult.OK only when the user confirms a file. On Cancel,
        /// FileName keeps its previous value, so it should be read only after an OK result.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripComboBox cbxTargetAddress;
        private System.Windows.Forms.ToolStripMenuItem pedistalToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageFlash;
        private System.Windows.Forms.Panel panel17;
        /// <summary>
        /// Value must stay between Minimum and Maximum, or the setter throws
        /// ArgumentOutOfRangeException. Progress computed from a count needs clamping before it is
        /// assigned.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBarFlash;
        /// <summary>
        /// Text in these boxes is free-form. Reading it with int.Parse or double.Parse throws
        /// FormatException on empty or non-numeric input, while TryParse reports failure without
        /// throwing.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxMaxChart;
        private System.Windows.Forms.TextBox textBoxMinChart;
        private System.Windows.Forms.TabPage tabDevices;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLoader;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNetwork;
        private System.Windows.Forms.ToolStripMenuItem rescanToolStripMenuItem;
        /// <summary>
        /// Tree nodes that pick their picture by ImageIndex depend on the order of images in this
        /// list. Inserting or removing an image shifts every later index.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuNetworkDevice;
        private System.Windows.Forms.ToolStripMenuItem uploadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadFromFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nonVolatileSaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetDeviceToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuLoop;
        private System.Windows.Forms.ToolStripMenuItem startAutoTuneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopAutotuneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearLimitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearLoopErrorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewParametersToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem viewParametersToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.ListBox listBoxLinkLayer;
        private System.Windows.Forms.ListBox listBoxQueue;
        private System.Windows.Forms.ListBox listBoxMonitor;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel21;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel22;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripMenuItem newDirectoryToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControlParameterSets;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// The same range rule as other progress bars applies: Value outside Minimum to Maximum
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.DataGridView dataGridViewUploadedSet;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TreeView treeViewFiles;
        private System.Windows.Forms.TreeView treeViewDevices;
        private System.Windows.Forms.Panel panel23;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ListBox listBoxConsole;
        private System.Windows.Forms.Button buttonClearActivityConsole;
        private System.Windows.Forms.Button buttonRefreshFiles;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.TabPage tabPageAssemblies;
        private System.Windows.Forms.DataGridView dataGridViewSetup;
        private System.Windows.Forms.Button buttonSaveSettings;
        /// <summary>
        /// Another System.Windows.Forms.Timer, with Tick on the UI thread. It does nothing until it
        /// is enabled, whether through Enabled or Start.
        /// </summary>
        private System.Windows.Forms.Timer timerDebugWatch;
        private System.Windows.Forms.Button buttonSelectLiveWatch;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxEntry;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button buttonRestartAverage;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBoxDecayTime;
        /// <summary>
        /// With nothing selected, SelectedIndex is -1 and SelectedItem is null. Code that reads the
        /// chosen probe has to handle that case before it indexes anything.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxProbeNumber;
        private System.Windows.Forms.TabControl tabControlProbeTables;
        private System.Windows.Forms.TabPage tabPageCalTable1;
        private System.Windows.Forms.DataGridView dataGridViewCalibration1;
        private System.Windows.Forms.TabPage tabPageCalTable2;
        private System.Windows.Forms.TabPage tabPageCalTable3;
        private System.Windows.Forms.Panel panel26;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonStoreCalTable;
        private System.Windows.Forms.TabPage tabPageOffsets;
        private System.Windows.Forms.DataGridView dataGridViewProbeOffsets;
        private System.Windows.Forms.TabControl tabControlProbeGraphs;
        private System.Windows.Forms.TabPage tabPageDecayTime;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartOpticalDecayTime;
        private System.Windows.Forms.TabPage tabPageProbeReadings;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartProbeReadings;
        private System.Windows.Forms.TabPage tabPageDebug;
        private System.Windows.Forms.DataGridView dataGridViewDebugItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDebugItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDebugValue;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.Button buttonSpecialPID;
        private System.Windows.Forms.DataGridView dataGridViewReadAssemblies;
        private System.Windows.Forms.Panel panel30;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button buttonReadAssembly;
        private System.Windows.Forms.Button buttonRefreshAssemblyValues;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button buttonChangeModelNumber;
        private System.Windows.Forms.Button buttonFullDefaults;
        private System.Windows.Forms.TextBox textBoxModelNumber;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSetParameter;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteSetParameter;
        private System.Windows.Forms.TabPage tabPageCompare;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel14;
        private System.Windows.Forms.TreeView treeViewNewFile;
        private System.Windows.Forms.TreeView treeViewReferenceFile;
        private System.Windows.Forms.DataGridView dataGridViewCompare;
        private System.Windows.Forms.Panel panel40;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button buttonFile1Refresh;
        private System.Windows.Forms.Panel panel41;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button buttonFile2Refresh;
        private System.Windows.Forms.Panel panel42;
        private System.Windows.Forms.Button buttonRunCompare;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
        private System.Windows.Forms.Panel panel43;
        private System.Windows.Forms.DataGridView dataGridViewLiveWatch;
        private System.Windows.Forms.Button btnWriteNewLiveValue;
        private System.Windows.Forms.DataGridView dataGridViewCalibration2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        private System.Windows.Forms.DataGridView dataGridViewCalibration3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn36;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn37;
        private System.Windows.Forms.Button buttonCommitTables;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel17;
        /// <summary>
        /// The constructor fills this grid with 500 rows and seeds the values in row 0. Any later
        /// code that expects a fixed row count depends on that.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewLineHeating;
        private System.Windows.Forms.Panel panel44;
        private System.Windows.Forms.Button buttonLineHeatStart;
        private System.Windows.Forms.TextBox textBoxLineHeatChartMax;
        private System.Windows.Forms.TextBox textBoxLineHeatChartMin;
        private System.Windows.Forms.Panel panel45;
        private System.Windows.Forms.Button buttonTrimPast;
        private System.Windows.Forms.Button buttonChartZeroTime;
        /// <summary>
        /// The constructor writes into these columns through their Index property. Renaming or
        /// removing one of them breaks those writes, while reordering them does not.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colPointNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        /// <summary>
        /// Only rows 1 to 499 get a value in this column from the constructor.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colNewOffset;
        private System.Windows.Forms.Button buttonAlarm2;
        private System.Windows.Forms.Button buttonAlarm1;
        private System.Windows.Forms.TabControl tabControlLineHeating;
        private System.Windows.Forms.TabPage tabPageReadings;
        private System.Windows.Forms.TabPage tabPageRAlarms;
        private System.Windows.Forms.DataGridView dataGridViewHeaterAlarms;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn41;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn42;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn43;
        /// <summary>
        /// A check box cell's new value is not committed while the cell is still in edit mode. A
        /// handler that should react at the moment of the click has to call CommitEdit, for example
        /// from CurrentCellDirtyStateChanged.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn colAlarmPlot;
        private System.Windows.Forms.TabPage tabPageLineHeatSettings;
        private System.Windows.Forms.DataGridView dataGridViewLineHeatSettings;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn44;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn45;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn46;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSettingsPlot;
        private System.Windows.Forms.Button buttonAlarm4;
        private System.Windows.Forms.Button buttonAlarm3;
        private System.Windows.Forms.TabPage tabPageIAlarms;
        private System.Windows.Forms.DataGridView dataGridViewCurrentAlarms;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn48;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn49;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colCurrentPlot;
        private System.Windows.Forms.TabPage tabPageHeaterCal;
        private System.Windows.Forms.DataGridView dataGridViewHeaterCal;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn47;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn50;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn51;
        private System.Windows.Forms.TabPage tabPageLineHeatSetup;
        private System.Windows.Forms.Button buttonLineGeneralAutoscale;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel18;
        private System.Windows.Forms.Panel panel46;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.DataGridView dataGridViewLineHeatSetupI;
        private System.Windows.Forms.Button buttonWriteLineHeatSetup;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatSetupR;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatSetupI;
        private System.Windows.Forms.Panel panel47;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel19;
        private System.Windows.Forms.DataGridView dataGridViewLineHeatSetupR;
        private System.Windows.Forms.Panel panel48;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel49;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel53;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.DataGridView dataGridViewLineHeatSetupV;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn67;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn68;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn69;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatSetupV;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button buttonStartLineHeaterSetup;
        private System.Windows.Forms.Panel panel50;
        private System.Windows.Forms.Button buttonLineHeatRChartSet;
        private System.Windows.Forms.Button buttonLineHeatSetupBaseline;
        private System.Windows.Forms.TabPage tabPageLineHeatEng;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColSetupItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColSetupValue;
        private System.Windows.Forms.TabPage tabPageAlarmSetup;
        private System.Windows.Forms.TabPage tabPageIoMap;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.DataGridView dataGridViewAnalysis;
        private System.Windows.Forms.ListBox listBoxMessageConsole;
        private System.Windows.Forms.Panel panel25;
        private System.Windows.Forms.Button buttonWriteAnalysisChanges;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private System.Windows.Forms.DataGridView dataGridViewAnalysisChooser;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColView;
        /// <summary>
        /// Clicks on a button column arrive through CellContentClick. The handler has to check the
        /// column index and ignore RowIndex -1, which is the header row.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn ColAction;
        private System.Windows.Forms.Panel panel24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckBox checkBoxShowExtraLoopsInAnalysis;
        private System.Windows.Forms.Button buttonZeroAllDigitalBuses;
        private System.Windows.Forms.TabPage tabPageOnLineEdit;
        private System.Windows.Forms.Panel panel51;
        private System.Windows.Forms.Button buttonStartupLineHeat;
        private System.Windows.Forms.Button buttonBaseLine;
        private System.Windows.Forms.Button buttonWriteLineHeat;
        private System.Windows.Forms.Button buttonRunHeaters;
        private System.Windows.Forms.Button buttonIdle;
        private System.Windows.Forms.Button buttonStopLine;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Button buttonResetFaults;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPageResistanceSpec;
        private System.Windows.Forms.TabPage tabPageCurrent;
        private System.Windows.Forms.TabPage tabPageLeakage;
        private System.Windows.Forms.TabPage tabPageResistanceDrift;
        private System.Windows.Forms.DataGridView dataGridViewLineSetupRDrift;
        private System.Windows.Forms.Panel panel52;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatSetupDriftR;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn64;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn65;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn66;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn58;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn59;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn60;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn52;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn53;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn54;
        private System.Windows.Forms.Panel panel54;
        private System.Windows.Forms.Button buttonLine4;
        private System.Windows.Forms.Button buttonLine3;
        private System.Windows.Forms.Button buttonLine2;
        private System.Windows.Forms.Button buttonLine1;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn38;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn39;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        /// <summary>
        /// Despite its name, this is a check box column. Its cells hold check states, not text.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewTextBoxColumn40;
        private System.Windows.Forms.TextBox textBoxHeaterState;
        private System.Windows.Forms.Button buttonCalculateCurrent;
        private System.Windows.Forms.DataGridView dataGridViewCurrentCalculator;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn55;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn57;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDuty;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn56;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWattage;
        private System.Windows.Forms.TabPage tabPageLineDiag;
        private System.Windows.Forms.DataGridView dataGridViewParallelAnalysis;
        private System.Windows.Forms.Button buttonRunParallelAnalysis;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn61;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn63;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn70;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn71;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn62;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel27;
        private System.Windows.Forms.TreeView treeViewOnLineEdit;
        private System.Windows.Forms.Panel panel28;
        private System.Windows.Forms.DataGridView dataGridOnLineEdit;
        private System.Windows.Forms.Panel panel31;
        private System.Windows.Forms.Panel panel32;
        private System.Windows.Forms.Button buttonWriteOnLineValues;
        private System.Windows.Forms.TextBox textBoxLineHeatAlarm1;
        private System.Windows.Forms.TabPage tabPageOffLineEdit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel20;
        private System.Windows.Forms.Panel panel55;
        private System.Windows.Forms.TreeView treeViewParameters;
        private System.Windows.Forms.Panel panel56;
        private System.Windows.Forms.DataGridView dataGridViewInspector;
        private System.Windows.Forms.Panel panel57;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel58;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.Button buttonDuplicate;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn72;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn73;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn74;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn75;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn76;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn77;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn78;
        private System.Windows.Forms.Button buttonOnLineSaveToNV;
        private System.Windows.Forms.TabPage tabPageLimits;
        private System.Windows.Forms.TextBox textBoxRMZFound;
        private System.Windows.Forms.Button buttonWriteIoMap;
        private System.Windows.Forms.Button buttonIoMapNvCommit;
        private System.Windows.Forms.TabPage tabPageTune;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelLoopSetup;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel22;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel21;
        private System.Windows.Forms.DataGridView dataGridViewPID;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLoopValues;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartOutputValues;
        private System.Windows.Forms.Panel panel60;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.DataGridView dataGridViewInputMapping;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn79;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.DataGridView dataGridViewTuneInputs;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel23;
        private System.Windows.Forms.Panel panel62;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Panel panel63;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.DataGridView dataGridViewOutputMapping;
        private System.Windows.Forms.DataGridView dataGridViewOutputValues;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColLoopComp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItemComp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCoeComp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSIComp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colClassComp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMemberComp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInstanceComp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValueComp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRefValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLoop;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColBus;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColInstnce;
        private System.Windows.Forms.DataGridViewTextBoxColumn BusName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColZoneModule;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColLoopInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCoeIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCoeSubIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCoeObject;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInstance;
        private System.Windows.Forms.TabPage tabPageLineHeatConfig;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultAllDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearDataConnectionsToolStripMenuItem;
        private System.Windows.Forms.Button buttonChangeModel;
        private System.Windows.Forms.DataGridView dataGridViewLineHeatConfig;
        private System.Windows.Forms.DataGridViewTextBoxColumn col;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column11;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column13;
        private System.Windows.Forms.DataGridViewTextBoxColumn FaultEnable;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column12;
        private System.Windows.Forms.DataGridViewTextBoxColumn State;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel24;
        private System.Windows.Forms.Panel panel33;
        private System.Windows.Forms.Button buttonBaselineLineHeat;
        private System.Windows.Forms.ComboBox comboBoxLineHeatDevice;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatPvSp;
        private System.Windows.Forms.Button button16;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox comboBoxLineHeatLoop;
        private System.Windows.Forms.Button buttonWriteLineHeatChanges;
        private System.Windows.Forms.ToolStripMenuItem multiDeviceConfigBundlingToolStripMenuItem;
        private System.Windows.Forms.Button buttonCommitNvLineHeat;
        private System.Windows.Forms.Button buttonRescan;
        private System.Windows.Forms.TabPage tabPageProbeProduction;
        private System.Windows.Forms.Panel panel34;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox textBoxCapturedProbeCurrent;
        private System.Windows.Forms.Button buttonCaptureTemp;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox textBoxCapturedProbeTemp;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartProbeProduction;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Button button20;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.DataGridView dataGridViewProbeProduction;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.Button button21;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox textBoxCpaturedDryWellTemp;
        private System.Windows.Forms.TextBox textBox11;
        private System.Windows.Forms.Button button22;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox textBoxLiveLedCurrent;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox textBoxLiveProbeTemp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colprobePartNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column14;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column15;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column16;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column17;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column18;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column19;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column20;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column21;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column22;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column23;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column24;
        private System.Windows.Forms.Button buttonStartLoop;
        private System.Windows.Forms.Panel panel35;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TreeView treeViewAssemblyBuilderDeviceTree;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.Button buttonAcceptChanges;
        private System.Windows.Forms.Button buttonWriteAssembly;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage tabReadAssembly;
        private System.Windows.Forms.TabPage tabWriteAssembly;
        private System.Windows.Forms.Button buttonWriteValuetoAssembly;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn26;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn27;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn28;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn29;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn30;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn31;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn32;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAssemWriteValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn33;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn34;
        private System.Windows.Forms.DataGridView dataGridViewWriteAssemblies;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn24;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn25;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn35;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn84;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn85;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn86;
        private System.Windows.Forms.Button buttonLoadAssemblyFromCSV;
        private System.Windows.Forms.Button buttonSetGlobalSafeMode;
        /// <summary>
        /// With nothing selected, SelectedItem is null, so the chosen mode has to be checked before
        /// it is written anywhere.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxGlobalSafeMode;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn82;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn83;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn80;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn81;
        private System.Windows.Forms.Button buttonWriteLoopTuner;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn23;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column25;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column27;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column26;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column28;
        private System.Windows.Forms.TabControl tabControl4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatCurrent;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatResistance;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatShift;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLineHeatLeakage;
        private System.Windows.Forms.CheckBox checkBoxCompareReadOnly;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxXOrigin;
        private System.Windows.Forms.Button buttonDecMinTime;
        private System.Windows.Forms.Button buttonRefreshMappingData;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.TextBox textBoxRmzMode;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.TabPage tabPageLoopView;
        private System.Windows.Forms.ImageList imageListRMs;
        /// <summary>
        /// The constructor sets the splitter to 300 pixels after the layout is built, which
        /// overrides the earlier position.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel25;
        private System.Windows.Forms.Panel panel39;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.PictureBox pictureBoxDigHeat;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Panel panel38;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.PictureBox pictureBoxRmz;
        private System.Windows.Forms.Panel panelLoopViewSensor;
        private System.Windows.Forms.Label labelSensorInputDevice;
        private System.Windows.Forms.PictureBox pictureBoxLoopViewSensor;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewSensor;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewRmz;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn87;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn88;
        private System.Windows.Forms.ComboBox comboBox7;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Panel panel59;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.PictureBox pictureBoxDigCool;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Panel panel29;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.PictureBox pictureBoxLoopViewCt;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewCt;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Panel panel36;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewAlarm;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn91;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn92;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Panel panel37;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.PictureBox pictureBoxHeatAnalogOutput;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewHeatAnalog;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn93;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn94;
        private System.Windows.Forms.Label labelSelectedDevice;
        private System.Windows.Forms.ListBox listBoxDevices;
        private System.Windows.Forms.Label labelFileVersion;
        private System.Windows.Forms.Label labelFlashDeviceDetails;
        private System.Windows.Forms.Button buttonSelectFlashFile;
        private System.Windows.Forms.TextBox textBoxFlashFile;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.ListBox listBoxFlashStatus;
        private System.Windows.Forms.TabPage tabPagePedestal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel26;
        private System.Windows.Forms.TabControl tabControl5;
        private System.Windows.Forms.TabPage tabManage;
        private System.Windows.Forms.TabPage tabPrints;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel27;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedLiveChart;
        private System.Windows.Forms.Panel panel61;
        private System.Windows.Forms.Button buttonPedestalStart;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel28;
        private System.Windows.Forms.Panel panel64;
        private System.Windows.Forms.TextBox textBoxPGChartMax;
        private System.Windows.Forms.Button button26;
        private System.Windows.Forms.Button button27;
        private System.Windows.Forms.Panel panel65;
        private System.Windows.Forms.TextBox textBoxPGChartMin;
        private System.Windows.Forms.Button button28;
        private System.Windows.Forms.Button button29;
        private System.Windows.Forms.Panel panel66;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.TextBox textBoxPGChartTime;
        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.Button button32;
        private System.Windows.Forms.Panel panel67;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel29;
        private System.Windows.Forms.Panel panel68;
        private System.Windows.Forms.Button buttonWriteNewPedestal;
        private System.Windows.Forms.DataGridView dataGridViewPedLive;
        private System.Windows.Forms.TabPage tabPageLimiting;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel30;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartCurrentLimiting;
        private System.Windows.Forms.Panel panel69;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel31;
        private System.Windows.Forms.Panel panel70;
        private System.Windows.Forms.TextBox textBox12;
        private System.Windows.Forms.Button button37;
        private System.Windows.Forms.Button button38;
        private System.Windows.Forms.Panel panel71;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.Button button39;
        private System.Windows.Forms.Button button40;
        private System.Windows.Forms.Panel panel72;
        private System.Windows.Forms.Button button41;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.Button button42;
        private System.Windows.Forms.Button button43;
        private System.Windows.Forms.Panel panel73;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel32;
        private System.Windows.Forms.Panel panel74;
        private System.Windows.Forms.Button buttonWriteEffortLimit;
        private System.Windows.Forms.DataGridView dataGridViewPedLimiting;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChartDevType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWatchZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColLoop;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColLog;
        private System.Windows.Forms.TabPage tabPageRtoT;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel33;
        private System.Windows.Forms.Panel panel75;
        private System.Windows.Forms.Panel panel78;
        private System.Windows.Forms.TabPage tabPagePedSources;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel34;
        private System.Windows.Forms.Panel panel76;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel37;
        private System.Windows.Forms.Panel panel83;
        private System.Windows.Forms.Button buttonWritePedSources;
        private System.Windows.Forms.DataGridView dataGridViewPedSources;
        private System.Windows.Forms.TabPage tabPageATS;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel36;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedATS;
        private System.Windows.Forms.Panel panel77;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel38;
        private System.Windows.Forms.Panel panel79;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.Button buttonAtsChartIncMax;
        private System.Windows.Forms.Button buttonAtsChartDecMax;
        private System.Windows.Forms.Panel panel81;
        private System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.Button buttonAtsChartIncMin;
        private System.Windows.Forms.Button buttonAtsChartDecMin;
        private System.Windows.Forms.Panel panel82;
        private System.Windows.Forms.Button buttonAtsChartDecTime;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.TextBox textBox17;
        private System.Windows.Forms.Button buttonAtsChartZeroTime;
        private System.Windows.Forms.Button buttonAtsChartIncTime;
        private System.Windows.Forms.Panel panel84;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel39;
        private System.Windows.Forms.Panel panel85;
        private System.Windows.Forms.Button buttonPedAtsWrite;
        private System.Windows.Forms.DataGridView dataGridViewATS;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel40;
        private System.Windows.Forms.DataGridView dataGridViewPrint1;
        private System.Windows.Forms.DataGridView dataGridViewPrint2;
        private System.Windows.Forms.DataGridView dataGridViewPrint3;
        private System.Windows.Forms.DataGridView dataGridViewPrint4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn114;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn115;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn116;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn117;
        private System.Windows.Forms.Panel panel89;
        private System.Windows.Forms.Button buttonPrint4;
        private System.Windows.Forms.Panel panel88;
        private System.Windows.Forms.Button buttonPrint3;
        private System.Windows.Forms.Panel panel87;
        private System.Windows.Forms.Button buttonPrint2;
        private System.Windows.Forms.Panel panel86;
        private System.Windows.Forms.Button buttonWritePrint1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn118;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn119;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn120;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn121;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn122;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn123;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn124;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn125;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn126;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn127;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn128;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn129;
        private System.Windows.Forms.DataGridView dataGridViewPrint5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn130;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn131;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn132;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn133;
        private System.Windows.Forms.Panel panel90;
        private System.Windows.Forms.Button buttonPrint5;
        private System.Windows.Forms.TabPage tabCalIxvaTix;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel41;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedCal;
        private System.Windows.Forms.Panel panel91;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel42;
        private System.Windows.Forms.Panel panel92;
        private System.Windows.Forms.TextBox textBox18;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button45;
        private System.Windows.Forms.Panel panel93;
        private System.Windows.Forms.TextBox textBox19;
        private System.Windows.Forms.Button button46;
        private System.Windows.Forms.Button button47;
        private System.Windows.Forms.Panel panel94;
        private System.Windows.Forms.Button button48;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.TextBox textBox20;
        private System.Windows.Forms.Button button49;
        private System.Windows.Forms.Button button50;
        private System.Windows.Forms.Panel panel95;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel43;
        private System.Windows.Forms.Panel panel96;
        private System.Windows.Forms.Button button51;
        private System.Windows.Forms.DataGridView dataGridViewPedCal;
        private System.Windows.Forms.Button buttonCaptureHigh;
        private System.Windows.Forms.Button buttonCaptureLow;
        private System.Windows.Forms.Button buttonStartCapture;
        private System.Windows.Forms.Button buttonStopCapture;
        private System.Windows.Forms.Button buttonStartSeqCal;
        private System.Windows.Forms.Button buttonCalculate;
        private System.Windows.Forms.Button buttonCommitCal;
        private System.Windows.Forms.TabControl tabControlRtoTCharts;
        private System.Windows.Forms.TabPage tabPageLiveDataInner;
        private System.Windows.Forms.TabPage tabPageCurve;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRtoTCurve;
        private System.Windows.Forms.Button buttonLoadRtoTfromFile;
        private System.Windows.Forms.Button buttonSaveRtoTToFile;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRtoTLive;
        private System.Windows.Forms.Button buttonResetRtoT1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPopEntry;
        private System.Windows.Forms.ToolStripMenuItem referenceSensorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem internalResistanceToolStripMenuItem;
        private System.Windows.Forms.TreeView TreeViewFlashDevices;
        private System.Windows.Forms.DataGridView dataGridViewPrint6;
        private System.Windows.Forms.DataGridView dataGridViewPrint7;
        private System.Windows.Forms.DataGridView dataGridViewPrint8;
        private System.Windows.Forms.Panel panel97;
        private System.Windows.Forms.Panel panel98;
        private System.Windows.Forms.Button buttonWritePrint6;
        private System.Windows.Forms.Panel panel99;
        private System.Windows.Forms.Button buttonWritePrint7;
        private System.Windows.Forms.Panel panel100;
        private System.Windows.Forms.Button buttonWritePrint8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn138;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn139;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn140;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn141;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn142;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn143;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn144;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn145;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn146;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn147;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn148;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn149;
        private System.Windows.Forms.TabPage tabPageRMT;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel44;
        private System.Windows.Forms.TabControl tabControl7;
        private System.Windows.Forms.TabPage tabPageManageBrick;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel45;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.Panel panel101;
        private System.Windows.Forms.Button button53;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel46;
        private System.Windows.Forms.Panel panel102;
        private System.Windows.Forms.TextBox textBox21;
        private System.Windows.Forms.Button button54;
        private System.Windows.Forms.Button button55;
        private System.Windows.Forms.Panel panel103;
        private System.Windows.Forms.TextBox textBox22;
        private System.Windows.Forms.Button button56;
        private System.Windows.Forms.Button button57;
        private System.Windows.Forms.Panel panel104;
        private System.Windows.Forms.Button button58;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.TextBox textBox23;
        private System.Windows.Forms.Button button59;
        private System.Windows.Forms.Button button60;
        private System.Windows.Forms.Panel panel105;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel47;
        private System.Windows.Forms.Panel panel106;
        private System.Windows.Forms.Button button61;
        private System.Windows.Forms.DataGridView dataGridView7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn150;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn151;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn152;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn153;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private System.Windows.Forms.TabPage tabPageTuneBrick;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel48;
        private System.Windows.Forms.Panel panel107;
        private System.Windows.Forms.Panel panel108;
        private System.Windows.Forms.Button button62;
        private System.Windows.Forms.Panel panel109;
        private System.Windows.Forms.Button button63;
        private System.Windows.Forms.Panel panel110;
        private System.Windows.Forms.Button button64;
        private System.Windows.Forms.Panel panel111;
        private System.Windows.Forms.Button button65;
        private System.Windows.Forms.DataGridView dataGridView8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn154;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn155;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn156;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn157;
        private System.Windows.Forms.DataGridView dataGridView9;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn158;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn159;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn160;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn161;
        private System.Windows.Forms.DataGridView dataGridView10;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn162;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn163;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn164;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn165;
        private System.Windows.Forms.DataGridView dataGridView11;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn166;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn167;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn168;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn169;
        private System.Windows.Forms.DataGridView dataGridView12;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn170;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn171;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn172;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn173;
        private System.Windows.Forms.DataGridView dataGridView13;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn174;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn175;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn176;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn177;
        private System.Windows.Forms.DataGridView dataGridView14;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn178;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn179;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn180;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn181;
        private System.Windows.Forms.DataGridView dataGridView15;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn182;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn183;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn184;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn185;
        private System.Windows.Forms.Panel panel112;
        private System.Windows.Forms.Button button66;
        private System.Windows.Forms.Panel panel113;
        private System.Windows.Forms.Button button67;
        private System.Windows.Forms.Panel panel114;
        private System.Windows.Forms.Button button68;
        private System.Windows.Forms.Panel panel115;
        private System.Windows.Forms.Button button69;
        private System.Windows.Forms.TabPage tabPageBrickATS;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel49;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart2;
        private System.Windows.Forms.Panel panel116;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel50;
        private System.Windows.Forms.Panel panel117;
        private System.Windows.Forms.TextBox textBox24;
        private System.Windows.Forms.Button button70;
        private System.Windows.Forms.Button button71;
        private System.Windows.Forms.Panel panel118;
        private System.Windows.Forms.TextBox textBox25;
        private System.Windows.Forms.Button button72;
        private System.Windows.Forms.Button button73;
        private System.Windows.Forms.Panel panel119;
        private System.Windows.Forms.Button button74;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.TextBox textBox26;
        private System.Windows.Forms.Button button75;
        private System.Windows.Forms.Button button76;
        private System.Windows.Forms.Panel panel120;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel51;
        private System.Windows.Forms.Panel panel121;
        private System.Windows.Forms.Button button77;
        private System.Windows.Forms.DataGridView dataGridView16;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn186;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn187;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn188;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn189;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private System.Windows.Forms.TabPage tabPageBrickPowerDelivery;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel52;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart4;
        private System.Windows.Forms.Panel panel122;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel53;
        private System.Windows.Forms.Panel panel123;
        private System.Windows.Forms.TextBox textBox27;
        private System.Windows.Forms.Button button78;
        private System.Windows.Forms.Button button79;
        private System.Windows.Forms.Panel panel124;
        private System.Windows.Forms.TextBox textBox28;
        private System.Windows.Forms.Button button80;
        private System.Windows.Forms.Button button81;
        private System.Windows.Forms.Panel panel125;
        private System.Windows.Forms.Button button82;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.TextBox textBox29;
        private System.Windows.Forms.Button button83;
        private System.Windows.Forms.Button button84;
        private System.Windows.Forms.Panel panel126;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel54;
        private System.Windows.Forms.Panel panel127;
        private System.Windows.Forms.Button button85;
        private System.Windows.Forms.DataGridView dataGridView17;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn190;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn191;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn192;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn193;
        private System.Windows.Forms.TabPage tabPageBrickSources;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel55;
        private System.Windows.Forms.Panel panel128;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel56;
        private System.Windows.Forms.Panel panel129;
        private System.Windows.Forms.Button button86;
        private System.Windows.Forms.DataGridView dataGridView18;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn194;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn195;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn196;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn197;
        private System.Windows.Forms.TabPage tabPageRtoTBrick;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel57;
        private System.Windows.Forms.Panel panel130;
        private System.Windows.Forms.Button button87;
        private System.Windows.Forms.Panel panel131;
        private System.Windows.Forms.Button button88;
        private System.Windows.Forms.Button button89;
        private System.Windows.Forms.Button button90;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel58;
        private System.Windows.Forms.Panel panel132;
        private System.Windows.Forms.Button button91;
        private System.Windows.Forms.DataGridView dataGridView19;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn198;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn199;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn200;
        private System.Windows.Forms.TabControl tabControl8;
        private System.Windows.Forms.TabPage tabPage13;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart5;
        private System.Windows.Forms.TabPage tabPage14;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart6;
        private System.Windows.Forms.TabPage tabPageBrickCalibration;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel59;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart7;
        private System.Windows.Forms.Panel panel133;
        private System.Windows.Forms.Button button92;
        private System.Windows.Forms.Button button93;
        private System.Windows.Forms.Button button94;
        private System.Windows.Forms.Button button95;
        private System.Windows.Forms.Button button96;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel60;
        private System.Windows.Forms.Panel panel134;
        private System.Windows.Forms.TextBox textBox30;
        private System.Windows.Forms.Button button97;
        private System.Windows.Forms.Button button98;
        private System.Windows.Forms.Panel panel135;
        private System.Windows.Forms.TextBox textBox31;
        private System.Windows.Forms.Button button99;
        private System.Windows.Forms.Button button100;
        private System.Windows.Forms.Panel panel136;
        private System.Windows.Forms.Button button101;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.TextBox textBox32;
        private System.Windows.Forms.Button button102;
        private System.Windows.Forms.Button button103;
        private System.Windows.Forms.Panel panel137;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel61;
        private System.Windows.Forms.Panel panel138;
        private System.Windows.Forms.Button button104;
        private System.Windows.Forms.Button button105;
        private System.Windows.Forms.DataGridView dataGridView20;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn201;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn202;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn203;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn204;
        private System.Windows.Forms.TabPage tabPageGatewayBuilder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel62;
        private System.Windows.Forms.Panel panel139;
        private System.Windows.Forms.TreeView treeViewGatewayBuilder;
        private System.Windows.Forms.Panel panel140;
        private System.Windows.Forms.DataGridView dataGridViewGatewayBuilder;
        private System.Windows.Forms.Panel panel141;
        private System.Windows.Forms.Button buttonSaveGatewayCSV;
        private System.Windows.Forms.Button buttonLoadGatewayCSV;
        private System.Windows.Forms.Panel panel142;
        private System.Windows.Forms.Button button108;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn210;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn211;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSegmeny;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn205;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn207;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn209;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn208;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn206;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnClassText;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMember;

        private System.Windows.Forms.TextBox textBoxIxvaTixZone;
        private System.Windows.Forms.TabControl tabControl9;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPowerDelivered;
        private System.Windows.Forms.TabPage tabPageAllZones;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel63;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartIxvaTixAllZones;
        private System.Windows.Forms.Panel panel143;
        private System.Windows.Forms.Button button106;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel64;
        private System.Windows.Forms.Panel panel144;
        private System.Windows.Forms.TextBox textBox33;
        private System.Windows.Forms.Button buttonAllZonesMaxPlus;
        private System.Windows.Forms.Button buttonAllZonesMaxMinus;
        private System.Windows.Forms.Panel panel145;
        private System.Windows.Forms.TextBox textBox34;
        private System.Windows.Forms.Button buttonAllZonesMinPlus;
        private System.Windows.Forms.Button buttonAllZonesMinMinus;
        private System.Windows.Forms.Panel panel146;
        private System.Windows.Forms.Button button112;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.TextBox textBox35;
        private System.Windows.Forms.Button button113;
        private System.Windows.Forms.Button buttonAllZonesTimePlus;
        private System.Windows.Forms.Panel panel147;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel65;
        private System.Windows.Forms.Panel panel148;
        private System.Windows.Forms.Button button115;
        private System.Windows.Forms.DataGridView dataGridViewIxvaTixAllZones;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn212;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn213;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn214;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn215;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn5;
        private System.Windows.Forms.TabPage tabSpScaling;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel66;
        private System.Windows.Forms.Panel panel149;
        private System.Windows.Forms.Panel panel150;
        private System.Windows.Forms.Button button110;
        private System.Windows.Forms.Button button111;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel67;
        private System.Windows.Forms.Panel panel151;
        private System.Windows.Forms.Button button114;
        private System.Windows.Forms.DataGridView dataGridViewSpScaling;
        private System.Windows.Forms.TabControl tabControl10;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartSpScaling;
        private System.Windows.Forms.Button button109;
        private System.Windows.Forms.Button buttonVerifyTable;
        private System.Windows.Forms.CheckBox checkBoxDataLogIxvaTix;
        private System.Windows.Forms.Button buttonLoadAllPrints;
        private System.Windows.Forms.Button buttonSaveAllPrints;
        private System.Windows.Forms.Button buttonEnableCalibration;
        private System.Windows.Forms.Button button107;
        private System.Windows.Forms.Panel panelIxvaTixSources;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn110;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn111;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn113;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn112;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.Button buttonCommitCal2;
        private System.Windows.Forms.Button buttonCalculate2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn134;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn135;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column38;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn136;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn137;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column39;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn101;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn105;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column40;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn102;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn106;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column41;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartVoltageLimiting;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartSlewing;
        private System.Windows.Forms.TabPage tabPageLiveDataOuter;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRtoTLiveOuter;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn216;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn218;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn217;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column42;
        private System.Windows.Forms.TabControl tabControlRtoTGrid;
        private System.Windows.Forms.TabPage tabInnerCurveGrid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel35;
        private System.Windows.Forms.DataGridView dataGridViewTcrMetricsInner;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn223;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn224;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn225;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn226;
        private System.Windows.Forms.Panel panel80;
        private System.Windows.Forms.Button buttonRtoTWrite;
        private System.Windows.Forms.DataGridView dataGridViewRtotInner;
        private System.Windows.Forms.Panel panel155;
        private System.Windows.Forms.Button buttonWriteAutoCal;
        private System.Windows.Forms.TabPage tabOuterCurveGrid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel70;
        private System.Windows.Forms.DataGridView dataGridViewTcrMetricsOuter;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn236;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn237;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn238;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn239;
        private System.Windows.Forms.Panel panel154;
        private System.Windows.Forms.Button button25;
        private System.Windows.Forms.Panel panel157;
        private System.Windows.Forms.Button buttonWriteAutoCalOuter;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.TabPage tabProtection;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel71;
        private System.Windows.Forms.TabControl tabControl6;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.TabPage tabPage15;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel72;
        private System.Windows.Forms.Panel panel158;
        private System.Windows.Forms.Panel panel159;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.Button button33;
        private System.Windows.Forms.Panel panel160;
        private System.Windows.Forms.Button button34;
        private System.Windows.Forms.Panel panel161;
        private System.Windows.Forms.Button button35;
        private System.Windows.Forms.Panel panel162;
        private System.Windows.Forms.Button button36;
        private System.Windows.Forms.Button button44;
        private System.Windows.Forms.DataGridView dataGridViewPrint2_1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn253;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn254;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn255;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn256;
        private System.Windows.Forms.DataGridView dataGridViewPrint2_2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn257;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn258;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn259;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn260;
        private System.Windows.Forms.DataGridView dataGridViewPrint2_3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn261;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn262;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn263;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn264;
        private System.Windows.Forms.DataGridView dataGridViewPrint2_4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn265;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn266;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn267;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn268;
        private System.Windows.Forms.DataGridView dataGridViewPrint2_5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn269;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn270;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn271;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn272;
        private System.Windows.Forms.DataGridView dataGridViewPrint2_6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn273;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn274;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn275;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn276;
        private System.Windows.Forms.DataGridView dataGridViewPrint2_7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn277;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn278;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn279;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn280;
        private System.Windows.Forms.DataGridView dataGridViewPrint2_8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn281;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn282;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn283;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn284;
        private System.Windows.Forms.Panel panel163;
        private System.Windows.Forms.Button button116;
        private System.Windows.Forms.Panel panel164;
        private System.Windows.Forms.Button button117;
        private System.Windows.Forms.Panel panel165;
        private System.Windows.Forms.Button button118;
        private System.Windows.Forms.Panel panel166;
        private System.Windows.Forms.Button button119;
        private System.Windows.Forms.Panel panel167;
        private System.Windows.Forms.Panel panel170;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel73;
        private System.Windows.Forms.Button buttonCalInstructions;
        private System.Windows.Forms.TabPage tabPageTCR;
        private System.Windows.Forms.Panel panel172;
        private System.Windows.Forms.DataGridView dataGridViewTcr;
        private System.Windows.Forms.Button buttonWriteTcr;
        private System.Windows.Forms.DataGridView dataGridViewRtotOuter;
        private System.Windows.Forms.Button buttonResetRtoT2;
        private System.Windows.Forms.Button buttonWriteProtection;
        private System.Windows.Forms.Button button52;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel74;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedRate;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartZoneCoherence;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewHeatDig;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn219;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn220;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewCoolDig;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn221;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn222;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.PictureBox pictureBoxAlarm;
        private System.Windows.Forms.Panel panel153;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewSubDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn229;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn230;
        private System.Windows.Forms.Panel panel152;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewCoolAnalog;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn227;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn228;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.PictureBox pictureBoxCoolAnalogOutput;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.Panel panel156;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.PictureBox pictureBoxLimit;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewLimit;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.Panel panel174;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.PictureBox pictureBoxHeatDirectAin;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewDirectAin;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.PictureBox pictureBoxSubDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column29;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column30;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn233;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn234;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn89;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn90;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn231;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn232;
        private System.Windows.Forms.Panel panel175;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.PictureBox pictureBoxHeatDirectAout;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.DataGridView dataGridViewLoopViewDirectAout;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn235;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn290;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.Panel panel176;
        private System.Windows.Forms.Panel panel177;
        private System.Windows.Forms.Panel panel178;
        private System.Windows.Forms.Button button120;
        private System.Windows.Forms.TabPage tabAutoCal;
        private System.Windows.Forms.Panel panel179;
        private System.Windows.Forms.DataGridView dataGridViewAutoCal;
        private System.Windows.Forms.Button button121;
        private System.Windows.Forms.TabPage tabPageInnerOffset;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRtoTInnerOffsets;
        private System.Windows.Forms.TabPage tabPageOuterOffset;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRtoTOuterOffsets;
        private System.Windows.Forms.Button buttonInvokeTest;
        private System.Windows.Forms.TabPage tabPageMetrology;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel68;
        private System.Windows.Forms.Panel panel181;

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel69;
        private System.Windows.Forms.Panel panel182;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button button122;
        private System.Windows.Forms.Button button123;
        private System.Windows.Forms.Panel panel183;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Button button124;
        private System.Windows.Forms.Button button125;
        private System.Windows.Forms.Panel panel184;
        private System.Windows.Forms.Button button126;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.TextBox textBox10;
        private System.Windows.Forms.Button button127;
        private System.Windows.Forms.Button button128;
        private System.Windows.Forms.Panel panel185;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel75;
        private System.Windows.Forms.Panel panel186;
        private System.Windows.Forms.DataGridView dataGridViewMetrologyMetrics;
        private System.Windows.Forms.TabControl tabControl11;
        private System.Windows.Forms.TabPage tabPage18;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartMetrologyMetrics;
        private System.Windows.Forms.TabPage tabPage17;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart9;
        private System.Windows.Forms.Button button132;
        private System.Windows.Forms.Button buttonRefreshFlashTree;
        private System.Windows.Forms.Button button133;
        private System.Windows.Forms.TreeView treeViewTest;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn95;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn99;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column36;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn96;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn100;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column37;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn292;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn329;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn330;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn331;


        private System.Windows.Forms.TabControl tabControl12;
        private System.Windows.Forms.TabPage tabPageTcWaferData;
        private System.Windows.Forms.TabPage tabPageTCWaferSetup;
        private System.Windows.Forms.DataGridView dataGridViewMetrologySetup;
        private System.Windows.Forms.DataGridView dataGridViewZoneProtects;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn336;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn339;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn343;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn344;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn345;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn346;
        /// <summary>
        /// Despite its name, this is a text box column. Its cells hold text, not check states.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewCheckBoxColumn8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel76;
        private System.Windows.Forms.Panel panel168;
        private System.Windows.Forms.Button buttonMetrologyWriteChanges;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn97;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column56;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn103;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column57;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn98;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column31;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column32;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column69;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn240;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column58;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn241;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column59;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn242;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn243;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn244;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column68;
        private System.Windows.Forms.TabPage tabPageTCWaferView;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn337;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn338;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn342;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn340;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn341;


        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn296;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn295;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn297;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn320;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn321;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn323;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn326;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn327;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn328;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn332;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn333;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn334;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn335;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column33;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column34;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn104;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn107;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSourceValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column62;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column65;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column64;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column60;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column61;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column66;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn109;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column49;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column63;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn108;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.DataGridView dataGridViewR_Ro_1;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn324;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn325;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column35;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column50;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column51;
        private System.Windows.Forms.DataGridView dataGridViewR_Ro_2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn245;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn247;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn246;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn248;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn249;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn250;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn251;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn252;
        private System.Windows.Forms.TabPage tabPageRMG;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel77;
        private System.Windows.Forms.DataGridView dataGridViewRMG_6_7;
        private System.Windows.Forms.Panel panel169;
        private System.Windows.Forms.Button buttonClearRmgFaults;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column43;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column44;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column46;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column47;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column48;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column45;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column52;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column53;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column54;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column55;
        private System.Windows.Forms.Label labelRMG8;
        private System.Windows.Forms.Label labelRMG6;
    }
}
