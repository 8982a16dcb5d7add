/*
 * Builds the main window and connects the rest of the program to it. The constructor creates the
 * designer controls and raises the UI thread and process priority. It then starts a 100 ms UI
 * timer, creates the cross-thread message queues and removes tab pages according to FeatureSet
 * flags. Next it constructs each service in turn, handing it the controls, TransactionManager,
 * Devices, ClassObjects and queues it works with, and starts device and EtherCAT discovery from
 * the Setup page's port settings. Form1_Load runs an optional command-line job and hides or shows
 * the window, TimerGuiRefresh_Tick moves queued messages and service state into controls on each
 * tick, and Form1_FormClosed stops the services and terminates TransactionManager last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

// Services
using Talvevan;
using Talvevan.Services;
using Talvevan.Data_Dictionary;
using Talvevan.MelreNor.Watbus.Connection;

namespace Talvevan
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Designer component container; it starts out null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Order matters throughout: controls must exist before any service is given them, and
        /// TransactionManager, Devices and ClassObjects must exist before the services that take
        /// them are wired.
        /// </summary>
        public Form1()
        {
            // Creates every designer control; each later line reads or assigns one, so this call
            // must come first.
            InitializeComponent();
            // The loop view's splitter sits 300 pixels from the container's left edge.
            this.splitContainer1.SplitterDistance = 300;
            // Watbus set-up runs before TransactionManager is built further down, whose
            // WatbusClient is handed to the polling engine. The following sleep blocks the UI
            // thread for half a second.
            WatbusFactory.Init();
            Thread.Sleep( 500 );

            // Raises the UI thread to the highest thread priority and asks for the RealTime
            // priority class for the whole process; this affects every thread it owns, including
            // service threads.
            Thread.CurrentThread.Priority  = ThreadPriority.Highest;
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.RealTime;

            /////////////////////////////////////
            // Start the GUI refresh thread
            TimerGuiRefresh          = new System.Windows.Forms.Timer();
            // A Windows Forms timer ticks on the UI thread, so the handler can touch controls
            // directly. Ticks are delivered once a message loop runs: after this constructor
            // returns, or while a message box it shows is open, before the services further down
            // exist, so the handler checks those it uses.
            TimerGuiRefresh.Interval = 100;
            // The handler is attached before the timer is enabled.
            TimerGuiRefresh.Tick    += TimerGuiRefresh_Tick;
            TimerGuiRefresh.Enabled  = true;

            // Background threads fill these queues and the timer tick empties them on the UI
            // thread under a lock on each queue object, so producers must lock the same object.
            // ActionMessageQueue is also handed to DiscoveryService and AnalysisService below.
            FlashConsoleQueue         = new Queue<String>();
            CommsMonitorQueue         = new Queue<String>();
            LinkLayerMonitorQueue     = new Queue<String>();
            TransactionMonitorQueue   = new Queue<String>();
            ActionMessageQueue        = new Queue<String>();
            ParameterSetQueue         = new Queue<DataGridViewRow>();

            // Emptied before the list box is handed to UploadService and JobService as their
            // console.
            listBoxConsole.Items.Clear();

            /////////////////////////////////////////
            // Initialize functionality
            EzDictionary.Init();

            // Removed debug-related pages from the tab set until I get a chance to deal with these
            tabControl1.TabPages.RemoveByKey( "tabPageRate" );
            // RemoveByKey does nothing when no page has that key, so a page may be listed under
            // several flags, as tabPageLineHeatEng is here and again below, without error.
            tabControl1.TabPages.RemoveByKey( "tabPagePower" );
            tabControl1.TabPages.RemoveByKey( "tabPagePortMonitor" );
            tabControl1.TabPages.RemoveByKey( "tabPageLineHeatEng" );
            tabControl1.TabPages.RemoveByKey( "tabPageLineDiag" );

            // These three pages belong to the separate tabControl7 and are removed whatever the
            // flags.
            tabControl7.TabPages.RemoveByKey( "tabPageRtoTBrick" );
            tabControl7.TabPages.RemoveByKey( "tabPageTuneBrick" );
            tabControl7.TabPages.RemoveByKey( "tabPageBrickSources" );

            // Create this directory for debug logging in case it doesnt exist
            if ( FeatureSet.DataLogging ) Directory.CreateDirectory( @"DataLogs" );

            // Decide on showing model number/number set buttons
            if ( FeatureSet.ChangeModelNumber )
            {
                // Both model buttons follow the single ChangeModelNumber flag and are set
                // explicitly in both branches.
                buttonChangeModelNumber.Visible = true;
                buttonChangeModel.Visible       = true;
            }
            else
            {
                buttonChangeModelNumber.Visible = false;
                buttonChangeModel.Visible       = false;
            }

            // Remove probe cal
            if ( !FeatureSet.ProbeCal )
            {
                // With ProbeCal off, both the calibration and the production pages go.
                tabControl1.TabPages.RemoveByKey( "tabPageProbeCalibration" );
                tabControl1.TabPages.RemoveByKey( "tabPageProbeProduction" );
            }

            // Each of these three flags controls exactly one page.
            if ( !FeatureSet.Debug        ) tabControl1.TabPages.RemoveByKey( "tabPageDebug"     );
            if ( !FeatureSet.LiveWatch    ) tabControl1.TabPages.RemoveByKey( "tabPageLiveWatch" );
            if ( !FeatureSet.FingerPrinting ) tabControl1.TabPages.RemoveByKey( "tabPageFingerPrint" );

            // Remove IxvaTix page
            if ( !FeatureSet.IxvaTix )
            {
                // tabPagePedestal is also removed when FullDashboard is off, so it stays only when
                // IxvaTix and FullDashboard are both on.
                tabControl1.TabPages.RemoveByKey( "tabPageIxvaTix" );
                tabControl1.TabPages.RemoveByKey( "tabPagePedestal"   );
            }

            // Remove Line Brick page
            if ( !FeatureSet.LineBrick ) tabControl1.TabPages.RemoveByKey( "tabPageLineBrick" );

            // Remove Setup page
            if ( !FeatureSet.Setup )
            {
                // Setup off removes eight configuration pages at once.
                tabControl1.TabPages.RemoveByKey( "tabPageSettings"         );
                tabControl1.TabPages.RemoveByKey( "tabPageAlarmSetup"    );
                tabControl1.TabPages.RemoveByKey( "tabPageIOMap"         );
                tabControl1.TabPages.RemoveByKey( "tabPageParameterTree" );
                tabControl1.TabPages.RemoveByKey( "tabPageTune"          );
                tabControl1.TabPages.RemoveByKey( "tabPageLimits"        );
                tabControl1.TabPages.RemoveByKey( "tabPageCompare"       );
                tabControl1.TabPages.RemoveByKey( "tabPageAssemblies"    );
            }

            // Remove Line Heating page
            if ( !FeatureSet.LineHeating )
            {
                // Line heating pages: removed here when LineHeating is off and again further down
                // when FullDashboard is off.
                tabControl1.TabPages.RemoveByKey("tabPageLineHeating");
                tabControl1.TabPages.RemoveByKey("tabPageLineHeatSetup");
                tabControl1.TabPages.RemoveByKey("tabPageLineHeatEng");
                tabControl1.TabPages.RemoveByKey("tabPageLineHeatConfig");
            }

            // Set Limited or Full Dashboard
            if ( !FeatureSet.FullDashboard )
            {
                // A page survives only if no flag removes it; for example tabPageSettings needs
                // both Setup and FullDashboard on, and tabPageLoopView, tabPageRMT and
                // tabPageGatewayBuilder depend only on FullDashboard.
                tabControl1.TabPages.RemoveByKey("tabPagePedestal");
                tabControl1.TabPages.RemoveByKey("tabPageLiveWatch");
                tabControl1.TabPages.RemoveByKey("tabPageOnLineEdit");
                tabControl1.TabPages.RemoveByKey("tabPageOffLineEdit");
                tabControl1.TabPages.RemoveByKey("tabPageLineHeating");
                tabControl1.TabPages.RemoveByKey("tabPageLineHeatSetup");
                tabControl1.TabPages.RemoveByKey("tabPageLineHeatEng");

                tabControl1.TabPages.RemoveByKey("tabPageSettings");
                tabControl1.TabPages.RemoveByKey("tabPageDebug");
                tabControl1.TabPages.RemoveByKey("tabPageLoopView");
                tabControl1.TabPages.RemoveByKey("tabPageTune");
                tabControl1.TabPages.RemoveByKey( "tabPageRMT" );
                tabControl1.TabPages.RemoveByKey("tabPageAlarmSetup");
                tabControl1.TabPages.RemoveByKey("tabPageLimits");
                tabControl1.TabPages.RemoveByKey("tabPageAssemblies");
                tabControl1.TabPages.RemoveByKey("tabPageGatewayBuilder");
            }

            /////////////////////////////////////
            // Initialize the Data Parameter Object Factory
            ClassObjects = new ObjectSet();

            // Initialize the devices
            Devices = new List<DeviceClass>();

            // Initialize the Transaction Manager and Queue service
            TransactionManager = new TransactionManagerClass();

            // Initialize Wild Cat Polling
            WatbusPolling        = new WatbusPollingEngine();
            // The polling engine uses the transaction manager's Watbus client, so
            // TransactionManager has to be created on the line above first.
            WatbusPolling.Client = TransactionManager.WatbusClient;

            // Initialize EtherCAT Client
            EtherCatClient = new EtherCatClientClass();
            // The same EtherCAT client object is held by the transaction manager and, through
            // EcatMaster, by DiscoveryService below.
            TransactionManager.EtherCATClient = EtherCatClient;

            // Initialize the live watch chart
            chartLiveWatch.ChartAreas[0].AxisY.Minimum = 22;
            // Fixes the live watch chart's vertical axis to the range 22 to 40.
            chartLiveWatch.ChartAreas[0].AxisY.Maximum = 40;

            // Initialize the Upload Service
            UploadService                 = new UploadServiceClass();
            // UploadService is given the transaction manager, the object set, the device list and
            // the console list box.
            UploadService.TransManagerRef = TransactionManager;
            UploadService.ObjectRef       = ClassObjects;
            UploadService.Devices         = Devices;
            UploadService.Console         = listBoxConsole;

            // Initialize the Discovery Service
            DiscoveryService              = new DiscoveryServiceClass();
            // DiscoveryService posts to the shared action queue and reaches EtherCAT through the
            // client's EcatMaster, which must exist at this point.
            DiscoveryService.ObjectRef    = ClassObjects;
            DiscoveryService.ActionMessages = ActionMessageQueue;
            DiscoveryService.DevicesRef   = Devices;
            DiscoveryService.TransManagerRef = TransactionManager;
            DiscoveryService.EcatMaster      = EtherCatClient.EcatMaster;

            // Initialize the parameter chooser
            ParamChooser = new ParamChooserClass();
            // The chooser needs ClassObjects and Devices set before it fills treeViewParameters.
            ParamChooser.ClassObjects = ClassObjects;
            ParamChooser.Devices      = Devices;
            ParamChooser.LoadThisTreeView( treeViewParameters );

            // Initialize the LiveCharting Service
            LiveChart = new LiveCharting();
            // LoadFromDisk runs after the chart, grid and references are set; Form1_FormClosed
            // calls SaveToDisk after stopping the live chart.
            LiveChart.MyChart             = chartLiveWatch;
            LiveChart.MyGrid              = dataGridViewLiveWatch;
            LiveChart.TransManagerRef     = TransactionManager;
            LiveChart.DiscoveredDevices   = DiscoveryService;
            LiveChart.LoadFromDisk();

            // Initialize Logging Service
            LoggingService                = new LoggingServiceClass();
            // The logging service writes from the same grid that the live chart uses.
            LoggingService.MyGrid         = dataGridViewLiveWatch;

            // Initialize the Cal Service
            ProbeCalibration                        = new ProbeCalibrator();
            // Three calibration grids are added in this order, so their list positions are 0, 1
            // and 2.
            ProbeCalibration.MyCalTableGrids.Add( dataGridViewCalibration1 );
            ProbeCalibration.MyCalTableGrids.Add( dataGridViewCalibration2 );
            ProbeCalibration.MyCalTableGrids.Add( dataGridViewCalibration3 );
            ProbeCalibration.MyOffsetGrid           = dataGridViewProbeOffsets;
            ProbeCalibration.DecayTimeChart         = chartOpticalDecayTime;
            ProbeCalibration.ProbeReadingChart      = chartProbeReadings;
            ProbeCalibration.comboOpticChannel      = comboBoxProbeNumber;     
            ProbeCalibration.TransManagerRef        = TransactionManager;
            ProbeCalibration.AveTextBox             = textBoxDecayTime;
            // No current-value box is used; only the average text box is connected.
            ProbeCalibration.CurrentValueTextBox    = null;
            // Called after AveTextBox and the other controls are assigned.
            ProbeCalibration.RestartAverage();

            // Initialize Probe Production Service
            ProbeProduction                    = new ProbeProductionClass();
            // The tick reads ProbeProduction.ProbeInfo on every pass without a null check, so this
            // object must exist before ticks are handled.
            ProbeProduction.MyGrid             = dataGridViewProbeProduction;
            ProbeProduction.MyChart            = chartProbeProduction;
            ProbeProduction.TransManagerRef    = TransactionManager;

            // Initialize the Setup Page Manager
            SetupPage                     = new SetupPageMgr();
            // SetupPage exposes PortSettings, which discovery, EtherCAT connection, upload
            // autosave and pedestal logging all read below.
            SetupPage.MyGrid              = dataGridViewSetup;
            SetupPage.DiscoveryRef        = DiscoveryService;

            // The autosave setting is read once here and given to UploadService.
            UploadService.SaveNvOnCompletion = SetupPage.PortSettings.ParameterAutosave;

            // Initialize the Device Tree View
            DeviceTreeView                = new DeviceTreeViewer();
            // The tree view shows DiscoveryService.DevicesRef, the device list that discovery was
            // given.
            DeviceTreeView.MyTreeView     = treeViewDevices;
            DeviceTreeView.MyDevicesReference = DiscoveryService.DevicesRef;
            DeviceTreeView.PopUpMenu          = contextMenuNetworkDevice;

            // Check the Port Settings in Setup to determine what internals to use
            DeviceTreeView.RequestRefresh();
            // A refresh is requested and performed straight away; the timer tick calls Refresh
            // again every 100 ms.
            DeviceTreeView.Refresh();
            Thread.Sleep( 500 );

            // Try to discover any devices that are connected
            DiscoveryService.StartDeviceDiscovery( SetupPage.PortSettings );
            // Discovery starts from the port settings, then the constructor sleeps half a second
            // before continuing.
            Thread.Sleep( 500 ); // sleep this thread for 500ms

            // Initialize the File Viewer
            FileViewer                    = new FileViewerClass( treeViewFiles );
            // Expanding Nodes[0] requires PopulateTreeView to have added at least one root node.
            FileViewer.PopulateTreeView();
            treeViewFiles.Nodes[0].Expand();

            // Initialize the Parameter Tab References
            ParameterTabs                 = new ParameterTabsClass();
            // Initialize runs only after Devices and the tab control are assigned.
            ParameterTabs.Devices         = Devices;
            ParameterTabs.MyTabs          = tabControlParameterSets;
            ParameterTabs.Initialize();

            // Initialize the Job Service
            JobService                    = new JobServiceClass();
            // JobService is wired here because Form1_Load uses it to run a command-line job.
            JobService.UploadService      = UploadService;
            JobService.ParameterTabs      = ParameterTabs;
            JobService.Console            = listBoxConsole;
            JobService.DiscoveryService   = DiscoveryService;


            // Initialize the Assembly Builder
            AssemblyBuilder = new AssemblyBuilderClass();
            // The assembly builder's own device tree is pointed at a separate tree view but at the
            // same discovery device list.
            AssemblyBuilder.MyReadGrid  = dataGridViewReadAssemblies;
            AssemblyBuilder.MyWriteGrid = dataGridViewWriteAssemblies;
            AssemblyBuilder.TransManagerRef = TransactionManager;
            AssemblyBuilder.MyDeviceTree.MyTreeView = treeViewAssemblyBuilderDeviceTree;
            AssemblyBuilder.MyDeviceTree.MyDevicesReference = DiscoveryService.DevicesRef;

            // Enable grid banners
            CellClearQueue    = new Queue<DataGridViewCell>();
            // A second UI timer ticks once a second; it is enabled before its handler is attached,
            // which is harmless because no tick is delivered until a message loop runs.
            CellClearTimer    = new System.Windows.Forms.Timer();
            CellClearTimer.Interval = 1000;
            CellClearTimer.Enabled  = true;
            CellClearTimer.Tick    += new EventHandler(CellClearTimer_Tick);

            // Preload the ethernet mappings
            DiscoveryService.EcatMaster.TransManagerRef = TransactionManager;
            // EcatMaster gets its references before the network discovery and EtherCAT connection
            // calls that follow.
            DiscoveryService.EcatMaster.DeviceRef       = Devices;

            ///////////////////////////////////////////////////
            // Start Looking For EtherCAT Networks
            Thread.Sleep(100);
            // Network and device discovery, then the EtherCAT connection using the port settings,
            // each after a 100 ms pause.
            DiscoveryService.DiscoverNetworksAndDevices();

            Thread.Sleep(100);
            // The EtherCAT connection runs after network discovery.
            DiscoveryService.ConnectViaEtherCAT( SetupPage.PortSettings );
            ///////////////////////////////////////////////////

            Thread.Sleep(100);
            // The setup tab is refreshed after the discovery and connection calls above.
            SetupPage.RefreshSetupTab();

            // Initialize the Compare Page Manager
            CompareService                     = new CompareServiceClass();
            // Both file trees are loaded before Setup is called.
            CompareService.NewFileTree         = treeViewNewFile;
            CompareService.ReferenceFileTree   = treeViewReferenceFile;
            CompareService.Grid                = dataGridViewCompare;
            CompareService.LoadNewFileTree();
            CompareService.LoadReferenceFileTree();
            CompareService.Setup();

            // Initialize the Analysis Service
            AnalysisService                    = new AnalysisServiceClass();
            // The analysis service shares the parameter-set tab control with ParameterTabs and
            // posts to the shared action queue.
            AnalysisService.Grid               = dataGridViewAnalysis;
            AnalysisService.ActionChooserGrid  = dataGridViewAnalysisChooser;
            AnalysisService.DevicesRef         = Devices;
            AnalysisService.Tabs               = tabControlParameterSets;
            AnalysisService.ActionChooserGrid  = dataGridViewAnalysisChooser;
            AnalysisService.ActionMessages     = ActionMessageQueue;
            AnalysisService.listboxMessageOutput = listBoxMessageConsole;
            AnalysisService.ShowAllLoops       = checkBoxShowExtraLoopsInAnalysis;
            // ShowAllLoops is the check box control itself, not a value copied from it.
            AnalysisService.Setup();

            // Initialize the OnLine Editor
            OnLineEditor = new OnLineParamEditorClass();
            // The online editor is refreshed from the timer tick through GUI_Tick.
            OnLineEditor.Tree       = treeViewOnLineEdit;
            OnLineEditor.Devices    = Devices;
            OnLineEditor.ClassObjects = ClassObjects;
            OnLineEditor.GridView   = dataGridOnLineEdit;
            OnLineEditor.TransManagerRef       = TransactionManager;

            // Initialize the Tune Page Manager
            LoopTuning                 = new LoopTuningClass();
            // SetupGridsAndCharts runs after all grids, charts and the transaction manager are
            // assigned.
            LoopTuning.InputChart      = chartLoopValues;
            LoopTuning.OutputChart     = chartOutputValues;
            LoopTuning.InputMappingGrid= dataGridViewInputMapping;
            LoopTuning.InputValuesGrid = dataGridViewTuneInputs;
            LoopTuning.PidGrid         = dataGridViewPID;
            LoopTuning.OutputMappingGrid=dataGridViewOutputMapping;
            LoopTuning.OutputValuesGrid= dataGridViewOutputValues;
            LoopTuning.TransManagerRef = TransactionManager;
            LoopTuning.SetupGridsAndCharts();

            // Initialize the Loop Viewer
            LoopViewer                      = new LoopViewClass( this.splitContainer1.Panel2 );
            // The loop viewer draws into the right-hand panel of splitContainer1, whose splitter
            // was set to 300 pixels at the start of the constructor.
            LoopViewer.SensorGrid           = dataGridViewLoopViewSensor;
            LoopViewer.CtGrid               = dataGridViewLoopViewCt;
            LoopViewer.LimitGrid            = dataGridViewLoopViewLimit;
            LoopViewer.SensorPicture        = pictureBoxLoopViewSensor;
            LoopViewer.RmzPicture           = pictureBoxRmz;
            LoopViewer.LimitPicture         = pictureBoxLimit;
            LoopViewer.CtPicture            = pictureBoxLoopViewCt;
            LoopViewer.DigHeatPicture       = pictureBoxDigHeat;
            LoopViewer.DigCoolPicture       = pictureBoxDigCool;
            LoopViewer.HeatAnalogPicture    = pictureBoxHeatAnalogOutput;
            LoopViewer.CoolAnalogPicture    = pictureBoxCoolAnalogOutput;
            LoopViewer.Refresh();

            // Initialize the Line Heating Service
            LineHeaters                    = new LineHeatingClass();
            // The controls and the transaction manager are assigned before the heater count is
            // set.
            LineHeaters.MyChart            = chartLineHeating;
            LineHeaters.MyGrid             = dataGridViewLineHeating;
            LineHeaters.MyAlarmGrid        = dataGridViewHeaterAlarms;
            LineHeaters.MyCurrentAlarmGrid = dataGridViewCurrentAlarms;
            LineHeaters.MySettingsGrid     = dataGridViewLineHeatSettings;
            LineHeaters.MyCalGrid          = dataGridViewHeaterCal;
            LineHeaters.TransManagerRef    = TransactionManager;
            // Four heaters: the timer tick indexes Heaters[0] through Heaters[3] directly.
            LineHeaters.SetNumberOfHeaters(4);

            // Initialize the Line Heat Setup
            LineHeatSetup                       = new LineHeatSetupClass();
            // Line heat setup gets four charts and four grids, paired as resistance, resistance
            // drift, current and voltage.
            LineHeatSetup.MyResistanceChart     = chartLineHeatSetupR;
            LineHeatSetup.MyResistanceDriftChart= chartLineHeatSetupDriftR;
            LineHeatSetup.MyCurrentChart        = chartLineHeatSetupI;
            LineHeatSetup.MyVoltageChart        = chartLineHeatSetupV;
            LineHeatSetup.MyResistanceGrid      = dataGridViewLineHeatSetupR;
            LineHeatSetup.MyResistanceDriftGrid = dataGridViewLineSetupRDrift;
            LineHeatSetup.MyCurrentGrid         = dataGridViewLineHeatSetupI;
            LineHeatSetup.MyVoltageGrid         = dataGridViewLineHeatSetupV;
            LineHeatSetup.TransManagerRef       = TransactionManager;

            // Initialize the Line Heat Config
            LineHeatConfig                          = new LineHeatConfigClass();
            // The line heat device and loop combo boxes, the two buttons and the five charts are
            // assigned before Setup.
            LineHeatConfig.Grid                     = dataGridViewLineHeatConfig;
            LineHeatConfig.TransManagerRef          = TransactionManager;
            LineHeatConfig.DeviceComboBox           = comboBoxLineHeatDevice;
            LineHeatConfig.LoopComboBox             = comboBoxLineHeatLoop;
            LineHeatConfig.WriteAllBox              = buttonWriteLineHeatChanges;
            LineHeatConfig.CommitToNv               = buttonCommitNvLineHeat;
            LineHeatConfig.SpPvChart                = chartLineHeatPvSp;
            LineHeatConfig.CurrentChart             = chartLineHeatCurrent;
            LineHeatConfig.ResistanceChart          = chartLineHeatResistance;
            LineHeatConfig.ResistanceShiftChart     = chartLineHeatShift;
            LineHeatConfig.LeakageChart             = chartLineHeatLeakage;
            LineHeatConfig.Setup();

            // Initialize the Disconnect Service
            DisconnectService                       = new DisconnectServiceClass();
            // The disconnect service needs only the transaction manager.
            DisconnectService.TransManagerRef       = TransactionManager;

                    
            // Setup the device scanning callbac
            DeviceTreeView.ScanComplete             = new DeviceTreeViewer.ScanCompleteDelegate( DeviceScanComplete );



            /////////////////////////////////////
            // Create the Pedestal Object
            Pedestal                              = new PedestalClass();

            // The pedestal's sub-objects exist as soon as it is constructed, so their controls can
            // be assigned before Setup.
            Pedestal.PowerDelivery.CurrentLimitChart = chartCurrentLimiting;
            Pedestal.PowerDelivery.VoltageLimitChart = chartVoltageLimiting;
            Pedestal.PowerDelivery.SlewChart         = chartSlewing;
            Pedestal.PowerDelivery.PowerDeliverChart = chartPowerDelivered;
            Pedestal.PowerDelivery.Grid              = dataGridViewPedLimiting;
            Pedestal.MyLiveChart                  = chartPedLiveChart;
            Pedestal.MyLiveGrid                   = dataGridViewPedLive;

            // Both RtoT zones draw their curves on the same chart, while each zone has its own
            // live chart, offset chart and grids.
            Pedestal.RtoT.Zone[0].CurveChart         = chartRtoTCurve;
            Pedestal.RtoT.Zone[1].CurveChart         = chartRtoTCurve;
            Pedestal.RtoT.Zone[0].LiveChart          = chartRtoTLive;
            Pedestal.RtoT.Zone[1].LiveChart          = chartRtoTLiveOuter;
            Pedestal.RtoT.Zone[0].OffsetChart        = chartRtoTInnerOffsets;
            Pedestal.RtoT.Zone[1].OffsetChart        = chartRtoTOuterOffsets;
            Pedestal.Ats.Chart                       = chartPedATS;
            Pedestal.RtoT.Zone[0].Grid               = dataGridViewRtotInner;
            Pedestal.RtoT.Zone[1].Grid               = dataGridViewRtotOuter;
            Pedestal.RtoT.Zone[0].TcrMetricsGrid     = dataGridViewTcrMetricsInner;
            Pedestal.RtoT.Zone[1].TcrMetricsGrid     = dataGridViewTcrMetricsOuter;
            Pedestal.RtoT.Zone[0].RtoRoGrid          = dataGridViewR_Ro_1;
            Pedestal.RtoT.Zone[1].RtoRoGrid          = dataGridViewR_Ro_2;
            Pedestal.Sources.Grid                    = dataGridViewPedSources;
            Pedestal.Metrology.Grid                  = dataGridViewMetrologySetup;
            Pedestal.Metrology.MetricsGrid           = dataGridViewMetrologyMetrics;
            Pedestal.Metrology.Chart                 = chartMetrologyMetrics;
            Pedestal.Ats.Grid                        = dataGridViewATS;
            Pedestal.MyCalGrid                       = dataGridViewPedCal;
            Pedestal.TcrGrid                         = dataGridViewTcr;
            Pedestal.AutoCalGrid                     = dataGridViewAutoCal;
            Pedestal.Faults.TransManagerRef          = TransactionManager;
            Pedestal.Faults.DeltaChart               = chartZoneCoherence;
            Pedestal.Faults.RateChart                = chartPedRate;
            Pedestal.SpScaling.Grid                  = dataGridViewSpScaling;
            Pedestal.AllDevices                      = Devices;
            // The logging interval is read once from the port settings.
            Pedestal.Logging.UserInterval            = SetupPage.PortSettings.LoggingInterval;
            Pedestal.Protection.ZoneFaultsGrid       = dataGridViewZoneProtects;
            Pedestal.AllZonesGui.AllZonesChart       = chartIxvaTixAllZones;
            Pedestal.AllZonesGui.Grid                = dataGridViewIxvaTixAllZones;
            // Sixteen print grids are added in this order, first the eight dataGridViewPrintN and
            // then the eight dataGridViewPrint2_N, so list positions 0 to 7 and 8 to 15 match
            // those two groups.
            Pedestal.MyPrintGrids.Add( dataGridViewPrint1 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint3 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint4 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint5 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint6 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint7 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint8 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2_1 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2_2 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2_3 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2_4 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2_5 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2_6 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2_7 );
            Pedestal.MyPrintGrids.Add( dataGridViewPrint2_8 );

            // Setup runs after all controls are assigned, but before DiscoveredDevices is set on
            // the next line.
            Pedestal.Setup();
            Pedestal.DiscoveredDevices            = DiscoveryService;

            // Each of the two ModelPid print sets gets the transaction manager after Setup.
            Pedestal.ModelPid[0].PrintSet.TransManagerRef  = TransactionManager;
            Pedestal.ModelPid[1].PrintSet.TransManagerRef  = TransactionManager;


            // Initialize the Flash Loader
            FlashLoader                = new FlashLoadGuiClass();
            // The flash loader's device tree shows Devices directly.
            FlashLoader.DevicesTree.MyTreeView        = TreeViewFlashDevices;
            FlashLoader.DevicesTree.MyDevicesReference= Devices;
            FlashLoader.DeviceLabel    = labelFlashDeviceDetails;
            FlashLoader.FileLabel      = labelFileVersion;
            FlashLoader.FileNameBox    = textBoxFlashFile;
            FlashLoader.ListBoxStatus  = listBoxFlashStatus;
            FlashLoader.ProgressBar    = progressBarFlash;
            FlashLoader.Setup();


            /////////////////////////////////////
            // Create the Gateway CSV Generator
            GatewayBuilder             = new GatewayBuilderClass();
            // The gateway builder's chooser tree draws on Devices and ClassObjects, both set
            // before Setup.
            GatewayBuilder.CsvGrid     = dataGridViewGatewayBuilder;
            GatewayBuilder.ChooserTree = treeViewGatewayBuilder;
            GatewayBuilder.Devices     = Devices;
            GatewayBuilder.ClassObjects= ClassObjects;
            GatewayBuilder.Setup();

            ///////////////////////////////////
            // Create the RMT Diagnostics Function
            RmgClass                   = new RmgDiagnosticClass();
            // The RMT diagnostics object is set up here; the timer tick hands it Devices again on
            // every pass.
            RmgClass.Grid67            = dataGridViewRMG_6_7;
            RmgClass.Rmg6Label         = labelRMG6;
            RmgClass.Rmg8Label         = labelRMG8;
            RmgClass.Setup();

            // tabPageRMG is the default selection; no flag above removes that key.
            tabControl1.SelectTab("tabPageRMG");

            ////////////////////////////////
            // Preselect a tab if configured
            switch (FeatureSet.StartTab)
            {
                // An unrecognised StartTab value, or one whose page was removed above, leaves
                // tabPageRMG selected.
                case "IxvaTix": if ( tabControl1.TabPages.ContainsKey("tabPagePedestal") ) tabControl1.SelectTab("tabPagePedestal"); break;
                // Each case checks that the page is still present before selecting it.
                case "RMT":        if ( tabControl1.TabPages.ContainsKey("tabPageRMT") ) tabControl1.SelectTab("tabPageRMT"); break;
            }
            
            //////////////////////////////////
            // Test
            if ( Devices.Count > 0 ) Devices[0].DisplayDeviceDataTree( this.treeViewTest, "Instance" );
        }

        /// <summary>
        /// Reads command-line arguments that the caller stored in Tag as a string array; a null Tag
        /// means no arguments and nothing else is done.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // The cast throws if Tag holds anything other than a string array or null.
            CommandLineArgs    = (string[]) this.Tag;
            if ( CommandLineArgs == null ) return;
            // With two or more arguments the first two are taken as the set and the file; for
            // example {"A", "b.csv", "-h"} runs a job for set A from b.csv and then hides the
            // window.
            if ( CommandLineArgs.Length > 1 )
            {
                string set  = CommandLineArgs[0];
                string file = CommandLineArgs[1];
                JobService.CommandLineJob( set, file );
            }

            // The form is shown after Load returns, so both wait in the message queue until then.
            if ( CommandLineArgs.Contains( "-h" ) ) 
            {
                // Contains matches whole arguments anywhere in the array, including the first two
                // positions.
                this.BeginInvoke( (MethodInvoker) this.Hide );
            }

            // When both -h and -s are given, Hide is queued first and Show second, so the window
            // ends up visible.
            if ( CommandLineArgs.Contains( "-s" ) ) this.BeginInvoke( (MethodInvoker) this.Show );
        }

        /// <summary>
        /// Stops the services that were handed TransactionManager, saves the live chart, stops the
        /// EtherCAT master and terminates TransactionManager last.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Pending responses are dropped before the job, logging, chart and polling services
            // are stopped.
            TransactionManager.ResponseQueue.Clear();
            JobService.Stop();
            LoggingService.StopLogging();
            Pedestal.Logging.StopLogging();
            LiveChart.Stop();
            WatbusPolling.Terminate();
            
            // Saved after LiveChart.Stop, so the saved state is no longer changing.
            LiveChart.SaveToDisk();
            
            // The 50 ms pause follows clearing Running on the master; any responses queued since
            // the first Clear are dropped before the transaction manager is terminated.
            DiscoveryService.EcatMaster.Running = false;
            Thread.Sleep(50);
            TransactionManager.ResponseQueue.Clear();
            TransactionManager.Terminate();
            Thread.Sleep(20);
        }

        /// <summary>
        /// Runs every 100 ms on the UI thread. It drains the cross-thread queues, then pushes
        /// device and service state into the controls.
        /// </summary>
        private void TimerGuiRefresh_Tick( object sender, EventArgs e )
        {
            // Purge the monitor box
            if ( listBoxMonitor.Items.Count > 300 )
            {
                // Trimming starts above 300 items and cuts back to 200 from the end; newest items
                // go in at index 0, so the oldest are dropped. For example, 301 items lose 101.
                // This runs before this tick's messages are inserted.
                while ( listBoxMonitor.Items.Count > 200 )
                {
                    listBoxMonitor.Items.RemoveAt( listBoxMonitor.Items.Count - 1 );
                }
            }

                        /**************  Processing the messages sent from the Comms monitoring thread  **************/
            lock ( CommsMonitorQueue )
            {
                // Each message is inserted at index 0, so the newest is at the top; within one
                // batch the last message dequeued ends up first.
                while ( CommsMonitorQueue.Count > 0 )
                {
                    listBoxMonitor.Items.Insert(0,CommsMonitorQueue.Dequeue());
                }
            }

                        /**************  Processing the messages sent from the Link Layer monitoring thread  **************/
            lock ( LinkLayerMonitorQueue )
            {
                while ( LinkLayerMonitorQueue.Count > 0 )
                {
                    // The link layer list gets the same newest-on-top insertion but is not trimmed
                    // here.
                    listBoxLinkLayer.Items.Insert(0,LinkLayerMonitorQueue.Dequeue());
                }
            }

                        /**************  Flashing console messages throw away  **************/
            lock ( FlashConsoleQueue )
            {
                while ( FlashConsoleQueue.Count        > 0 )
                {
                    // Flash console messages are dequeued and discarded, which keeps the queue
                    // from growing.
                    String message = FlashConsoleQueue.Dequeue();
                }
            }

                        /**************  Refreshing Gui Functions  **************/

            // refresh the Device Tree View
            DeviceTreeView.Refresh();

            // Check the Action Messages and Dispatch to Analysis/Compare/Upload GUIs
            HandleActionMessages();

            // Refresh the On Line Parameter edit screen
            if ( OnLineEditor != null ) OnLineEditor.GUI_Tick();

            // Refresh the Assembly Builder GUI
            if ( AssemblyBuilder != null ) AssemblyBuilder.RefreshGUIs_Tick();

            // Refresh the Ped power out numeric chart
            if ( Pedestal != null )
            {
                // Only a whole number from 0 to 255 changes the selected zone; for example "3"
                // selects zone 3, while "300" or an empty box leaves the previous value.
                byte number;
                if ( Byte.TryParse( textBoxIxvaTixZone.Text,out number ) )
                {
                    Pedestal.SelectedZoneNumber = number;
                }
            }

            // Loop over all device and flush their text queues
            foreach( DeviceClass device in Devices )
            {
                // The flag is cleared before the file tree is rebuilt. Each flagged device
                // rebuilds it once, so two flagged devices rebuild it twice in the same tick.
                bool refreshTree = false;

                if ( device.RequestFileViewRefresh )
                {
                    device.RequestFileViewRefresh = false;
                    refreshTree = true;
                }

                // If there an update request, refresh the File View tree
                if ( refreshTree )
                {
                    FileViewer.PopulateTreeView();
                    FileViewer.MyTreeView.Nodes[0].Expand();
                }

                // Device console text is appended to the end of listBoxConsole, unlike the monitor
                // lists, and is not trimmed here.
                while ( device.OutputConsole.Count > 0 )
                {
                    string consoleMessage = device.OutputConsole.Dequeue();
                    listBoxConsole.Items.Add( consoleMessage );
                }

                // The code maps RmzMode 10087 to "Device Net Mode", 10085 to "EtherCAT Mode" and
                // any other value to "???". The flag is cleared first, and when several devices
                // report in one tick the last one wins.
                if ( device.NewRmzMode )
                {
                    device.NewRmzMode = false;
                    if ( device.RmzMode == 10087 ) textBoxRmzMode.Text = "Device Net Mode";
                    else if ( device.RmzMode == 10085 ) textBoxRmzMode.Text = "EtherCAT Mode";
                    else                                textBoxRmzMode.Text = "???";
                }
            }

            // Refresh the parameter tabset
            if ( UploadService.TabsNeedRefreshing )
            {
                // The selected tab is cast to ParameterTabControlClass, so it has to be one of
                // those tabs whenever a refresh is pending.
                ParameterTabs.RefreshTab( tabControlParameterSets.SelectedTab.Text );

                ParameterTabControlClass myTab = (ParameterTabControlClass)tabControlParameterSets.SelectedTab;

                // The maximum is raised to the current value whenever the value is larger, so
                // Value never exceeds Maximum; for example, a value of 120 with a maximum of 100
                // gives Maximum 120 and the label "120/120".
                if ( UploadService.UploadProgressBarValue > UploadService.UploadProgressBarMaximum ) myTab.UploadProgressBar.Maximum = UploadService.UploadProgressBarValue;
                else                                                                                 myTab.UploadProgressBar.Maximum = UploadService.UploadProgressBarMaximum;

                myTab.UploadProgressBar.Value          = UploadService.UploadProgressBarValue;
                myTab.UploadProgressLabel.Text         = myTab.UploadProgressBar.Value.ToString()+"/"+myTab.UploadProgressBar.Maximum.ToString();

                // Download progress uses the same rule as upload progress.
                if ( UploadService.DownloadProgressBarValue > UploadService.DownloadProgressBarMaximum ) myTab.DownloadProgressBar.Maximum = UploadService.DownloadProgressBarValue;
                else                                                                                     myTab.DownloadProgressBar.Maximum = UploadService.DownloadProgressBarMaximum;

                myTab.DownloadProgressBar.Value        = UploadService.DownloadProgressBarValue;
                myTab.DownloadProgressLabel.Text       = myTab.DownloadProgressBar.Value.ToString()+"/"+myTab.DownloadProgressBar.Maximum.ToString();
                // Cleared only after both bars and labels are updated.
                UploadService.TabsNeedRefreshing       = false;
            }

            // If the selected tab is not ready, TabsNeedBuilding stays set and the build is tried
            // again on the next tick.
            if ( UploadService.TabsNeedBuilding && ParameterTabs.ReadyToBuild( tabControlParameterSets.SelectedTab.Text ) )
            {
                ParameterTabs.BuildPage( tabControlParameterSets.SelectedTab.Text );

                ParameterTabControlClass myTab = (ParameterTabControlClass)tabControlParameterSets.SelectedTab;

                // Progress bars are updated after the page is built, with the same maximum rule as
                // above.
                if ( UploadService.UploadProgressBarValue > UploadService.UploadProgressBarMaximum ) myTab.UploadProgressBar.Maximum = UploadService.UploadProgressBarValue;
                else                                                                                 myTab.UploadProgressBar.Maximum = UploadService.UploadProgressBarMaximum;

                myTab.UploadProgressBar.Value          = UploadService.UploadProgressBarValue;
                myTab.UploadProgressLabel.Text         = myTab.UploadProgressBar.Value.ToString()+"/"+myTab.UploadProgressBar.Maximum.ToString();

                if ( UploadService.DownloadProgressBarValue > UploadService.DownloadProgressBarMaximum ) myTab.DownloadProgressBar.Maximum = UploadService.DownloadProgressBarValue;
                else                                                                                     myTab.DownloadProgressBar.Maximum = UploadService.DownloadProgressBarMaximum;

                myTab.DownloadProgressBar.Value        = UploadService.DownloadProgressBarValue;
                myTab.DownloadProgressLabel.Text       = myTab.DownloadProgressBar.Value.ToString()+"/"+myTab.DownloadProgressBar.Maximum.ToString();
                // Cleared only after a successful build and progress update.
                UploadService.TabsNeedBuilding   = false;
            }

            // Refresh Line Heating
            if ( LineHeaters != null )
            {
                // Reads heaters 0 to 3, which exist because SetNumberOfHeaters(4) was called in
                // the constructor.
                textBoxHeaterState.Text = LineHeaters.GetHeaterState();
                SignalAlarm( LineHeaters.Heaters[0].FaultFlags, buttonAlarm1 );
                SignalAlarm( LineHeaters.Heaters[1].FaultFlags, buttonAlarm2 );
                SignalAlarm( LineHeaters.Heaters[2].FaultFlags, buttonAlarm3 );
                SignalAlarm( LineHeaters.Heaters[3].FaultFlags, buttonAlarm4 );

                // Each heater's fault flags drive two buttons: the alarm button above and the line
                // button here.
                SignalAlarm( LineHeaters.Heaters[0].FaultFlags, buttonLine1 );
                SignalAlarm( LineHeaters.Heaters[1].FaultFlags, buttonLine2 );
                SignalAlarm( LineHeaters.Heaters[2].FaultFlags, buttonLine3 );
                SignalAlarm( LineHeaters.Heaters[3].FaultFlags, buttonLine4 );
            }

            // Temperature is shown with two decimals and LED current with three.
            textBoxLiveProbeTemp.Text         = ProbeProduction.ProbeInfo.Temperature.ToString( "F2" );
            textBoxLiveLedCurrent.Text        = ProbeProduction.ProbeInfo.LedCurrent.ToString( "F3" );

            UpdateIxvaTixSources() ;

            // Reset The RMT Diag Page
            if ( RmgClass != null ) RmgClass.Devices = Devices;

            // The post-increment compares the old value, so the counter climbs to 502 before it is
            // reset to 0, once every 502 ticks or about 50 seconds.
            if ( CleaningCounter++ > 500 )
            {
                CleaningCounter = 0;
            }

        }

    }
}
