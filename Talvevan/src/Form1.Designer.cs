namespace Talvevan
{
    partial class Form1
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        // Pages for the keys Form1's constructor removes, and buttons for handlers of Form1, that no
        // field in Form1.cs names.
        private System.Windows.Forms.TabPage tabPageRate;
        private System.Windows.Forms.TabPage tabPagePower;
        private System.Windows.Forms.TabPage tabPageIxvaTix;
        private System.Windows.Forms.TabPage tabPageLineBrick;
        private System.Windows.Forms.TabPage tabPageParameterTree;
        private System.Windows.Forms.Button buttonNewCurveInner;
        private System.Windows.Forms.Button buttonNewCurveOuter;
        private System.Windows.Forms.Button buttonWriteNewProtection;
        private System.Windows.Forms.Button buttonSelectParam;
        private System.Windows.Forms.Button buttonWriteToParamSet;

        /// <summary>
        /// Creates the controls that Form1's code, its handlers and the services it hands them to
        /// use, lays them out on their pages and wires the handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPagePortMonitor = new System.Windows.Forms.TabPage();
            this.tabPageProbeCalibration = new System.Windows.Forms.TabPage();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tabPageLiveWatch = new System.Windows.Forms.TabPage();
            this.tabPageFingerPrint = new System.Windows.Forms.TabPage();
            this.chartRate = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonRateDec = new System.Windows.Forms.Button();
            this.buttonIncRate = new System.Windows.Forms.Button();
            this.tabPageLineHeating = new System.Windows.Forms.TabPage();
            this.buttonDecATS = new System.Windows.Forms.Button();
            this.buttonIncATS = new System.Windows.Forms.Button();
            this.chartLineHeating = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartLiveWatch = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMeuStripWriteGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.writeValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOverInMax = new System.Windows.Forms.Button();
            this.buttonOverDecMax = new System.Windows.Forms.Button();
            this.buttonOverIncMin = new System.Windows.Forms.Button();
            this.buttonOverDecMin = new System.Windows.Forms.Button();
            this.buttonIncMinTime = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.version020ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.cbxTargetAddress = new System.Windows.Forms.ToolStripComboBox();
            this.tabPageFlash = new System.Windows.Forms.TabPage();
            this.panel17 = new System.Windows.Forms.Panel();
            this.progressBarFlash = new System.Windows.Forms.ProgressBar();
            this.textBoxMaxChart = new System.Windows.Forms.TextBox();
            this.textBoxMinChart = new System.Windows.Forms.TextBox();
            this.tabDevices = new System.Windows.Forms.TabPage();
            this.contextMenuStripNetwork = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.rescanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuNetworkDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listBoxLinkLayer = new System.Windows.Forms.ListBox();
            this.listBoxMonitor = new System.Windows.Forms.ListBox();
            this.tabControlParameterSets = new System.Windows.Forms.TabControl();
            this.dataGridViewUploadedSet = new System.Windows.Forms.DataGridView();
            this.treeViewFiles = new System.Windows.Forms.TreeView();
            this.treeViewDevices = new System.Windows.Forms.TreeView();
            this.listBoxConsole = new System.Windows.Forms.ListBox();
            this.buttonClearActivityConsole = new System.Windows.Forms.Button();
            this.buttonRefreshFiles = new System.Windows.Forms.Button();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.tabPageAssemblies = new System.Windows.Forms.TabPage();
            this.dataGridViewSetup = new System.Windows.Forms.DataGridView();
            this.buttonSaveSettings = new System.Windows.Forms.Button();
            this.timerDebugWatch = new System.Windows.Forms.Timer(this.components);
            this.buttonSelectLiveWatch = new System.Windows.Forms.Button();
            this.buttonRestartAverage = new System.Windows.Forms.Button();
            this.textBoxDecayTime = new System.Windows.Forms.TextBox();
            this.comboBoxProbeNumber = new System.Windows.Forms.ComboBox();
            this.tabControlProbeTables = new System.Windows.Forms.TabControl();
            this.tabPageCalTable1 = new System.Windows.Forms.TabPage();
            this.dataGridViewCalibration1 = new System.Windows.Forms.DataGridView();
            this.tabPageCalTable2 = new System.Windows.Forms.TabPage();
            this.tabPageCalTable3 = new System.Windows.Forms.TabPage();
            this.buttonStoreCalTable = new System.Windows.Forms.Button();
            this.tabPageOffsets = new System.Windows.Forms.TabPage();
            this.dataGridViewProbeOffsets = new System.Windows.Forms.DataGridView();
            this.tabControlProbeGraphs = new System.Windows.Forms.TabControl();
            this.tabPageDecayTime = new System.Windows.Forms.TabPage();
            this.chartOpticalDecayTime = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageProbeReadings = new System.Windows.Forms.TabPage();
            this.chartProbeReadings = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageDebug = new System.Windows.Forms.TabPage();
            this.dataGridViewDebugItems = new System.Windows.Forms.DataGridView();
            this.buttonSpecialPID = new System.Windows.Forms.Button();
            this.dataGridViewReadAssemblies = new System.Windows.Forms.DataGridView();
            this.buttonReadAssembly = new System.Windows.Forms.Button();
            this.buttonRefreshAssemblyValues = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.buttonChangeModelNumber = new System.Windows.Forms.Button();
            this.buttonFullDefaults = new System.Windows.Forms.Button();
            this.textBoxModelNumber = new System.Windows.Forms.TextBox();
            this.contextMenuStripSetParameter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemWriteSetParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageCompare = new System.Windows.Forms.TabPage();
            this.treeViewNewFile = new System.Windows.Forms.TreeView();
            this.treeViewReferenceFile = new System.Windows.Forms.TreeView();
            this.dataGridViewCompare = new System.Windows.Forms.DataGridView();
            this.buttonFile1Refresh = new System.Windows.Forms.Button();
            this.buttonFile2Refresh = new System.Windows.Forms.Button();
            this.buttonRunCompare = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.dataGridViewLiveWatch = new System.Windows.Forms.DataGridView();
            this.btnWriteNewLiveValue = new System.Windows.Forms.Button();
            this.dataGridViewCalibration2 = new System.Windows.Forms.DataGridView();
            this.dataGridViewCalibration3 = new System.Windows.Forms.DataGridView();
            this.buttonCommitTables = new System.Windows.Forms.Button();
            this.dataGridViewLineHeating = new System.Windows.Forms.DataGridView();
            this.buttonLineHeatStart = new System.Windows.Forms.Button();
            this.textBoxLineHeatChartMax = new System.Windows.Forms.TextBox();
            this.textBoxLineHeatChartMin = new System.Windows.Forms.TextBox();
            this.buttonTrimPast = new System.Windows.Forms.Button();
            this.buttonChartZeroTime = new System.Windows.Forms.Button();
            this.buttonAlarm2 = new System.Windows.Forms.Button();
            this.buttonAlarm1 = new System.Windows.Forms.Button();
            this.tabControlLineHeating = new System.Windows.Forms.TabControl();
            this.tabPageReadings = new System.Windows.Forms.TabPage();
            this.tabPageRAlarms = new System.Windows.Forms.TabPage();
            this.dataGridViewHeaterAlarms = new System.Windows.Forms.DataGridView();
            this.tabPageLineHeatSettings = new System.Windows.Forms.TabPage();
            this.dataGridViewLineHeatSettings = new System.Windows.Forms.DataGridView();
            this.buttonAlarm4 = new System.Windows.Forms.Button();
            this.buttonAlarm3 = new System.Windows.Forms.Button();
            this.tabPageIAlarms = new System.Windows.Forms.TabPage();
            this.dataGridViewCurrentAlarms = new System.Windows.Forms.DataGridView();
            this.tabPageHeaterCal = new System.Windows.Forms.TabPage();
            this.dataGridViewHeaterCal = new System.Windows.Forms.DataGridView();
            this.tabPageLineHeatSetup = new System.Windows.Forms.TabPage();
            this.buttonLineGeneralAutoscale = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.dataGridViewLineHeatSetupI = new System.Windows.Forms.DataGridView();
            this.buttonWriteLineHeatSetup = new System.Windows.Forms.Button();
            this.chartLineHeatSetupR = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartLineHeatSetupI = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.button12 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.dataGridViewLineHeatSetupR = new System.Windows.Forms.DataGridView();
            this.dataGridViewLineHeatSetupV = new System.Windows.Forms.DataGridView();
            this.chartLineHeatSetupV = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonStartLineHeaterSetup = new System.Windows.Forms.Button();
            this.buttonLineHeatRChartSet = new System.Windows.Forms.Button();
            this.buttonLineHeatSetupBaseline = new System.Windows.Forms.Button();
            this.tabPageLineHeatEng = new System.Windows.Forms.TabPage();
            this.tabPageAlarmSetup = new System.Windows.Forms.TabPage();
            this.tabPageIoMap = new System.Windows.Forms.TabPage();
            this.dataGridViewAnalysis = new System.Windows.Forms.DataGridView();
            this.listBoxMessageConsole = new System.Windows.Forms.ListBox();
            this.buttonWriteAnalysisChanges = new System.Windows.Forms.Button();
            this.dataGridViewAnalysisChooser = new System.Windows.Forms.DataGridView();
            this.checkBoxShowExtraLoopsInAnalysis = new System.Windows.Forms.CheckBox();
            this.tabPageOnLineEdit = new System.Windows.Forms.TabPage();
            this.buttonStartupLineHeat = new System.Windows.Forms.Button();
            this.buttonBaseLine = new System.Windows.Forms.Button();
            this.buttonWriteLineHeat = new System.Windows.Forms.Button();
            this.buttonRunHeaters = new System.Windows.Forms.Button();
            this.buttonIdle = new System.Windows.Forms.Button();
            this.buttonStopLine = new System.Windows.Forms.Button();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.buttonResetFaults = new System.Windows.Forms.Button();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPageResistanceSpec = new System.Windows.Forms.TabPage();
            this.tabPageCurrent = new System.Windows.Forms.TabPage();
            this.tabPageLeakage = new System.Windows.Forms.TabPage();
            this.tabPageResistanceDrift = new System.Windows.Forms.TabPage();
            this.dataGridViewLineSetupRDrift = new System.Windows.Forms.DataGridView();
            this.chartLineHeatSetupDriftR = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonLine4 = new System.Windows.Forms.Button();
            this.buttonLine3 = new System.Windows.Forms.Button();
            this.buttonLine2 = new System.Windows.Forms.Button();
            this.buttonLine1 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.textBoxHeaterState = new System.Windows.Forms.TextBox();
            this.buttonCalculateCurrent = new System.Windows.Forms.Button();
            this.dataGridViewCurrentCalculator = new System.Windows.Forms.DataGridView();
            this.tabPageLineDiag = new System.Windows.Forms.TabPage();
            this.dataGridViewParallelAnalysis = new System.Windows.Forms.DataGridView();
            this.buttonRunParallelAnalysis = new System.Windows.Forms.Button();
            this.chart3 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.treeViewOnLineEdit = new System.Windows.Forms.TreeView();
            this.dataGridOnLineEdit = new System.Windows.Forms.DataGridView();
            this.buttonWriteOnLineValues = new System.Windows.Forms.Button();
            this.tabPageOffLineEdit = new System.Windows.Forms.TabPage();
            this.treeViewParameters = new System.Windows.Forms.TreeView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonDuplicate = new System.Windows.Forms.Button();
            this.buttonOnLineSaveToNV = new System.Windows.Forms.Button();
            this.tabPageLimits = new System.Windows.Forms.TabPage();
            this.textBoxRMZFound = new System.Windows.Forms.TextBox();
            this.buttonWriteIoMap = new System.Windows.Forms.Button();
            this.buttonIoMapNvCommit = new System.Windows.Forms.Button();
            this.tabPageTune = new System.Windows.Forms.TabPage();
            this.dataGridViewPID = new System.Windows.Forms.DataGridView();
            this.chartLoopValues = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartOutputValues = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridViewInputMapping = new System.Windows.Forms.DataGridView();
            this.dataGridViewTuneInputs = new System.Windows.Forms.DataGridView();
            this.dataGridViewOutputMapping = new System.Windows.Forms.DataGridView();
            this.dataGridViewOutputValues = new System.Windows.Forms.DataGridView();
            this.tabPageLineHeatConfig = new System.Windows.Forms.TabPage();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultAllDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearDataConnectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonChangeModel = new System.Windows.Forms.Button();
            this.dataGridViewLineHeatConfig = new System.Windows.Forms.DataGridView();
            this.buttonBaselineLineHeat = new System.Windows.Forms.Button();
            this.comboBoxLineHeatDevice = new System.Windows.Forms.ComboBox();
            this.chartLineHeatPvSp = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.button9 = new System.Windows.Forms.Button();
            this.comboBoxLineHeatLoop = new System.Windows.Forms.ComboBox();
            this.buttonWriteLineHeatChanges = new System.Windows.Forms.Button();
            this.buttonCommitNvLineHeat = new System.Windows.Forms.Button();
            this.buttonRescan = new System.Windows.Forms.Button();
            this.tabPageProbeProduction = new System.Windows.Forms.TabPage();
            this.button17 = new System.Windows.Forms.Button();
            this.textBoxCapturedProbeCurrent = new System.Windows.Forms.TextBox();
            this.buttonCaptureTemp = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.textBoxCapturedProbeTemp = new System.Windows.Forms.TextBox();
            this.chartProbeProduction = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridViewProbeProduction = new System.Windows.Forms.DataGridView();
            this.button21 = new System.Windows.Forms.Button();
            this.button22 = new System.Windows.Forms.Button();
            this.textBoxLiveLedCurrent = new System.Windows.Forms.TextBox();
            this.textBoxLiveProbeTemp = new System.Windows.Forms.TextBox();
            this.buttonStartLoop = new System.Windows.Forms.Button();
            this.treeViewAssemblyBuilderDeviceTree = new System.Windows.Forms.TreeView();
            this.button23 = new System.Windows.Forms.Button();
            this.buttonAcceptChanges = new System.Windows.Forms.Button();
            this.buttonWriteAssembly = new System.Windows.Forms.Button();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabReadAssembly = new System.Windows.Forms.TabPage();
            this.tabWriteAssembly = new System.Windows.Forms.TabPage();
            this.buttonWriteValuetoAssembly = new System.Windows.Forms.Button();
            this.dataGridViewWriteAssemblies = new System.Windows.Forms.DataGridView();
            this.buttonSetGlobalSafeMode = new System.Windows.Forms.Button();
            this.comboBoxGlobalSafeMode = new System.Windows.Forms.ComboBox();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.buttonWriteLoopTuner = new System.Windows.Forms.Button();
            this.tabControl4 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.chartLineHeatCurrent = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartLineHeatResistance = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartLineHeatShift = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.chartLineHeatLeakage = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.checkBoxCompareReadOnly = new System.Windows.Forms.CheckBox();
            this.textBoxXOrigin = new System.Windows.Forms.TextBox();
            this.buttonDecMinTime = new System.Windows.Forms.Button();
            this.buttonRefreshMappingData = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.textBoxRmzMode = new System.Windows.Forms.TextBox();
            this.button13 = new System.Windows.Forms.Button();
            this.tabPageLoopView = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel39 = new System.Windows.Forms.Panel();
            this.pictureBoxDigHeat = new System.Windows.Forms.PictureBox();
            this.panel38 = new System.Windows.Forms.Panel();
            this.pictureBoxRmz = new System.Windows.Forms.PictureBox();
            this.panelLoopViewSensor = new System.Windows.Forms.Panel();
            this.labelSensorInputDevice = new System.Windows.Forms.Label();
            this.pictureBoxLoopViewSensor = new System.Windows.Forms.PictureBox();
            this.dataGridViewLoopViewSensor = new System.Windows.Forms.DataGridView();
            this.panel59 = new System.Windows.Forms.Panel();
            this.pictureBoxDigCool = new System.Windows.Forms.PictureBox();
            this.panel29 = new System.Windows.Forms.Panel();
            this.pictureBoxLoopViewCt = new System.Windows.Forms.PictureBox();
            this.label54 = new System.Windows.Forms.Label();
            this.dataGridViewLoopViewCt = new System.Windows.Forms.DataGridView();
            this.label57 = new System.Windows.Forms.Label();
            this.panel37 = new System.Windows.Forms.Panel();
            this.pictureBoxHeatAnalogOutput = new System.Windows.Forms.PictureBox();
            this.listBoxDevices = new System.Windows.Forms.ListBox();
            this.labelFileVersion = new System.Windows.Forms.Label();
            this.labelFlashDeviceDetails = new System.Windows.Forms.Label();
            this.buttonSelectFlashFile = new System.Windows.Forms.Button();
            this.textBoxFlashFile = new System.Windows.Forms.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.label64 = new System.Windows.Forms.Label();
            this.listBoxFlashStatus = new System.Windows.Forms.ListBox();
            this.tabPagePedestal = new System.Windows.Forms.TabPage();
            this.tabControl5 = new System.Windows.Forms.TabControl();
            this.tabManage = new System.Windows.Forms.TabPage();
            this.tabPrints = new System.Windows.Forms.TabPage();
            this.chartPedLiveChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonPedestalStart = new System.Windows.Forms.Button();
            this.textBoxPGChartMax = new System.Windows.Forms.TextBox();
            this.button26 = new System.Windows.Forms.Button();
            this.button27 = new System.Windows.Forms.Button();
            this.textBoxPGChartMin = new System.Windows.Forms.TextBox();
            this.button28 = new System.Windows.Forms.Button();
            this.button29 = new System.Windows.Forms.Button();
            this.button30 = new System.Windows.Forms.Button();
            this.textBoxPGChartTime = new System.Windows.Forms.TextBox();
            this.button31 = new System.Windows.Forms.Button();
            this.button32 = new System.Windows.Forms.Button();
            this.buttonWriteNewPedestal = new System.Windows.Forms.Button();
            this.dataGridViewPedLive = new System.Windows.Forms.DataGridView();
            this.tabPageLimiting = new System.Windows.Forms.TabPage();
            this.chartCurrentLimiting = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonWriteEffortLimit = new System.Windows.Forms.Button();
            this.dataGridViewPedLimiting = new System.Windows.Forms.DataGridView();
            this.tabPageRtoT = new System.Windows.Forms.TabPage();
            this.tabPagePedSources = new System.Windows.Forms.TabPage();
            this.buttonWritePedSources = new System.Windows.Forms.Button();
            this.dataGridViewPedSources = new System.Windows.Forms.DataGridView();
            this.tabPageATS = new System.Windows.Forms.TabPage();
            this.chartPedATS = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonAtsChartIncMax = new System.Windows.Forms.Button();
            this.buttonAtsChartDecMax = new System.Windows.Forms.Button();
            this.buttonAtsChartIncMin = new System.Windows.Forms.Button();
            this.buttonAtsChartDecMin = new System.Windows.Forms.Button();
            this.buttonAtsChartDecTime = new System.Windows.Forms.Button();
            this.buttonAtsChartZeroTime = new System.Windows.Forms.Button();
            this.buttonAtsChartIncTime = new System.Windows.Forms.Button();
            this.buttonPedAtsWrite = new System.Windows.Forms.Button();
            this.dataGridViewATS = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint1 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint2 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint3 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint4 = new System.Windows.Forms.DataGridView();
            this.buttonPrint4 = new System.Windows.Forms.Button();
            this.buttonPrint3 = new System.Windows.Forms.Button();
            this.buttonPrint2 = new System.Windows.Forms.Button();
            this.buttonWritePrint1 = new System.Windows.Forms.Button();
            this.dataGridViewPrint5 = new System.Windows.Forms.DataGridView();
            this.buttonPrint5 = new System.Windows.Forms.Button();
            this.tabCalIxvaTix = new System.Windows.Forms.TabPage();
            this.button51 = new System.Windows.Forms.Button();
            this.dataGridViewPedCal = new System.Windows.Forms.DataGridView();
            this.buttonCaptureHigh = new System.Windows.Forms.Button();
            this.buttonCaptureLow = new System.Windows.Forms.Button();
            this.buttonStartCapture = new System.Windows.Forms.Button();
            this.buttonStopCapture = new System.Windows.Forms.Button();
            this.buttonStartSeqCal = new System.Windows.Forms.Button();
            this.buttonCalculate = new System.Windows.Forms.Button();
            this.buttonCommitCal = new System.Windows.Forms.Button();
            this.tabControlRtoTCharts = new System.Windows.Forms.TabControl();
            this.tabPageLiveDataInner = new System.Windows.Forms.TabPage();
            this.tabPageCurve = new System.Windows.Forms.TabPage();
            this.chartRtoTCurve = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonLoadRtoTfromFile = new System.Windows.Forms.Button();
            this.buttonSaveRtoTToFile = new System.Windows.Forms.Button();
            this.chartRtoTLive = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonResetRtoT1 = new System.Windows.Forms.Button();
            this.TreeViewFlashDevices = new System.Windows.Forms.TreeView();
            this.dataGridViewPrint6 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint7 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint8 = new System.Windows.Forms.DataGridView();
            this.buttonWritePrint6 = new System.Windows.Forms.Button();
            this.buttonWritePrint7 = new System.Windows.Forms.Button();
            this.buttonWritePrint8 = new System.Windows.Forms.Button();
            this.tabPageRMT = new System.Windows.Forms.TabPage();
            this.tabControl7 = new System.Windows.Forms.TabControl();
            this.tabPageManageBrick = new System.Windows.Forms.TabPage();
            this.button55 = new System.Windows.Forms.Button();
            this.tabPageTuneBrick = new System.Windows.Forms.TabPage();
            this.tabPageBrickATS = new System.Windows.Forms.TabPage();
            this.tabPageBrickPowerDelivery = new System.Windows.Forms.TabPage();
            this.tabPageBrickSources = new System.Windows.Forms.TabPage();
            this.tabPageRtoTBrick = new System.Windows.Forms.TabPage();
            this.tabControl8 = new System.Windows.Forms.TabControl();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.tabPageBrickCalibration = new System.Windows.Forms.TabPage();
            this.tabPageGatewayBuilder = new System.Windows.Forms.TabPage();
            this.treeViewGatewayBuilder = new System.Windows.Forms.TreeView();
            this.dataGridViewGatewayBuilder = new System.Windows.Forms.DataGridView();
            this.buttonLoadGatewayCSV = new System.Windows.Forms.Button();
            this.textBoxIxvaTixZone = new System.Windows.Forms.TextBox();
            this.tabControl9 = new System.Windows.Forms.TabControl();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.chartPowerDelivered = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageAllZones = new System.Windows.Forms.TabPage();
            this.chartIxvaTixAllZones = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.button106 = new System.Windows.Forms.Button();
            this.buttonAllZonesMaxPlus = new System.Windows.Forms.Button();
            this.buttonAllZonesMaxMinus = new System.Windows.Forms.Button();
            this.buttonAllZonesMinPlus = new System.Windows.Forms.Button();
            this.buttonAllZonesMinMinus = new System.Windows.Forms.Button();
            this.dataGridViewIxvaTixAllZones = new System.Windows.Forms.DataGridView();
            this.tabSpScaling = new System.Windows.Forms.TabPage();
            this.button114 = new System.Windows.Forms.Button();
            this.dataGridViewSpScaling = new System.Windows.Forms.DataGridView();
            this.tabControl10 = new System.Windows.Forms.TabControl();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.button109 = new System.Windows.Forms.Button();
            this.buttonVerifyTable = new System.Windows.Forms.Button();
            this.checkBoxDataLogIxvaTix = new System.Windows.Forms.CheckBox();
            this.buttonLoadAllPrints = new System.Windows.Forms.Button();
            this.buttonSaveAllPrints = new System.Windows.Forms.Button();
            this.buttonEnableCalibration = new System.Windows.Forms.Button();
            this.button107 = new System.Windows.Forms.Button();
            this.buttonCommitCal2 = new System.Windows.Forms.Button();
            this.buttonCalculate2 = new System.Windows.Forms.Button();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.chartVoltageLimiting = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartSlewing = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageLiveDataOuter = new System.Windows.Forms.TabPage();
            this.chartRtoTLiveOuter = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabControlRtoTGrid = new System.Windows.Forms.TabControl();
            this.tabInnerCurveGrid = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel35 = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewTcrMetricsInner = new System.Windows.Forms.DataGridView();
            this.buttonRtoTWrite = new System.Windows.Forms.Button();
            this.dataGridViewRtotInner = new System.Windows.Forms.DataGridView();
            this.buttonWriteAutoCal = new System.Windows.Forms.Button();
            this.tabOuterCurveGrid = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel70 = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewTcrMetricsOuter = new System.Windows.Forms.DataGridView();
            this.button25 = new System.Windows.Forms.Button();
            this.buttonWriteAutoCalOuter = new System.Windows.Forms.Button();
            this.tabProtection = new System.Windows.Forms.TabPage();
            this.tabControl6 = new System.Windows.Forms.TabControl();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.button33 = new System.Windows.Forms.Button();
            this.button34 = new System.Windows.Forms.Button();
            this.button35 = new System.Windows.Forms.Button();
            this.button44 = new System.Windows.Forms.Button();
            this.dataGridViewPrint2_1 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint2_2 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint2_3 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint2_4 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint2_5 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint2_6 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint2_7 = new System.Windows.Forms.DataGridView();
            this.dataGridViewPrint2_8 = new System.Windows.Forms.DataGridView();
            this.button116 = new System.Windows.Forms.Button();
            this.button117 = new System.Windows.Forms.Button();
            this.button118 = new System.Windows.Forms.Button();
            this.button119 = new System.Windows.Forms.Button();
            this.buttonCalInstructions = new System.Windows.Forms.Button();
            this.tabPageTCR = new System.Windows.Forms.TabPage();
            this.dataGridViewTcr = new System.Windows.Forms.DataGridView();
            this.buttonWriteTcr = new System.Windows.Forms.Button();
            this.dataGridViewRtotOuter = new System.Windows.Forms.DataGridView();
            this.buttonResetRtoT2 = new System.Windows.Forms.Button();
            this.buttonWriteProtection = new System.Windows.Forms.Button();
            this.button52 = new System.Windows.Forms.Button();
            this.chartPedRate = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartZoneCoherence = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel152 = new System.Windows.Forms.Panel();
            this.pictureBoxCoolAnalogOutput = new System.Windows.Forms.PictureBox();
            this.panel156 = new System.Windows.Forms.Panel();
            this.pictureBoxLimit = new System.Windows.Forms.PictureBox();
            this.dataGridViewLoopViewLimit = new System.Windows.Forms.DataGridView();
            this.button120 = new System.Windows.Forms.Button();
            this.tabAutoCal = new System.Windows.Forms.TabPage();
            this.dataGridViewAutoCal = new System.Windows.Forms.DataGridView();
            this.button121 = new System.Windows.Forms.Button();
            this.tabPageInnerOffset = new System.Windows.Forms.TabPage();
            this.chartRtoTInnerOffsets = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageOuterOffset = new System.Windows.Forms.TabPage();
            this.chartRtoTOuterOffsets = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonInvokeTest = new System.Windows.Forms.Button();
            this.tabPageMetrology = new System.Windows.Forms.TabPage();
            this.button122 = new System.Windows.Forms.Button();
            this.button123 = new System.Windows.Forms.Button();
            this.button124 = new System.Windows.Forms.Button();
            this.button125 = new System.Windows.Forms.Button();
            this.button126 = new System.Windows.Forms.Button();
            this.button127 = new System.Windows.Forms.Button();
            this.button128 = new System.Windows.Forms.Button();
            this.dataGridViewMetrologyMetrics = new System.Windows.Forms.DataGridView();
            this.tabControl11 = new System.Windows.Forms.TabControl();
            this.tabPage18 = new System.Windows.Forms.TabPage();
            this.chartMetrologyMetrics = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPage17 = new System.Windows.Forms.TabPage();
            this.button132 = new System.Windows.Forms.Button();
            this.buttonRefreshFlashTree = new System.Windows.Forms.Button();
            this.button133 = new System.Windows.Forms.Button();
            this.treeViewTest = new System.Windows.Forms.TreeView();
            this.tabControl12 = new System.Windows.Forms.TabControl();
            this.tabPageTcWaferData = new System.Windows.Forms.TabPage();
            this.tabPageTCWaferSetup = new System.Windows.Forms.TabPage();
            this.dataGridViewMetrologySetup = new System.Windows.Forms.DataGridView();
            this.dataGridViewZoneProtects = new System.Windows.Forms.DataGridView();
            this.buttonMetrologyWriteChanges = new System.Windows.Forms.Button();
            this.tabPageTCWaferView = new System.Windows.Forms.TabPage();
            this.dataGridViewR_Ro_1 = new System.Windows.Forms.DataGridView();
            this.dataGridViewR_Ro_2 = new System.Windows.Forms.DataGridView();
            this.tabPageRMG = new System.Windows.Forms.TabPage();
            this.dataGridViewRMG_6_7 = new System.Windows.Forms.DataGridView();
            this.buttonClearRmgFaults = new System.Windows.Forms.Button();
            this.labelRMG8 = new System.Windows.Forms.Label();
            this.labelRMG6 = new System.Windows.Forms.Label();
            this.tabPageRate = new System.Windows.Forms.TabPage();
            this.tabPagePower = new System.Windows.Forms.TabPage();
            this.tabPageIxvaTix = new System.Windows.Forms.TabPage();
            this.tabPageLineBrick = new System.Windows.Forms.TabPage();
            this.tabPageParameterTree = new System.Windows.Forms.TabPage();
            this.buttonNewCurveInner = new System.Windows.Forms.Button();
            this.buttonNewCurveOuter = new System.Windows.Forms.Button();
            this.buttonWriteNewProtection = new System.Windows.Forms.Button();
            this.buttonSelectParam = new System.Windows.Forms.Button();
            this.buttonWriteToParamSet = new System.Windows.Forms.Button();
            this.colAlarmPlot = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colCurrentPlot = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colSettingsPlot = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeating)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLiveWatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUploadedSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalibration1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProbeOffsets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOpticalDecayTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProbeReadings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDebugItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReadAssemblies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompare)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLiveWatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalibration2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalibration3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeating)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHeaterAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCurrentAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHeaterCal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatSetupI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatSetupR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatSetupI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatSetupR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatSetupV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatSetupV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAnalysis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAnalysisChooser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineSetupRDrift)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatSetupDriftR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCurrentCalculator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParallelAnalysis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridOnLineEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLoopValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOutputValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTuneInputs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatPvSp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProbeProduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProbeProduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWriteAssemblies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatResistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatShift)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatLeakage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLoopViewSensor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLoopViewCt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedLiveChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedLive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCurrentLimiting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedLimiting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedATS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewATS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedCal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTCurve)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTLive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGatewayBuilder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPowerDelivered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartIxvaTixAllZones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewIxvaTixAllZones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSpScaling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartVoltageLimiting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSlewing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTLiveOuter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTcrMetricsInner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRtotInner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTcrMetricsOuter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTcr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRtotOuter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartZoneCoherence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLoopViewLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAutoCal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTInnerOffsets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTOuterOffsets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMetrologyMetrics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartMetrologyMetrics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMetrologySetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewZoneProtects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewR_Ro_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewR_Ro_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRMG_6_7)).BeginInit();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPagePortMonitor);
            this.tabControl1.Controls.Add(this.tabPageProbeCalibration);
            this.tabControl1.Controls.Add(this.tabPageLiveWatch);
            this.tabControl1.Controls.Add(this.tabPageFingerPrint);
            this.tabControl1.Controls.Add(this.tabPageLineHeating);
            this.tabControl1.Controls.Add(this.tabPageFlash);
            this.tabControl1.Controls.Add(this.tabDevices);
            this.tabControl1.Controls.Add(this.tabPageSettings);
            this.tabControl1.Controls.Add(this.tabPageAssemblies);
            this.tabControl1.Controls.Add(this.tabPageDebug);
            this.tabControl1.Controls.Add(this.tabPageCompare);
            this.tabControl1.Controls.Add(this.tabPageLineHeatSetup);
            this.tabControl1.Controls.Add(this.tabPageLineHeatEng);
            this.tabControl1.Controls.Add(this.tabPageAlarmSetup);
            this.tabControl1.Controls.Add(this.tabPageIoMap);
            this.tabControl1.Controls.Add(this.tabPageOnLineEdit);
            this.tabControl1.Controls.Add(this.tabPageLineDiag);
            this.tabControl1.Controls.Add(this.tabPageOffLineEdit);
            this.tabControl1.Controls.Add(this.tabPageLimits);
            this.tabControl1.Controls.Add(this.tabPageTune);
            this.tabControl1.Controls.Add(this.tabPageLineHeatConfig);
            this.tabControl1.Controls.Add(this.tabPageProbeProduction);
            this.tabControl1.Controls.Add(this.tabPageLoopView);
            this.tabControl1.Controls.Add(this.tabPagePedestal);
            this.tabControl1.Controls.Add(this.tabPageRMT);
            this.tabControl1.Controls.Add(this.tabPageGatewayBuilder);
            this.tabControl1.Controls.Add(this.tabPageRMG);
            this.tabControl1.Controls.Add(this.tabPageRate);
            this.tabControl1.Controls.Add(this.tabPagePower);
            this.tabControl1.Controls.Add(this.tabPageIxvaTix);
            this.tabControl1.Controls.Add(this.tabPageLineBrick);
            this.tabControl1.Controls.Add(this.tabPageParameterTree);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Multiline = true;
            this.tabControl1.Size = new System.Drawing.Size(1280, 836);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPagePortMonitor
            // 
            this.tabPagePortMonitor.Controls.Add(this.listBoxLinkLayer);
            this.tabPagePortMonitor.Controls.Add(this.listBoxMonitor);
            this.tabPagePortMonitor.Size = new System.Drawing.Size(1272, 770);
            this.tabPagePortMonitor.AutoScroll = true;
            this.tabPagePortMonitor.Name = "tabPagePortMonitor";
            this.tabPagePortMonitor.Text = "Port Monitor";
            // 
            // tabPageProbeCalibration
            // 
            this.tabPageProbeCalibration.Controls.Add(this.buttonRestartAverage);
            this.tabPageProbeCalibration.Controls.Add(this.textBoxDecayTime);
            this.tabPageProbeCalibration.Controls.Add(this.comboBoxProbeNumber);
            this.tabPageProbeCalibration.Controls.Add(this.tabControlProbeTables);
            this.tabPageProbeCalibration.Controls.Add(this.buttonStoreCalTable);
            this.tabPageProbeCalibration.Controls.Add(this.tabControlProbeGraphs);
            this.tabPageProbeCalibration.Controls.Add(this.buttonCommitTables);
            this.tabPageProbeCalibration.Size = new System.Drawing.Size(1272, 770);
            this.tabPageProbeCalibration.AutoScroll = true;
            this.tabPageProbeCalibration.Name = "tabPageProbeCalibration";
            this.tabPageProbeCalibration.Text = "Probe Calibration";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.cbxTargetAddress,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // tabPageLiveWatch
            // 
            this.tabPageLiveWatch.Controls.Add(this.chartLiveWatch);
            this.tabPageLiveWatch.Controls.Add(this.buttonOverInMax);
            this.tabPageLiveWatch.Controls.Add(this.buttonOverDecMax);
            this.tabPageLiveWatch.Controls.Add(this.buttonOverIncMin);
            this.tabPageLiveWatch.Controls.Add(this.buttonOverDecMin);
            this.tabPageLiveWatch.Controls.Add(this.buttonIncMinTime);
            this.tabPageLiveWatch.Controls.Add(this.button5);
            this.tabPageLiveWatch.Controls.Add(this.textBoxMaxChart);
            this.tabPageLiveWatch.Controls.Add(this.textBoxMinChart);
            this.tabPageLiveWatch.Controls.Add(this.buttonSelectLiveWatch);
            this.tabPageLiveWatch.Controls.Add(this.buttonRemove);
            this.tabPageLiveWatch.Controls.Add(this.button6);
            this.tabPageLiveWatch.Controls.Add(this.dataGridViewLiveWatch);
            this.tabPageLiveWatch.Controls.Add(this.btnWriteNewLiveValue);
            this.tabPageLiveWatch.Controls.Add(this.textBoxXOrigin);
            this.tabPageLiveWatch.Controls.Add(this.buttonDecMinTime);
            this.tabPageLiveWatch.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLiveWatch.AutoScroll = true;
            this.tabPageLiveWatch.Name = "tabPageLiveWatch";
            this.tabPageLiveWatch.Text = "Live Watch";
            // 
            // tabPageFingerPrint
            // 
            this.tabPageFingerPrint.Controls.Add(this.chartRate);
            this.tabPageFingerPrint.Controls.Add(this.buttonRateDec);
            this.tabPageFingerPrint.Controls.Add(this.buttonIncRate);
            this.tabPageFingerPrint.Size = new System.Drawing.Size(1272, 770);
            this.tabPageFingerPrint.AutoScroll = true;
            this.tabPageFingerPrint.Name = "tabPageFingerPrint";
            this.tabPageFingerPrint.Text = "Finger Print";
            // 
            // chartRate
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea1.Name = "ChartArea1";
            this.chartRate.ChartAreas.Add(chartArea1);
            this.chartRate.Location = new System.Drawing.Point(6, 44);
            this.chartRate.Size = new System.Drawing.Size(610, 330);
            this.chartRate.Name = "chartRate";
            // 
            // buttonRateDec
            // 
            this.buttonRateDec.Location = new System.Drawing.Point(6, 6);
            this.buttonRateDec.Size = new System.Drawing.Size(150, 26);
            this.buttonRateDec.Name = "buttonRateDec";
            this.buttonRateDec.Text = "Rate Dec";
            this.buttonRateDec.Click += new System.EventHandler(this.buttonRateDec_Click);
            // 
            // buttonIncRate
            // 
            this.buttonIncRate.Location = new System.Drawing.Point(162, 6);
            this.buttonIncRate.Size = new System.Drawing.Size(150, 26);
            this.buttonIncRate.Name = "buttonIncRate";
            this.buttonIncRate.Text = "Inc Rate";
            this.buttonIncRate.Click += new System.EventHandler(this.buttonIncRate_Click);
            // 
            // tabPageLineHeating
            // 
            this.tabPageLineHeating.Controls.Add(this.buttonDecATS);
            this.tabPageLineHeating.Controls.Add(this.buttonIncATS);
            this.tabPageLineHeating.Controls.Add(this.chartLineHeating);
            this.tabPageLineHeating.Controls.Add(this.button1);
            this.tabPageLineHeating.Controls.Add(this.button2);
            this.tabPageLineHeating.Controls.Add(this.buttonLineHeatStart);
            this.tabPageLineHeating.Controls.Add(this.textBoxLineHeatChartMax);
            this.tabPageLineHeating.Controls.Add(this.textBoxLineHeatChartMin);
            this.tabPageLineHeating.Controls.Add(this.buttonTrimPast);
            this.tabPageLineHeating.Controls.Add(this.buttonChartZeroTime);
            this.tabPageLineHeating.Controls.Add(this.buttonAlarm2);
            this.tabPageLineHeating.Controls.Add(this.buttonAlarm1);
            this.tabPageLineHeating.Controls.Add(this.tabControlLineHeating);
            this.tabPageLineHeating.Controls.Add(this.buttonAlarm4);
            this.tabPageLineHeating.Controls.Add(this.buttonAlarm3);
            this.tabPageLineHeating.Controls.Add(this.buttonLineGeneralAutoscale);
            this.tabPageLineHeating.Controls.Add(this.buttonStartupLineHeat);
            this.tabPageLineHeating.Controls.Add(this.buttonBaseLine);
            this.tabPageLineHeating.Controls.Add(this.buttonWriteLineHeat);
            this.tabPageLineHeating.Controls.Add(this.buttonRunHeaters);
            this.tabPageLineHeating.Controls.Add(this.buttonIdle);
            this.tabPageLineHeating.Controls.Add(this.buttonStopLine);
            this.tabPageLineHeating.Controls.Add(this.comboBox3);
            this.tabPageLineHeating.Controls.Add(this.buttonResetFaults);
            this.tabPageLineHeating.Controls.Add(this.buttonLine4);
            this.tabPageLineHeating.Controls.Add(this.buttonLine3);
            this.tabPageLineHeating.Controls.Add(this.buttonLine2);
            this.tabPageLineHeating.Controls.Add(this.buttonLine1);
            this.tabPageLineHeating.Controls.Add(this.button15);
            this.tabPageLineHeating.Controls.Add(this.textBoxHeaterState);
            this.tabPageLineHeating.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLineHeating.AutoScroll = true;
            this.tabPageLineHeating.Name = "tabPageLineHeating";
            this.tabPageLineHeating.Text = "Line Heating";
            // 
            // buttonDecATS
            // 
            this.buttonDecATS.Location = new System.Drawing.Point(6, 6);
            this.buttonDecATS.Size = new System.Drawing.Size(150, 26);
            this.buttonDecATS.Name = "buttonDecATS";
            this.buttonDecATS.Text = "Dec ATS";
            this.buttonDecATS.Click += new System.EventHandler(this.buttonDecATS_Click);
            // 
            // buttonIncATS
            // 
            this.buttonIncATS.Location = new System.Drawing.Point(162, 6);
            this.buttonIncATS.Size = new System.Drawing.Size(150, 26);
            this.buttonIncATS.Name = "buttonIncATS";
            this.buttonIncATS.Text = "Inc ATS";
            this.buttonIncATS.Click += new System.EventHandler(this.buttonIncATS_Click);
            // 
            // chartLineHeating
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea2.Name = "ChartArea1";
            this.chartLineHeating.ChartAreas.Add(chartArea2);
            this.chartLineHeating.Location = new System.Drawing.Point(6, 140);
            this.chartLineHeating.Size = new System.Drawing.Size(610, 330);
            this.chartLineHeating.Name = "chartLineHeating";
            // 
            // chartLiveWatch
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea3.Name = "ChartArea1";
            this.chartLiveWatch.ChartAreas.Add(chartArea3);
            this.chartLiveWatch.Location = new System.Drawing.Point(6, 76);
            this.chartLiveWatch.Size = new System.Drawing.Size(610, 330);
            this.chartLiveWatch.Name = "chartLiveWatch";
            // 
            // contextMeuStripWriteGrid
            // 
            this.contextMeuStripWriteGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.writeValuesToolStripMenuItem});
            this.contextMeuStripWriteGrid.Name = "contextMeuStripWriteGrid";
            this.contextMeuStripWriteGrid.Opening += new System.ComponentModel.CancelEventHandler(this.contextMeuStripWriteGrid_Opening);
            // 
            // writeValuesToolStripMenuItem
            // 
            this.writeValuesToolStripMenuItem.Name = "writeValuesToolStripMenuItem";
            this.writeValuesToolStripMenuItem.Text = "Write Values";
            this.writeValuesToolStripMenuItem.Click += new System.EventHandler(this.writeValuesToolStripMenuItem_Click);
            // 
            // buttonOverInMax
            // 
            this.buttonOverInMax.Location = new System.Drawing.Point(6, 6);
            this.buttonOverInMax.Size = new System.Drawing.Size(150, 26);
            this.buttonOverInMax.Name = "buttonOverInMax";
            this.buttonOverInMax.Text = "Over In Max";
            this.buttonOverInMax.Click += new System.EventHandler(this.buttonOverInMax_Click);
            // 
            // buttonOverDecMax
            // 
            this.buttonOverDecMax.Location = new System.Drawing.Point(162, 6);
            this.buttonOverDecMax.Size = new System.Drawing.Size(150, 26);
            this.buttonOverDecMax.Name = "buttonOverDecMax";
            this.buttonOverDecMax.Text = "Over Dec Max";
            this.buttonOverDecMax.Click += new System.EventHandler(this.buttonOverDecMax_Click);
            // 
            // buttonOverIncMin
            // 
            this.buttonOverIncMin.Location = new System.Drawing.Point(318, 6);
            this.buttonOverIncMin.Size = new System.Drawing.Size(150, 26);
            this.buttonOverIncMin.Name = "buttonOverIncMin";
            this.buttonOverIncMin.Text = "Over Inc Min";
            this.buttonOverIncMin.Click += new System.EventHandler(this.buttonOverIncMin_Click);
            // 
            // buttonOverDecMin
            // 
            this.buttonOverDecMin.Location = new System.Drawing.Point(474, 6);
            this.buttonOverDecMin.Size = new System.Drawing.Size(150, 26);
            this.buttonOverDecMin.Name = "buttonOverDecMin";
            this.buttonOverDecMin.Text = "Over Dec Min";
            this.buttonOverDecMin.Click += new System.EventHandler(this.buttonOverDecMin_Click);
            // 
            // buttonIncMinTime
            // 
            this.buttonIncMinTime.Location = new System.Drawing.Point(630, 6);
            this.buttonIncMinTime.Size = new System.Drawing.Size(150, 26);
            this.buttonIncMinTime.Name = "buttonIncMinTime";
            this.buttonIncMinTime.Text = "Inc Min Time";
            this.buttonIncMinTime.Click += new System.EventHandler(this.buttonIncMinTime_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(786, 6);
            this.button5.Size = new System.Drawing.Size(150, 26);
            this.button5.Name = "button5";
            this.button5.Text = "Reset X Origin";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.version020ToolStripMenuItem});
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // version020ToolStripMenuItem
            // 
            this.version020ToolStripMenuItem.Name = "version020ToolStripMenuItem";
            this.version020ToolStripMenuItem.Text = "Version020";
            this.version020ToolStripMenuItem.Click += new System.EventHandler(this.version020ToolStripMenuItem_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(318, 6);
            this.button1.Size = new System.Drawing.Size(150, 26);
            this.button1.Name = "button1";
            this.button1.Text = "Chart Min Dec";
            this.button1.Click += new System.EventHandler(this.button1_Click_2);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(474, 6);
            this.button2.Size = new System.Drawing.Size(150, 26);
            this.button2.Name = "button2";
            this.button2.Text = "Chart Min Inc";
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // openFileDialog1
            // 
            // 
            // cbxTargetAddress
            // 
            this.cbxTargetAddress.Name = "cbxTargetAddress";
            this.cbxTargetAddress.Click += new System.EventHandler(this.cbxTargetAddress_Click);
            // 
            // tabPageFlash
            // 
            this.tabPageFlash.Controls.Add(this.panel17);
            this.tabPageFlash.Controls.Add(this.progressBarFlash);
            this.tabPageFlash.Controls.Add(this.labelFileVersion);
            this.tabPageFlash.Controls.Add(this.labelFlashDeviceDetails);
            this.tabPageFlash.Controls.Add(this.buttonSelectFlashFile);
            this.tabPageFlash.Controls.Add(this.textBoxFlashFile);
            this.tabPageFlash.Controls.Add(this.button7);
            this.tabPageFlash.Controls.Add(this.label64);
            this.tabPageFlash.Controls.Add(this.listBoxFlashStatus);
            this.tabPageFlash.Controls.Add(this.TreeViewFlashDevices);
            this.tabPageFlash.Controls.Add(this.buttonRefreshFlashTree);
            this.tabPageFlash.Size = new System.Drawing.Size(1272, 770);
            this.tabPageFlash.AutoScroll = true;
            this.tabPageFlash.Name = "tabPageFlash";
            this.tabPageFlash.Text = "Flash";
            // 
            // panel17
            // 
            this.panel17.Location = new System.Drawing.Point(6, 76);
            this.panel17.Size = new System.Drawing.Size(610, 330);
            this.panel17.Name = "panel17";
            this.panel17.Paint += new System.Windows.Forms.PaintEventHandler(this.panel17_Paint);
            // 
            // progressBarFlash
            // 
            this.progressBarFlash.Location = new System.Drawing.Point(6, 6);
            this.progressBarFlash.Size = new System.Drawing.Size(300, 22);
            this.progressBarFlash.Name = "progressBarFlash";
            // 
            // textBoxMaxChart
            // 
            this.textBoxMaxChart.Location = new System.Drawing.Point(942, 6);
            this.textBoxMaxChart.Size = new System.Drawing.Size(140, 22);
            this.textBoxMaxChart.Name = "textBoxMaxChart";
            this.textBoxMaxChart.Text = "40";
            this.textBoxMaxChart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaxChart_KeyPress);
            // 
            // textBoxMinChart
            // 
            this.textBoxMinChart.Location = new System.Drawing.Point(1088, 6);
            this.textBoxMinChart.Size = new System.Drawing.Size(140, 22);
            this.textBoxMinChart.Name = "textBoxMinChart";
            this.textBoxMinChart.Text = "22";
            this.textBoxMinChart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMinChart_KeyPress);
            // 
            // tabDevices
            // 
            this.tabDevices.Controls.Add(this.tabControlParameterSets);
            this.tabDevices.Controls.Add(this.treeViewFiles);
            this.tabDevices.Controls.Add(this.treeViewDevices);
            this.tabDevices.Controls.Add(this.listBoxConsole);
            this.tabDevices.Controls.Add(this.buttonClearActivityConsole);
            this.tabDevices.Controls.Add(this.buttonRefreshFiles);
            this.tabDevices.Controls.Add(this.buttonChangeModelNumber);
            this.tabDevices.Controls.Add(this.buttonFullDefaults);
            this.tabDevices.Controls.Add(this.textBoxModelNumber);
            this.tabDevices.Controls.Add(this.buttonChangeModel);
            this.tabDevices.Controls.Add(this.buttonRescan);
            this.tabDevices.Controls.Add(this.listBoxDevices);
            this.tabDevices.Size = new System.Drawing.Size(1272, 770);
            this.tabDevices.AutoScroll = true;
            this.tabDevices.Name = "tabDevices";
            this.tabDevices.Text = "Devices";
            // 
            // contextMenuStripNetwork
            // 
            this.contextMenuStripNetwork.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rescanToolStripMenuItem});
            this.contextMenuStripNetwork.Name = "contextMenuStripNetwork";
            // 
            // rescanToolStripMenuItem
            // 
            this.rescanToolStripMenuItem.Name = "rescanToolStripMenuItem";
            this.rescanToolStripMenuItem.Text = "Rescan";
            this.rescanToolStripMenuItem.Click += new System.EventHandler(this.rescanToolStripMenuItem_Click);
            // 
            // contextMenuNetworkDevice
            // 
            this.contextMenuNetworkDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uploadToolStripMenuItem});
            this.contextMenuNetworkDevice.Name = "contextMenuNetworkDevice";
            // 
            // uploadToolStripMenuItem
            // 
            this.uploadToolStripMenuItem.Name = "uploadToolStripMenuItem";
            this.uploadToolStripMenuItem.Text = "Upload";
            this.uploadToolStripMenuItem.Click += new System.EventHandler(this.uploadToolStripMenuItem_Click);
            // 
            // listBoxLinkLayer
            // 
            this.listBoxLinkLayer.Location = new System.Drawing.Point(6, 6);
            this.listBoxLinkLayer.Size = new System.Drawing.Size(610, 330);
            this.listBoxLinkLayer.Name = "listBoxLinkLayer";
            // 
            // listBoxMonitor
            // 
            this.listBoxMonitor.Location = new System.Drawing.Point(622, 6);
            this.listBoxMonitor.Size = new System.Drawing.Size(610, 330);
            this.listBoxMonitor.Name = "listBoxMonitor";
            // 
            // tabControlParameterSets
            // 
            this.tabControlParameterSets.AllowDrop = true;
            this.tabControlParameterSets.Location = new System.Drawing.Point(6, 44);
            this.tabControlParameterSets.Size = new System.Drawing.Size(1238, 400);
            this.tabControlParameterSets.Name = "tabControlParameterSets";
            this.tabControlParameterSets.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControlParameterSets_MouseDown);
            this.tabControlParameterSets.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabControlParameterSets_DragDrop);
            this.tabControlParameterSets.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabControlParameterSets_DragEnter);
            this.tabControlParameterSets.DragOver += new System.Windows.Forms.DragEventHandler(this.tabControlParameterSets_DragOver);
            this.tabControlParameterSets.DragLeave += new System.EventHandler(this.tabControlParameterSets_DragLeave);
            // 
            // dataGridViewUploadedSet
            // 
            this.dataGridViewUploadedSet.AllowUserToAddRows = false;
            this.dataGridViewUploadedSet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewUploadedSet.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewUploadedSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewUploadedSet.Name = "dataGridViewUploadedSet";
            this.dataGridViewUploadedSet.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewUploadedSet_CellContentClick);
            // 
            // treeViewFiles
            // 
            this.treeViewFiles.AllowDrop = true;
            this.treeViewFiles.Location = new System.Drawing.Point(6, 450);
            this.treeViewFiles.Size = new System.Drawing.Size(610, 330);
            this.treeViewFiles.Name = "treeViewFiles";
            this.treeViewFiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewFiles_MouseDown);
            this.treeViewFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewFiles_DragEnter);
            this.treeViewFiles.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewFiles_DragOver);
            this.treeViewFiles.DragLeave += new System.EventHandler(this.treeViewFiles_DragLeave);
            this.treeViewFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewFiles_DragDrop);
            // 
            // treeViewDevices
            // 
            this.treeViewDevices.AllowDrop = true;
            this.treeViewDevices.Location = new System.Drawing.Point(622, 450);
            this.treeViewDevices.Size = new System.Drawing.Size(610, 330);
            this.treeViewDevices.Name = "treeViewDevices";
            this.treeViewDevices.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewDevices_MouseDown);
            this.treeViewDevices.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewDevices_DragEnter);
            this.treeViewDevices.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewDevices_DragOver);
            this.treeViewDevices.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewDevices_DragDrop);
            this.treeViewDevices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDevices_AfterSelect);
            // 
            // listBoxConsole
            // 
            this.listBoxConsole.Location = new System.Drawing.Point(6, 786);
            this.listBoxConsole.Size = new System.Drawing.Size(610, 330);
            this.listBoxConsole.Name = "listBoxConsole";
            // 
            // buttonClearActivityConsole
            // 
            this.buttonClearActivityConsole.Location = new System.Drawing.Point(6, 6);
            this.buttonClearActivityConsole.Size = new System.Drawing.Size(150, 26);
            this.buttonClearActivityConsole.Name = "buttonClearActivityConsole";
            this.buttonClearActivityConsole.Text = "Clear Activity Console";
            this.buttonClearActivityConsole.Click += new System.EventHandler(this.buttonClearActivityConsole_Click);
            // 
            // buttonRefreshFiles
            // 
            this.buttonRefreshFiles.Location = new System.Drawing.Point(162, 6);
            this.buttonRefreshFiles.Size = new System.Drawing.Size(150, 26);
            this.buttonRefreshFiles.Name = "buttonRefreshFiles";
            this.buttonRefreshFiles.Text = "Refresh Files";
            this.buttonRefreshFiles.Click += new System.EventHandler(this.buttonRefreshFiles_Click);
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.dataGridViewSetup);
            this.tabPageSettings.Controls.Add(this.buttonSaveSettings);
            this.tabPageSettings.Size = new System.Drawing.Size(1272, 770);
            this.tabPageSettings.AutoScroll = true;
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Text = "Settings";
            // 
            // tabPageAssemblies
            // 
            this.tabPageAssemblies.Controls.Add(this.treeViewAssemblyBuilderDeviceTree);
            this.tabPageAssemblies.Controls.Add(this.button23);
            this.tabPageAssemblies.Controls.Add(this.buttonAcceptChanges);
            this.tabPageAssemblies.Controls.Add(this.buttonWriteAssembly);
            this.tabPageAssemblies.Controls.Add(this.tabControl3);
            this.tabPageAssemblies.Size = new System.Drawing.Size(1272, 770);
            this.tabPageAssemblies.AutoScroll = true;
            this.tabPageAssemblies.Name = "tabPageAssemblies";
            this.tabPageAssemblies.Text = "Assemblies";
            // 
            // dataGridViewSetup
            // 
            this.dataGridViewSetup.AllowUserToAddRows = false;
            this.dataGridViewSetup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSetup.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewSetup.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewSetup.Name = "dataGridViewSetup";
            // 
            // buttonSaveSettings
            // 
            this.buttonSaveSettings.Location = new System.Drawing.Point(6, 6);
            this.buttonSaveSettings.Size = new System.Drawing.Size(150, 26);
            this.buttonSaveSettings.Name = "buttonSaveSettings";
            this.buttonSaveSettings.Text = "Save Settings";
            this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
            // 
            // timerDebugWatch
            // 
            this.timerDebugWatch.Enabled = true;
            this.timerDebugWatch.Interval = 1000;
            this.timerDebugWatch.Tick += new System.EventHandler(this.timerDebugWatch_Tick);
            // 
            // buttonSelectLiveWatch
            // 
            this.buttonSelectLiveWatch.Location = new System.Drawing.Point(6, 38);
            this.buttonSelectLiveWatch.Size = new System.Drawing.Size(150, 26);
            this.buttonSelectLiveWatch.Name = "buttonSelectLiveWatch";
            this.buttonSelectLiveWatch.Text = "Select Live Watch";
            this.buttonSelectLiveWatch.Click += new System.EventHandler(this.buttonSelectLiveWatch_Click);
            // 
            // buttonRestartAverage
            // 
            this.buttonRestartAverage.Location = new System.Drawing.Point(6, 6);
            this.buttonRestartAverage.Size = new System.Drawing.Size(150, 26);
            this.buttonRestartAverage.Name = "buttonRestartAverage";
            this.buttonRestartAverage.Text = "Restart Average";
            this.buttonRestartAverage.Click += new System.EventHandler(this.buttonRestartAverage_Click);
            // 
            // textBoxDecayTime
            // 
            this.textBoxDecayTime.ReadOnly = true;
            this.textBoxDecayTime.Location = new System.Drawing.Point(162, 6);
            this.textBoxDecayTime.Size = new System.Drawing.Size(140, 22);
            this.textBoxDecayTime.Name = "textBoxDecayTime";
            // 
            // comboBoxProbeNumber
            // 
            this.comboBoxProbeNumber.Location = new System.Drawing.Point(308, 6);
            this.comboBoxProbeNumber.Size = new System.Drawing.Size(150, 22);
            this.comboBoxProbeNumber.Name = "comboBoxProbeNumber";
            // 
            // tabControlProbeTables
            // 
            this.tabControlProbeTables.Controls.Add(this.tabPageCalTable1);
            this.tabControlProbeTables.Controls.Add(this.tabPageCalTable2);
            this.tabControlProbeTables.Controls.Add(this.tabPageCalTable3);
            this.tabControlProbeTables.Controls.Add(this.tabPageOffsets);
            this.tabControlProbeTables.Location = new System.Drawing.Point(6, 44);
            this.tabControlProbeTables.Size = new System.Drawing.Size(1238, 400);
            this.tabControlProbeTables.Name = "tabControlProbeTables";
            // 
            // tabPageCalTable1
            // 
            this.tabPageCalTable1.Controls.Add(this.dataGridViewCalibration1);
            this.tabPageCalTable1.Size = new System.Drawing.Size(1272, 770);
            this.tabPageCalTable1.AutoScroll = true;
            this.tabPageCalTable1.Name = "tabPageCalTable1";
            this.tabPageCalTable1.Text = "Cal Table1";
            // 
            // dataGridViewCalibration1
            // 
            this.dataGridViewCalibration1.AllowUserToAddRows = false;
            this.dataGridViewCalibration1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCalibration1.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewCalibration1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCalibration1.Name = "dataGridViewCalibration1";
            this.dataGridViewCalibration1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewCalibration_CellValidating);
            // 
            // tabPageCalTable2
            // 
            this.tabPageCalTable2.Controls.Add(this.dataGridViewCalibration2);
            this.tabPageCalTable2.Size = new System.Drawing.Size(1272, 770);
            this.tabPageCalTable2.AutoScroll = true;
            this.tabPageCalTable2.Name = "tabPageCalTable2";
            this.tabPageCalTable2.Text = "Cal Table2";
            // 
            // tabPageCalTable3
            // 
            this.tabPageCalTable3.Controls.Add(this.dataGridViewCalibration3);
            this.tabPageCalTable3.Size = new System.Drawing.Size(1272, 770);
            this.tabPageCalTable3.AutoScroll = true;
            this.tabPageCalTable3.Name = "tabPageCalTable3";
            this.tabPageCalTable3.Text = "Cal Table3";
            // 
            // buttonStoreCalTable
            // 
            this.buttonStoreCalTable.Location = new System.Drawing.Point(464, 6);
            this.buttonStoreCalTable.Size = new System.Drawing.Size(150, 26);
            this.buttonStoreCalTable.Name = "buttonStoreCalTable";
            this.buttonStoreCalTable.Text = "Store Cal Table";
            this.buttonStoreCalTable.Click += new System.EventHandler(this.buttonStoreCalTable_Click);
            // 
            // tabPageOffsets
            // 
            this.tabPageOffsets.Controls.Add(this.dataGridViewProbeOffsets);
            this.tabPageOffsets.Size = new System.Drawing.Size(1272, 770);
            this.tabPageOffsets.AutoScroll = true;
            this.tabPageOffsets.Name = "tabPageOffsets";
            this.tabPageOffsets.Text = "Offsets";
            // 
            // dataGridViewProbeOffsets
            // 
            this.dataGridViewProbeOffsets.AllowUserToAddRows = false;
            this.dataGridViewProbeOffsets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProbeOffsets.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewProbeOffsets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewProbeOffsets.Name = "dataGridViewProbeOffsets";
            // 
            // tabControlProbeGraphs
            // 
            this.tabControlProbeGraphs.Controls.Add(this.tabPageDecayTime);
            this.tabControlProbeGraphs.Controls.Add(this.tabPageProbeReadings);
            this.tabControlProbeGraphs.Location = new System.Drawing.Point(6, 450);
            this.tabControlProbeGraphs.Size = new System.Drawing.Size(1238, 400);
            this.tabControlProbeGraphs.Name = "tabControlProbeGraphs";
            // 
            // tabPageDecayTime
            // 
            this.tabPageDecayTime.Controls.Add(this.chartOpticalDecayTime);
            this.tabPageDecayTime.Size = new System.Drawing.Size(1272, 770);
            this.tabPageDecayTime.AutoScroll = true;
            this.tabPageDecayTime.Name = "tabPageDecayTime";
            this.tabPageDecayTime.Text = "Decay Time";
            // 
            // chartOpticalDecayTime
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea4.Name = "ChartArea1";
            this.chartOpticalDecayTime.ChartAreas.Add(chartArea4);
            this.chartOpticalDecayTime.Size = new System.Drawing.Size(1240, 700);
            this.chartOpticalDecayTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartOpticalDecayTime.Name = "chartOpticalDecayTime";
            this.chartOpticalDecayTime.Click += new System.EventHandler(this.chartOpticalDecayTime_Click);
            // 
            // tabPageProbeReadings
            // 
            this.tabPageProbeReadings.Controls.Add(this.chartProbeReadings);
            this.tabPageProbeReadings.Size = new System.Drawing.Size(1272, 770);
            this.tabPageProbeReadings.AutoScroll = true;
            this.tabPageProbeReadings.Name = "tabPageProbeReadings";
            this.tabPageProbeReadings.Text = "Probe Readings";
            // 
            // chartProbeReadings
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea5 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea5.Name = "ChartArea1";
            this.chartProbeReadings.ChartAreas.Add(chartArea5);
            this.chartProbeReadings.Size = new System.Drawing.Size(1240, 700);
            this.chartProbeReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartProbeReadings.Name = "chartProbeReadings";
            // 
            // tabPageDebug
            // 
            this.tabPageDebug.Controls.Add(this.dataGridViewDebugItems);
            this.tabPageDebug.Controls.Add(this.buttonSpecialPID);
            this.tabPageDebug.Size = new System.Drawing.Size(1272, 770);
            this.tabPageDebug.AutoScroll = true;
            this.tabPageDebug.Name = "tabPageDebug";
            this.tabPageDebug.Text = "Debug";
            // 
            // dataGridViewDebugItems
            // 
            this.dataGridViewDebugItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Item name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" }});
            this.dataGridViewDebugItems.AllowUserToAddRows = false;
            this.dataGridViewDebugItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDebugItems.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewDebugItems.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewDebugItems.Name = "dataGridViewDebugItems";
            // 
            // buttonSpecialPID
            // 
            this.buttonSpecialPID.Location = new System.Drawing.Point(6, 6);
            this.buttonSpecialPID.Size = new System.Drawing.Size(150, 26);
            this.buttonSpecialPID.Name = "buttonSpecialPID";
            this.buttonSpecialPID.Text = "Special PID";
            this.buttonSpecialPID.Click += new System.EventHandler(this.buttonSpecialPID_Click);
            // 
            // dataGridViewReadAssemblies
            // 
            this.dataGridViewReadAssemblies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Item" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Class" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Member" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Instance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "DataType" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "RefValue" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "WriteValue" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column9", HeaderText = "Enum" }});
            this.dataGridViewReadAssemblies.AllowUserToAddRows = false;
            this.dataGridViewReadAssemblies.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewReadAssemblies.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewReadAssemblies.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewReadAssemblies.Name = "dataGridViewReadAssemblies";
            // 
            // buttonReadAssembly
            // 
            this.buttonReadAssembly.Location = new System.Drawing.Point(6, 6);
            this.buttonReadAssembly.Size = new System.Drawing.Size(150, 26);
            this.buttonReadAssembly.Name = "buttonReadAssembly";
            this.buttonReadAssembly.Text = "Read Assembly";
            this.buttonReadAssembly.Click += new System.EventHandler(this.buttonReadAssembly_Click);
            // 
            // buttonRefreshAssemblyValues
            // 
            this.buttonRefreshAssemblyValues.Location = new System.Drawing.Point(162, 6);
            this.buttonRefreshAssemblyValues.Size = new System.Drawing.Size(150, 26);
            this.buttonRefreshAssemblyValues.Name = "buttonRefreshAssemblyValues";
            this.buttonRefreshAssemblyValues.Text = "Refresh Assembly Values";
            this.buttonRefreshAssemblyValues.Click += new System.EventHandler(this.buttonRefreshAssemblyValues_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(162, 38);
            this.buttonRemove.Size = new System.Drawing.Size(150, 26);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(318, 38);
            this.button6.Size = new System.Drawing.Size(150, 26);
            this.button6.Name = "button6";
            this.button6.Text = "Start";
            this.button6.Click += new System.EventHandler(this.button6_Click_1);
            // 
            // buttonChangeModelNumber
            // 
            this.buttonChangeModelNumber.Location = new System.Drawing.Point(318, 6);
            this.buttonChangeModelNumber.Size = new System.Drawing.Size(150, 26);
            this.buttonChangeModelNumber.Name = "buttonChangeModelNumber";
            this.buttonChangeModelNumber.Text = "Change Model Number";
            this.buttonChangeModelNumber.Click += new System.EventHandler(this.buttonChangeModelNumber_Click);
            // 
            // buttonFullDefaults
            // 
            this.buttonFullDefaults.Location = new System.Drawing.Point(474, 6);
            this.buttonFullDefaults.Size = new System.Drawing.Size(150, 26);
            this.buttonFullDefaults.Name = "buttonFullDefaults";
            this.buttonFullDefaults.Text = "Full Defaults";
            this.buttonFullDefaults.Click += new System.EventHandler(this.buttonFullDefaults_Click);
            // 
            // textBoxModelNumber
            // 
            this.textBoxModelNumber.Location = new System.Drawing.Point(630, 6);
            this.textBoxModelNumber.Size = new System.Drawing.Size(140, 22);
            this.textBoxModelNumber.Name = "textBoxModelNumber";
            // 
            // contextMenuStripSetParameter
            // 
            this.contextMenuStripSetParameter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemWriteSetParameter});
            this.contextMenuStripSetParameter.Name = "contextMenuStripSetParameter";
            // 
            // toolStripMenuItemWriteSetParameter
            // 
            this.toolStripMenuItemWriteSetParameter.Name = "toolStripMenuItemWriteSetParameter";
            this.toolStripMenuItemWriteSetParameter.Text = "Tool Strip Menu Item Write Set Parameter";
            this.toolStripMenuItemWriteSetParameter.Click += new System.EventHandler(this.toolStripMenuItemWriteSetParameter_Click);
            // 
            // tabPageCompare
            // 
            this.tabPageCompare.Controls.Add(this.treeViewNewFile);
            this.tabPageCompare.Controls.Add(this.treeViewReferenceFile);
            this.tabPageCompare.Controls.Add(this.dataGridViewCompare);
            this.tabPageCompare.Controls.Add(this.buttonFile1Refresh);
            this.tabPageCompare.Controls.Add(this.buttonFile2Refresh);
            this.tabPageCompare.Controls.Add(this.buttonRunCompare);
            this.tabPageCompare.Controls.Add(this.button10);
            this.tabPageCompare.Controls.Add(this.checkBoxCompareReadOnly);
            this.tabPageCompare.Size = new System.Drawing.Size(1272, 770);
            this.tabPageCompare.AutoScroll = true;
            this.tabPageCompare.Name = "tabPageCompare";
            this.tabPageCompare.Text = "Compare";
            // 
            // treeViewNewFile
            // 
            this.treeViewNewFile.Location = new System.Drawing.Point(6, 44);
            this.treeViewNewFile.Size = new System.Drawing.Size(610, 330);
            this.treeViewNewFile.Name = "treeViewNewFile";
            // 
            // treeViewReferenceFile
            // 
            this.treeViewReferenceFile.Location = new System.Drawing.Point(622, 44);
            this.treeViewReferenceFile.Size = new System.Drawing.Size(610, 330);
            this.treeViewReferenceFile.Name = "treeViewReferenceFile";
            // 
            // dataGridViewCompare
            // 
            this.dataGridViewCompare.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Loop" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Parameter name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "CoE index" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "SubIndex" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Class" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Member" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Instance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column9", HeaderText = "Reference value" }});
            this.dataGridViewCompare.AllowUserToAddRows = false;
            this.dataGridViewCompare.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCompare.Location = new System.Drawing.Point(6, 380);
            this.dataGridViewCompare.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewCompare.Name = "dataGridViewCompare";
            // 
            // buttonFile1Refresh
            // 
            this.buttonFile1Refresh.Location = new System.Drawing.Point(6, 6);
            this.buttonFile1Refresh.Size = new System.Drawing.Size(150, 26);
            this.buttonFile1Refresh.Name = "buttonFile1Refresh";
            this.buttonFile1Refresh.Text = "File1 Refresh";
            this.buttonFile1Refresh.Click += new System.EventHandler(this.buttonFile1Refresh_Click);
            // 
            // buttonFile2Refresh
            // 
            this.buttonFile2Refresh.Location = new System.Drawing.Point(162, 6);
            this.buttonFile2Refresh.Size = new System.Drawing.Size(150, 26);
            this.buttonFile2Refresh.Name = "buttonFile2Refresh";
            this.buttonFile2Refresh.Text = "File2 Refresh";
            this.buttonFile2Refresh.Click += new System.EventHandler(this.buttonFile2Refresh_Click);
            // 
            // buttonRunCompare
            // 
            this.buttonRunCompare.Location = new System.Drawing.Point(318, 6);
            this.buttonRunCompare.Size = new System.Drawing.Size(150, 26);
            this.buttonRunCompare.Name = "buttonRunCompare";
            this.buttonRunCompare.Text = "Run Compare";
            this.buttonRunCompare.Click += new System.EventHandler(this.buttonRunCompare_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(474, 6);
            this.button10.Size = new System.Drawing.Size(150, 26);
            this.button10.Name = "button10";
            this.button10.Text = "Create Documentation";
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // dataGridViewLiveWatch
            // 
            this.dataGridViewLiveWatch.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "DeviceType" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Zone" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Instance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "New value" },
            new System.Windows.Forms.DataGridViewCheckBoxColumn() { Name = "Column7", HeaderText = "Log" }});
            this.dataGridViewLiveWatch.AllowUserToAddRows = false;
            this.dataGridViewLiveWatch.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLiveWatch.Location = new System.Drawing.Point(622, 76);
            this.dataGridViewLiveWatch.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewLiveWatch.Name = "dataGridViewLiveWatch";
            this.dataGridViewLiveWatch.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewLiveWatch_CellValidating);
            // 
            // btnWriteNewLiveValue
            // 
            this.btnWriteNewLiveValue.Location = new System.Drawing.Point(474, 38);
            this.btnWriteNewLiveValue.Size = new System.Drawing.Size(150, 26);
            this.btnWriteNewLiveValue.Name = "btnWriteNewLiveValue";
            this.btnWriteNewLiveValue.Text = "Write New Live Value";
            this.btnWriteNewLiveValue.Click += new System.EventHandler(this.btnWriteNewLiveValue_Click);
            // 
            // dataGridViewCalibration2
            // 
            this.dataGridViewCalibration2.AllowUserToAddRows = false;
            this.dataGridViewCalibration2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCalibration2.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewCalibration2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCalibration2.Name = "dataGridViewCalibration2";
            // 
            // dataGridViewCalibration3
            // 
            this.dataGridViewCalibration3.AllowUserToAddRows = false;
            this.dataGridViewCalibration3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCalibration3.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewCalibration3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCalibration3.Name = "dataGridViewCalibration3";
            // 
            // buttonCommitTables
            // 
            this.buttonCommitTables.Location = new System.Drawing.Point(620, 6);
            this.buttonCommitTables.Size = new System.Drawing.Size(150, 26);
            this.buttonCommitTables.Name = "buttonCommitTables";
            this.buttonCommitTables.Text = "Commit Tables";
            this.buttonCommitTables.Click += new System.EventHandler(this.buttonCommitTables_Click);
            // 
            // dataGridViewLineHeating
            // 
            this.dataGridViewLineHeating.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" },
            new System.Windows.Forms.DataGridViewCheckBoxColumn() { Name = "Column4", HeaderText = "Plot" }});
            this.dataGridViewLineHeating.AllowUserToAddRows = false;
            this.dataGridViewLineHeating.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLineHeating.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewLineHeating.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewLineHeating.Name = "dataGridViewLineHeating";
            // 
            // buttonLineHeatStart
            // 
            this.buttonLineHeatStart.Enabled = false;
            this.buttonLineHeatStart.Location = new System.Drawing.Point(630, 6);
            this.buttonLineHeatStart.Size = new System.Drawing.Size(150, 26);
            this.buttonLineHeatStart.Name = "buttonLineHeatStart";
            this.buttonLineHeatStart.Text = "Line Heat Start";
            this.buttonLineHeatStart.Click += new System.EventHandler(this.buttonLineHeatStart_Click);
            // 
            // textBoxLineHeatChartMax
            // 
            this.textBoxLineHeatChartMax.Location = new System.Drawing.Point(786, 6);
            this.textBoxLineHeatChartMax.Size = new System.Drawing.Size(140, 22);
            this.textBoxLineHeatChartMax.Name = "textBoxLineHeatChartMax";
            this.textBoxLineHeatChartMax.TextChanged += new System.EventHandler(this.textBoxLineHeatChartMax_TextChanged);
            this.textBoxLineHeatChartMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLineHeatChartMax_KeyDown);
            // 
            // textBoxLineHeatChartMin
            // 
            this.textBoxLineHeatChartMin.Location = new System.Drawing.Point(932, 6);
            this.textBoxLineHeatChartMin.Size = new System.Drawing.Size(140, 22);
            this.textBoxLineHeatChartMin.Name = "textBoxLineHeatChartMin";
            this.textBoxLineHeatChartMin.TextChanged += new System.EventHandler(this.textBoxLineHeatChartMin_TextChanged);
            this.textBoxLineHeatChartMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLineHeatChartMin_KeyDown);
            // 
            // buttonTrimPast
            // 
            this.buttonTrimPast.Location = new System.Drawing.Point(1078, 6);
            this.buttonTrimPast.Size = new System.Drawing.Size(150, 26);
            this.buttonTrimPast.Name = "buttonTrimPast";
            this.buttonTrimPast.Text = "Trim Past";
            this.buttonTrimPast.Click += new System.EventHandler(this.buttonTrimPast_Click);
            // 
            // buttonChartZeroTime
            // 
            this.buttonChartZeroTime.Location = new System.Drawing.Point(6, 38);
            this.buttonChartZeroTime.Size = new System.Drawing.Size(150, 26);
            this.buttonChartZeroTime.Name = "buttonChartZeroTime";
            this.buttonChartZeroTime.Text = "Chart Zero Time";
            this.buttonChartZeroTime.Click += new System.EventHandler(this.buttonChartZeroTime_Click);
            // 
            // buttonAlarm2
            // 
            this.buttonAlarm2.Location = new System.Drawing.Point(162, 38);
            this.buttonAlarm2.Size = new System.Drawing.Size(150, 26);
            this.buttonAlarm2.Name = "buttonAlarm2";
            this.buttonAlarm2.Text = "Alarm2";
            // 
            // buttonAlarm1
            // 
            this.buttonAlarm1.Location = new System.Drawing.Point(318, 38);
            this.buttonAlarm1.Size = new System.Drawing.Size(150, 26);
            this.buttonAlarm1.Name = "buttonAlarm1";
            this.buttonAlarm1.Text = "Alarm1";
            // 
            // tabControlLineHeating
            // 
            this.tabControlLineHeating.Controls.Add(this.tabPageReadings);
            this.tabControlLineHeating.Controls.Add(this.tabPageRAlarms);
            this.tabControlLineHeating.Controls.Add(this.tabPageLineHeatSettings);
            this.tabControlLineHeating.Controls.Add(this.tabPageIAlarms);
            this.tabControlLineHeating.Controls.Add(this.tabPageHeaterCal);
            this.tabControlLineHeating.Location = new System.Drawing.Point(6, 476);
            this.tabControlLineHeating.Size = new System.Drawing.Size(1238, 400);
            this.tabControlLineHeating.Name = "tabControlLineHeating";
            // 
            // tabPageReadings
            // 
            this.tabPageReadings.Controls.Add(this.dataGridViewLineHeating);
            this.tabPageReadings.Size = new System.Drawing.Size(1272, 770);
            this.tabPageReadings.AutoScroll = true;
            this.tabPageReadings.Name = "tabPageReadings";
            this.tabPageReadings.Text = "Readings";
            // 
            // tabPageRAlarms
            // 
            this.tabPageRAlarms.Controls.Add(this.dataGridViewHeaterAlarms);
            this.tabPageRAlarms.Size = new System.Drawing.Size(1272, 770);
            this.tabPageRAlarms.AutoScroll = true;
            this.tabPageRAlarms.Name = "tabPageRAlarms";
            this.tabPageRAlarms.Text = "R Alarms";
            // 
            // dataGridViewHeaterAlarms
            // 
            this.dataGridViewHeaterAlarms.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" },
            this.colAlarmPlot});
            this.dataGridViewHeaterAlarms.AllowUserToAddRows = false;
            this.dataGridViewHeaterAlarms.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewHeaterAlarms.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewHeaterAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewHeaterAlarms.Name = "dataGridViewHeaterAlarms";
            this.colAlarmPlot.Name = "colAlarmPlot";
            // 
            // tabPageLineHeatSettings
            // 
            this.tabPageLineHeatSettings.Controls.Add(this.dataGridViewLineHeatSettings);
            this.tabPageLineHeatSettings.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLineHeatSettings.AutoScroll = true;
            this.tabPageLineHeatSettings.Name = "tabPageLineHeatSettings";
            this.tabPageLineHeatSettings.Text = "Line Heat Settings";
            // 
            // dataGridViewLineHeatSettings
            // 
            this.dataGridViewLineHeatSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" },
            this.colSettingsPlot});
            this.dataGridViewLineHeatSettings.AllowUserToAddRows = false;
            this.dataGridViewLineHeatSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLineHeatSettings.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewLineHeatSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewLineHeatSettings.Name = "dataGridViewLineHeatSettings";
            this.colSettingsPlot.Name = "colSettingsPlot";
            // 
            // buttonAlarm4
            // 
            this.buttonAlarm4.Location = new System.Drawing.Point(474, 38);
            this.buttonAlarm4.Size = new System.Drawing.Size(150, 26);
            this.buttonAlarm4.Name = "buttonAlarm4";
            this.buttonAlarm4.Text = "Alarm4";
            // 
            // buttonAlarm3
            // 
            this.buttonAlarm3.Location = new System.Drawing.Point(630, 38);
            this.buttonAlarm3.Size = new System.Drawing.Size(150, 26);
            this.buttonAlarm3.Name = "buttonAlarm3";
            this.buttonAlarm3.Text = "Alarm3";
            // 
            // tabPageIAlarms
            // 
            this.tabPageIAlarms.Controls.Add(this.dataGridViewCurrentAlarms);
            this.tabPageIAlarms.Size = new System.Drawing.Size(1272, 770);
            this.tabPageIAlarms.AutoScroll = true;
            this.tabPageIAlarms.Name = "tabPageIAlarms";
            this.tabPageIAlarms.Text = "I Alarms";
            // 
            // dataGridViewCurrentAlarms
            // 
            this.dataGridViewCurrentAlarms.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" },
            this.colCurrentPlot});
            this.dataGridViewCurrentAlarms.AllowUserToAddRows = false;
            this.dataGridViewCurrentAlarms.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCurrentAlarms.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewCurrentAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCurrentAlarms.Name = "dataGridViewCurrentAlarms";
            this.colCurrentPlot.Name = "colCurrentPlot";
            // 
            // tabPageHeaterCal
            // 
            this.tabPageHeaterCal.Controls.Add(this.dataGridViewHeaterCal);
            this.tabPageHeaterCal.Size = new System.Drawing.Size(1272, 770);
            this.tabPageHeaterCal.AutoScroll = true;
            this.tabPageHeaterCal.Name = "tabPageHeaterCal";
            this.tabPageHeaterCal.Text = "Heater Cal";
            // 
            // dataGridViewHeaterCal
            // 
            this.dataGridViewHeaterCal.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" }});
            this.dataGridViewHeaterCal.AllowUserToAddRows = false;
            this.dataGridViewHeaterCal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewHeaterCal.Size = new System.Drawing.Size(1240, 700);
            this.dataGridViewHeaterCal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewHeaterCal.Name = "dataGridViewHeaterCal";
            // 
            // tabPageLineHeatSetup
            // 
            this.tabPageLineHeatSetup.Controls.Add(this.comboBox1);
            this.tabPageLineHeatSetup.Controls.Add(this.dataGridViewLineHeatSetupI);
            this.tabPageLineHeatSetup.Controls.Add(this.buttonWriteLineHeatSetup);
            this.tabPageLineHeatSetup.Controls.Add(this.button12);
            this.tabPageLineHeatSetup.Controls.Add(this.button11);
            this.tabPageLineHeatSetup.Controls.Add(this.dataGridViewLineHeatSetupR);
            this.tabPageLineHeatSetup.Controls.Add(this.dataGridViewLineHeatSetupV);
            this.tabPageLineHeatSetup.Controls.Add(this.chartLineHeatSetupV);
            this.tabPageLineHeatSetup.Controls.Add(this.buttonStartLineHeaterSetup);
            this.tabPageLineHeatSetup.Controls.Add(this.buttonLineHeatRChartSet);
            this.tabPageLineHeatSetup.Controls.Add(this.buttonLineHeatSetupBaseline);
            this.tabPageLineHeatSetup.Controls.Add(this.tabControl2);
            this.tabPageLineHeatSetup.Controls.Add(this.dataGridViewLineSetupRDrift);
            this.tabPageLineHeatSetup.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLineHeatSetup.AutoScroll = true;
            this.tabPageLineHeatSetup.Name = "tabPageLineHeatSetup";
            this.tabPageLineHeatSetup.Text = "Line Heat Setup";
            // 
            // buttonLineGeneralAutoscale
            // 
            this.buttonLineGeneralAutoscale.Location = new System.Drawing.Point(786, 38);
            this.buttonLineGeneralAutoscale.Size = new System.Drawing.Size(150, 26);
            this.buttonLineGeneralAutoscale.Name = "buttonLineGeneralAutoscale";
            this.buttonLineGeneralAutoscale.Text = "Line General Autoscale";
            this.buttonLineGeneralAutoscale.Click += new System.EventHandler(this.buttonLineGeneralAutoscale_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.comboBox1.Location = new System.Drawing.Point(6, 6);
            this.comboBox1.Size = new System.Drawing.Size(150, 22);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
            // 
            // dataGridViewLineHeatSetupI
            // 
            this.dataGridViewLineHeatSetupI.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" }});
            this.dataGridViewLineHeatSetupI.AllowUserToAddRows = false;
            this.dataGridViewLineHeatSetupI.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLineHeatSetupI.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewLineHeatSetupI.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewLineHeatSetupI.Name = "dataGridViewLineHeatSetupI";
            this.dataGridViewLineHeatSetupI.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewLineHeatSetupI_MouseDown);
            // 
            // buttonWriteLineHeatSetup
            // 
            this.buttonWriteLineHeatSetup.Location = new System.Drawing.Point(162, 6);
            this.buttonWriteLineHeatSetup.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteLineHeatSetup.Name = "buttonWriteLineHeatSetup";
            this.buttonWriteLineHeatSetup.Text = "Write Line Heat Setup";
            this.buttonWriteLineHeatSetup.Click += new System.EventHandler(this.buttonWriteLineHeatSetup_Click);
            // 
            // chartLineHeatSetupR
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea6 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea6.Name = "ChartArea1";
            this.chartLineHeatSetupR.ChartAreas.Add(chartArea6);
            this.chartLineHeatSetupR.Size = new System.Drawing.Size(1240, 700);
            this.chartLineHeatSetupR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLineHeatSetupR.Name = "chartLineHeatSetupR";
            // 
            // chartLineHeatSetupI
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea7 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea7.Name = "ChartArea1";
            this.chartLineHeatSetupI.ChartAreas.Add(chartArea7);
            this.chartLineHeatSetupI.Size = new System.Drawing.Size(1240, 700);
            this.chartLineHeatSetupI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLineHeatSetupI.Name = "chartLineHeatSetupI";
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(318, 6);
            this.button12.Size = new System.Drawing.Size(150, 26);
            this.button12.Name = "button12";
            this.button12.Text = "Read From Disk";
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(474, 6);
            this.button11.Size = new System.Drawing.Size(150, 26);
            this.button11.Name = "button11";
            this.button11.Text = "Save Settings To Disk";
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // dataGridViewLineHeatSetupR
            // 
            this.dataGridViewLineHeatSetupR.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" }});
            this.dataGridViewLineHeatSetupR.AllowUserToAddRows = false;
            this.dataGridViewLineHeatSetupR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLineHeatSetupR.Location = new System.Drawing.Point(622, 44);
            this.dataGridViewLineHeatSetupR.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewLineHeatSetupR.Name = "dataGridViewLineHeatSetupR";
            this.dataGridViewLineHeatSetupR.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewLineHeatSetupR_MouseDown);
            // 
            // dataGridViewLineHeatSetupV
            // 
            this.dataGridViewLineHeatSetupV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" }});
            this.dataGridViewLineHeatSetupV.AllowUserToAddRows = false;
            this.dataGridViewLineHeatSetupV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLineHeatSetupV.Location = new System.Drawing.Point(6, 380);
            this.dataGridViewLineHeatSetupV.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewLineHeatSetupV.Name = "dataGridViewLineHeatSetupV";
            // 
            // chartLineHeatSetupV
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea8 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea8.Name = "ChartArea1";
            this.chartLineHeatSetupV.ChartAreas.Add(chartArea8);
            this.chartLineHeatSetupV.Location = new System.Drawing.Point(622, 380);
            this.chartLineHeatSetupV.Size = new System.Drawing.Size(610, 330);
            this.chartLineHeatSetupV.Name = "chartLineHeatSetupV";
            // 
            // buttonStartLineHeaterSetup
            // 
            this.buttonStartLineHeaterSetup.Location = new System.Drawing.Point(630, 6);
            this.buttonStartLineHeaterSetup.Size = new System.Drawing.Size(150, 26);
            this.buttonStartLineHeaterSetup.Name = "buttonStartLineHeaterSetup";
            this.buttonStartLineHeaterSetup.Text = "Start Line Heater Setup";
            this.buttonStartLineHeaterSetup.Click += new System.EventHandler(this.buttonStartLineHeaterSetup_Click);
            // 
            // buttonLineHeatRChartSet
            // 
            this.buttonLineHeatRChartSet.Location = new System.Drawing.Point(786, 6);
            this.buttonLineHeatRChartSet.Size = new System.Drawing.Size(150, 26);
            this.buttonLineHeatRChartSet.Name = "buttonLineHeatRChartSet";
            this.buttonLineHeatRChartSet.Text = "Line Heat R Chart Set";
            this.buttonLineHeatRChartSet.Click += new System.EventHandler(this.buttonLineHeatRChartSet_Click);
            // 
            // buttonLineHeatSetupBaseline
            // 
            this.buttonLineHeatSetupBaseline.Location = new System.Drawing.Point(942, 6);
            this.buttonLineHeatSetupBaseline.Size = new System.Drawing.Size(150, 26);
            this.buttonLineHeatSetupBaseline.Name = "buttonLineHeatSetupBaseline";
            this.buttonLineHeatSetupBaseline.Text = "Line Heat Setup Baseline";
            this.buttonLineHeatSetupBaseline.Click += new System.EventHandler(this.buttonLineHeatSetupBaseline_Click);
            // 
            // tabPageLineHeatEng
            // 
            this.tabPageLineHeatEng.Controls.Add(this.buttonCalculateCurrent);
            this.tabPageLineHeatEng.Controls.Add(this.dataGridViewCurrentCalculator);
            this.tabPageLineHeatEng.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLineHeatEng.AutoScroll = true;
            this.tabPageLineHeatEng.Name = "tabPageLineHeatEng";
            this.tabPageLineHeatEng.Text = "Line Heat Eng";
            // 
            // tabPageAlarmSetup
            // 
            this.tabPageAlarmSetup.Size = new System.Drawing.Size(1272, 770);
            this.tabPageAlarmSetup.AutoScroll = true;
            this.tabPageAlarmSetup.Name = "tabPageAlarmSetup";
            this.tabPageAlarmSetup.Text = "Alarm Setup";
            // 
            // tabPageIoMap
            // 
            this.tabPageIoMap.Controls.Add(this.dataGridViewAnalysis);
            this.tabPageIoMap.Controls.Add(this.listBoxMessageConsole);
            this.tabPageIoMap.Controls.Add(this.buttonWriteAnalysisChanges);
            this.tabPageIoMap.Controls.Add(this.dataGridViewAnalysisChooser);
            this.tabPageIoMap.Controls.Add(this.checkBoxShowExtraLoopsInAnalysis);
            this.tabPageIoMap.Controls.Add(this.textBoxRMZFound);
            this.tabPageIoMap.Controls.Add(this.buttonWriteIoMap);
            this.tabPageIoMap.Controls.Add(this.buttonIoMapNvCommit);
            this.tabPageIoMap.Controls.Add(this.buttonRefreshMappingData);
            this.tabPageIoMap.Size = new System.Drawing.Size(1272, 770);
            this.tabPageIoMap.AutoScroll = true;
            this.tabPageIoMap.Name = "tabPageIoMap";
            this.tabPageIoMap.Text = "Io Map";
            // 
            // dataGridViewAnalysis
            // 
            this.dataGridViewAnalysis.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Loop" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Item" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Bus" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Zone" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Instance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Bus Type" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Module" }});
            this.dataGridViewAnalysis.AllowUserToAddRows = false;
            this.dataGridViewAnalysis.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAnalysis.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewAnalysis.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewAnalysis.Name = "dataGridViewAnalysis";
            this.dataGridViewAnalysis.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAnalysis_CellValueChanged);
            this.dataGridViewAnalysis.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAnalysis_CellContentClick);
            // 
            // listBoxMessageConsole
            // 
            this.listBoxMessageConsole.Location = new System.Drawing.Point(622, 44);
            this.listBoxMessageConsole.Size = new System.Drawing.Size(610, 330);
            this.listBoxMessageConsole.Name = "listBoxMessageConsole";
            // 
            // buttonWriteAnalysisChanges
            // 
            this.buttonWriteAnalysisChanges.Location = new System.Drawing.Point(6, 6);
            this.buttonWriteAnalysisChanges.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteAnalysisChanges.Name = "buttonWriteAnalysisChanges";
            this.buttonWriteAnalysisChanges.Text = "Write Analysis Changes";
            this.buttonWriteAnalysisChanges.Click += new System.EventHandler(this.buttonWriteAnalysisChanges_Click);
            // 
            // dataGridViewAnalysisChooser
            // 
            this.dataGridViewAnalysisChooser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Action name" },
            new System.Windows.Forms.DataGridViewButtonColumn() { Name = "Column2", HeaderText = "Action button" }});
            this.dataGridViewAnalysisChooser.AllowUserToAddRows = false;
            this.dataGridViewAnalysisChooser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAnalysisChooser.Location = new System.Drawing.Point(6, 380);
            this.dataGridViewAnalysisChooser.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewAnalysisChooser.Name = "dataGridViewAnalysisChooser";
            // 
            // checkBoxShowExtraLoopsInAnalysis
            // 
            this.checkBoxShowExtraLoopsInAnalysis.Location = new System.Drawing.Point(162, 6);
            this.checkBoxShowExtraLoopsInAnalysis.Size = new System.Drawing.Size(200, 22);
            this.checkBoxShowExtraLoopsInAnalysis.Name = "checkBoxShowExtraLoopsInAnalysis";
            this.checkBoxShowExtraLoopsInAnalysis.Text = "Show Extra Loops In Analysis";
            // 
            // tabPageOnLineEdit
            // 
            this.tabPageOnLineEdit.Controls.Add(this.treeViewOnLineEdit);
            this.tabPageOnLineEdit.Controls.Add(this.dataGridOnLineEdit);
            this.tabPageOnLineEdit.Controls.Add(this.buttonWriteOnLineValues);
            this.tabPageOnLineEdit.Controls.Add(this.buttonDuplicate);
            this.tabPageOnLineEdit.Controls.Add(this.buttonOnLineSaveToNV);
            this.tabPageOnLineEdit.Controls.Add(this.buttonSelectParam);
            this.tabPageOnLineEdit.Controls.Add(this.buttonWriteToParamSet);
            this.tabPageOnLineEdit.Size = new System.Drawing.Size(1272, 770);
            this.tabPageOnLineEdit.AutoScroll = true;
            this.tabPageOnLineEdit.Name = "tabPageOnLineEdit";
            this.tabPageOnLineEdit.Text = "On Line Edit";
            // 
            // buttonStartupLineHeat
            // 
            this.buttonStartupLineHeat.Location = new System.Drawing.Point(942, 38);
            this.buttonStartupLineHeat.Size = new System.Drawing.Size(150, 26);
            this.buttonStartupLineHeat.Name = "buttonStartupLineHeat";
            this.buttonStartupLineHeat.Text = "Startup Line Heat";
            this.buttonStartupLineHeat.Click += new System.EventHandler(this.buttonStartupLineHeat_Click);
            // 
            // buttonBaseLine
            // 
            this.buttonBaseLine.Location = new System.Drawing.Point(1098, 38);
            this.buttonBaseLine.Size = new System.Drawing.Size(150, 26);
            this.buttonBaseLine.Name = "buttonBaseLine";
            this.buttonBaseLine.Text = "Base Line";
            this.buttonBaseLine.Click += new System.EventHandler(this.buttonBaseLine_Click);
            // 
            // buttonWriteLineHeat
            // 
            this.buttonWriteLineHeat.Location = new System.Drawing.Point(6, 70);
            this.buttonWriteLineHeat.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteLineHeat.Name = "buttonWriteLineHeat";
            this.buttonWriteLineHeat.Text = "Write Line Heat";
            this.buttonWriteLineHeat.Click += new System.EventHandler(this.buttonWriteLineHeat_Click);
            // 
            // buttonRunHeaters
            // 
            this.buttonRunHeaters.Location = new System.Drawing.Point(162, 70);
            this.buttonRunHeaters.Size = new System.Drawing.Size(150, 26);
            this.buttonRunHeaters.Name = "buttonRunHeaters";
            this.buttonRunHeaters.Text = "Run Heaters";
            this.buttonRunHeaters.Click += new System.EventHandler(this.buttonRunHeaters_Click);
            // 
            // buttonIdle
            // 
            this.buttonIdle.Location = new System.Drawing.Point(318, 70);
            this.buttonIdle.Size = new System.Drawing.Size(150, 26);
            this.buttonIdle.Name = "buttonIdle";
            this.buttonIdle.Text = "Idle";
            this.buttonIdle.Click += new System.EventHandler(this.buttonIdle_Click);
            // 
            // buttonStopLine
            // 
            this.buttonStopLine.Location = new System.Drawing.Point(474, 70);
            this.buttonStopLine.Size = new System.Drawing.Size(150, 26);
            this.buttonStopLine.Name = "buttonStopLine";
            this.buttonStopLine.Text = "Stop Line";
            this.buttonStopLine.Click += new System.EventHandler(this.buttonStopLine_Click);
            // 
            // comboBox3
            // 
            this.comboBox3.Items.AddRange(new object[] {
            "Idle",
            "Ping",
            "Startup",
            "Startup/Ping",
            "Run"});
            this.comboBox3.Location = new System.Drawing.Point(630, 70);
            this.comboBox3.Size = new System.Drawing.Size(150, 22);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // buttonResetFaults
            // 
            this.buttonResetFaults.Location = new System.Drawing.Point(786, 70);
            this.buttonResetFaults.Size = new System.Drawing.Size(150, 26);
            this.buttonResetFaults.Name = "buttonResetFaults";
            this.buttonResetFaults.Text = "Reset Faults";
            this.buttonResetFaults.Click += new System.EventHandler(this.buttonResetFaults_Click);
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPageResistanceSpec);
            this.tabControl2.Controls.Add(this.tabPageCurrent);
            this.tabControl2.Controls.Add(this.tabPageLeakage);
            this.tabControl2.Controls.Add(this.tabPageResistanceDrift);
            this.tabControl2.Location = new System.Drawing.Point(6, 716);
            this.tabControl2.Size = new System.Drawing.Size(1238, 400);
            this.tabControl2.Name = "tabControl2";
            // 
            // tabPageResistanceSpec
            // 
            this.tabPageResistanceSpec.Controls.Add(this.chartLineHeatSetupR);
            this.tabPageResistanceSpec.Size = new System.Drawing.Size(1272, 770);
            this.tabPageResistanceSpec.AutoScroll = true;
            this.tabPageResistanceSpec.Name = "tabPageResistanceSpec";
            this.tabPageResistanceSpec.Text = "Resistance Spec";
            // 
            // tabPageCurrent
            // 
            this.tabPageCurrent.Controls.Add(this.chartLineHeatSetupI);
            this.tabPageCurrent.Size = new System.Drawing.Size(1272, 770);
            this.tabPageCurrent.AutoScroll = true;
            this.tabPageCurrent.Name = "tabPageCurrent";
            this.tabPageCurrent.Text = "Current";
            // 
            // tabPageLeakage
            // 
            this.tabPageLeakage.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLeakage.AutoScroll = true;
            this.tabPageLeakage.Name = "tabPageLeakage";
            this.tabPageLeakage.Text = "Leakage";
            // 
            // tabPageResistanceDrift
            // 
            this.tabPageResistanceDrift.Controls.Add(this.chartLineHeatSetupDriftR);
            this.tabPageResistanceDrift.Size = new System.Drawing.Size(1272, 770);
            this.tabPageResistanceDrift.AutoScroll = true;
            this.tabPageResistanceDrift.Name = "tabPageResistanceDrift";
            this.tabPageResistanceDrift.Text = "Resistance Drift";
            // 
            // dataGridViewLineSetupRDrift
            // 
            this.dataGridViewLineSetupRDrift.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" }});
            this.dataGridViewLineSetupRDrift.AllowUserToAddRows = false;
            this.dataGridViewLineSetupRDrift.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLineSetupRDrift.Location = new System.Drawing.Point(6, 1122);
            this.dataGridViewLineSetupRDrift.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewLineSetupRDrift.Name = "dataGridViewLineSetupRDrift";
            this.dataGridViewLineSetupRDrift.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewLineSetupRDrift_MouseDown);
            // 
            // chartLineHeatSetupDriftR
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea9 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea9.Name = "ChartArea1";
            this.chartLineHeatSetupDriftR.ChartAreas.Add(chartArea9);
            this.chartLineHeatSetupDriftR.Size = new System.Drawing.Size(1240, 700);
            this.chartLineHeatSetupDriftR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLineHeatSetupDriftR.Name = "chartLineHeatSetupDriftR";
            // 
            // buttonLine4
            // 
            this.buttonLine4.Location = new System.Drawing.Point(942, 70);
            this.buttonLine4.Size = new System.Drawing.Size(150, 26);
            this.buttonLine4.Name = "buttonLine4";
            this.buttonLine4.Text = "Line4";
            // 
            // buttonLine3
            // 
            this.buttonLine3.Location = new System.Drawing.Point(1098, 70);
            this.buttonLine3.Size = new System.Drawing.Size(150, 26);
            this.buttonLine3.Name = "buttonLine3";
            this.buttonLine3.Text = "Line3";
            // 
            // buttonLine2
            // 
            this.buttonLine2.Location = new System.Drawing.Point(6, 102);
            this.buttonLine2.Size = new System.Drawing.Size(150, 26);
            this.buttonLine2.Name = "buttonLine2";
            this.buttonLine2.Text = "Line2";
            // 
            // buttonLine1
            // 
            this.buttonLine1.Location = new System.Drawing.Point(162, 102);
            this.buttonLine1.Size = new System.Drawing.Size(150, 26);
            this.buttonLine1.Name = "buttonLine1";
            this.buttonLine1.Text = "Line1";
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(318, 102);
            this.button15.Size = new System.Drawing.Size(150, 26);
            this.button15.Name = "button15";
            this.button15.Text = "Reset Faults";
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // textBoxHeaterState
            // 
            this.textBoxHeaterState.ReadOnly = true;
            this.textBoxHeaterState.Location = new System.Drawing.Point(474, 102);
            this.textBoxHeaterState.Size = new System.Drawing.Size(140, 22);
            this.textBoxHeaterState.Name = "textBoxHeaterState";
            // 
            // buttonCalculateCurrent
            // 
            this.buttonCalculateCurrent.Location = new System.Drawing.Point(6, 6);
            this.buttonCalculateCurrent.Size = new System.Drawing.Size(150, 26);
            this.buttonCalculateCurrent.Name = "buttonCalculateCurrent";
            this.buttonCalculateCurrent.Text = "Calculate Current";
            this.buttonCalculateCurrent.Click += new System.EventHandler(this.buttonCalculateCurrent_Click);
            // 
            // dataGridViewCurrentCalculator
            // 
            this.dataGridViewCurrentCalculator.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Heater/'Total'" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Load current" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Power scale high" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Scaled current" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Wattage" }});
            this.dataGridViewCurrentCalculator.AllowUserToAddRows = false;
            this.dataGridViewCurrentCalculator.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCurrentCalculator.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewCurrentCalculator.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewCurrentCalculator.Name = "dataGridViewCurrentCalculator";
            // 
            // tabPageLineDiag
            // 
            this.tabPageLineDiag.Controls.Add(this.dataGridViewParallelAnalysis);
            this.tabPageLineDiag.Controls.Add(this.buttonRunParallelAnalysis);
            this.tabPageLineDiag.Controls.Add(this.chart3);
            this.tabPageLineDiag.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLineDiag.AutoScroll = true;
            this.tabPageLineDiag.Name = "tabPageLineDiag";
            this.tabPageLineDiag.Text = "Line Diag";
            // 
            // dataGridViewParallelAnalysis
            // 
            this.dataGridViewParallelAnalysis.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Heater/label" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Column 2" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Column 3" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Column 4" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Column 5" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Column 6" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Column 7" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "Column 8" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column9", HeaderText = "Column 9" }});
            this.dataGridViewParallelAnalysis.AllowUserToAddRows = false;
            this.dataGridViewParallelAnalysis.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewParallelAnalysis.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewParallelAnalysis.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewParallelAnalysis.Name = "dataGridViewParallelAnalysis";
            // 
            // buttonRunParallelAnalysis
            // 
            this.buttonRunParallelAnalysis.Location = new System.Drawing.Point(6, 6);
            this.buttonRunParallelAnalysis.Size = new System.Drawing.Size(150, 26);
            this.buttonRunParallelAnalysis.Name = "buttonRunParallelAnalysis";
            this.buttonRunParallelAnalysis.Text = "Run Parallel Analysis";
            this.buttonRunParallelAnalysis.Click += new System.EventHandler(this.buttonRunParallelAnalysis_Click);
            // 
            // chart3
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea10 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea10.Name = "ChartArea1";
            this.chart3.ChartAreas.Add(chartArea10);
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series1.Name = "Possibilities";
            this.chart3.Series.Add(series1);
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series2.Name = "Actual";
            this.chart3.Series.Add(series2);
            this.chart3.Location = new System.Drawing.Point(622, 44);
            this.chart3.Size = new System.Drawing.Size(610, 330);
            this.chart3.Name = "chart3";
            // 
            // treeViewOnLineEdit
            // 
            this.treeViewOnLineEdit.Location = new System.Drawing.Point(6, 44);
            this.treeViewOnLineEdit.Size = new System.Drawing.Size(610, 330);
            this.treeViewOnLineEdit.Name = "treeViewOnLineEdit";
            // 
            // dataGridOnLineEdit
            // 
            this.dataGridOnLineEdit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Instance / Loop" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Name / Item" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Enum value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "CoE index" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "CoE subindex" }});
            this.dataGridOnLineEdit.AllowUserToAddRows = false;
            this.dataGridOnLineEdit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridOnLineEdit.Location = new System.Drawing.Point(622, 44);
            this.dataGridOnLineEdit.Size = new System.Drawing.Size(610, 330);
            this.dataGridOnLineEdit.Name = "dataGridOnLineEdit";
            // 
            // buttonWriteOnLineValues
            // 
            this.buttonWriteOnLineValues.Location = new System.Drawing.Point(6, 6);
            this.buttonWriteOnLineValues.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteOnLineValues.Name = "buttonWriteOnLineValues";
            this.buttonWriteOnLineValues.Text = "Write On Line Values";
            this.buttonWriteOnLineValues.Click += new System.EventHandler(this.buttonWriteOnLineValues_Click);
            // 
            // tabPageOffLineEdit
            // 
            this.tabPageOffLineEdit.Controls.Add(this.treeViewParameters);
            this.tabPageOffLineEdit.Controls.Add(this.textBox1);
            this.tabPageOffLineEdit.Size = new System.Drawing.Size(1272, 770);
            this.tabPageOffLineEdit.AutoScroll = true;
            this.tabPageOffLineEdit.Name = "tabPageOffLineEdit";
            this.tabPageOffLineEdit.Text = "Off Line Edit";
            // 
            // treeViewParameters
            // 
            this.treeViewParameters.Location = new System.Drawing.Point(6, 44);
            this.treeViewParameters.Size = new System.Drawing.Size(610, 330);
            this.treeViewParameters.Name = "treeViewParameters";
            this.treeViewParameters.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(6, 6);
            this.textBox1.Size = new System.Drawing.Size(140, 22);
            this.textBox1.Name = "textBox1";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // buttonDuplicate
            // 
            this.buttonDuplicate.Location = new System.Drawing.Point(162, 6);
            this.buttonDuplicate.Size = new System.Drawing.Size(150, 26);
            this.buttonDuplicate.Name = "buttonDuplicate";
            this.buttonDuplicate.Text = "Duplicate";
            this.buttonDuplicate.Click += new System.EventHandler(this.buttonDuplicate_Click);
            // 
            // buttonOnLineSaveToNV
            // 
            this.buttonOnLineSaveToNV.Location = new System.Drawing.Point(318, 6);
            this.buttonOnLineSaveToNV.Size = new System.Drawing.Size(150, 26);
            this.buttonOnLineSaveToNV.Name = "buttonOnLineSaveToNV";
            this.buttonOnLineSaveToNV.Text = "On Line Save To NV";
            this.buttonOnLineSaveToNV.Click += new System.EventHandler(this.buttonOnLineSaveToNV_Click);
            // 
            // tabPageLimits
            // 
            this.tabPageLimits.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLimits.AutoScroll = true;
            this.tabPageLimits.Name = "tabPageLimits";
            this.tabPageLimits.Text = "Limits";
            // 
            // textBoxRMZFound
            // 
            this.textBoxRMZFound.ReadOnly = true;
            this.textBoxRMZFound.Location = new System.Drawing.Point(368, 6);
            this.textBoxRMZFound.Size = new System.Drawing.Size(140, 22);
            this.textBoxRMZFound.Name = "textBoxRMZFound";
            // 
            // buttonWriteIoMap
            // 
            this.buttonWriteIoMap.Location = new System.Drawing.Point(514, 6);
            this.buttonWriteIoMap.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteIoMap.Name = "buttonWriteIoMap";
            this.buttonWriteIoMap.Text = "Write Io Map";
            this.buttonWriteIoMap.Click += new System.EventHandler(this.buttonWriteIoMap_Click);
            // 
            // buttonIoMapNvCommit
            // 
            this.buttonIoMapNvCommit.Location = new System.Drawing.Point(670, 6);
            this.buttonIoMapNvCommit.Size = new System.Drawing.Size(150, 26);
            this.buttonIoMapNvCommit.Name = "buttonIoMapNvCommit";
            this.buttonIoMapNvCommit.Text = "Io Map Nv Commit";
            this.buttonIoMapNvCommit.Click += new System.EventHandler(this.buttonIoMapNvCommit_Click);
            // 
            // tabPageTune
            // 
            this.tabPageTune.Controls.Add(this.dataGridViewPID);
            this.tabPageTune.Controls.Add(this.chartLoopValues);
            this.tabPageTune.Controls.Add(this.chartOutputValues);
            this.tabPageTune.Controls.Add(this.dataGridViewInputMapping);
            this.tabPageTune.Controls.Add(this.dataGridViewTuneInputs);
            this.tabPageTune.Controls.Add(this.dataGridViewOutputMapping);
            this.tabPageTune.Controls.Add(this.dataGridViewOutputValues);
            this.tabPageTune.Controls.Add(this.buttonStartLoop);
            this.tabPageTune.Controls.Add(this.buttonSetGlobalSafeMode);
            this.tabPageTune.Controls.Add(this.comboBoxGlobalSafeMode);
            this.tabPageTune.Controls.Add(this.comboBox6);
            this.tabPageTune.Controls.Add(this.buttonWriteLoopTuner);
            this.tabPageTune.Controls.Add(this.button14);
            this.tabPageTune.Controls.Add(this.textBoxRmzMode);
            this.tabPageTune.Controls.Add(this.button13);
            this.tabPageTune.Size = new System.Drawing.Size(1272, 770);
            this.tabPageTune.AutoScroll = true;
            this.tabPageTune.Name = "tabPageTune";
            this.tabPageTune.Text = "Tune";
            // 
            // dataGridViewPID
            // 
            this.dataGridViewPID.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" }});
            this.dataGridViewPID.AllowUserToAddRows = false;
            this.dataGridViewPID.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPID.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewPID.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPID.Name = "dataGridViewPID";
            // 
            // chartLoopValues
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea11 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea11.Name = "ChartArea1";
            this.chartLoopValues.ChartAreas.Add(chartArea11);
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series3.Name = "PV";
            this.chartLoopValues.Series.Add(series3);
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series4.Name = "SP";
            this.chartLoopValues.Series.Add(series4);
            this.chartLoopValues.Location = new System.Drawing.Point(622, 44);
            this.chartLoopValues.Size = new System.Drawing.Size(610, 330);
            this.chartLoopValues.Name = "chartLoopValues";
            // 
            // chartOutputValues
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea12 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea12.Name = "ChartArea1";
            this.chartOutputValues.ChartAreas.Add(chartArea12);
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series5.ChartArea = "ChartArea1";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series5.Name = "% Power";
            this.chartOutputValues.Series.Add(series5);
            System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series6.ChartArea = "ChartArea1";
            series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series6.Name = "P Term";
            this.chartOutputValues.Series.Add(series6);
            System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series7.ChartArea = "ChartArea1";
            series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series7.Name = "I Term";
            this.chartOutputValues.Series.Add(series7);
            System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series8.ChartArea = "ChartArea1";
            series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series8.Name = "D Term";
            this.chartOutputValues.Series.Add(series8);
            this.chartOutputValues.Location = new System.Drawing.Point(6, 380);
            this.chartOutputValues.Size = new System.Drawing.Size(610, 330);
            this.chartOutputValues.Name = "chartOutputValues";
            // 
            // dataGridViewInputMapping
            // 
            this.dataGridViewInputMapping.AllowUserToAddRows = false;
            this.dataGridViewInputMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewInputMapping.Location = new System.Drawing.Point(622, 380);
            this.dataGridViewInputMapping.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewInputMapping.Name = "dataGridViewInputMapping";
            // 
            // dataGridViewTuneInputs
            // 
            this.dataGridViewTuneInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "New value" }});
            this.dataGridViewTuneInputs.AllowUserToAddRows = false;
            this.dataGridViewTuneInputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTuneInputs.Location = new System.Drawing.Point(6, 716);
            this.dataGridViewTuneInputs.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewTuneInputs.Name = "dataGridViewTuneInputs";
            // 
            // dataGridViewOutputMapping
            // 
            this.dataGridViewOutputMapping.AllowUserToAddRows = false;
            this.dataGridViewOutputMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOutputMapping.Location = new System.Drawing.Point(622, 716);
            this.dataGridViewOutputMapping.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewOutputMapping.Name = "dataGridViewOutputMapping";
            // 
            // dataGridViewOutputValues
            // 
            this.dataGridViewOutputValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" }});
            this.dataGridViewOutputValues.AllowUserToAddRows = false;
            this.dataGridViewOutputValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOutputValues.Location = new System.Drawing.Point(6, 1052);
            this.dataGridViewOutputValues.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewOutputValues.Name = "dataGridViewOutputValues";
            // 
            // tabPageLineHeatConfig
            // 
            this.tabPageLineHeatConfig.Controls.Add(this.dataGridViewLineHeatConfig);
            this.tabPageLineHeatConfig.Controls.Add(this.buttonBaselineLineHeat);
            this.tabPageLineHeatConfig.Controls.Add(this.comboBoxLineHeatDevice);
            this.tabPageLineHeatConfig.Controls.Add(this.button9);
            this.tabPageLineHeatConfig.Controls.Add(this.comboBoxLineHeatLoop);
            this.tabPageLineHeatConfig.Controls.Add(this.buttonWriteLineHeatChanges);
            this.tabPageLineHeatConfig.Controls.Add(this.buttonCommitNvLineHeat);
            this.tabPageLineHeatConfig.Controls.Add(this.tabControl4);
            this.tabPageLineHeatConfig.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLineHeatConfig.AutoScroll = true;
            this.tabPageLineHeatConfig.Name = "tabPageLineHeatConfig";
            this.tabPageLineHeatConfig.Text = "Line Heat Config";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defaultAllDevicesToolStripMenuItem,
            this.clearDataConnectionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // defaultAllDevicesToolStripMenuItem
            // 
            this.defaultAllDevicesToolStripMenuItem.Name = "defaultAllDevicesToolStripMenuItem";
            this.defaultAllDevicesToolStripMenuItem.Text = "Default All Devices";
            this.defaultAllDevicesToolStripMenuItem.Click += new System.EventHandler(this.defaultAllDevicesToolStripMenuItem_Click);
            // 
            // clearDataConnectionsToolStripMenuItem
            // 
            this.clearDataConnectionsToolStripMenuItem.Name = "clearDataConnectionsToolStripMenuItem";
            this.clearDataConnectionsToolStripMenuItem.Text = "Clear Data Connections";
            this.clearDataConnectionsToolStripMenuItem.Click += new System.EventHandler(this.clearDataConnectionsToolStripMenuItem_Click);
            // 
            // buttonChangeModel
            // 
            this.buttonChangeModel.Location = new System.Drawing.Point(776, 6);
            this.buttonChangeModel.Size = new System.Drawing.Size(150, 26);
            this.buttonChangeModel.Name = "buttonChangeModel";
            this.buttonChangeModel.Text = "Change Model";
            this.buttonChangeModel.Click += new System.EventHandler(this.buttonRestoreModel_Click);
            // 
            // dataGridViewLineHeatConfig
            // 
            this.dataGridViewLineHeatConfig.AllowUserToAddRows = false;
            this.dataGridViewLineHeatConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLineHeatConfig.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewLineHeatConfig.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewLineHeatConfig.Name = "dataGridViewLineHeatConfig";
            // 
            // buttonBaselineLineHeat
            // 
            this.buttonBaselineLineHeat.Location = new System.Drawing.Point(6, 6);
            this.buttonBaselineLineHeat.Size = new System.Drawing.Size(150, 26);
            this.buttonBaselineLineHeat.Name = "buttonBaselineLineHeat";
            this.buttonBaselineLineHeat.Text = "Baseline Line Heat";
            this.buttonBaselineLineHeat.Click += new System.EventHandler(this.buttonBaselineLineHeat_Click);
            // 
            // comboBoxLineHeatDevice
            // 
            this.comboBoxLineHeatDevice.Location = new System.Drawing.Point(162, 6);
            this.comboBoxLineHeatDevice.Size = new System.Drawing.Size(150, 22);
            this.comboBoxLineHeatDevice.Name = "comboBoxLineHeatDevice";
            // 
            // chartLineHeatPvSp
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea13 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea13.Name = "ChartArea1";
            this.chartLineHeatPvSp.ChartAreas.Add(chartArea13);
            System.Windows.Forms.DataVisualization.Charting.Series series9 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series9.ChartArea = "ChartArea1";
            series9.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series9.Name = "PV";
            this.chartLineHeatPvSp.Series.Add(series9);
            System.Windows.Forms.DataVisualization.Charting.Series series10 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series10.ChartArea = "ChartArea1";
            series10.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series10.Name = "SP";
            this.chartLineHeatPvSp.Series.Add(series10);
            this.chartLineHeatPvSp.Size = new System.Drawing.Size(1240, 700);
            this.chartLineHeatPvSp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLineHeatPvSp.Name = "chartLineHeatPvSp";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(318, 6);
            this.button9.Size = new System.Drawing.Size(150, 26);
            this.button9.Name = "button9";
            this.button9.Text = "Reset Faults";
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // comboBoxLineHeatLoop
            // 
            this.comboBoxLineHeatLoop.Location = new System.Drawing.Point(474, 6);
            this.comboBoxLineHeatLoop.Size = new System.Drawing.Size(150, 22);
            this.comboBoxLineHeatLoop.Name = "comboBoxLineHeatLoop";
            // 
            // buttonWriteLineHeatChanges
            // 
            this.buttonWriteLineHeatChanges.Location = new System.Drawing.Point(630, 6);
            this.buttonWriteLineHeatChanges.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteLineHeatChanges.Name = "buttonWriteLineHeatChanges";
            this.buttonWriteLineHeatChanges.Text = "Write Line Heat Changes";
            this.buttonWriteLineHeatChanges.Click += new System.EventHandler(this.buttonWriteLineHeatChanges_Click);
            // 
            // buttonCommitNvLineHeat
            // 
            this.buttonCommitNvLineHeat.Location = new System.Drawing.Point(786, 6);
            this.buttonCommitNvLineHeat.Size = new System.Drawing.Size(150, 26);
            this.buttonCommitNvLineHeat.Name = "buttonCommitNvLineHeat";
            this.buttonCommitNvLineHeat.Text = "Commit Nv Line Heat";
            // 
            // buttonRescan
            // 
            this.buttonRescan.Location = new System.Drawing.Point(932, 6);
            this.buttonRescan.Size = new System.Drawing.Size(150, 26);
            this.buttonRescan.Name = "buttonRescan";
            this.buttonRescan.Text = "Rescan";
            this.buttonRescan.Click += new System.EventHandler(this.buttonRescan_Click_1);
            // 
            // tabPageProbeProduction
            // 
            this.tabPageProbeProduction.Controls.Add(this.button17);
            this.tabPageProbeProduction.Controls.Add(this.textBoxCapturedProbeCurrent);
            this.tabPageProbeProduction.Controls.Add(this.buttonCaptureTemp);
            this.tabPageProbeProduction.Controls.Add(this.label30);
            this.tabPageProbeProduction.Controls.Add(this.textBoxCapturedProbeTemp);
            this.tabPageProbeProduction.Controls.Add(this.chartProbeProduction);
            this.tabPageProbeProduction.Controls.Add(this.dataGridViewProbeProduction);
            this.tabPageProbeProduction.Controls.Add(this.button21);
            this.tabPageProbeProduction.Controls.Add(this.button22);
            this.tabPageProbeProduction.Controls.Add(this.textBoxLiveLedCurrent);
            this.tabPageProbeProduction.Controls.Add(this.textBoxLiveProbeTemp);
            this.tabPageProbeProduction.Size = new System.Drawing.Size(1272, 770);
            this.tabPageProbeProduction.AutoScroll = true;
            this.tabPageProbeProduction.Name = "tabPageProbeProduction";
            this.tabPageProbeProduction.Text = "Probe Production";
            // 
            // button17
            // 
            this.button17.Location = new System.Drawing.Point(6, 6);
            this.button17.Size = new System.Drawing.Size(150, 26);
            this.button17.Name = "button17";
            this.button17.Text = "Capture Current";
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // textBoxCapturedProbeCurrent
            // 
            this.textBoxCapturedProbeCurrent.ReadOnly = true;
            this.textBoxCapturedProbeCurrent.Location = new System.Drawing.Point(162, 6);
            this.textBoxCapturedProbeCurrent.Size = new System.Drawing.Size(140, 22);
            this.textBoxCapturedProbeCurrent.Name = "textBoxCapturedProbeCurrent";
            // 
            // buttonCaptureTemp
            // 
            this.buttonCaptureTemp.Location = new System.Drawing.Point(308, 6);
            this.buttonCaptureTemp.Size = new System.Drawing.Size(150, 26);
            this.buttonCaptureTemp.Name = "buttonCaptureTemp";
            this.buttonCaptureTemp.Text = "Capture Temp";
            this.buttonCaptureTemp.Click += new System.EventHandler(this.buttonCaptureTemp_Click);
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(464, 6);
            this.label30.Size = new System.Drawing.Size(150, 20);
            this.label30.Name = "label30";
            this.label30.Text = "Captured Probe Temp";
            this.label30.AutoSize = true;
            this.label30.Click += new System.EventHandler(this.label30_Click);
            // 
            // textBoxCapturedProbeTemp
            // 
            this.textBoxCapturedProbeTemp.ReadOnly = true;
            this.textBoxCapturedProbeTemp.Location = new System.Drawing.Point(620, 6);
            this.textBoxCapturedProbeTemp.Size = new System.Drawing.Size(140, 22);
            this.textBoxCapturedProbeTemp.Name = "textBoxCapturedProbeTemp";
            // 
            // chartProbeProduction
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea14 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea14.Name = "ChartArea1";
            this.chartProbeProduction.ChartAreas.Add(chartArea14);
            this.chartProbeProduction.Location = new System.Drawing.Point(6, 76);
            this.chartProbeProduction.Size = new System.Drawing.Size(610, 330);
            this.chartProbeProduction.Name = "chartProbeProduction";
            // 
            // dataGridViewProbeProduction
            // 
            this.dataGridViewProbeProduction.AllowUserToAddRows = false;
            this.dataGridViewProbeProduction.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProbeProduction.Location = new System.Drawing.Point(622, 76);
            this.dataGridViewProbeProduction.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewProbeProduction.Name = "dataGridViewProbeProduction";
            // 
            // button21
            // 
            this.button21.Location = new System.Drawing.Point(766, 6);
            this.button21.Size = new System.Drawing.Size(150, 26);
            this.button21.Name = "button21";
            this.button21.Text = "Capture And Log";
            this.button21.Click += new System.EventHandler(this.button21_Click);
            // 
            // button22
            // 
            this.button22.Location = new System.Drawing.Point(922, 6);
            this.button22.Size = new System.Drawing.Size(150, 26);
            this.button22.Name = "button22";
            this.button22.Text = "Start Production";
            this.button22.Click += new System.EventHandler(this.button22_Click);
            // 
            // textBoxLiveLedCurrent
            // 
            this.textBoxLiveLedCurrent.ReadOnly = true;
            this.textBoxLiveLedCurrent.Location = new System.Drawing.Point(1078, 6);
            this.textBoxLiveLedCurrent.Size = new System.Drawing.Size(140, 22);
            this.textBoxLiveLedCurrent.Name = "textBoxLiveLedCurrent";
            // 
            // textBoxLiveProbeTemp
            // 
            this.textBoxLiveProbeTemp.ReadOnly = true;
            this.textBoxLiveProbeTemp.Location = new System.Drawing.Point(6, 38);
            this.textBoxLiveProbeTemp.Size = new System.Drawing.Size(140, 22);
            this.textBoxLiveProbeTemp.Name = "textBoxLiveProbeTemp";
            // 
            // buttonStartLoop
            // 
            this.buttonStartLoop.Location = new System.Drawing.Point(6, 6);
            this.buttonStartLoop.Size = new System.Drawing.Size(150, 26);
            this.buttonStartLoop.Name = "buttonStartLoop";
            this.buttonStartLoop.Text = "Start Loop";
            this.buttonStartLoop.Click += new System.EventHandler(this.buttonStartLoop_Click);
            // 
            // treeViewAssemblyBuilderDeviceTree
            // 
            this.treeViewAssemblyBuilderDeviceTree.Location = new System.Drawing.Point(6, 44);
            this.treeViewAssemblyBuilderDeviceTree.Size = new System.Drawing.Size(610, 330);
            this.treeViewAssemblyBuilderDeviceTree.Name = "treeViewAssemblyBuilderDeviceTree";
            // 
            // button23
            // 
            this.button23.Location = new System.Drawing.Point(6, 6);
            this.button23.Size = new System.Drawing.Size(150, 26);
            this.button23.Name = "button23";
            this.button23.Text = "Save To File";
            this.button23.Click += new System.EventHandler(this.button23_Click);
            // 
            // buttonAcceptChanges
            // 
            this.buttonAcceptChanges.Location = new System.Drawing.Point(162, 6);
            this.buttonAcceptChanges.Size = new System.Drawing.Size(150, 26);
            this.buttonAcceptChanges.Name = "buttonAcceptChanges";
            this.buttonAcceptChanges.Text = "Accept Changes";
            this.buttonAcceptChanges.Click += new System.EventHandler(this.buttonAcceptChanges_Click);
            // 
            // buttonWriteAssembly
            // 
            this.buttonWriteAssembly.Location = new System.Drawing.Point(318, 6);
            this.buttonWriteAssembly.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteAssembly.Name = "buttonWriteAssembly";
            this.buttonWriteAssembly.Text = "Write Assembly";
            this.buttonWriteAssembly.Click += new System.EventHandler(this.buttonWriteAssembly_Click);
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabReadAssembly);
            this.tabControl3.Controls.Add(this.tabWriteAssembly);
            this.tabControl3.Location = new System.Drawing.Point(6, 380);
            this.tabControl3.Size = new System.Drawing.Size(1238, 400);
            this.tabControl3.Name = "tabControl3";
            // 
            // tabReadAssembly
            // 
            this.tabReadAssembly.Controls.Add(this.dataGridViewReadAssemblies);
            this.tabReadAssembly.Controls.Add(this.buttonReadAssembly);
            this.tabReadAssembly.Controls.Add(this.buttonRefreshAssemblyValues);
            this.tabReadAssembly.Size = new System.Drawing.Size(1272, 770);
            this.tabReadAssembly.AutoScroll = true;
            this.tabReadAssembly.Name = "tabReadAssembly";
            this.tabReadAssembly.Text = "Read Assembly";
            // 
            // tabWriteAssembly
            // 
            this.tabWriteAssembly.Controls.Add(this.buttonWriteValuetoAssembly);
            this.tabWriteAssembly.Controls.Add(this.dataGridViewWriteAssemblies);
            this.tabWriteAssembly.Size = new System.Drawing.Size(1272, 770);
            this.tabWriteAssembly.AutoScroll = true;
            this.tabWriteAssembly.Name = "tabWriteAssembly";
            this.tabWriteAssembly.Text = "Write Assembly";
            // 
            // buttonWriteValuetoAssembly
            // 
            this.buttonWriteValuetoAssembly.Location = new System.Drawing.Point(6, 6);
            this.buttonWriteValuetoAssembly.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteValuetoAssembly.Name = "buttonWriteValuetoAssembly";
            this.buttonWriteValuetoAssembly.Text = "Write Valueto Assembly";
            this.buttonWriteValuetoAssembly.Click += new System.EventHandler(this.buttonWriteValuetoAssembly_Click);
            // 
            // dataGridViewWriteAssemblies
            // 
            this.dataGridViewWriteAssemblies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Item" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Class" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Member" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Instance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "DataType" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "RefValue" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "WriteValue" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column9", HeaderText = "Enum" }});
            this.dataGridViewWriteAssemblies.AllowUserToAddRows = false;
            this.dataGridViewWriteAssemblies.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewWriteAssemblies.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewWriteAssemblies.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewWriteAssemblies.Name = "dataGridViewWriteAssemblies";
            // 
            // buttonSetGlobalSafeMode
            // 
            this.buttonSetGlobalSafeMode.Location = new System.Drawing.Point(162, 6);
            this.buttonSetGlobalSafeMode.Size = new System.Drawing.Size(150, 26);
            this.buttonSetGlobalSafeMode.Name = "buttonSetGlobalSafeMode";
            this.buttonSetGlobalSafeMode.Text = "Set Global Safe Mode";
            this.buttonSetGlobalSafeMode.Click += new System.EventHandler(this.buttonSetGlobalSafeMode_Click);
            // 
            // comboBoxGlobalSafeMode
            // 
            this.comboBoxGlobalSafeMode.Items.AddRange(new object[] {
            "EtherCAT",
            "DNET",
            "Local"});
            this.comboBoxGlobalSafeMode.Location = new System.Drawing.Point(318, 6);
            this.comboBoxGlobalSafeMode.Size = new System.Drawing.Size(150, 22);
            this.comboBoxGlobalSafeMode.Name = "comboBoxGlobalSafeMode";
            // 
            // comboBox6
            // 
            this.comboBox6.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40"});
            this.comboBox6.Location = new System.Drawing.Point(474, 6);
            this.comboBox6.Size = new System.Drawing.Size(150, 22);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Text = "1";
            this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_SelectedIndexChanged);
            this.comboBox6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox6_KeyDown);
            // 
            // buttonWriteLoopTuner
            // 
            this.buttonWriteLoopTuner.Location = new System.Drawing.Point(630, 6);
            this.buttonWriteLoopTuner.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteLoopTuner.Name = "buttonWriteLoopTuner";
            this.buttonWriteLoopTuner.Text = "Write Loop Tuner";
            this.buttonWriteLoopTuner.Click += new System.EventHandler(this.buttonWriteLoopTuner_Click);
            // 
            // tabControl4
            // 
            this.tabControl4.Controls.Add(this.tabPage2);
            this.tabControl4.Controls.Add(this.tabPage3);
            this.tabControl4.Controls.Add(this.tabPage4);
            this.tabControl4.Controls.Add(this.tabPage5);
            this.tabControl4.Controls.Add(this.tabPage6);
            this.tabControl4.Location = new System.Drawing.Point(6, 380);
            this.tabControl4.Size = new System.Drawing.Size(1238, 400);
            this.tabControl4.Name = "tabControl4";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.chartLineHeatPvSp);
            this.tabPage2.Size = new System.Drawing.Size(1272, 770);
            this.tabPage2.AutoScroll = true;
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Sp Pv";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.chartLineHeatCurrent);
            this.tabPage3.Size = new System.Drawing.Size(1272, 770);
            this.tabPage3.AutoScroll = true;
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Current";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.chartLineHeatResistance);
            this.tabPage4.Size = new System.Drawing.Size(1272, 770);
            this.tabPage4.AutoScroll = true;
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Resistance";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.chartLineHeatShift);
            this.tabPage5.Size = new System.Drawing.Size(1272, 770);
            this.tabPage5.AutoScroll = true;
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Resistance Shift";
            // 
            // chartLineHeatCurrent
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea15 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea15.Name = "ChartArea1";
            this.chartLineHeatCurrent.ChartAreas.Add(chartArea15);
            System.Windows.Forms.DataVisualization.Charting.Series series11 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series11.ChartArea = "ChartArea1";
            series11.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series11.Name = "Current";
            this.chartLineHeatCurrent.Series.Add(series11);
            System.Windows.Forms.DataVisualization.Charting.Series series12 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series12.ChartArea = "ChartArea1";
            series12.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series12.Name = "Baseline";
            this.chartLineHeatCurrent.Series.Add(series12);
            System.Windows.Forms.DataVisualization.Charting.Series series13 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series13.ChartArea = "ChartArea1";
            series13.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series13.Name = "High Limit";
            this.chartLineHeatCurrent.Series.Add(series13);
            System.Windows.Forms.DataVisualization.Charting.Series series14 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series14.ChartArea = "ChartArea1";
            series14.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series14.Name = "Low Limit";
            this.chartLineHeatCurrent.Series.Add(series14);
            this.chartLineHeatCurrent.Size = new System.Drawing.Size(1240, 700);
            this.chartLineHeatCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLineHeatCurrent.Name = "chartLineHeatCurrent";
            // 
            // chartLineHeatResistance
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea16 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea16.Name = "ChartArea1";
            this.chartLineHeatResistance.ChartAreas.Add(chartArea16);
            System.Windows.Forms.DataVisualization.Charting.Series series15 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series15.ChartArea = "ChartArea1";
            series15.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series15.Name = "Resistance";
            this.chartLineHeatResistance.Series.Add(series15);
            System.Windows.Forms.DataVisualization.Charting.Series series16 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series16.ChartArea = "ChartArea1";
            series16.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series16.Name = "Expected";
            this.chartLineHeatResistance.Series.Add(series16);
            System.Windows.Forms.DataVisualization.Charting.Series series17 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series17.ChartArea = "ChartArea1";
            series17.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series17.Name = "High Limit";
            this.chartLineHeatResistance.Series.Add(series17);
            System.Windows.Forms.DataVisualization.Charting.Series series18 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series18.ChartArea = "ChartArea1";
            series18.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series18.Name = "Low Limit";
            this.chartLineHeatResistance.Series.Add(series18);
            this.chartLineHeatResistance.Size = new System.Drawing.Size(1240, 700);
            this.chartLineHeatResistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLineHeatResistance.Name = "chartLineHeatResistance";
            // 
            // chartLineHeatShift
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea17 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea17.Name = "ChartArea1";
            this.chartLineHeatShift.ChartAreas.Add(chartArea17);
            System.Windows.Forms.DataVisualization.Charting.Series series19 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series19.ChartArea = "ChartArea1";
            series19.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series19.Name = "Resistance";
            this.chartLineHeatShift.Series.Add(series19);
            System.Windows.Forms.DataVisualization.Charting.Series series20 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series20.ChartArea = "ChartArea1";
            series20.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series20.Name = "Baseline";
            this.chartLineHeatShift.Series.Add(series20);
            System.Windows.Forms.DataVisualization.Charting.Series series21 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series21.ChartArea = "ChartArea1";
            series21.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series21.Name = "High Limit";
            this.chartLineHeatShift.Series.Add(series21);
            System.Windows.Forms.DataVisualization.Charting.Series series22 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series22.ChartArea = "ChartArea1";
            series22.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series22.Name = "Low Limit";
            this.chartLineHeatShift.Series.Add(series22);
            this.chartLineHeatShift.Size = new System.Drawing.Size(1240, 700);
            this.chartLineHeatShift.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLineHeatShift.Name = "chartLineHeatShift";
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.chartLineHeatLeakage);
            this.tabPage6.Size = new System.Drawing.Size(1272, 770);
            this.tabPage6.AutoScroll = true;
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "Leakage";
            // 
            // chartLineHeatLeakage
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea18 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea18.Name = "ChartArea1";
            this.chartLineHeatLeakage.ChartAreas.Add(chartArea18);
            System.Windows.Forms.DataVisualization.Charting.Series series23 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series23.ChartArea = "ChartArea1";
            series23.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series23.Name = "Leakage";
            this.chartLineHeatLeakage.Series.Add(series23);
            System.Windows.Forms.DataVisualization.Charting.Series series24 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series24.ChartArea = "ChartArea1";
            series24.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series24.Name = "Baseline";
            this.chartLineHeatLeakage.Series.Add(series24);
            System.Windows.Forms.DataVisualization.Charting.Series series25 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series25.ChartArea = "ChartArea1";
            series25.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series25.Name = "High Limit";
            this.chartLineHeatLeakage.Series.Add(series25);
            System.Windows.Forms.DataVisualization.Charting.Series series26 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series26.ChartArea = "ChartArea1";
            series26.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series26.Name = "Low Limit";
            this.chartLineHeatLeakage.Series.Add(series26);
            this.chartLineHeatLeakage.Size = new System.Drawing.Size(1240, 700);
            this.chartLineHeatLeakage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLineHeatLeakage.Name = "chartLineHeatLeakage";
            // 
            // checkBoxCompareReadOnly
            // 
            this.checkBoxCompareReadOnly.Location = new System.Drawing.Point(630, 6);
            this.checkBoxCompareReadOnly.Size = new System.Drawing.Size(200, 22);
            this.checkBoxCompareReadOnly.Name = "checkBoxCompareReadOnly";
            this.checkBoxCompareReadOnly.Text = "Compare Read Only";
            // 
            // textBoxXOrigin
            // 
            this.textBoxXOrigin.Location = new System.Drawing.Point(630, 38);
            this.textBoxXOrigin.Size = new System.Drawing.Size(140, 22);
            this.textBoxXOrigin.Name = "textBoxXOrigin";
            this.textBoxXOrigin.Text = "0";
            this.textBoxXOrigin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxXOrigin_KeyPress);
            // 
            // buttonDecMinTime
            // 
            this.buttonDecMinTime.Location = new System.Drawing.Point(776, 38);
            this.buttonDecMinTime.Size = new System.Drawing.Size(150, 26);
            this.buttonDecMinTime.Name = "buttonDecMinTime";
            this.buttonDecMinTime.Text = "Dec Min Time";
            this.buttonDecMinTime.Click += new System.EventHandler(this.buttonDecMinTime_Click);
            // 
            // buttonRefreshMappingData
            // 
            this.buttonRefreshMappingData.Location = new System.Drawing.Point(826, 6);
            this.buttonRefreshMappingData.Size = new System.Drawing.Size(150, 26);
            this.buttonRefreshMappingData.Name = "buttonRefreshMappingData";
            this.buttonRefreshMappingData.Text = "Refresh Mapping Data";
            this.buttonRefreshMappingData.Click += new System.EventHandler(this.buttonRefreshMappingData_Click);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(786, 6);
            this.button14.Size = new System.Drawing.Size(150, 26);
            this.button14.Name = "button14";
            this.button14.Text = "Toggle Rmz Mode";
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // textBoxRmzMode
            // 
            this.textBoxRmzMode.ReadOnly = true;
            this.textBoxRmzMode.Location = new System.Drawing.Point(942, 6);
            this.textBoxRmzMode.Size = new System.Drawing.Size(140, 22);
            this.textBoxRmzMode.Name = "textBoxRmzMode";
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(1088, 6);
            this.button13.Size = new System.Drawing.Size(150, 26);
            this.button13.Name = "button13";
            this.button13.Text = "Read Rmz Mode";
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // tabPageLoopView
            // 
            this.tabPageLoopView.Controls.Add(this.splitContainer1);
            this.tabPageLoopView.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLoopView.AutoScroll = true;
            this.tabPageLoopView.Name = "tabPageLoopView";
            this.tabPageLoopView.Text = "Loop View";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel39);
            this.splitContainer1.Panel2.Controls.Add(this.panel38);
            this.splitContainer1.Panel2.Controls.Add(this.panelLoopViewSensor);
            this.splitContainer1.Panel2.Controls.Add(this.panel59);
            this.splitContainer1.Panel2.Controls.Add(this.panel29);
            this.splitContainer1.Panel2.Controls.Add(this.label57);
            this.splitContainer1.Panel2.Controls.Add(this.panel37);
            this.splitContainer1.Panel2.Controls.Add(this.panel152);
            this.splitContainer1.Panel2.Controls.Add(this.panel156);
            this.splitContainer1.Size = new System.Drawing.Size(1240, 700);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // panel39
            // 
            this.panel39.Controls.Add(this.pictureBoxDigHeat);
            this.panel39.Location = new System.Drawing.Point(6, 386);
            this.panel39.Size = new System.Drawing.Size(115, 155);
            this.panel39.Name = "panel39";
            // 
            // pictureBoxDigHeat
            // 
            this.pictureBoxDigHeat.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxDigHeat.Size = new System.Drawing.Size(110, 150);
            this.pictureBoxDigHeat.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDigHeat.Name = "pictureBoxDigHeat";
            // 
            // panel38
            // 
            this.panel38.Controls.Add(this.pictureBoxRmz);
            this.panel38.Location = new System.Drawing.Point(600, 296);
            this.panel38.Size = new System.Drawing.Size(115, 155);
            this.panel38.Name = "panel38";
            // 
            // pictureBoxRmz
            // 
            this.pictureBoxRmz.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxRmz.Size = new System.Drawing.Size(110, 150);
            this.pictureBoxRmz.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxRmz.Image = global::Talvevan.Properties.Resources.RMZ;
            this.pictureBoxRmz.Name = "pictureBoxRmz";
            // 
            // panelLoopViewSensor
            // 
            this.panelLoopViewSensor.Controls.Add(this.labelSensorInputDevice);
            this.panelLoopViewSensor.Controls.Add(this.pictureBoxLoopViewSensor);
            this.panelLoopViewSensor.Controls.Add(this.dataGridViewLoopViewSensor);
            this.panelLoopViewSensor.Location = new System.Drawing.Point(6, 6);
            this.panelLoopViewSensor.Size = new System.Drawing.Size(335, 185);
            this.panelLoopViewSensor.Name = "panelLoopViewSensor";
            // 
            // labelSensorInputDevice
            // 
            this.labelSensorInputDevice.Location = new System.Drawing.Point(0, 0);
            this.labelSensorInputDevice.Size = new System.Drawing.Size(100, 20);
            this.labelSensorInputDevice.Name = "labelSensorInputDevice";
            this.labelSensorInputDevice.Text = "Sensor Input Device";
            this.labelSensorInputDevice.AutoSize = true;
            this.labelSensorInputDevice.Click += new System.EventHandler(this.labelSensorInputDevice_Click);
            // 
            // pictureBoxLoopViewSensor
            // 
            this.pictureBoxLoopViewSensor.Location = new System.Drawing.Point(220, 0);
            this.pictureBoxLoopViewSensor.Size = new System.Drawing.Size(110, 150);
            this.pictureBoxLoopViewSensor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLoopViewSensor.Name = "pictureBoxLoopViewSensor";
            // 
            // dataGridViewLoopViewSensor
            // 
            this.dataGridViewLoopViewSensor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Label" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" }});
            this.dataGridViewLoopViewSensor.AllowUserToAddRows = false;
            this.dataGridViewLoopViewSensor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLoopViewSensor.Location = new System.Drawing.Point(0, 20);
            this.dataGridViewLoopViewSensor.Size = new System.Drawing.Size(215, 160);
            this.dataGridViewLoopViewSensor.Name = "dataGridViewLoopViewSensor";
            // 
            // panel59
            // 
            this.panel59.Controls.Add(this.pictureBoxDigCool);
            this.panel59.Location = new System.Drawing.Point(760, 6);
            this.panel59.Size = new System.Drawing.Size(115, 155);
            this.panel59.Name = "panel59";
            // 
            // pictureBoxDigCool
            // 
            this.pictureBoxDigCool.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxDigCool.Size = new System.Drawing.Size(110, 150);
            this.pictureBoxDigCool.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDigCool.Name = "pictureBoxDigCool";
            // 
            // panel29
            // 
            this.panel29.Controls.Add(this.pictureBoxLoopViewCt);
            this.panel29.Controls.Add(this.label54);
            this.panel29.Controls.Add(this.dataGridViewLoopViewCt);
            this.panel29.Location = new System.Drawing.Point(6, 196);
            this.panel29.Size = new System.Drawing.Size(335, 185);
            this.panel29.Name = "panel29";
            // 
            // pictureBoxLoopViewCt
            // 
            this.pictureBoxLoopViewCt.Location = new System.Drawing.Point(220, 0);
            this.pictureBoxLoopViewCt.Size = new System.Drawing.Size(110, 150);
            this.pictureBoxLoopViewCt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLoopViewCt.Name = "pictureBoxLoopViewCt";
            // 
            // label54
            // 
            this.label54.Location = new System.Drawing.Point(0, 0);
            this.label54.Size = new System.Drawing.Size(100, 20);
            this.label54.Name = "label54";
            this.label54.Text = "Current Sense";
            this.label54.AutoSize = true;
            this.label54.Click += new System.EventHandler(this.label54_Click);
            // 
            // dataGridViewLoopViewCt
            // 
            this.dataGridViewLoopViewCt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Label" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" }});
            this.dataGridViewLoopViewCt.AllowUserToAddRows = false;
            this.dataGridViewLoopViewCt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLoopViewCt.Location = new System.Drawing.Point(0, 20);
            this.dataGridViewLoopViewCt.Size = new System.Drawing.Size(215, 160);
            this.dataGridViewLoopViewCt.Name = "dataGridViewLoopViewCt";
            // 
            // label57
            // 
            this.label57.Location = new System.Drawing.Point(600, 456);
            this.label57.Size = new System.Drawing.Size(150, 20);
            this.label57.Name = "label57";
            this.label57.Text = "Blue: sensor\r\nGreen: current sense\r\nRed: digital heat\r\nOrange: limit";
            this.label57.AutoSize = true;
            this.label57.Click += new System.EventHandler(this.label57_Click);
            // 
            // panel37
            // 
            this.panel37.Controls.Add(this.pictureBoxHeatAnalogOutput);
            this.panel37.Location = new System.Drawing.Point(760, 166);
            this.panel37.Size = new System.Drawing.Size(115, 155);
            this.panel37.Name = "panel37";
            // 
            // pictureBoxHeatAnalogOutput
            // 
            this.pictureBoxHeatAnalogOutput.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxHeatAnalogOutput.Size = new System.Drawing.Size(110, 150);
            this.pictureBoxHeatAnalogOutput.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxHeatAnalogOutput.Name = "pictureBoxHeatAnalogOutput";
            // 
            // listBoxDevices
            // 
            this.listBoxDevices.Location = new System.Drawing.Point(622, 786);
            this.listBoxDevices.Size = new System.Drawing.Size(610, 330);
            this.listBoxDevices.Name = "listBoxDevices";
            this.listBoxDevices.SelectedIndexChanged += new System.EventHandler(this.listBoxDevices_SelectedIndexChanged);
            // 
            // labelFileVersion
            // 
            this.labelFileVersion.Location = new System.Drawing.Point(312, 6);
            this.labelFileVersion.Size = new System.Drawing.Size(150, 20);
            this.labelFileVersion.Name = "labelFileVersion";
            this.labelFileVersion.Text = "File Version";
            this.labelFileVersion.AutoSize = true;
            // 
            // labelFlashDeviceDetails
            // 
            this.labelFlashDeviceDetails.Location = new System.Drawing.Point(468, 6);
            this.labelFlashDeviceDetails.Size = new System.Drawing.Size(150, 20);
            this.labelFlashDeviceDetails.Name = "labelFlashDeviceDetails";
            this.labelFlashDeviceDetails.Text = "Flash Device Details";
            this.labelFlashDeviceDetails.AutoSize = true;
            // 
            // buttonSelectFlashFile
            // 
            this.buttonSelectFlashFile.Location = new System.Drawing.Point(624, 6);
            this.buttonSelectFlashFile.Size = new System.Drawing.Size(150, 26);
            this.buttonSelectFlashFile.Name = "buttonSelectFlashFile";
            this.buttonSelectFlashFile.Text = "Select Flash File";
            this.buttonSelectFlashFile.Click += new System.EventHandler(this.buttonSelectFlashFile_Click);
            // 
            // textBoxFlashFile
            // 
            this.textBoxFlashFile.Location = new System.Drawing.Point(780, 6);
            this.textBoxFlashFile.Size = new System.Drawing.Size(140, 22);
            this.textBoxFlashFile.Name = "textBoxFlashFile";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(926, 6);
            this.button7.Size = new System.Drawing.Size(150, 26);
            this.button7.Name = "button7";
            this.button7.Text = "Flashload";
            this.button7.Click += new System.EventHandler(this.button7_Click_1);
            // 
            // label64
            // 
            this.label64.Location = new System.Drawing.Point(1082, 6);
            this.label64.Size = new System.Drawing.Size(150, 20);
            this.label64.Name = "label64";
            this.label64.Text = "Flash Status";
            this.label64.AutoSize = true;
            this.label64.Click += new System.EventHandler(this.label64_Click);
            // 
            // listBoxFlashStatus
            // 
            this.listBoxFlashStatus.Location = new System.Drawing.Point(622, 76);
            this.listBoxFlashStatus.Size = new System.Drawing.Size(610, 330);
            this.listBoxFlashStatus.Name = "listBoxFlashStatus";
            // 
            // tabPagePedestal
            // 
            this.tabPagePedestal.Controls.Add(this.tabControl5);
            this.tabPagePedestal.Controls.Add(this.textBoxIxvaTixZone);
            this.tabPagePedestal.Controls.Add(this.tabControl9);
            this.tabPagePedestal.Size = new System.Drawing.Size(1272, 770);
            this.tabPagePedestal.AutoScroll = true;
            this.tabPagePedestal.Name = "tabPagePedestal";
            this.tabPagePedestal.Text = "Pedestal";
            // 
            // tabControl5
            // 
            this.tabControl5.Controls.Add(this.tabManage);
            this.tabControl5.Controls.Add(this.tabPrints);
            this.tabControl5.Controls.Add(this.tabPageLimiting);
            this.tabControl5.Controls.Add(this.tabPageRtoT);
            this.tabControl5.Controls.Add(this.tabPagePedSources);
            this.tabControl5.Controls.Add(this.tabPageATS);
            this.tabControl5.Controls.Add(this.tabCalIxvaTix);
            this.tabControl5.Controls.Add(this.tabProtection);
            this.tabControl5.Controls.Add(this.tabPageMetrology);
            this.tabControl5.Location = new System.Drawing.Point(6, 44);
            this.tabControl5.Size = new System.Drawing.Size(1238, 400);
            this.tabControl5.Name = "tabControl5";
            // 
            // tabManage
            // 
            this.tabManage.Controls.Add(this.chartPedLiveChart);
            this.tabManage.Controls.Add(this.buttonPedestalStart);
            this.tabManage.Controls.Add(this.textBoxPGChartMax);
            this.tabManage.Controls.Add(this.button26);
            this.tabManage.Controls.Add(this.button27);
            this.tabManage.Controls.Add(this.textBoxPGChartMin);
            this.tabManage.Controls.Add(this.button28);
            this.tabManage.Controls.Add(this.button29);
            this.tabManage.Controls.Add(this.button30);
            this.tabManage.Controls.Add(this.textBoxPGChartTime);
            this.tabManage.Controls.Add(this.button31);
            this.tabManage.Controls.Add(this.button32);
            this.tabManage.Controls.Add(this.buttonWriteNewPedestal);
            this.tabManage.Controls.Add(this.dataGridViewPedLive);
            this.tabManage.Controls.Add(this.checkBoxDataLogIxvaTix);
            this.tabManage.Size = new System.Drawing.Size(1272, 770);
            this.tabManage.AutoScroll = true;
            this.tabManage.Name = "tabManage";
            this.tabManage.Text = "Manage";
            // 
            // tabPrints
            // 
            this.tabPrints.Controls.Add(this.tabControl6);
            this.tabPrints.Size = new System.Drawing.Size(1272, 770);
            this.tabPrints.AutoScroll = true;
            this.tabPrints.Name = "tabPrints";
            this.tabPrints.Text = "Prints";
            // 
            // chartPedLiveChart
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea19 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea19.Name = "ChartArea1";
            this.chartPedLiveChart.ChartAreas.Add(chartArea19);
            this.chartPedLiveChart.Location = new System.Drawing.Point(6, 76);
            this.chartPedLiveChart.Size = new System.Drawing.Size(610, 330);
            this.chartPedLiveChart.Name = "chartPedLiveChart";
            // 
            // buttonPedestalStart
            // 
            this.buttonPedestalStart.Location = new System.Drawing.Point(6, 6);
            this.buttonPedestalStart.Size = new System.Drawing.Size(150, 26);
            this.buttonPedestalStart.Name = "buttonPedestalStart";
            this.buttonPedestalStart.Text = "Pedestal Start";
            this.buttonPedestalStart.Click += new System.EventHandler(this.buttonPedestalStart_Click);
            // 
            // textBoxPGChartMax
            // 
            this.textBoxPGChartMax.Location = new System.Drawing.Point(162, 6);
            this.textBoxPGChartMax.Size = new System.Drawing.Size(140, 22);
            this.textBoxPGChartMax.Name = "textBoxPGChartMax";
            this.textBoxPGChartMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPGChartMax_KeyPress);
            // 
            // button26
            // 
            this.button26.Location = new System.Drawing.Point(308, 6);
            this.button26.Size = new System.Drawing.Size(150, 26);
            this.button26.Name = "button26";
            this.button26.Text = "Chart Max Plus";
            this.button26.Click += new System.EventHandler(this.button26_Click);
            // 
            // button27
            // 
            this.button27.Location = new System.Drawing.Point(464, 6);
            this.button27.Size = new System.Drawing.Size(150, 26);
            this.button27.Name = "button27";
            this.button27.Text = "Chart Max Minus";
            this.button27.Click += new System.EventHandler(this.button27_Click);
            // 
            // textBoxPGChartMin
            // 
            this.textBoxPGChartMin.Location = new System.Drawing.Point(620, 6);
            this.textBoxPGChartMin.Size = new System.Drawing.Size(140, 22);
            this.textBoxPGChartMin.Name = "textBoxPGChartMin";
            this.textBoxPGChartMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPGChartMmin_KeyPress);
            // 
            // button28
            // 
            this.button28.Location = new System.Drawing.Point(766, 6);
            this.button28.Size = new System.Drawing.Size(150, 26);
            this.button28.Name = "button28";
            this.button28.Text = "Chart Min Plus";
            this.button28.Click += new System.EventHandler(this.button28_Click);
            // 
            // button29
            // 
            this.button29.Location = new System.Drawing.Point(922, 6);
            this.button29.Size = new System.Drawing.Size(150, 26);
            this.button29.Name = "button29";
            this.button29.Text = "Chart Min Minus";
            this.button29.Click += new System.EventHandler(this.button29_Click);
            // 
            // button30
            // 
            this.button30.Location = new System.Drawing.Point(1078, 6);
            this.button30.Size = new System.Drawing.Size(150, 26);
            this.button30.Name = "button30";
            this.button30.Text = "Time Origin Minus";
            this.button30.Click += new System.EventHandler(this.button30_Click);
            // 
            // textBoxPGChartTime
            // 
            this.textBoxPGChartTime.Location = new System.Drawing.Point(6, 38);
            this.textBoxPGChartTime.Size = new System.Drawing.Size(140, 22);
            this.textBoxPGChartTime.Name = "textBoxPGChartTime";
            this.textBoxPGChartTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPGChartTime_KeyPress);
            // 
            // button31
            // 
            this.button31.Location = new System.Drawing.Point(152, 38);
            this.button31.Size = new System.Drawing.Size(150, 26);
            this.button31.Name = "button31";
            this.button31.Text = "Zero Chart Origin";
            this.button31.Click += new System.EventHandler(this.button31_Click);
            // 
            // button32
            // 
            this.button32.Location = new System.Drawing.Point(308, 38);
            this.button32.Size = new System.Drawing.Size(150, 26);
            this.button32.Name = "button32";
            this.button32.Text = "Time Origin Plus";
            this.button32.Click += new System.EventHandler(this.button32_Click);
            // 
            // buttonWriteNewPedestal
            // 
            this.buttonWriteNewPedestal.Location = new System.Drawing.Point(464, 38);
            this.buttonWriteNewPedestal.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteNewPedestal.Name = "buttonWriteNewPedestal";
            this.buttonWriteNewPedestal.Text = "Write New Pedestal";
            this.buttonWriteNewPedestal.Click += new System.EventHandler(this.buttonWriteNewPedestal_Click);
            // 
            // dataGridViewPedLive
            // 
            this.dataGridViewPedLive.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Item" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Zone 1 value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Zone 2 value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "New value zone 1" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "New value zone 2" },
            new System.Windows.Forms.DataGridViewCheckBoxColumn() { Name = "Column7", HeaderText = "Show" }});
            this.dataGridViewPedLive.AllowUserToAddRows = false;
            this.dataGridViewPedLive.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedLive.Location = new System.Drawing.Point(622, 76);
            this.dataGridViewPedLive.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPedLive.Name = "dataGridViewPedLive";
            // 
            // tabPageLimiting
            // 
            this.tabPageLimiting.Controls.Add(this.chartCurrentLimiting);
            this.tabPageLimiting.Controls.Add(this.buttonWriteEffortLimit);
            this.tabPageLimiting.Controls.Add(this.dataGridViewPedLimiting);
            this.tabPageLimiting.Controls.Add(this.chartPowerDelivered);
            this.tabPageLimiting.Controls.Add(this.chartVoltageLimiting);
            this.tabPageLimiting.Controls.Add(this.chartSlewing);
            this.tabPageLimiting.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLimiting.AutoScroll = true;
            this.tabPageLimiting.Name = "tabPageLimiting";
            this.tabPageLimiting.Text = "Limiting";
            // 
            // chartCurrentLimiting
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea20 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea20.Name = "ChartArea1";
            this.chartCurrentLimiting.ChartAreas.Add(chartArea20);
            this.chartCurrentLimiting.Location = new System.Drawing.Point(6, 44);
            this.chartCurrentLimiting.Size = new System.Drawing.Size(610, 330);
            this.chartCurrentLimiting.Name = "chartCurrentLimiting";
            // 
            // buttonWriteEffortLimit
            // 
            this.buttonWriteEffortLimit.Location = new System.Drawing.Point(6, 6);
            this.buttonWriteEffortLimit.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteEffortLimit.Name = "buttonWriteEffortLimit";
            this.buttonWriteEffortLimit.Text = "Write Effort Limit";
            this.buttonWriteEffortLimit.Click += new System.EventHandler(this.buttonWriteEffortLimit_Click);
            // 
            // dataGridViewPedLimiting
            // 
            this.dataGridViewPedLimiting.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Item" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Inner" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Outer" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "NewInner" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "NewOuter" }});
            this.dataGridViewPedLimiting.AllowUserToAddRows = false;
            this.dataGridViewPedLimiting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedLimiting.Location = new System.Drawing.Point(622, 44);
            this.dataGridViewPedLimiting.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPedLimiting.Name = "dataGridViewPedLimiting";
            // 
            // tabPageRtoT
            // 
            this.tabPageRtoT.Controls.Add(this.tabControlRtoTCharts);
            this.tabPageRtoT.Controls.Add(this.tabControlRtoTGrid);
            this.tabPageRtoT.Size = new System.Drawing.Size(1272, 770);
            this.tabPageRtoT.AutoScroll = true;
            this.tabPageRtoT.Name = "tabPageRtoT";
            this.tabPageRtoT.Text = "Rto T";
            // 
            // tabPagePedSources
            // 
            this.tabPagePedSources.Controls.Add(this.buttonWritePedSources);
            this.tabPagePedSources.Controls.Add(this.dataGridViewPedSources);
            this.tabPagePedSources.Controls.Add(this.button109);
            this.tabPagePedSources.Controls.Add(this.buttonInvokeTest);
            this.tabPagePedSources.Size = new System.Drawing.Size(1272, 770);
            this.tabPagePedSources.AutoScroll = true;
            this.tabPagePedSources.Name = "tabPagePedSources";
            this.tabPagePedSources.Text = "Ped Sources";
            // 
            // buttonWritePedSources
            // 
            this.buttonWritePedSources.Location = new System.Drawing.Point(6, 6);
            this.buttonWritePedSources.Size = new System.Drawing.Size(150, 26);
            this.buttonWritePedSources.Name = "buttonWritePedSources";
            this.buttonWritePedSources.Text = "Write Ped Sources";
            this.buttonWritePedSources.Click += new System.EventHandler(this.buttonWritePedSources_Click);
            // 
            // dataGridViewPedSources
            // 
            this.dataGridViewPedSources.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Item" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Location" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Error" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Selected" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Source" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Zone" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "Instance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column9", HeaderText = "NewSelection" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column10", HeaderText = "NewSource" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column11", HeaderText = "NewZone" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column12", HeaderText = "NewInstance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column13", HeaderText = "RemoteDevice" }});
            this.dataGridViewPedSources.AllowUserToAddRows = false;
            this.dataGridViewPedSources.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedSources.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewPedSources.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPedSources.Name = "dataGridViewPedSources";
            // 
            // tabPageATS
            // 
            this.tabPageATS.Controls.Add(this.chartPedATS);
            this.tabPageATS.Controls.Add(this.buttonAtsChartIncMax);
            this.tabPageATS.Controls.Add(this.buttonAtsChartDecMax);
            this.tabPageATS.Controls.Add(this.buttonAtsChartIncMin);
            this.tabPageATS.Controls.Add(this.buttonAtsChartDecMin);
            this.tabPageATS.Controls.Add(this.buttonAtsChartDecTime);
            this.tabPageATS.Controls.Add(this.buttonAtsChartZeroTime);
            this.tabPageATS.Controls.Add(this.buttonAtsChartIncTime);
            this.tabPageATS.Controls.Add(this.buttonPedAtsWrite);
            this.tabPageATS.Controls.Add(this.dataGridViewATS);
            this.tabPageATS.Size = new System.Drawing.Size(1272, 770);
            this.tabPageATS.AutoScroll = true;
            this.tabPageATS.Name = "tabPageATS";
            this.tabPageATS.Text = "ATS";
            // 
            // chartPedATS
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea21 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea21.Name = "ChartArea1";
            this.chartPedATS.ChartAreas.Add(chartArea21);
            this.chartPedATS.Location = new System.Drawing.Point(6, 44);
            this.chartPedATS.Size = new System.Drawing.Size(610, 330);
            this.chartPedATS.Name = "chartPedATS";
            // 
            // buttonAtsChartIncMax
            // 
            this.buttonAtsChartIncMax.Location = new System.Drawing.Point(6, 6);
            this.buttonAtsChartIncMax.Size = new System.Drawing.Size(150, 26);
            this.buttonAtsChartIncMax.Name = "buttonAtsChartIncMax";
            this.buttonAtsChartIncMax.Text = "Ats Chart Inc Max";
            this.buttonAtsChartIncMax.Click += new System.EventHandler(this.buttonAtsChartIncMax_Click);
            // 
            // buttonAtsChartDecMax
            // 
            this.buttonAtsChartDecMax.Location = new System.Drawing.Point(162, 6);
            this.buttonAtsChartDecMax.Size = new System.Drawing.Size(150, 26);
            this.buttonAtsChartDecMax.Name = "buttonAtsChartDecMax";
            this.buttonAtsChartDecMax.Text = "Ats Chart Dec Max";
            this.buttonAtsChartDecMax.Click += new System.EventHandler(this.buttonAtsChartDecMax_Click);
            // 
            // buttonAtsChartIncMin
            // 
            this.buttonAtsChartIncMin.Location = new System.Drawing.Point(318, 6);
            this.buttonAtsChartIncMin.Size = new System.Drawing.Size(150, 26);
            this.buttonAtsChartIncMin.Name = "buttonAtsChartIncMin";
            this.buttonAtsChartIncMin.Text = "Ats Chart Inc Min";
            this.buttonAtsChartIncMin.Click += new System.EventHandler(this.buttonAtsChartIncMin_Click);
            // 
            // buttonAtsChartDecMin
            // 
            this.buttonAtsChartDecMin.Location = new System.Drawing.Point(474, 6);
            this.buttonAtsChartDecMin.Size = new System.Drawing.Size(150, 26);
            this.buttonAtsChartDecMin.Name = "buttonAtsChartDecMin";
            this.buttonAtsChartDecMin.Text = "Ats Chart Dec Min";
            this.buttonAtsChartDecMin.Click += new System.EventHandler(this.buttonAtsChartDecMin_Click);
            // 
            // buttonAtsChartDecTime
            // 
            this.buttonAtsChartDecTime.Location = new System.Drawing.Point(630, 6);
            this.buttonAtsChartDecTime.Size = new System.Drawing.Size(150, 26);
            this.buttonAtsChartDecTime.Name = "buttonAtsChartDecTime";
            this.buttonAtsChartDecTime.Text = "Ats Chart Dec Time";
            this.buttonAtsChartDecTime.Click += new System.EventHandler(this.buttonAtsChartDecTime_Click);
            // 
            // buttonAtsChartZeroTime
            // 
            this.buttonAtsChartZeroTime.Location = new System.Drawing.Point(786, 6);
            this.buttonAtsChartZeroTime.Size = new System.Drawing.Size(150, 26);
            this.buttonAtsChartZeroTime.Name = "buttonAtsChartZeroTime";
            this.buttonAtsChartZeroTime.Text = "Ats Chart Zero Time";
            this.buttonAtsChartZeroTime.Click += new System.EventHandler(this.buttonAtsChartZeroTime_Click);
            // 
            // buttonAtsChartIncTime
            // 
            this.buttonAtsChartIncTime.Location = new System.Drawing.Point(942, 6);
            this.buttonAtsChartIncTime.Size = new System.Drawing.Size(150, 26);
            this.buttonAtsChartIncTime.Name = "buttonAtsChartIncTime";
            this.buttonAtsChartIncTime.Text = "Ats Chart Inc Time";
            this.buttonAtsChartIncTime.Click += new System.EventHandler(this.buttonAtsChartIncTime_Click);
            // 
            // buttonPedAtsWrite
            // 
            this.buttonPedAtsWrite.Location = new System.Drawing.Point(1098, 6);
            this.buttonPedAtsWrite.Size = new System.Drawing.Size(150, 26);
            this.buttonPedAtsWrite.Name = "buttonPedAtsWrite";
            this.buttonPedAtsWrite.Text = "Ped Ats Write";
            this.buttonPedAtsWrite.Click += new System.EventHandler(this.buttonPedAtsWrite_Click);
            // 
            // dataGridViewATS
            // 
            this.dataGridViewATS.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Inner" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Outer" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Units" }});
            this.dataGridViewATS.AllowUserToAddRows = false;
            this.dataGridViewATS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewATS.Location = new System.Drawing.Point(622, 44);
            this.dataGridViewATS.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewATS.Name = "dataGridViewATS";
            // 
            // dataGridViewPrint1
            // 
            this.dataGridViewPrint1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint1.AllowUserToAddRows = false;
            this.dataGridViewPrint1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint1.Location = new System.Drawing.Point(6, 76);
            this.dataGridViewPrint1.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint1.Name = "dataGridViewPrint1";
            // 
            // dataGridViewPrint2
            // 
            this.dataGridViewPrint2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2.AllowUserToAddRows = false;
            this.dataGridViewPrint2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2.Location = new System.Drawing.Point(622, 76);
            this.dataGridViewPrint2.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2.Name = "dataGridViewPrint2";
            // 
            // dataGridViewPrint3
            // 
            this.dataGridViewPrint3.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint3.AllowUserToAddRows = false;
            this.dataGridViewPrint3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint3.Location = new System.Drawing.Point(6, 412);
            this.dataGridViewPrint3.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint3.Name = "dataGridViewPrint3";
            // 
            // dataGridViewPrint4
            // 
            this.dataGridViewPrint4.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint4.AllowUserToAddRows = false;
            this.dataGridViewPrint4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint4.Location = new System.Drawing.Point(622, 412);
            this.dataGridViewPrint4.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint4.Name = "dataGridViewPrint4";
            // 
            // buttonPrint4
            // 
            this.buttonPrint4.Location = new System.Drawing.Point(6, 6);
            this.buttonPrint4.Size = new System.Drawing.Size(150, 26);
            this.buttonPrint4.Name = "buttonPrint4";
            this.buttonPrint4.Text = "Print4";
            this.buttonPrint4.Click += new System.EventHandler(this.buttonPrint4_Click);
            // 
            // buttonPrint3
            // 
            this.buttonPrint3.Location = new System.Drawing.Point(162, 6);
            this.buttonPrint3.Size = new System.Drawing.Size(150, 26);
            this.buttonPrint3.Name = "buttonPrint3";
            this.buttonPrint3.Text = "Print3";
            this.buttonPrint3.Click += new System.EventHandler(this.buttonPrint3_Click);
            // 
            // buttonPrint2
            // 
            this.buttonPrint2.Location = new System.Drawing.Point(318, 6);
            this.buttonPrint2.Size = new System.Drawing.Size(150, 26);
            this.buttonPrint2.Name = "buttonPrint2";
            this.buttonPrint2.Text = "Print2";
            this.buttonPrint2.Click += new System.EventHandler(this.buttonPrint2_Click);
            // 
            // buttonWritePrint1
            // 
            this.buttonWritePrint1.Location = new System.Drawing.Point(474, 6);
            this.buttonWritePrint1.Size = new System.Drawing.Size(150, 26);
            this.buttonWritePrint1.Name = "buttonWritePrint1";
            this.buttonWritePrint1.Text = "Write Print1";
            this.buttonWritePrint1.Click += new System.EventHandler(this.buttonWritePrint1_Click);
            // 
            // dataGridViewPrint5
            // 
            this.dataGridViewPrint5.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint5.AllowUserToAddRows = false;
            this.dataGridViewPrint5.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint5.Location = new System.Drawing.Point(6, 748);
            this.dataGridViewPrint5.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint5.Name = "dataGridViewPrint5";
            // 
            // buttonPrint5
            // 
            this.buttonPrint5.Location = new System.Drawing.Point(630, 6);
            this.buttonPrint5.Size = new System.Drawing.Size(150, 26);
            this.buttonPrint5.Name = "buttonPrint5";
            this.buttonPrint5.Text = "Print5";
            this.buttonPrint5.Click += new System.EventHandler(this.buttonPrint5_Click);
            // 
            // tabCalIxvaTix
            // 
            this.tabCalIxvaTix.Controls.Add(this.button51);
            this.tabCalIxvaTix.Controls.Add(this.dataGridViewPedCal);
            this.tabCalIxvaTix.Controls.Add(this.buttonCaptureHigh);
            this.tabCalIxvaTix.Controls.Add(this.buttonCaptureLow);
            this.tabCalIxvaTix.Controls.Add(this.buttonStartCapture);
            this.tabCalIxvaTix.Controls.Add(this.buttonStopCapture);
            this.tabCalIxvaTix.Controls.Add(this.buttonCalculate);
            this.tabCalIxvaTix.Controls.Add(this.buttonCommitCal);
            this.tabCalIxvaTix.Controls.Add(this.buttonEnableCalibration);
            this.tabCalIxvaTix.Controls.Add(this.button107);
            this.tabCalIxvaTix.Controls.Add(this.buttonCommitCal2);
            this.tabCalIxvaTix.Controls.Add(this.buttonCalculate2);
            this.tabCalIxvaTix.Controls.Add(this.buttonCalInstructions);
            this.tabCalIxvaTix.Size = new System.Drawing.Size(1272, 770);
            this.tabCalIxvaTix.AutoScroll = true;
            this.tabCalIxvaTix.Name = "tabCalIxvaTix";
            this.tabCalIxvaTix.Text = "Cal Ixva Tix";
            // 
            // button51
            // 
            this.button51.Location = new System.Drawing.Point(6, 6);
            this.button51.Size = new System.Drawing.Size(150, 26);
            this.button51.Name = "button51";
            this.button51.Text = "Write New Cal Grid";
            this.button51.Click += new System.EventHandler(this.button51_Click_1);
            // 
            // dataGridViewPedCal
            // 
            this.dataGridViewPedCal.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Channel 1" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Channel 2" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Channel 1 entry" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Channel 2 entry" }});
            this.dataGridViewPedCal.AllowUserToAddRows = false;
            this.dataGridViewPedCal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedCal.Location = new System.Drawing.Point(6, 76);
            this.dataGridViewPedCal.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPedCal.Name = "dataGridViewPedCal";
            // 
            // buttonCaptureHigh
            // 
            this.buttonCaptureHigh.Enabled = false;
            this.buttonCaptureHigh.Location = new System.Drawing.Point(162, 6);
            this.buttonCaptureHigh.Size = new System.Drawing.Size(150, 26);
            this.buttonCaptureHigh.Name = "buttonCaptureHigh";
            this.buttonCaptureHigh.Text = "Capture High";
            this.buttonCaptureHigh.Click += new System.EventHandler(this.button52_Click);
            // 
            // buttonCaptureLow
            // 
            this.buttonCaptureLow.Enabled = false;
            this.buttonCaptureLow.Location = new System.Drawing.Point(318, 6);
            this.buttonCaptureLow.Size = new System.Drawing.Size(150, 26);
            this.buttonCaptureLow.Name = "buttonCaptureLow";
            this.buttonCaptureLow.Text = "Capture Low";
            this.buttonCaptureLow.Click += new System.EventHandler(this.buttonCaptureLow_Click);
            // 
            // buttonStartCapture
            // 
            this.buttonStartCapture.Location = new System.Drawing.Point(474, 6);
            this.buttonStartCapture.Size = new System.Drawing.Size(150, 26);
            this.buttonStartCapture.Name = "buttonStartCapture";
            this.buttonStartCapture.Text = "Start Capture";
            this.buttonStartCapture.Click += new System.EventHandler(this.button52_Click_1);
            // 
            // buttonStopCapture
            // 
            this.buttonStopCapture.Location = new System.Drawing.Point(630, 6);
            this.buttonStopCapture.Size = new System.Drawing.Size(150, 26);
            this.buttonStopCapture.Name = "buttonStopCapture";
            this.buttonStopCapture.Text = "Stop Capture";
            this.buttonStopCapture.Click += new System.EventHandler(this.button53_Click);
            // 
            // buttonStartSeqCal
            // 
            this.buttonStartSeqCal.Location = new System.Drawing.Point(6, 6);
            this.buttonStartSeqCal.Size = new System.Drawing.Size(150, 26);
            this.buttonStartSeqCal.Name = "buttonStartSeqCal";
            this.buttonStartSeqCal.Text = "Start Seq Cal";
            this.buttonStartSeqCal.Click += new System.EventHandler(this.buttonStartSeqCal_Click);
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Enabled = false;
            this.buttonCalculate.Location = new System.Drawing.Point(786, 6);
            this.buttonCalculate.Size = new System.Drawing.Size(150, 26);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Text = "Calculate";
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // buttonCommitCal
            // 
            this.buttonCommitCal.Enabled = false;
            this.buttonCommitCal.Location = new System.Drawing.Point(942, 6);
            this.buttonCommitCal.Size = new System.Drawing.Size(150, 26);
            this.buttonCommitCal.Name = "buttonCommitCal";
            this.buttonCommitCal.Text = "Commit Cal";
            this.buttonCommitCal.Click += new System.EventHandler(this.buttonCommitCal_Click);
            // 
            // tabControlRtoTCharts
            // 
            this.tabControlRtoTCharts.Controls.Add(this.tabPageLiveDataInner);
            this.tabControlRtoTCharts.Controls.Add(this.tabPageCurve);
            this.tabControlRtoTCharts.Controls.Add(this.tabPageLiveDataOuter);
            this.tabControlRtoTCharts.Controls.Add(this.tabPageInnerOffset);
            this.tabControlRtoTCharts.Controls.Add(this.tabPageOuterOffset);
            this.tabControlRtoTCharts.Location = new System.Drawing.Point(6, 6);
            this.tabControlRtoTCharts.Size = new System.Drawing.Size(1238, 400);
            this.tabControlRtoTCharts.Name = "tabControlRtoTCharts";
            this.tabControlRtoTCharts.SelectedIndexChanged += new System.EventHandler(this.tabControlRtoTCharts_SelectedIndexChanged);
            // 
            // tabPageLiveDataInner
            // 
            this.tabPageLiveDataInner.Controls.Add(this.chartRtoTLive);
            this.tabPageLiveDataInner.Controls.Add(this.buttonResetRtoT1);
            this.tabPageLiveDataInner.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLiveDataInner.AutoScroll = true;
            this.tabPageLiveDataInner.Name = "tabPageLiveDataInner";
            this.tabPageLiveDataInner.Text = "Live Data Inner";
            // 
            // tabPageCurve
            // 
            this.tabPageCurve.Controls.Add(this.chartRtoTCurve);
            this.tabPageCurve.Controls.Add(this.buttonLoadRtoTfromFile);
            this.tabPageCurve.Controls.Add(this.buttonSaveRtoTToFile);
            this.tabPageCurve.Size = new System.Drawing.Size(1272, 770);
            this.tabPageCurve.AutoScroll = true;
            this.tabPageCurve.Name = "tabPageCurve";
            this.tabPageCurve.Text = "Curve";
            // 
            // chartRtoTCurve
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea22 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea22.Name = "ChartArea1";
            this.chartRtoTCurve.ChartAreas.Add(chartArea22);
            this.chartRtoTCurve.Location = new System.Drawing.Point(6, 44);
            this.chartRtoTCurve.Size = new System.Drawing.Size(610, 330);
            this.chartRtoTCurve.Name = "chartRtoTCurve";
            // 
            // buttonLoadRtoTfromFile
            // 
            this.buttonLoadRtoTfromFile.Location = new System.Drawing.Point(6, 6);
            this.buttonLoadRtoTfromFile.Size = new System.Drawing.Size(150, 26);
            this.buttonLoadRtoTfromFile.Name = "buttonLoadRtoTfromFile";
            this.buttonLoadRtoTfromFile.Text = "Load Rto Tfrom File";
            this.buttonLoadRtoTfromFile.Click += new System.EventHandler(this.buttonLoadRtoTfromFile_Click);
            // 
            // buttonSaveRtoTToFile
            // 
            this.buttonSaveRtoTToFile.Location = new System.Drawing.Point(162, 6);
            this.buttonSaveRtoTToFile.Size = new System.Drawing.Size(150, 26);
            this.buttonSaveRtoTToFile.Name = "buttonSaveRtoTToFile";
            this.buttonSaveRtoTToFile.Text = "Save Rto T To File";
            this.buttonSaveRtoTToFile.Click += new System.EventHandler(this.buttonSaveRtoTToFile_Click);
            // 
            // chartRtoTLive
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea23 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea23.Name = "ChartArea1";
            this.chartRtoTLive.ChartAreas.Add(chartArea23);
            this.chartRtoTLive.Location = new System.Drawing.Point(6, 44);
            this.chartRtoTLive.Size = new System.Drawing.Size(610, 330);
            this.chartRtoTLive.Name = "chartRtoTLive";
            // 
            // buttonResetRtoT1
            // 
            this.buttonResetRtoT1.Location = new System.Drawing.Point(6, 6);
            this.buttonResetRtoT1.Size = new System.Drawing.Size(150, 26);
            this.buttonResetRtoT1.Name = "buttonResetRtoT1";
            this.buttonResetRtoT1.Text = "Reset Rto T1";
            this.buttonResetRtoT1.Click += new System.EventHandler(this.button52_Click_2);
            // 
            // TreeViewFlashDevices
            // 
            this.TreeViewFlashDevices.Location = new System.Drawing.Point(6, 412);
            this.TreeViewFlashDevices.Size = new System.Drawing.Size(610, 330);
            this.TreeViewFlashDevices.Name = "TreeViewFlashDevices";
            // 
            // dataGridViewPrint6
            // 
            this.dataGridViewPrint6.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint6.AllowUserToAddRows = false;
            this.dataGridViewPrint6.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint6.Location = new System.Drawing.Point(622, 748);
            this.dataGridViewPrint6.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint6.Name = "dataGridViewPrint6";
            this.dataGridViewPrint6.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPrint6_CellContentClick);
            // 
            // dataGridViewPrint7
            // 
            this.dataGridViewPrint7.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint7.AllowUserToAddRows = false;
            this.dataGridViewPrint7.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint7.Location = new System.Drawing.Point(6, 1084);
            this.dataGridViewPrint7.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint7.Name = "dataGridViewPrint7";
            // 
            // dataGridViewPrint8
            // 
            this.dataGridViewPrint8.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint8.AllowUserToAddRows = false;
            this.dataGridViewPrint8.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint8.Location = new System.Drawing.Point(622, 1084);
            this.dataGridViewPrint8.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint8.Name = "dataGridViewPrint8";
            // 
            // buttonWritePrint6
            // 
            this.buttonWritePrint6.Location = new System.Drawing.Point(786, 6);
            this.buttonWritePrint6.Size = new System.Drawing.Size(150, 26);
            this.buttonWritePrint6.Name = "buttonWritePrint6";
            this.buttonWritePrint6.Text = "Write Print6";
            this.buttonWritePrint6.Click += new System.EventHandler(this.buttonWritePrint6_Click);
            // 
            // buttonWritePrint7
            // 
            this.buttonWritePrint7.Location = new System.Drawing.Point(942, 6);
            this.buttonWritePrint7.Size = new System.Drawing.Size(150, 26);
            this.buttonWritePrint7.Name = "buttonWritePrint7";
            this.buttonWritePrint7.Text = "Write Print7";
            this.buttonWritePrint7.Click += new System.EventHandler(this.buttonWritePrint7_Click);
            // 
            // buttonWritePrint8
            // 
            this.buttonWritePrint8.Location = new System.Drawing.Point(1098, 6);
            this.buttonWritePrint8.Size = new System.Drawing.Size(150, 26);
            this.buttonWritePrint8.Name = "buttonWritePrint8";
            this.buttonWritePrint8.Text = "Write Print8";
            this.buttonWritePrint8.Click += new System.EventHandler(this.buttonWritePrint8_Click);
            // 
            // tabPageRMT
            // 
            this.tabPageRMT.Controls.Add(this.tabControl7);
            this.tabPageRMT.Size = new System.Drawing.Size(1272, 770);
            this.tabPageRMT.AutoScroll = true;
            this.tabPageRMT.Name = "tabPageRMT";
            this.tabPageRMT.Text = "RMT";
            // 
            // tabControl7
            // 
            this.tabControl7.Controls.Add(this.tabPageManageBrick);
            this.tabControl7.Controls.Add(this.tabPageTuneBrick);
            this.tabControl7.Controls.Add(this.tabPageBrickATS);
            this.tabControl7.Controls.Add(this.tabPageBrickPowerDelivery);
            this.tabControl7.Controls.Add(this.tabPageBrickSources);
            this.tabControl7.Controls.Add(this.tabPageRtoTBrick);
            this.tabControl7.Controls.Add(this.tabPageBrickCalibration);
            this.tabControl7.Size = new System.Drawing.Size(1240, 700);
            this.tabControl7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl7.Name = "tabControl7";
            // 
            // tabPageManageBrick
            // 
            this.tabPageManageBrick.Controls.Add(this.button55);
            this.tabPageManageBrick.Size = new System.Drawing.Size(1272, 770);
            this.tabPageManageBrick.AutoScroll = true;
            this.tabPageManageBrick.Name = "tabPageManageBrick";
            this.tabPageManageBrick.Text = "Manage Brick";
            // 
            // button55
            // 
            this.button55.Location = new System.Drawing.Point(6, 6);
            this.button55.Size = new System.Drawing.Size(150, 26);
            this.button55.Name = "button55";
            this.button55.Text = "Not Used";
            this.button55.Click += new System.EventHandler(this.button55_Click);
            // 
            // tabPageTuneBrick
            // 
            this.tabPageTuneBrick.Size = new System.Drawing.Size(1272, 770);
            this.tabPageTuneBrick.AutoScroll = true;
            this.tabPageTuneBrick.Name = "tabPageTuneBrick";
            this.tabPageTuneBrick.Text = "Tune Brick";
            // 
            // tabPageBrickATS
            // 
            this.tabPageBrickATS.Size = new System.Drawing.Size(1272, 770);
            this.tabPageBrickATS.AutoScroll = true;
            this.tabPageBrickATS.Name = "tabPageBrickATS";
            this.tabPageBrickATS.Text = "Brick ATS";
            // 
            // tabPageBrickPowerDelivery
            // 
            this.tabPageBrickPowerDelivery.Size = new System.Drawing.Size(1272, 770);
            this.tabPageBrickPowerDelivery.AutoScroll = true;
            this.tabPageBrickPowerDelivery.Name = "tabPageBrickPowerDelivery";
            this.tabPageBrickPowerDelivery.Text = "Brick Power Delivery";
            // 
            // tabPageBrickSources
            // 
            this.tabPageBrickSources.Size = new System.Drawing.Size(1272, 770);
            this.tabPageBrickSources.AutoScroll = true;
            this.tabPageBrickSources.Name = "tabPageBrickSources";
            this.tabPageBrickSources.Text = "Brick Sources";
            // 
            // tabPageRtoTBrick
            // 
            this.tabPageRtoTBrick.Controls.Add(this.tabControl8);
            this.tabPageRtoTBrick.Size = new System.Drawing.Size(1272, 770);
            this.tabPageRtoTBrick.AutoScroll = true;
            this.tabPageRtoTBrick.Name = "tabPageRtoTBrick";
            this.tabPageRtoTBrick.Text = "Rto T Brick";
            // 
            // tabControl8
            // 
            this.tabControl8.Controls.Add(this.tabPage13);
            this.tabControl8.Controls.Add(this.tabPage14);
            this.tabControl8.Size = new System.Drawing.Size(1240, 700);
            this.tabControl8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl8.Name = "tabControl8";
            // 
            // tabPage13
            // 
            this.tabPage13.Size = new System.Drawing.Size(1272, 770);
            this.tabPage13.AutoScroll = true;
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Text = "Not Used";
            // 
            // tabPage14
            // 
            this.tabPage14.Size = new System.Drawing.Size(1272, 770);
            this.tabPage14.AutoScroll = true;
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Text = "Not Used";
            // 
            // tabPageBrickCalibration
            // 
            this.tabPageBrickCalibration.Size = new System.Drawing.Size(1272, 770);
            this.tabPageBrickCalibration.AutoScroll = true;
            this.tabPageBrickCalibration.Name = "tabPageBrickCalibration";
            this.tabPageBrickCalibration.Text = "Brick Calibration";
            // 
            // tabPageGatewayBuilder
            // 
            this.tabPageGatewayBuilder.Controls.Add(this.treeViewGatewayBuilder);
            this.tabPageGatewayBuilder.Controls.Add(this.dataGridViewGatewayBuilder);
            this.tabPageGatewayBuilder.Controls.Add(this.buttonLoadGatewayCSV);
            this.tabPageGatewayBuilder.Size = new System.Drawing.Size(1272, 770);
            this.tabPageGatewayBuilder.AutoScroll = true;
            this.tabPageGatewayBuilder.Name = "tabPageGatewayBuilder";
            this.tabPageGatewayBuilder.Text = "Gateway Builder";
            // 
            // treeViewGatewayBuilder
            // 
            this.treeViewGatewayBuilder.Location = new System.Drawing.Point(6, 44);
            this.treeViewGatewayBuilder.Size = new System.Drawing.Size(610, 330);
            this.treeViewGatewayBuilder.Name = "treeViewGatewayBuilder";
            // 
            // dataGridViewGatewayBuilder
            // 
            this.dataGridViewGatewayBuilder.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Register" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Bus" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Segment" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Zone" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Class" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Instance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Member" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "Unused by code" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column9", HeaderText = "Model" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column10", HeaderText = "Class name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column11", HeaderText = "Member/parameter name" }});
            this.dataGridViewGatewayBuilder.AllowUserToAddRows = false;
            this.dataGridViewGatewayBuilder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewGatewayBuilder.Location = new System.Drawing.Point(622, 44);
            this.dataGridViewGatewayBuilder.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewGatewayBuilder.Name = "dataGridViewGatewayBuilder";
            // 
            // buttonLoadGatewayCSV
            // 
            this.buttonLoadGatewayCSV.Location = new System.Drawing.Point(6, 6);
            this.buttonLoadGatewayCSV.Size = new System.Drawing.Size(150, 26);
            this.buttonLoadGatewayCSV.Name = "buttonLoadGatewayCSV";
            this.buttonLoadGatewayCSV.Text = "Load Gateway CSV";
            this.buttonLoadGatewayCSV.Click += new System.EventHandler(this.buttonLoadGatewayCSV_Click);
            // 
            // textBoxIxvaTixZone
            // 
            this.textBoxIxvaTixZone.Location = new System.Drawing.Point(6, 6);
            this.textBoxIxvaTixZone.Size = new System.Drawing.Size(140, 22);
            this.textBoxIxvaTixZone.Name = "textBoxIxvaTixZone";
            this.textBoxIxvaTixZone.Text = "2";
            this.textBoxIxvaTixZone.TextChanged += new System.EventHandler(this.textBoxIxvaTixZone_TextChanged);
            // 
            // tabControl9
            // 
            this.tabControl9.Controls.Add(this.tabPage7);
            this.tabControl9.Controls.Add(this.tabPage8);
            this.tabControl9.Controls.Add(this.tabPageAllZones);
            this.tabControl9.Controls.Add(this.tabSpScaling);
            this.tabControl9.Location = new System.Drawing.Point(6, 450);
            this.tabControl9.Size = new System.Drawing.Size(1238, 400);
            this.tabControl9.Name = "tabControl9";
            // 
            // tabPage7
            // 
            this.tabPage7.Size = new System.Drawing.Size(1272, 770);
            this.tabPage7.AutoScroll = true;
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Text = "Not Used";
            // 
            // tabPage8
            // 
            this.tabPage8.Size = new System.Drawing.Size(1272, 770);
            this.tabPage8.AutoScroll = true;
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Text = "Not Used";
            // 
            // chartPowerDelivered
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea24 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea24.Name = "ChartArea1";
            this.chartPowerDelivered.ChartAreas.Add(chartArea24);
            this.chartPowerDelivered.Location = new System.Drawing.Point(6, 380);
            this.chartPowerDelivered.Size = new System.Drawing.Size(610, 330);
            this.chartPowerDelivered.Name = "chartPowerDelivered";
            // 
            // tabPageAllZones
            // 
            this.tabPageAllZones.Controls.Add(this.chartIxvaTixAllZones);
            this.tabPageAllZones.Controls.Add(this.button106);
            this.tabPageAllZones.Controls.Add(this.buttonAllZonesMaxPlus);
            this.tabPageAllZones.Controls.Add(this.buttonAllZonesMaxMinus);
            this.tabPageAllZones.Controls.Add(this.buttonAllZonesMinPlus);
            this.tabPageAllZones.Controls.Add(this.buttonAllZonesMinMinus);
            this.tabPageAllZones.Controls.Add(this.dataGridViewIxvaTixAllZones);
            this.tabPageAllZones.Size = new System.Drawing.Size(1272, 770);
            this.tabPageAllZones.AutoScroll = true;
            this.tabPageAllZones.Name = "tabPageAllZones";
            this.tabPageAllZones.Text = "All Zones";
            // 
            // chartIxvaTixAllZones
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea25 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea25.Name = "ChartArea1";
            this.chartIxvaTixAllZones.ChartAreas.Add(chartArea25);
            this.chartIxvaTixAllZones.Location = new System.Drawing.Point(6, 44);
            this.chartIxvaTixAllZones.Size = new System.Drawing.Size(610, 330);
            this.chartIxvaTixAllZones.Name = "chartIxvaTixAllZones";
            // 
            // button106
            // 
            this.button106.Location = new System.Drawing.Point(6, 6);
            this.button106.Size = new System.Drawing.Size(150, 26);
            this.button106.Name = "button106";
            this.button106.Text = "Start";
            this.button106.Click += new System.EventHandler(this.button106_Click);
            // 
            // buttonAllZonesMaxPlus
            // 
            this.buttonAllZonesMaxPlus.Location = new System.Drawing.Point(162, 6);
            this.buttonAllZonesMaxPlus.Size = new System.Drawing.Size(150, 26);
            this.buttonAllZonesMaxPlus.Name = "buttonAllZonesMaxPlus";
            this.buttonAllZonesMaxPlus.Text = "All Zones Max Plus";
            this.buttonAllZonesMaxPlus.Click += new System.EventHandler(this.buttonAllZonesMaxPlus_Click);
            // 
            // buttonAllZonesMaxMinus
            // 
            this.buttonAllZonesMaxMinus.Location = new System.Drawing.Point(318, 6);
            this.buttonAllZonesMaxMinus.Size = new System.Drawing.Size(150, 26);
            this.buttonAllZonesMaxMinus.Name = "buttonAllZonesMaxMinus";
            this.buttonAllZonesMaxMinus.Text = "All Zones Max Minus";
            this.buttonAllZonesMaxMinus.Click += new System.EventHandler(this.buttonAllZonesMaxMinus_Click);
            // 
            // buttonAllZonesMinPlus
            // 
            this.buttonAllZonesMinPlus.Location = new System.Drawing.Point(474, 6);
            this.buttonAllZonesMinPlus.Size = new System.Drawing.Size(150, 26);
            this.buttonAllZonesMinPlus.Name = "buttonAllZonesMinPlus";
            this.buttonAllZonesMinPlus.Text = "All Zones Min Plus";
            this.buttonAllZonesMinPlus.Click += new System.EventHandler(this.buttonAllZonesMinPlus_Click);
            // 
            // buttonAllZonesMinMinus
            // 
            this.buttonAllZonesMinMinus.Location = new System.Drawing.Point(630, 6);
            this.buttonAllZonesMinMinus.Size = new System.Drawing.Size(150, 26);
            this.buttonAllZonesMinMinus.Name = "buttonAllZonesMinMinus";
            this.buttonAllZonesMinMinus.Text = "All Zones Min Minus";
            this.buttonAllZonesMinMinus.Click += new System.EventHandler(this.buttonAllZonesMinMinus_Click);
            // 
            // dataGridViewIxvaTixAllZones
            // 
            this.dataGridViewIxvaTixAllZones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name PV1/SP1/PV2/SP2" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" }});
            this.dataGridViewIxvaTixAllZones.AllowUserToAddRows = false;
            this.dataGridViewIxvaTixAllZones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewIxvaTixAllZones.Location = new System.Drawing.Point(622, 44);
            this.dataGridViewIxvaTixAllZones.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewIxvaTixAllZones.Name = "dataGridViewIxvaTixAllZones";
            // 
            // tabSpScaling
            // 
            this.tabSpScaling.Controls.Add(this.button114);
            this.tabSpScaling.Controls.Add(this.dataGridViewSpScaling);
            this.tabSpScaling.Controls.Add(this.tabControl10);
            this.tabSpScaling.Size = new System.Drawing.Size(1272, 770);
            this.tabSpScaling.AutoScroll = true;
            this.tabSpScaling.Name = "tabSpScaling";
            this.tabSpScaling.Text = "Sp Scaling";
            // 
            // button114
            // 
            this.button114.Location = new System.Drawing.Point(6, 6);
            this.button114.Size = new System.Drawing.Size(150, 26);
            this.button114.Name = "button114";
            this.button114.Text = "Write Sp Scaling";
            this.button114.Click += new System.EventHandler(this.button114_Click);
            // 
            // dataGridViewSpScaling
            // 
            this.dataGridViewSpScaling.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Step" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Temperature" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Zone 1 scale" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Zone 2 scale" }});
            this.dataGridViewSpScaling.AllowUserToAddRows = false;
            this.dataGridViewSpScaling.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSpScaling.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewSpScaling.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewSpScaling.Name = "dataGridViewSpScaling";
            // 
            // tabControl10
            // 
            this.tabControl10.Controls.Add(this.tabPage10);
            this.tabControl10.Controls.Add(this.tabPage9);
            this.tabControl10.Controls.Add(this.tabPage11);
            this.tabControl10.Location = new System.Drawing.Point(6, 380);
            this.tabControl10.Size = new System.Drawing.Size(1238, 400);
            this.tabControl10.Name = "tabControl10";
            // 
            // tabPage10
            // 
            this.tabPage10.Size = new System.Drawing.Size(1272, 770);
            this.tabPage10.AutoScroll = true;
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Text = "Not Used";
            // 
            // button109
            // 
            this.button109.Location = new System.Drawing.Point(162, 6);
            this.button109.Size = new System.Drawing.Size(150, 26);
            this.button109.Name = "button109";
            this.button109.Text = "Control To Two Wire";
            this.button109.Click += new System.EventHandler(this.button109_Click);
            // 
            // buttonVerifyTable
            // 
            this.buttonVerifyTable.Location = new System.Drawing.Point(162, 6);
            this.buttonVerifyTable.Size = new System.Drawing.Size(150, 26);
            this.buttonVerifyTable.Name = "buttonVerifyTable";
            this.buttonVerifyTable.Text = "Verify Table";
            this.buttonVerifyTable.Click += new System.EventHandler(this.buttonVerifyTable_Click);
            // 
            // checkBoxDataLogIxvaTix
            // 
            this.checkBoxDataLogIxvaTix.Location = new System.Drawing.Point(620, 38);
            this.checkBoxDataLogIxvaTix.Size = new System.Drawing.Size(200, 22);
            this.checkBoxDataLogIxvaTix.Name = "checkBoxDataLogIxvaTix";
            this.checkBoxDataLogIxvaTix.Text = "Data Log Ixva Tix";
            // 
            // buttonLoadAllPrints
            // 
            this.buttonLoadAllPrints.Location = new System.Drawing.Point(6, 38);
            this.buttonLoadAllPrints.Size = new System.Drawing.Size(150, 26);
            this.buttonLoadAllPrints.Name = "buttonLoadAllPrints";
            this.buttonLoadAllPrints.Text = "Load All Prints";
            this.buttonLoadAllPrints.Click += new System.EventHandler(this.buttonLoadAllPrints_Click);
            // 
            // buttonSaveAllPrints
            // 
            this.buttonSaveAllPrints.Location = new System.Drawing.Point(162, 38);
            this.buttonSaveAllPrints.Size = new System.Drawing.Size(150, 26);
            this.buttonSaveAllPrints.Name = "buttonSaveAllPrints";
            this.buttonSaveAllPrints.Text = "Save All Prints";
            this.buttonSaveAllPrints.Click += new System.EventHandler(this.buttonSaveAllPrints_Click);
            // 
            // buttonEnableCalibration
            // 
            this.buttonEnableCalibration.Location = new System.Drawing.Point(1098, 6);
            this.buttonEnableCalibration.Size = new System.Drawing.Size(150, 26);
            this.buttonEnableCalibration.Name = "buttonEnableCalibration";
            this.buttonEnableCalibration.Text = "Enable Calibration";
            this.buttonEnableCalibration.Click += new System.EventHandler(this.buttonEnableCalibration_Click);
            // 
            // button107
            // 
            this.button107.Location = new System.Drawing.Point(6, 38);
            this.button107.Size = new System.Drawing.Size(150, 26);
            this.button107.Name = "button107";
            this.button107.Text = "Transfer Legacy Cal";
            this.button107.Click += new System.EventHandler(this.button107_Click);
            // 
            // buttonCommitCal2
            // 
            this.buttonCommitCal2.Enabled = false;
            this.buttonCommitCal2.Location = new System.Drawing.Point(162, 38);
            this.buttonCommitCal2.Size = new System.Drawing.Size(150, 26);
            this.buttonCommitCal2.Name = "buttonCommitCal2";
            this.buttonCommitCal2.Text = "Commit Cal2";
            this.buttonCommitCal2.Click += new System.EventHandler(this.buttonCommitCal2_Click);
            // 
            // buttonCalculate2
            // 
            this.buttonCalculate2.Enabled = false;
            this.buttonCalculate2.Location = new System.Drawing.Point(318, 38);
            this.buttonCalculate2.Size = new System.Drawing.Size(150, 26);
            this.buttonCalculate2.Name = "buttonCalculate2";
            this.buttonCalculate2.Text = "Calculate2";
            this.buttonCalculate2.Click += new System.EventHandler(this.buttonCalculate2_Click);
            // 
            // tabPage9
            // 
            this.tabPage9.Size = new System.Drawing.Size(1272, 770);
            this.tabPage9.AutoScroll = true;
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Text = "Not Used";
            // 
            // tabPage11
            // 
            this.tabPage11.Size = new System.Drawing.Size(1272, 770);
            this.tabPage11.AutoScroll = true;
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Text = "Not Used";
            // 
            // chartVoltageLimiting
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea26 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea26.Name = "ChartArea1";
            this.chartVoltageLimiting.ChartAreas.Add(chartArea26);
            this.chartVoltageLimiting.Location = new System.Drawing.Point(622, 380);
            this.chartVoltageLimiting.Size = new System.Drawing.Size(610, 330);
            this.chartVoltageLimiting.Name = "chartVoltageLimiting";
            // 
            // chartSlewing
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea27 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea27.Name = "ChartArea1";
            this.chartSlewing.ChartAreas.Add(chartArea27);
            this.chartSlewing.Location = new System.Drawing.Point(6, 716);
            this.chartSlewing.Size = new System.Drawing.Size(610, 330);
            this.chartSlewing.Name = "chartSlewing";
            // 
            // tabPageLiveDataOuter
            // 
            this.tabPageLiveDataOuter.Controls.Add(this.chartRtoTLiveOuter);
            this.tabPageLiveDataOuter.Controls.Add(this.buttonResetRtoT2);
            this.tabPageLiveDataOuter.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLiveDataOuter.AutoScroll = true;
            this.tabPageLiveDataOuter.Name = "tabPageLiveDataOuter";
            this.tabPageLiveDataOuter.Text = "Live Data Outer";
            // 
            // chartRtoTLiveOuter
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea28 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea28.Name = "ChartArea1";
            this.chartRtoTLiveOuter.ChartAreas.Add(chartArea28);
            this.chartRtoTLiveOuter.Location = new System.Drawing.Point(6, 44);
            this.chartRtoTLiveOuter.Size = new System.Drawing.Size(610, 330);
            this.chartRtoTLiveOuter.Name = "chartRtoTLiveOuter";
            // 
            // tabControlRtoTGrid
            // 
            this.tabControlRtoTGrid.Controls.Add(this.tabInnerCurveGrid);
            this.tabControlRtoTGrid.Controls.Add(this.tabOuterCurveGrid);
            this.tabControlRtoTGrid.Controls.Add(this.tabPageTCR);
            this.tabControlRtoTGrid.Controls.Add(this.tabAutoCal);
            this.tabControlRtoTGrid.Location = new System.Drawing.Point(6, 412);
            this.tabControlRtoTGrid.Size = new System.Drawing.Size(1238, 400);
            this.tabControlRtoTGrid.Name = "tabControlRtoTGrid";
            this.tabControlRtoTGrid.SelectedIndexChanged += new System.EventHandler(this.tabControlRtoTGrid_SelectedIndexChanged);
            // 
            // tabInnerCurveGrid
            // 
            this.tabInnerCurveGrid.Controls.Add(this.tableLayoutPanel35);
            this.tabInnerCurveGrid.Controls.Add(this.dataGridViewTcrMetricsInner);
            this.tabInnerCurveGrid.Controls.Add(this.buttonRtoTWrite);
            this.tabInnerCurveGrid.Controls.Add(this.buttonWriteAutoCal);
            this.tabInnerCurveGrid.Controls.Add(this.dataGridViewR_Ro_1);
            this.tabInnerCurveGrid.Controls.Add(this.buttonNewCurveInner);
            this.tabInnerCurveGrid.Size = new System.Drawing.Size(1272, 770);
            this.tabInnerCurveGrid.AutoScroll = true;
            this.tabInnerCurveGrid.Name = "tabInnerCurveGrid";
            this.tabInnerCurveGrid.Text = "Inner Curve Grid";
            // 
            // tableLayoutPanel35
            // 
            this.tableLayoutPanel35.ColumnCount = 1;
            this.tableLayoutPanel35.RowCount = 1;
            this.tableLayoutPanel35.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel35.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel35.Controls.Add(this.dataGridViewRtotInner);
            this.tableLayoutPanel35.Location = new System.Drawing.Point(6, 44);
            this.tableLayoutPanel35.Size = new System.Drawing.Size(610, 330);
            this.tableLayoutPanel35.Name = "tableLayoutPanel35";
            // 
            // dataGridViewTcrMetricsInner
            // 
            this.dataGridViewTcrMetricsInner.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Entry" }});
            this.dataGridViewTcrMetricsInner.AllowUserToAddRows = false;
            this.dataGridViewTcrMetricsInner.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTcrMetricsInner.Location = new System.Drawing.Point(622, 44);
            this.dataGridViewTcrMetricsInner.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewTcrMetricsInner.Name = "dataGridViewTcrMetricsInner";
            // 
            // buttonRtoTWrite
            // 
            this.buttonRtoTWrite.Location = new System.Drawing.Point(6, 6);
            this.buttonRtoTWrite.Size = new System.Drawing.Size(150, 26);
            this.buttonRtoTWrite.Name = "buttonRtoTWrite";
            this.buttonRtoTWrite.Text = "Rto T Write";
            this.buttonRtoTWrite.Click += new System.EventHandler(this.buttonRtoTWrite_Click);
            // 
            // dataGridViewRtotInner
            // 
            this.dataGridViewRtotInner.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Step" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "CalSp" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Filament" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Tc" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Offset" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "WattageGain" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Time" }});
            this.dataGridViewRtotInner.AllowUserToAddRows = false;
            this.dataGridViewRtotInner.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRtotInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewRtotInner.Name = "dataGridViewRtotInner";
            // 
            // buttonWriteAutoCal
            // 
            this.buttonWriteAutoCal.Location = new System.Drawing.Point(162, 6);
            this.buttonWriteAutoCal.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteAutoCal.Name = "buttonWriteAutoCal";
            this.buttonWriteAutoCal.Text = "Write Auto Cal";
            this.buttonWriteAutoCal.Click += new System.EventHandler(this.buttonWriteAutoCal_Click_1);
            // 
            // tabOuterCurveGrid
            // 
            this.tabOuterCurveGrid.Controls.Add(this.tableLayoutPanel70);
            this.tabOuterCurveGrid.Controls.Add(this.dataGridViewTcrMetricsOuter);
            this.tabOuterCurveGrid.Controls.Add(this.button25);
            this.tabOuterCurveGrid.Controls.Add(this.buttonWriteAutoCalOuter);
            this.tabOuterCurveGrid.Controls.Add(this.dataGridViewR_Ro_2);
            this.tabOuterCurveGrid.Controls.Add(this.buttonNewCurveOuter);
            this.tabOuterCurveGrid.Size = new System.Drawing.Size(1272, 770);
            this.tabOuterCurveGrid.AutoScroll = true;
            this.tabOuterCurveGrid.Name = "tabOuterCurveGrid";
            this.tabOuterCurveGrid.Text = "Outer Curve Grid";
            // 
            // tableLayoutPanel70
            // 
            this.tableLayoutPanel70.ColumnCount = 1;
            this.tableLayoutPanel70.RowCount = 1;
            this.tableLayoutPanel70.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel70.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel70.Controls.Add(this.dataGridViewRtotOuter);
            this.tableLayoutPanel70.Location = new System.Drawing.Point(6, 44);
            this.tableLayoutPanel70.Size = new System.Drawing.Size(610, 330);
            this.tableLayoutPanel70.Name = "tableLayoutPanel70";
            // 
            // dataGridViewTcrMetricsOuter
            // 
            this.dataGridViewTcrMetricsOuter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Entry" }});
            this.dataGridViewTcrMetricsOuter.AllowUserToAddRows = false;
            this.dataGridViewTcrMetricsOuter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTcrMetricsOuter.Location = new System.Drawing.Point(622, 44);
            this.dataGridViewTcrMetricsOuter.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewTcrMetricsOuter.Name = "dataGridViewTcrMetricsOuter";
            // 
            // button25
            // 
            this.button25.Location = new System.Drawing.Point(6, 6);
            this.button25.Size = new System.Drawing.Size(150, 26);
            this.button25.Name = "button25";
            this.button25.Text = "Rto T Write";
            this.button25.Click += new System.EventHandler(this.button25_Click);
            // 
            // buttonWriteAutoCalOuter
            // 
            this.buttonWriteAutoCalOuter.Location = new System.Drawing.Point(162, 6);
            this.buttonWriteAutoCalOuter.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteAutoCalOuter.Name = "buttonWriteAutoCalOuter";
            this.buttonWriteAutoCalOuter.Text = "Write Auto Cal Outer";
            this.buttonWriteAutoCalOuter.Click += new System.EventHandler(this.buttonWriteAutoCalOuter_Click);
            // 
            // tabProtection
            // 
            this.tabProtection.Controls.Add(this.buttonWriteProtection);
            this.tabProtection.Controls.Add(this.button52);
            this.tabProtection.Controls.Add(this.chartPedRate);
            this.tabProtection.Controls.Add(this.chartZoneCoherence);
            this.tabProtection.Controls.Add(this.button120);
            this.tabProtection.Controls.Add(this.button132);
            this.tabProtection.Controls.Add(this.dataGridViewZoneProtects);
            this.tabProtection.Controls.Add(this.buttonWriteNewProtection);
            this.tabProtection.Size = new System.Drawing.Size(1272, 770);
            this.tabProtection.AutoScroll = true;
            this.tabProtection.Name = "tabProtection";
            this.tabProtection.Text = "Protection";
            this.tabProtection.Click += new System.EventHandler(this.tabProtection_Click);
            // 
            // tabControl6
            // 
            this.tabControl6.Controls.Add(this.tabPage12);
            this.tabControl6.Controls.Add(this.tabPage15);
            this.tabControl6.Size = new System.Drawing.Size(1240, 700);
            this.tabControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl6.Name = "tabControl6";
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.dataGridViewPrint1);
            this.tabPage12.Controls.Add(this.dataGridViewPrint2);
            this.tabPage12.Controls.Add(this.dataGridViewPrint3);
            this.tabPage12.Controls.Add(this.dataGridViewPrint4);
            this.tabPage12.Controls.Add(this.buttonPrint4);
            this.tabPage12.Controls.Add(this.buttonPrint3);
            this.tabPage12.Controls.Add(this.buttonPrint2);
            this.tabPage12.Controls.Add(this.buttonWritePrint1);
            this.tabPage12.Controls.Add(this.dataGridViewPrint5);
            this.tabPage12.Controls.Add(this.buttonPrint5);
            this.tabPage12.Controls.Add(this.dataGridViewPrint6);
            this.tabPage12.Controls.Add(this.dataGridViewPrint7);
            this.tabPage12.Controls.Add(this.dataGridViewPrint8);
            this.tabPage12.Controls.Add(this.buttonWritePrint6);
            this.tabPage12.Controls.Add(this.buttonWritePrint7);
            this.tabPage12.Controls.Add(this.buttonWritePrint8);
            this.tabPage12.Controls.Add(this.buttonLoadAllPrints);
            this.tabPage12.Controls.Add(this.buttonSaveAllPrints);
            this.tabPage12.Size = new System.Drawing.Size(1272, 770);
            this.tabPage12.AutoScroll = true;
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Text = "Prints 1 to 8";
            // 
            // tabPage15
            // 
            this.tabPage15.Controls.Add(this.button33);
            this.tabPage15.Controls.Add(this.button34);
            this.tabPage15.Controls.Add(this.button35);
            this.tabPage15.Controls.Add(this.button44);
            this.tabPage15.Controls.Add(this.dataGridViewPrint2_1);
            this.tabPage15.Controls.Add(this.dataGridViewPrint2_2);
            this.tabPage15.Controls.Add(this.dataGridViewPrint2_3);
            this.tabPage15.Controls.Add(this.dataGridViewPrint2_4);
            this.tabPage15.Controls.Add(this.dataGridViewPrint2_5);
            this.tabPage15.Controls.Add(this.dataGridViewPrint2_6);
            this.tabPage15.Controls.Add(this.dataGridViewPrint2_7);
            this.tabPage15.Controls.Add(this.dataGridViewPrint2_8);
            this.tabPage15.Controls.Add(this.button116);
            this.tabPage15.Controls.Add(this.button117);
            this.tabPage15.Controls.Add(this.button118);
            this.tabPage15.Controls.Add(this.button119);
            this.tabPage15.Size = new System.Drawing.Size(1272, 770);
            this.tabPage15.AutoScroll = true;
            this.tabPage15.Name = "tabPage15";
            this.tabPage15.Text = "Prints 9 to 16";
            // 
            // button33
            // 
            this.button33.Location = new System.Drawing.Point(6, 6);
            this.button33.Size = new System.Drawing.Size(150, 26);
            this.button33.Name = "button33";
            this.button33.Text = "Write Print9";
            this.button33.Click += new System.EventHandler(this.button33_Click);
            // 
            // button34
            // 
            this.button34.Location = new System.Drawing.Point(162, 6);
            this.button34.Size = new System.Drawing.Size(150, 26);
            this.button34.Name = "button34";
            this.button34.Text = "Write Print12";
            this.button34.Click += new System.EventHandler(this.button34_Click);
            // 
            // button35
            // 
            this.button35.Location = new System.Drawing.Point(318, 6);
            this.button35.Size = new System.Drawing.Size(150, 26);
            this.button35.Name = "button35";
            this.button35.Text = "Write Print11";
            this.button35.Click += new System.EventHandler(this.button35_Click);
            // 
            // button44
            // 
            this.button44.Location = new System.Drawing.Point(474, 6);
            this.button44.Size = new System.Drawing.Size(150, 26);
            this.button44.Name = "button44";
            this.button44.Text = "Write Print10";
            this.button44.Click += new System.EventHandler(this.button44_Click);
            // 
            // dataGridViewPrint2_1
            // 
            this.dataGridViewPrint2_1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2_1.AllowUserToAddRows = false;
            this.dataGridViewPrint2_1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2_1.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewPrint2_1.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2_1.Name = "dataGridViewPrint2_1";
            // 
            // dataGridViewPrint2_2
            // 
            this.dataGridViewPrint2_2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2_2.AllowUserToAddRows = false;
            this.dataGridViewPrint2_2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2_2.Location = new System.Drawing.Point(622, 44);
            this.dataGridViewPrint2_2.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2_2.Name = "dataGridViewPrint2_2";
            // 
            // dataGridViewPrint2_3
            // 
            this.dataGridViewPrint2_3.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2_3.AllowUserToAddRows = false;
            this.dataGridViewPrint2_3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2_3.Location = new System.Drawing.Point(6, 380);
            this.dataGridViewPrint2_3.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2_3.Name = "dataGridViewPrint2_3";
            // 
            // dataGridViewPrint2_4
            // 
            this.dataGridViewPrint2_4.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2_4.AllowUserToAddRows = false;
            this.dataGridViewPrint2_4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2_4.Location = new System.Drawing.Point(622, 380);
            this.dataGridViewPrint2_4.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2_4.Name = "dataGridViewPrint2_4";
            // 
            // dataGridViewPrint2_5
            // 
            this.dataGridViewPrint2_5.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2_5.AllowUserToAddRows = false;
            this.dataGridViewPrint2_5.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2_5.Location = new System.Drawing.Point(6, 716);
            this.dataGridViewPrint2_5.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2_5.Name = "dataGridViewPrint2_5";
            // 
            // dataGridViewPrint2_6
            // 
            this.dataGridViewPrint2_6.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2_6.AllowUserToAddRows = false;
            this.dataGridViewPrint2_6.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2_6.Location = new System.Drawing.Point(622, 716);
            this.dataGridViewPrint2_6.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2_6.Name = "dataGridViewPrint2_6";
            // 
            // dataGridViewPrint2_7
            // 
            this.dataGridViewPrint2_7.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2_7.AllowUserToAddRows = false;
            this.dataGridViewPrint2_7.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2_7.Location = new System.Drawing.Point(6, 1052);
            this.dataGridViewPrint2_7.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2_7.Name = "dataGridViewPrint2_7";
            // 
            // dataGridViewPrint2_8
            // 
            this.dataGridViewPrint2_8.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "New value" }});
            this.dataGridViewPrint2_8.AllowUserToAddRows = false;
            this.dataGridViewPrint2_8.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPrint2_8.Location = new System.Drawing.Point(622, 1052);
            this.dataGridViewPrint2_8.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewPrint2_8.Name = "dataGridViewPrint2_8";
            // 
            // button116
            // 
            this.button116.Location = new System.Drawing.Point(630, 6);
            this.button116.Size = new System.Drawing.Size(150, 26);
            this.button116.Name = "button116";
            this.button116.Text = "Write Print13";
            this.button116.Click += new System.EventHandler(this.button116_Click_1);
            // 
            // button117
            // 
            this.button117.Location = new System.Drawing.Point(786, 6);
            this.button117.Size = new System.Drawing.Size(150, 26);
            this.button117.Name = "button117";
            this.button117.Text = "Write Print14";
            this.button117.Click += new System.EventHandler(this.button117_Click);
            // 
            // button118
            // 
            this.button118.Location = new System.Drawing.Point(942, 6);
            this.button118.Size = new System.Drawing.Size(150, 26);
            this.button118.Name = "button118";
            this.button118.Text = "Write Print15";
            this.button118.Click += new System.EventHandler(this.button118_Click);
            // 
            // button119
            // 
            this.button119.Location = new System.Drawing.Point(1098, 6);
            this.button119.Size = new System.Drawing.Size(150, 26);
            this.button119.Name = "button119";
            this.button119.Text = "Write Print16";
            this.button119.Click += new System.EventHandler(this.button119_Click);
            // 
            // buttonCalInstructions
            // 
            this.buttonCalInstructions.Location = new System.Drawing.Point(474, 38);
            this.buttonCalInstructions.Size = new System.Drawing.Size(150, 26);
            this.buttonCalInstructions.Name = "buttonCalInstructions";
            this.buttonCalInstructions.Text = "Cal Instructions";
            this.buttonCalInstructions.Click += new System.EventHandler(this.buttonCalInstructions_Click);
            // 
            // tabPageTCR
            // 
            this.tabPageTCR.Controls.Add(this.dataGridViewTcr);
            this.tabPageTCR.Controls.Add(this.buttonWriteTcr);
            this.tabPageTCR.Size = new System.Drawing.Size(1272, 770);
            this.tabPageTCR.AutoScroll = true;
            this.tabPageTCR.Name = "tabPageTCR";
            this.tabPageTCR.Text = "TCR";
            // 
            // dataGridViewTcr
            // 
            this.dataGridViewTcr.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Label" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Entry" }});
            this.dataGridViewTcr.AllowUserToAddRows = false;
            this.dataGridViewTcr.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTcr.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewTcr.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewTcr.Name = "dataGridViewTcr";
            // 
            // buttonWriteTcr
            // 
            this.buttonWriteTcr.Location = new System.Drawing.Point(6, 6);
            this.buttonWriteTcr.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteTcr.Name = "buttonWriteTcr";
            this.buttonWriteTcr.Text = "Write Tcr";
            this.buttonWriteTcr.Click += new System.EventHandler(this.buttonWriteTcr_Click);
            // 
            // dataGridViewRtotOuter
            // 
            this.dataGridViewRtotOuter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Step" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "CalSp" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Filament" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Tc" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Offset" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "WattageGain" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Time" }});
            this.dataGridViewRtotOuter.AllowUserToAddRows = false;
            this.dataGridViewRtotOuter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRtotOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewRtotOuter.Name = "dataGridViewRtotOuter";
            // 
            // buttonResetRtoT2
            // 
            this.buttonResetRtoT2.Location = new System.Drawing.Point(6, 6);
            this.buttonResetRtoT2.Size = new System.Drawing.Size(150, 26);
            this.buttonResetRtoT2.Name = "buttonResetRtoT2";
            this.buttonResetRtoT2.Text = "Reset Rto T2";
            this.buttonResetRtoT2.Click += new System.EventHandler(this.buttonResetRtoT2_Click_1);
            // 
            // buttonWriteProtection
            // 
            this.buttonWriteProtection.Location = new System.Drawing.Point(6, 6);
            this.buttonWriteProtection.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteProtection.Name = "buttonWriteProtection";
            this.buttonWriteProtection.Text = "Write Protection";
            this.buttonWriteProtection.Click += new System.EventHandler(this.buttonWriteProtection_Click);
            // 
            // button52
            // 
            this.button52.Location = new System.Drawing.Point(162, 6);
            this.button52.Size = new System.Drawing.Size(150, 26);
            this.button52.Name = "button52";
            this.button52.Text = "Clear Changes";
            this.button52.Click += new System.EventHandler(this.button52_Click_3);
            // 
            // chartPedRate
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea29 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea29.Name = "ChartArea1";
            this.chartPedRate.ChartAreas.Add(chartArea29);
            System.Windows.Forms.DataVisualization.Charting.Series series27 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series27.ChartArea = "ChartArea1";
            series27.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series27.Name = "SeriesMaxRate";
            series27.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series27.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(60, 0));
            this.chartPedRate.Series.Add(series27);
            System.Windows.Forms.DataVisualization.Charting.Series series28 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series28.ChartArea = "ChartArea1";
            series28.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series28.Name = "SeriesRate1";
            series28.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series28.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(60, 0));
            this.chartPedRate.Series.Add(series28);
            System.Windows.Forms.DataVisualization.Charting.Series series29 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series29.ChartArea = "ChartArea1";
            series29.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series29.Name = "SeriesAllowedRate";
            series29.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series29.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(60, 0));
            this.chartPedRate.Series.Add(series29);
            this.chartPedRate.Location = new System.Drawing.Point(6, 44);
            this.chartPedRate.Size = new System.Drawing.Size(610, 330);
            this.chartPedRate.Name = "chartPedRate";
            // 
            // chartZoneCoherence
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea30 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea30.Name = "ChartArea1";
            this.chartZoneCoherence.ChartAreas.Add(chartArea30);
            System.Windows.Forms.DataVisualization.Charting.Series series30 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series30.ChartArea = "ChartArea1";
            series30.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;
            series30.Name = "SeriesTemps";
            series30.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(1, 0));
            series30.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(2, 0));
            series30.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(3, 0));
            series30.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(4, 0));
            this.chartZoneCoherence.Series.Add(series30);
            System.Windows.Forms.DataVisualization.Charting.Series series31 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series31.ChartArea = "ChartArea1";
            series31.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series31.Name = "SeriesMaxTemp";
            series31.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series31.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(5, 0));
            this.chartZoneCoherence.Series.Add(series31);
            System.Windows.Forms.DataVisualization.Charting.Series series32 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series32.ChartArea = "ChartArea1";
            series32.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series32.Name = "SeriesReductionHigh";
            series32.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series32.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(5, 0));
            this.chartZoneCoherence.Series.Add(series32);
            System.Windows.Forms.DataVisualization.Charting.Series series33 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series33.ChartArea = "ChartArea1";
            series33.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series33.Name = "SeriesRelayMax";
            series33.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series33.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(5, 0));
            this.chartZoneCoherence.Series.Add(series33);
            System.Windows.Forms.DataVisualization.Charting.Series series34 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series34.ChartArea = "ChartArea1";
            series34.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series34.Name = "SeriesRelayMin";
            series34.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series34.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(5, 0));
            this.chartZoneCoherence.Series.Add(series34);
            System.Windows.Forms.DataVisualization.Charting.Series series35 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series35.ChartArea = "ChartArea1";
            series35.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series35.Name = "SeriesTcMax";
            series35.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series35.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(5, 0));
            this.chartZoneCoherence.Series.Add(series35);
            System.Windows.Forms.DataVisualization.Charting.Series series36 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series36.ChartArea = "ChartArea1";
            series36.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series36.Name = "SeriesTcMin";
            series36.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
            series36.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(5, 0));
            this.chartZoneCoherence.Series.Add(series36);
            System.Windows.Forms.DataVisualization.Charting.Series series37 = new System.Windows.Forms.DataVisualization.Charting.Series();
            series37.ChartArea = "ChartArea1";
            series37.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series37.Name = "SeriesRefTc";
            series37.Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0.5, 0));
            this.chartZoneCoherence.Series.Add(series37);
            this.chartZoneCoherence.Location = new System.Drawing.Point(622, 44);
            this.chartZoneCoherence.Size = new System.Drawing.Size(610, 330);
            this.chartZoneCoherence.Name = "chartZoneCoherence";
            // 
            // panel152
            // 
            this.panel152.Controls.Add(this.pictureBoxCoolAnalogOutput);
            this.panel152.Location = new System.Drawing.Point(760, 326);
            this.panel152.Size = new System.Drawing.Size(115, 155);
            this.panel152.Name = "panel152";
            // 
            // pictureBoxCoolAnalogOutput
            // 
            this.pictureBoxCoolAnalogOutput.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxCoolAnalogOutput.Size = new System.Drawing.Size(110, 150);
            this.pictureBoxCoolAnalogOutput.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxCoolAnalogOutput.Name = "pictureBoxCoolAnalogOutput";
            // 
            // panel156
            // 
            this.panel156.Controls.Add(this.pictureBoxLimit);
            this.panel156.Controls.Add(this.dataGridViewLoopViewLimit);
            this.panel156.Location = new System.Drawing.Point(6, 546);
            this.panel156.Size = new System.Drawing.Size(335, 185);
            this.panel156.Name = "panel156";
            // 
            // pictureBoxLimit
            // 
            this.pictureBoxLimit.Location = new System.Drawing.Point(220, 0);
            this.pictureBoxLimit.Size = new System.Drawing.Size(110, 150);
            this.pictureBoxLimit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLimit.Name = "pictureBoxLimit";
            // 
            // dataGridViewLoopViewLimit
            // 
            this.dataGridViewLoopViewLimit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Label" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" }});
            this.dataGridViewLoopViewLimit.AllowUserToAddRows = false;
            this.dataGridViewLoopViewLimit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLoopViewLimit.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewLoopViewLimit.Size = new System.Drawing.Size(215, 180);
            this.dataGridViewLoopViewLimit.Name = "dataGridViewLoopViewLimit";
            // 
            // button120
            // 
            this.button120.Location = new System.Drawing.Point(318, 6);
            this.button120.Size = new System.Drawing.Size(150, 26);
            this.button120.Name = "button120";
            this.button120.Text = "Clear Faults";
            this.button120.Click += new System.EventHandler(this.button120_Click);
            // 
            // tabAutoCal
            // 
            this.tabAutoCal.Controls.Add(this.buttonStartSeqCal);
            this.tabAutoCal.Controls.Add(this.buttonVerifyTable);
            this.tabAutoCal.Controls.Add(this.dataGridViewAutoCal);
            this.tabAutoCal.Controls.Add(this.button121);
            this.tabAutoCal.Size = new System.Drawing.Size(1272, 770);
            this.tabAutoCal.AutoScroll = true;
            this.tabAutoCal.Name = "tabAutoCal";
            this.tabAutoCal.Text = "Auto Cal";
            // 
            // dataGridViewAutoCal
            // 
            this.dataGridViewAutoCal.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Label" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Units" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Entry" }});
            this.dataGridViewAutoCal.AllowUserToAddRows = false;
            this.dataGridViewAutoCal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAutoCal.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewAutoCal.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewAutoCal.Name = "dataGridViewAutoCal";
            // 
            // button121
            // 
            this.button121.Location = new System.Drawing.Point(318, 6);
            this.button121.Size = new System.Drawing.Size(150, 26);
            this.button121.Name = "button121";
            this.button121.Text = "Save Auto Cal Grid";
            this.button121.Click += new System.EventHandler(this.button121_Click);
            // 
            // tabPageInnerOffset
            // 
            this.tabPageInnerOffset.Controls.Add(this.chartRtoTInnerOffsets);
            this.tabPageInnerOffset.Size = new System.Drawing.Size(1272, 770);
            this.tabPageInnerOffset.AutoScroll = true;
            this.tabPageInnerOffset.Name = "tabPageInnerOffset";
            this.tabPageInnerOffset.Text = "Inner Offset";
            // 
            // chartRtoTInnerOffsets
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea31 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea31.Name = "ChartArea1";
            this.chartRtoTInnerOffsets.ChartAreas.Add(chartArea31);
            this.chartRtoTInnerOffsets.Size = new System.Drawing.Size(1240, 700);
            this.chartRtoTInnerOffsets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartRtoTInnerOffsets.Name = "chartRtoTInnerOffsets";
            // 
            // tabPageOuterOffset
            // 
            this.tabPageOuterOffset.Controls.Add(this.chartRtoTOuterOffsets);
            this.tabPageOuterOffset.Size = new System.Drawing.Size(1272, 770);
            this.tabPageOuterOffset.AutoScroll = true;
            this.tabPageOuterOffset.Name = "tabPageOuterOffset";
            this.tabPageOuterOffset.Text = "Outer Offset";
            // 
            // chartRtoTOuterOffsets
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea32 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea32.Name = "ChartArea1";
            this.chartRtoTOuterOffsets.ChartAreas.Add(chartArea32);
            this.chartRtoTOuterOffsets.Size = new System.Drawing.Size(1240, 700);
            this.chartRtoTOuterOffsets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartRtoTOuterOffsets.Name = "chartRtoTOuterOffsets";
            // 
            // buttonInvokeTest
            // 
            this.buttonInvokeTest.Location = new System.Drawing.Point(318, 6);
            this.buttonInvokeTest.Size = new System.Drawing.Size(150, 26);
            this.buttonInvokeTest.Name = "buttonInvokeTest";
            this.buttonInvokeTest.Text = "Invoke Test";
            this.buttonInvokeTest.Click += new System.EventHandler(this.buttonInvokeTest_Click);
            // 
            // tabPageMetrology
            // 
            this.tabPageMetrology.Controls.Add(this.button122);
            this.tabPageMetrology.Controls.Add(this.button123);
            this.tabPageMetrology.Controls.Add(this.button124);
            this.tabPageMetrology.Controls.Add(this.button125);
            this.tabPageMetrology.Controls.Add(this.button126);
            this.tabPageMetrology.Controls.Add(this.button127);
            this.tabPageMetrology.Controls.Add(this.button128);
            this.tabPageMetrology.Controls.Add(this.dataGridViewMetrologyMetrics);
            this.tabPageMetrology.Controls.Add(this.tabControl11);
            this.tabPageMetrology.Size = new System.Drawing.Size(1272, 770);
            this.tabPageMetrology.AutoScroll = true;
            this.tabPageMetrology.Name = "tabPageMetrology";
            this.tabPageMetrology.Text = "Metrology";
            // 
            // button122
            // 
            this.button122.Location = new System.Drawing.Point(6, 6);
            this.button122.Size = new System.Drawing.Size(150, 26);
            this.button122.Name = "button122";
            this.button122.Text = "Chart Inc Max";
            this.button122.Click += new System.EventHandler(this.button122_Click);
            // 
            // button123
            // 
            this.button123.Location = new System.Drawing.Point(162, 6);
            this.button123.Size = new System.Drawing.Size(150, 26);
            this.button123.Name = "button123";
            this.button123.Text = "Chart Dec Max";
            this.button123.Click += new System.EventHandler(this.button123_Click);
            // 
            // button124
            // 
            this.button124.Location = new System.Drawing.Point(318, 6);
            this.button124.Size = new System.Drawing.Size(150, 26);
            this.button124.Name = "button124";
            this.button124.Text = "Chart Inc Min";
            this.button124.Click += new System.EventHandler(this.button124_Click);
            // 
            // button125
            // 
            this.button125.Location = new System.Drawing.Point(474, 6);
            this.button125.Size = new System.Drawing.Size(150, 26);
            this.button125.Name = "button125";
            this.button125.Text = "Chart Dec Min";
            this.button125.Click += new System.EventHandler(this.button125_Click);
            // 
            // button126
            // 
            this.button126.Location = new System.Drawing.Point(630, 6);
            this.button126.Size = new System.Drawing.Size(150, 26);
            this.button126.Name = "button126";
            this.button126.Text = "Chart Dec Time";
            this.button126.Click += new System.EventHandler(this.button126_Click);
            // 
            // button127
            // 
            this.button127.Location = new System.Drawing.Point(786, 6);
            this.button127.Size = new System.Drawing.Size(150, 26);
            this.button127.Name = "button127";
            this.button127.Text = "Chart Zero Time";
            this.button127.Click += new System.EventHandler(this.button127_Click);
            // 
            // button128
            // 
            this.button128.Location = new System.Drawing.Point(942, 6);
            this.button128.Size = new System.Drawing.Size(150, 26);
            this.button128.Name = "button128";
            this.button128.Text = "Chart Inc Time";
            this.button128.Click += new System.EventHandler(this.button128_Click);
            // 
            // dataGridViewMetrologyMetrics
            // 
            this.dataGridViewMetrologyMetrics.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Group" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Average" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Std dev" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Max" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Min" }});
            this.dataGridViewMetrologyMetrics.AllowUserToAddRows = false;
            this.dataGridViewMetrologyMetrics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMetrologyMetrics.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewMetrologyMetrics.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewMetrologyMetrics.Name = "dataGridViewMetrologyMetrics";
            // 
            // tabControl11
            // 
            this.tabControl11.Controls.Add(this.tabPage18);
            this.tabControl11.Controls.Add(this.tabPage17);
            this.tabControl11.Location = new System.Drawing.Point(6, 380);
            this.tabControl11.Size = new System.Drawing.Size(1238, 400);
            this.tabControl11.Name = "tabControl11";
            // 
            // tabPage18
            // 
            this.tabPage18.Controls.Add(this.chartMetrologyMetrics);
            this.tabPage18.Size = new System.Drawing.Size(1272, 770);
            this.tabPage18.AutoScroll = true;
            this.tabPage18.Name = "tabPage18";
            this.tabPage18.Text = "Metrology Metrics";
            // 
            // chartMetrologyMetrics
            // 
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea33 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea33.Name = "ChartArea1";
            this.chartMetrologyMetrics.ChartAreas.Add(chartArea33);
            this.chartMetrologyMetrics.Size = new System.Drawing.Size(1240, 700);
            this.chartMetrologyMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartMetrologyMetrics.Name = "chartMetrologyMetrics";
            // 
            // tabPage17
            // 
            this.tabPage17.Controls.Add(this.button133);
            this.tabPage17.Controls.Add(this.treeViewTest);
            this.tabPage17.Controls.Add(this.tabControl12);
            this.tabPage17.Size = new System.Drawing.Size(1272, 770);
            this.tabPage17.AutoScroll = true;
            this.tabPage17.Name = "tabPage17";
            this.tabPage17.Text = "Test";
            // 
            // button132
            // 
            this.button132.Location = new System.Drawing.Point(474, 6);
            this.button132.Size = new System.Drawing.Size(150, 26);
            this.button132.Name = "button132";
            this.button132.Text = "View Fault Log";
            this.button132.Click += new System.EventHandler(this.button132_Click);
            // 
            // buttonRefreshFlashTree
            // 
            this.buttonRefreshFlashTree.Location = new System.Drawing.Point(6, 38);
            this.buttonRefreshFlashTree.Size = new System.Drawing.Size(150, 26);
            this.buttonRefreshFlashTree.Name = "buttonRefreshFlashTree";
            this.buttonRefreshFlashTree.Text = "Refresh Flash Tree";
            this.buttonRefreshFlashTree.Click += new System.EventHandler(this.buttonRefreshFlashTree_Click);
            // 
            // button133
            // 
            this.button133.Location = new System.Drawing.Point(6, 6);
            this.button133.Size = new System.Drawing.Size(150, 26);
            this.button133.Name = "button133";
            this.button133.Text = "Clear Faults";
            this.button133.Click += new System.EventHandler(this.button133_Click);
            // 
            // treeViewTest
            // 
            this.treeViewTest.Location = new System.Drawing.Point(6, 44);
            this.treeViewTest.Size = new System.Drawing.Size(610, 330);
            this.treeViewTest.Name = "treeViewTest";
            // 
            // tabControl12
            // 
            this.tabControl12.Controls.Add(this.tabPageTcWaferData);
            this.tabControl12.Controls.Add(this.tabPageTCWaferSetup);
            this.tabControl12.Controls.Add(this.tabPageTCWaferView);
            this.tabControl12.Location = new System.Drawing.Point(6, 380);
            this.tabControl12.Size = new System.Drawing.Size(1238, 400);
            this.tabControl12.Name = "tabControl12";
            // 
            // tabPageTcWaferData
            // 
            this.tabPageTcWaferData.Size = new System.Drawing.Size(1272, 770);
            this.tabPageTcWaferData.AutoScroll = true;
            this.tabPageTcWaferData.Name = "tabPageTcWaferData";
            this.tabPageTcWaferData.Text = "Tc Wafer Data";
            // 
            // tabPageTCWaferSetup
            // 
            this.tabPageTCWaferSetup.Controls.Add(this.dataGridViewMetrologySetup);
            this.tabPageTCWaferSetup.Controls.Add(this.buttonMetrologyWriteChanges);
            this.tabPageTCWaferSetup.Size = new System.Drawing.Size(1272, 770);
            this.tabPageTCWaferSetup.AutoScroll = true;
            this.tabPageTCWaferSetup.Name = "tabPageTCWaferSetup";
            this.tabPageTCWaferSetup.Text = "TC Wafer Setup";
            // 
            // dataGridViewMetrologySetup
            // 
            this.dataGridViewMetrologySetup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "SensorNumber" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "SensorName" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Value" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Error" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Group" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Source" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Zone" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "Instance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column9", HeaderText = "NewGroup" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column10", HeaderText = "NewSource" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column11", HeaderText = "NewZone" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column12", HeaderText = "NewInstance" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column13", HeaderText = "RemoteDevice" }});
            this.dataGridViewMetrologySetup.AllowUserToAddRows = false;
            this.dataGridViewMetrologySetup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMetrologySetup.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewMetrologySetup.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewMetrologySetup.Name = "dataGridViewMetrologySetup";
            // 
            // dataGridViewZoneProtects
            // 
            this.dataGridViewZoneProtects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Label" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Instance 1" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Instance 2" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Hidden by code" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Hidden by code" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Hidden by code" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Hidden by code" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "Enabled/Disabled" }});
            this.dataGridViewZoneProtects.AllowUserToAddRows = false;
            this.dataGridViewZoneProtects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewZoneProtects.Location = new System.Drawing.Point(6, 380);
            this.dataGridViewZoneProtects.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewZoneProtects.Name = "dataGridViewZoneProtects";
            // 
            // buttonMetrologyWriteChanges
            // 
            this.buttonMetrologyWriteChanges.Location = new System.Drawing.Point(6, 6);
            this.buttonMetrologyWriteChanges.Size = new System.Drawing.Size(150, 26);
            this.buttonMetrologyWriteChanges.Name = "buttonMetrologyWriteChanges";
            this.buttonMetrologyWriteChanges.Text = "Metrology Write Changes";
            this.buttonMetrologyWriteChanges.Click += new System.EventHandler(this.buttonMetrologyWriteChanges_Click);
            // 
            // tabPageTCWaferView
            // 
            this.tabPageTCWaferView.Size = new System.Drawing.Size(1272, 770);
            this.tabPageTCWaferView.AutoScroll = true;
            this.tabPageTCWaferView.Name = "tabPageTCWaferView";
            this.tabPageTCWaferView.Text = "TC Wafer View";
            // 
            // dataGridViewR_Ro_1
            // 
            this.dataGridViewR_Ro_1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Filament" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "R/Ro" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "R" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Ro" }});
            this.dataGridViewR_Ro_1.AllowUserToAddRows = false;
            this.dataGridViewR_Ro_1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewR_Ro_1.Location = new System.Drawing.Point(6, 380);
            this.dataGridViewR_Ro_1.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewR_Ro_1.Name = "dataGridViewR_Ro_1";
            // 
            // dataGridViewR_Ro_2
            // 
            this.dataGridViewR_Ro_2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Filament" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "R/Ro" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "R" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Ro" }});
            this.dataGridViewR_Ro_2.AllowUserToAddRows = false;
            this.dataGridViewR_Ro_2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewR_Ro_2.Location = new System.Drawing.Point(6, 380);
            this.dataGridViewR_Ro_2.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewR_Ro_2.Name = "dataGridViewR_Ro_2";
            // 
            // tabPageRMG
            // 
            this.tabPageRMG.Controls.Add(this.dataGridViewRMG_6_7);
            this.tabPageRMG.Controls.Add(this.buttonClearRmgFaults);
            this.tabPageRMG.Controls.Add(this.labelRMG8);
            this.tabPageRMG.Controls.Add(this.labelRMG6);
            this.tabPageRMG.Size = new System.Drawing.Size(1272, 770);
            this.tabPageRMG.AutoScroll = true;
            this.tabPageRMG.Name = "tabPageRMG";
            this.tabPageRMG.Text = "RMG";
            // 
            // dataGridViewRMG_6_7
            // 
            this.dataGridViewRMG_6_7.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column1", HeaderText = "Name" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column2", HeaderText = "Channel 1" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column3", HeaderText = "Channel 2" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column4", HeaderText = "Channel 3" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column5", HeaderText = "Channel 4" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column6", HeaderText = "Expected" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column7", HeaderText = "Channel 5" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column8", HeaderText = "Channel 6" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column9", HeaderText = "Channel 7" },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Column10", HeaderText = "Channel 8" }});
            this.dataGridViewRMG_6_7.AllowUserToAddRows = false;
            this.dataGridViewRMG_6_7.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRMG_6_7.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewRMG_6_7.Size = new System.Drawing.Size(610, 330);
            this.dataGridViewRMG_6_7.Name = "dataGridViewRMG_6_7";
            // 
            // buttonClearRmgFaults
            // 
            this.buttonClearRmgFaults.Location = new System.Drawing.Point(6, 6);
            this.buttonClearRmgFaults.Size = new System.Drawing.Size(150, 26);
            this.buttonClearRmgFaults.Name = "buttonClearRmgFaults";
            this.buttonClearRmgFaults.Text = "Clear Rmg Faults";
            this.buttonClearRmgFaults.Click += new System.EventHandler(this.buttonClearRmgFaults_Click);
            // 
            // labelRMG8
            // 
            this.labelRMG8.Location = new System.Drawing.Point(162, 6);
            this.labelRMG8.Size = new System.Drawing.Size(150, 20);
            this.labelRMG8.Name = "labelRMG8";
            this.labelRMG8.Text = "RMG8";
            this.labelRMG8.AutoSize = true;
            // 
            // labelRMG6
            // 
            this.labelRMG6.Location = new System.Drawing.Point(318, 6);
            this.labelRMG6.Size = new System.Drawing.Size(150, 20);
            this.labelRMG6.Name = "labelRMG6";
            this.labelRMG6.Text = "RMG6";
            this.labelRMG6.AutoSize = true;
            // 
            // tabPageRate
            // 
            this.tabPageRate.Size = new System.Drawing.Size(1272, 770);
            this.tabPageRate.AutoScroll = true;
            this.tabPageRate.Name = "tabPageRate";
            this.tabPageRate.Text = "Rate";
            // 
            // tabPagePower
            // 
            this.tabPagePower.Size = new System.Drawing.Size(1272, 770);
            this.tabPagePower.AutoScroll = true;
            this.tabPagePower.Name = "tabPagePower";
            this.tabPagePower.Text = "Power";
            // 
            // tabPageIxvaTix
            // 
            this.tabPageIxvaTix.Size = new System.Drawing.Size(1272, 770);
            this.tabPageIxvaTix.AutoScroll = true;
            this.tabPageIxvaTix.Name = "tabPageIxvaTix";
            this.tabPageIxvaTix.Text = "Ixva Tix";
            // 
            // tabPageLineBrick
            // 
            this.tabPageLineBrick.Size = new System.Drawing.Size(1272, 770);
            this.tabPageLineBrick.AutoScroll = true;
            this.tabPageLineBrick.Name = "tabPageLineBrick";
            this.tabPageLineBrick.Text = "Line Brick";
            // 
            // tabPageParameterTree
            // 
            this.tabPageParameterTree.Size = new System.Drawing.Size(1272, 770);
            this.tabPageParameterTree.AutoScroll = true;
            this.tabPageParameterTree.Name = "tabPageParameterTree";
            this.tabPageParameterTree.Text = "Parameter Tree";
            // 
            // buttonNewCurveInner
            // 
            this.buttonNewCurveInner.Location = new System.Drawing.Point(318, 6);
            this.buttonNewCurveInner.Size = new System.Drawing.Size(150, 26);
            this.buttonNewCurveInner.Name = "buttonNewCurveInner";
            this.buttonNewCurveInner.Text = "New Curve Inner";
            this.buttonNewCurveInner.Click += new System.EventHandler(this.buttonNewCurveInner_Click);
            // 
            // buttonNewCurveOuter
            // 
            this.buttonNewCurveOuter.Location = new System.Drawing.Point(318, 6);
            this.buttonNewCurveOuter.Size = new System.Drawing.Size(150, 26);
            this.buttonNewCurveOuter.Name = "buttonNewCurveOuter";
            this.buttonNewCurveOuter.Text = "New Curve Outer";
            this.buttonNewCurveOuter.Click += new System.EventHandler(this.buttonNewCurveOuter_Click);
            // 
            // buttonWriteNewProtection
            // 
            this.buttonWriteNewProtection.Location = new System.Drawing.Point(630, 6);
            this.buttonWriteNewProtection.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteNewProtection.Name = "buttonWriteNewProtection";
            this.buttonWriteNewProtection.Text = "Write New Protection";
            this.buttonWriteNewProtection.Click += new System.EventHandler(this.buttonWriteNewProtection_Click);
            // 
            // buttonSelectParam
            // 
            this.buttonSelectParam.Location = new System.Drawing.Point(474, 6);
            this.buttonSelectParam.Size = new System.Drawing.Size(150, 26);
            this.buttonSelectParam.Name = "buttonSelectParam";
            this.buttonSelectParam.Text = "Select Param";
            this.buttonSelectParam.Click += new System.EventHandler(this.buttonSelectParam_Click);
            // 
            // buttonWriteToParamSet
            // 
            this.buttonWriteToParamSet.Location = new System.Drawing.Point(630, 6);
            this.buttonWriteToParamSet.Size = new System.Drawing.Size(150, 26);
            this.buttonWriteToParamSet.Name = "buttonWriteToParamSet";
            this.buttonWriteToParamSet.Text = "Write To Param Set";
            this.buttonWriteToParamSet.Click += new System.EventHandler(this.buttonWriteToParamSet_Click);
            ((System.ComponentModel.ISupportInitialize)(this.chartRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeating)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLiveWatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUploadedSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalibration1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProbeOffsets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOpticalDecayTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProbeReadings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDebugItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReadAssemblies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompare)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLiveWatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalibration2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalibration3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeating)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHeaterAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCurrentAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHeaterCal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatSetupI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatSetupR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatSetupI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatSetupR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatSetupV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatSetupV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAnalysis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAnalysisChooser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineSetupRDrift)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatSetupDriftR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCurrentCalculator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParallelAnalysis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridOnLineEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLoopValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOutputValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTuneInputs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLineHeatConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatPvSp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProbeProduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProbeProduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWriteAssemblies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatResistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatShift)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLineHeatLeakage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLoopViewSensor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLoopViewCt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedLiveChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedLive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCurrentLimiting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedLimiting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedATS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewATS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedCal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTCurve)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTLive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGatewayBuilder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPowerDelivered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartIxvaTixAllZones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewIxvaTixAllZones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSpScaling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartVoltageLimiting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSlewing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTLiveOuter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTcrMetricsInner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRtotInner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTcrMetricsOuter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrint2_8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTcr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRtotOuter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartZoneCoherence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLoopViewLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAutoCal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTInnerOffsets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartRtoTOuterOffsets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMetrologyMetrics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartMetrologyMetrics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMetrologySetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewZoneProtects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewR_Ro_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewR_Ro_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRMG_6_7)).EndInit();
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 860);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Talvevan";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
