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
  /// The main window as Program.Main starts it, on a window thread of its own with its message
  /// loop running, beside the device stand-in playing the given devices ("zone:partnumber"). A
  /// test class shares one through a fixture that names its devices.
  /// </summary>
  public class MainWindow : IDisposable
  {
    public readonly StandIn StandIn;
    public Form1 Form { get; private set; }
    private readonly Thread thread;

    public MainWindow(params string[] devices) : this(new string[0], devices)
    {
    }

    /// <summary>
    /// The window started with the command-line arguments, which Program.Main hands it in Tag.
    /// </summary>
    public MainWindow(string[] arguments, string[] devices)
    {
      StandIn = devices.Length > 0 ? new StandIn(devices) : null;
      ManualResetEvent shown = new ManualResetEvent(false);
      Exception failure = null;
      thread = new Thread(() =>
      {
        try
        {
          Form = new Form1();
          Form.Tag = arguments;
          Form.Shown += (s, e) => shown.Set();
          Application.Run(Form);
        }
        catch (Exception e)
        {
          failure = e;
          shown.Set();
        }
      });
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
      shown.WaitOne(60000);
      if (failure != null)
        ExceptionDispatchInfo.Capture(failure).Throw();
    }

    /// <summary>
    /// Runs the scenario on the window thread; StandIn.PumpUntil inside it lets the window's
    /// timers run.
    /// </summary>
    public void Run(Action<Form1> scenario)
    {
      Exception failure = null;
      Form.Invoke((MethodInvoker)(() =>
      {
        try
        {
          scenario(Form);
        }
        catch (Exception e)
        {
          failure = e;
        }
      }));
      if (failure != null)
        ExceptionDispatchInfo.Capture(failure).Throw();
    }

    public void Dispose()
    {
      if (Form != null && thread.IsAlive)
        Form.Invoke((MethodInvoker)(() => Form.Close()));
      thread.Join(10000);
      if (StandIn != null)
        StandIn.Dispose();
    }

    public static T Find<T>(Form1 form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true).Single();
    }

    public static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
    {
      return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
    }

    public static TreeNode DeviceNode(Form1 form, string model)
    {
      return Nodes(Find<TreeView>(form, "treeViewDevices").Nodes).FirstOrDefault(n => n.Text.StartsWith(model));
    }

    /// <summary>
    /// Waits until the device's node is in the device tree and its classes are known.
    /// </summary>
    public static DeviceClass Device(Form1 form, string model)
    {
      Assert.True(StandIn.PumpUntil(() => DeviceNode(form, model) != null && ((DeviceClass)DeviceNode(form, model).Tag).ClassesKnown, 30000), model + " not found");
      return (DeviceClass)DeviceNode(form, model).Tag;
    }

    /// <summary>
    /// Uploads the device with Upload in its node's menu; returns the parameter tab it opens.
    /// </summary>
    public static ParameterTabControlClass UploadFromMenu(Form1 form, string model)
    {
      Device(form, model);
      TreeNode node = DeviceNode(form, model);
      node.TreeView.SelectedNode = node;
      node.ContextMenuStrip.Items["uploadToolStripMenuItem"].PerformClick();
      return (ParameterTabControlClass)Find<TabControl>(form, "tabControlParameterSets").SelectedTab;
    }
  }

  /// <summary>
  /// The README's start: RMZ at zone 1, RMG at zone 2, RMC at zone 3.
  /// </summary>
  public class ReadmeWindow : MainWindow
  {
    public ReadmeWindow() : base("1:RMZ4-1204-AAAA", "2:RMG4-0000-AAAA", "3:RMC4-0000-AAAA")
    {
    }
  }
}
