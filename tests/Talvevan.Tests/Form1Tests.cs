using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  public class Form1Tests
  {
    private static IEnumerable<string> NodeTexts(TreeNodeCollection nodes)
    {
      return nodes.Cast<TreeNode>().SelectMany(n => new[] { n.Text }.Concat(NodeTexts(n.Nodes)));
    }

    [Fact]
    public void TheMainWindowStartsAndShowsTheStandInsDevicesInItsDeviceTree()
    {
      bool found = false;
      using (new StandIn("1:RMZ4-1204-AAAA", "2:RMG4-0000-AAAA"))
      {
        // The window and its timers live on a thread of their own, so that none of them ticks
        // in the tests that follow.
        Thread window = new Thread(() =>
        {
          Form1 form = new Form1();
          form.Tag = new string[0];
          form.Show();
          TreeView devices = (TreeView)form.Controls.Find("treeViewDevices", true).Single();
          found = StandIn.PumpUntil(() => NodeTexts(devices.Nodes).Count(t => t.StartsWith("RMZ4-1204-AAAA") || t.StartsWith("RMG4-0000-AAAA")) == 2, 20000);
          form.Close();
        });
        window.SetApartmentState(ApartmentState.STA);
        window.Start();
        window.Join();
      }
      Assert.True(found);
    }
  }
}
