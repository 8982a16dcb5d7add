using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// Shows the discovered devices in a TreeView: a root node per connection type and below it
    /// one node per device, its Tag the DeviceClass and its menu PopUpMenu, with the device's
    /// details below it unless the tree shows devices only. Refresh rebuilds the tree when a
    /// refresh was asked for, then calls ScanComplete.
    /// </summary>
    public class DeviceTreeViewer
    {
        public delegate void ScanCompleteDelegate();

        public TreeView MyTreeView;
        public List<DeviceClass> MyDevicesReference;
        public ContextMenuStrip PopUpMenu;
        public ScanCompleteDelegate ScanComplete;
        public bool RefreshNeeded;

        private readonly bool DevicesOnly;

        public DeviceTreeViewer() : this(false)
        {
        }

        public DeviceTreeViewer(bool DevicesOnly)
        {
            this.DevicesOnly = DevicesOnly;
        }

        /// <summary>
        /// A device node's text, which also names the parameter tab opened from the node.
        /// </summary>
        public static string NodeText(DeviceClass Device)
        {
            return Device.DeviceInfo.ModelNumber + "  " + Device.DeviceInfo.Name;
        }

        public void RequestRefresh()
        {
            RefreshNeeded = true;
        }

        public void Refresh()
        {
            if (!RefreshNeeded || MyTreeView == null || MyDevicesReference == null)
                return;
            RefreshNeeded = false;
            MyTreeView.BeginUpdate();
            MyTreeView.Nodes.Clear();
            lock (MyDevicesReference)
            {
                foreach (DeviceClass Device in MyDevicesReference)
                {
                    TreeNode Node = new TreeNode(NodeText(Device));
                    Node.Tag = Device;
                    Node.ContextMenuStrip = PopUpMenu;
                    if (!DevicesOnly)
                    {
                        Node.Nodes.Add("Type: " + Device.Type);
                        Node.Nodes.Add("Connection: " + Device.ConnectionType);
                        Node.Nodes.Add("Zone: " + Device.DeviceInfo.Zone);
                        Node.Nodes.Add("Serial number: " + Device.DeviceInfo.SerialNumber);
                        Node.Nodes.Add("Firmware: " + Device.DeviceInfo.FirmwareVersion);
                    }
                    // Devices sit one level down, under a root node for their connection.
                    TreeNode[] Roots = MyTreeView.Nodes.Find(Device.ConnectionType, false);
                    TreeNode Root = Roots.Length > 0 ? Roots[0] : MyTreeView.Nodes.Add(Device.ConnectionType, Device.ConnectionType);
                    Root.Nodes.Add(Node);
                    Root.Expand();
                }
                MyTreeView.EndUpdate();
                // Raised under the lock, as ScanComplete walks the devices that discovery adds to.
                if (ScanComplete != null)
                    ScanComplete();
            }
        }
    }
}
