using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The main window as Program.Main starts it, with the device stand-in's RMZ and RMG.
  /// </summary>
  public class Form1Tests
  {
    /// <summary>
    /// Runs the scenario on a window thread of its own, so that none of the window's timers
    /// ticks in the tests that follow.
    /// </summary>
    private static void WithMainWindow(Action<Form1> scenario)
    {
      Exception failure = null;
      using (new StandIn("1:RMZ4-1204-AAAA", "2:RMG4-0000-AAAA"))
      {
        Thread window = new Thread(() =>
        {
          Form1 form = new Form1();
          form.Tag = new string[0];
          form.Show();
          try
          {
            scenario(form);
          }
          catch (Exception e)
          {
            failure = e;
          }
          form.Close();
        });
        window.SetApartmentState(ApartmentState.STA);
        window.Start();
        window.Join();
      }
      if (failure != null)
        ExceptionDispatchInfo.Capture(failure).Throw();
    }

    private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
    {
      return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
    }

    private static TreeNode DeviceNode(Form1 form, string model)
    {
      TreeView devices = (TreeView)form.Controls.Find("treeViewDevices", true).Single();
      return Nodes(devices.Nodes).FirstOrDefault(n => n.Text.StartsWith(model));
    }

    [Fact]
    public void TheMainWindowStartsAndShowsTheStandInsDevicesInItsDeviceTree()
    {
      WithMainWindow(form =>
        Assert.True(StandIn.PumpUntil(() => DeviceNode(form, "RMZ4-1204-AAAA") != null && DeviceNode(form, "RMG4-0000-AAAA") != null, 20000)));
    }

    [Fact]
    public void UploadingADeviceFromItsMenuOpensATabWithItsValues()
    {
      WithMainWindow(form =>
      {
        Assert.True(StandIn.PumpUntil(() => DeviceNode(form, "RMZ4-1204-AAAA") != null, 20000));
        TreeNode node = DeviceNode(form, "RMZ4-1204-AAAA");
        // An upload reads the classes the device has reported.
        Assert.True(StandIn.PumpUntil(() => ((DeviceClass)node.Tag).ClassesKnown, 20000));
        node.TreeView.SelectedNode = node;
        node.ContextMenuStrip.Items["uploadToolStripMenuItem"].PerformClick();

        TabControl sets = (TabControl)form.Controls.Find("tabControlParameterSets", true).Single();
        Assert.True(StandIn.PumpUntil(() =>
          sets.SelectedTab.Text == node.Text &&
          ((ParameterTabControlClass)sets.SelectedTab).Grid.Rows.Cast<DataGridViewRow>().Any(r => "Device Name".Equals(r.Cells["Name"].Value) && "RMZ zone 1".Equals(r.Cells["Value"].Value)), 60000));
      });
    }
  }
}
