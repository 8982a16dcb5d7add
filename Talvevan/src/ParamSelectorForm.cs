/*
 * Builds a two-level tree of devices and their parameters, tagging each node with its object, and
 * turns a double click on a parameter node into a call to ParameterWasSelected with the parameter,
 * its device and that device's Type.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// A window with the devices and their parameters in a tree; a double click on a parameter
    /// hands it to ParameterWasSelected. It closes after the choice unless it was opened to stay
    /// open for several choices.
    /// </summary>
    public class ParamSelectorForm : Form
    {
        public delegate void ParameterWasSelectedDelegate(ParamSelectorForm SelectForm, ParameterClass SelectedParam, string DeviceType, DeviceClass Device);

        /// <summary>
        /// A public delegate field, not an event. When it is null, a selection still closes the
        /// form unless StayOpen is set.
        /// </summary>
        public ParameterWasSelectedDelegate ParameterWasSelected;

        private readonly bool StayOpen;
        private readonly TreeView Tree;

        public ParamSelectorForm(List<DeviceClass> Devices) : this(Devices, false)
        {
        }

        public ParamSelectorForm(List<DeviceClass> Devices, bool StayOpen)
        {
            this.StayOpen = StayOpen;
            Text = "Select a parameter";
            StartPosition = FormStartPosition.Manual;
            Width = 400;
            Height = 600;
            Tree = new TreeView();
            Tree.Dock = DockStyle.Fill;
            Controls.Add(Tree);
            foreach (DeviceClass Device in Devices)
            {
                // Each device node carries its DeviceClass in Tag, and Select reads it back
                // through the parameter node's Parent.
                TreeNode DeviceNode = Tree.Nodes.Add(Device.DeviceInfo.ModelNumber);
                DeviceNode.Tag = Device;
                foreach (ParameterClass Param in Device.ParameterSet.Parameters)
                {
                    // Example: a parameter named Setpoint with class 2, member 5 and instance 1
                    // shows as "Setpoint (2/5/1)". The tag holds the ParameterClass that Select
                    // looks for.
                    TreeNode ParamNode = DeviceNode.Nodes.Add(Param.Name + " (" + Param.Class + "/" + Param.Member + "/" + Param.Instance + ")");
                    ParamNode.Tag = Param;
                }
            }
            // Double clicking a device node also lands here, and Select ignores it because its tag
            // is not a ParameterClass.
            Tree.NodeMouseDoubleClick += (sender, e) => Select(e.Node);
        }

        private void Select(TreeNode Node)
        {
            ParameterClass Param = Node.Tag as ParameterClass;
            if (Param == null)
                return;
            // Only parameter nodes reach this line, and the constructor always puts them under a
            // device node tagged with a DeviceClass.
            DeviceClass Device = (DeviceClass)Node.Parent.Tag;
            if (ParameterWasSelected != null)
                ParameterWasSelected(this, Param, Device.Type, Device);
            if (!StayOpen)
                Close();
        }
    }
}
