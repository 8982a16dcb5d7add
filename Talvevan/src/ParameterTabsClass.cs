using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// A tab that shows one parameter set in a grid.
    /// </summary>
    public class ParameterTabControlClass : TabPage
    {
        public ParameterSetClass MyParameterSet;
        public DeviceClass MyDevice;
        public bool FilterRequested;
        public DataGridView Grid;
        public ProgressBar UploadProgressBar = new ProgressBar();
        public Label UploadProgressLabel = new Label();
        public ProgressBar DownloadProgressBar = new ProgressBar();
        public Label DownloadProgressLabel = new Label();

        public ParameterTabControlClass(string Title) : base(Title)
        {
            Name = Title;
            Grid = new DataGridView();
            Grid.Dock = DockStyle.Fill;
            Grid.AllowUserToAddRows = false;
            Grid.ReadOnly = true;
            foreach (string Heading in new[] { "Name", "Class", "Member", "Instance", "DataType", "Access", "Value", "Written", "Verified" })
                Grid.Columns.Add(Heading, Heading);
            Controls.Add(Grid);
            // Upload and download progress, each a bar with its "value/maximum" label.
            FlowLayoutPanel Progress = new FlowLayoutPanel();
            Progress.Dock = DockStyle.Top;
            Progress.Height = 30;
            Progress.Controls.AddRange(new Control[] { new Label { Text = "Upload" }, UploadProgressBar, UploadProgressLabel,
                                                       new Label { Text = "Download" }, DownloadProgressBar, DownloadProgressLabel });
            Controls.Add(Progress);
        }
    }

    /// <summary>
    /// The parameter-set tabs of MyTabs: AddTab opens one, BuildPage fills its grid from its set
    /// (only the saved parameters when a filter was asked for), and RefreshTab shows the values
    /// again.
    /// </summary>
    public class ParameterTabsClass
    {
        public List<DeviceClass> Devices;
        public TabControl MyTabs;

        /// <summary>
        /// Leaves one parameter-set tab holding an empty set, so that every page is a parameter-set
        /// tab with a set, one is always selected, and the sets that jobs open start at index 1.
        /// </summary>
        public void Initialize()
        {
            MyTabs.TabPages.Clear();
            AddTab("Parameters").MyParameterSet = new ParameterSetClass();
        }

        /// <summary>
        /// Opens a tab and selects it. A tab named after a device node shows that device's set.
        /// </summary>
        public ParameterTabControlClass AddTab(string Title)
        {
            ParameterTabControlClass Tab = new ParameterTabControlClass(Title);
            Tab.MyDevice = Devices == null ? null : Devices.Find(d => DeviceTreeViewer.NodeText(d) == Title);
            if (Tab.MyDevice != null)
                Tab.MyParameterSet = Tab.MyDevice.ParameterSet;
            MyTabs.TabPages.Add(Tab);
            MyTabs.SelectedTab = Tab;
            return Tab;
        }

        private ParameterTabControlClass FindTab(string Title)
        {
            // A device or file opened again has two tabs of one title; the selected one is meant.
            if (MyTabs.SelectedTab != null && MyTabs.SelectedTab.Text == Title)
                return MyTabs.SelectedTab as ParameterTabControlClass;
            return MyTabs.TabPages.OfType<ParameterTabControlClass>().FirstOrDefault(t => t.Text == Title);
        }

        public bool ReadyToBuild(string Title)
        {
            ParameterTabControlClass Tab = FindTab(Title);
            return Tab != null && Tab.MyParameterSet != null && Tab.MyParameterSet.Parameters.Count > 0;
        }

        public void BuildPage(string Title)
        {
            ParameterTabControlClass Tab = FindTab(Title);
            if (Tab == null || Tab.MyParameterSet == null)
                return;
            Tab.Grid.Rows.Clear();
            foreach (ParameterClass Param in Tab.MyParameterSet.Parameters)
            {
                if (Tab.FilterRequested && !Param.SaveParameter)
                    continue;
                int Index = Tab.Grid.Rows.Add(Param.Name, Param.Class, Param.Member, Param.Instance, Param.DataType, Param.Access, "", "", "");
                Tab.Grid.Rows[Index].Tag = Param;
            }
            RefreshTab(Title);
        }

        public void RefreshTab(string Title)
        {
            ParameterTabControlClass Tab = FindTab(Title);
            if (Tab == null)
                return;
            foreach (DataGridViewRow Row in Tab.Grid.Rows)
            {
                ParameterClass Param = (ParameterClass)Row.Tag;
                Row.Cells["Value"].Value = ValueText(Param);
                Row.Cells["Written"].Value = Param.Written;
                Row.Cells["Verified"].Value = Param.Verified;
            }
        }

        public static string ValueText(ParameterClass Param)
        {
            switch (Param.DataType)
            {
                case "REAL":
                case "FLOAT":
                case "EXP":
                    return Param.Value.Float.ToString("F4");
                case "STRING":
                    return Param.Value.String;
                case "ENUM":
                case "ENUM8":
                    return Param.Value.EnumString;
                case "CMI":
                    return Param.Value.CMI.Class + "|" + Param.Value.CMI.Member + "|" + Param.Value.CMI.Instance;
                default:
                    return Param.Value.UInt32.ToString();
            }
        }
    }
}
