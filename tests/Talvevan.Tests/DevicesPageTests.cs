using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Devices page and the Tools menu: factory defaults and the model number.
  /// </summary>
  public class DevicesPageTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public DevicesPageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void FactoryDefaultsFromTheToolsMenuRestoreEveryDevice()
    {
      window.Run(form =>
      {
        // The RMC's model number may have been changed by the test below.
        string[] models = { "RMZ4-1204-AAAA", "RMG4-0000-AAAA", "RMC4-0000-AAA" };
        foreach (string model in models)
          DeviceBus.Write(MainWindow.Device(form, model), 1, 13, 1, "WideEnum", 0);

        WindowActions.AnswerMessageBox(DialogResult.Yes);
        WindowActions.MenuItem(form, "defaultAllDevicesToolStripMenuItem").PerformClick();

        foreach (string model in models)
          Assert.True(DeviceBus.Holds(MainWindow.Device(form, model), 1, 13, 1, p => p.UInt16Value == 31), model);
      });
    }

    [Fact]
    public void FactoryDefaultsRestoreTheSelectedDeviceOnly()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        DeviceClass rmg = MainWindow.Device(form, "RMG4-0000-AAAA");
        DeviceBus.Write(rmz, 1, 13, 1, "WideEnum", 0);
        DeviceBus.Write(rmg, 1, 13, 1, "WideEnum", 0);

        TreeNode node = MainWindow.DeviceNode(form, "RMG4-0000-AAAA");
        node.TreeView.SelectedNode = node;
        WindowActions.Click(form, "buttonFullDefaults");

        Assert.True(DeviceBus.Holds(rmg, 1, 13, 1, p => p.UInt16Value == 31));
        Assert.Equal(0, DeviceBus.Read(rmz, 1, 13, 1).UInt16Value);
      });
    }

    [Fact]
    public void AChangedModelNumberIsReadBackAfterRescan()
    {
      window.Run(form =>
      {
        DeviceClass rmc = MainWindow.Device(form, "RMC4-0000-AAAA");
        ListBox devices = MainWindow.Find<ListBox>(form, "listBoxDevices");
        devices.SelectedItem = "RMC4-0000-AAAA";
        MainWindow.Find<TextBox>(form, "textBoxModelNumber").Text = "RMC4-0000-AAAB";
        WindowActions.Click(form, "buttonChangeModelNumber");
        Assert.True(DeviceBus.Holds(rmc, 1, 9, 1, p => p.StringValue == "RMC4-0000-AAAB"));

        WindowActions.Click(form, "buttonRescan");

        Assert.True(StandIn.PumpUntil(() => devices.Items.Contains("RMC4-0000-AAAB") && MainWindow.DeviceNode(form, "RMC4-0000-AAAB") != null, 30000));
      });
    }
  }

  /// <summary>
  /// Reads and writes a device's member through the program's transaction manager, as the
  /// program's services do, to see or set what the stand-in holds.
  /// </summary>
  public static class DeviceBus
  {
    public static CmiPoint Read(DeviceClass device, byte cls, byte member, byte instance)
    {
      Transaction answered = null;
      Queue(device, new Transaction { Command = "ReadSingle", Class = cls, Member = member, Instance = instance, ReadCallback = t => answered = t });
      Assert.True(StandIn.PumpUntil(() => answered != null, 10000), "no answer");
      Assert.Equal("Success", answered.State);
      return answered.PointsList[0];
    }

    /// <summary>
    /// Reads the member again until it holds what is expected, for at most 10 s.
    /// </summary>
    public static bool Holds(DeviceClass device, byte cls, byte member, byte instance, System.Func<CmiPoint, bool> expected)
    {
      return StandIn.PumpUntil(() => expected(Read(device, cls, member, instance)), 10000);
    }

    public static void Write(DeviceClass device, byte cls, byte member, byte instance, string dataType, float value)
    {
      Transaction answered = null;
      Queue(device, new Transaction { Command = "WriteSingle", Class = cls, Member = member, Instance = instance, DataType = dataType,
                                      ByteValue = (byte)value, UWordValue = (ushort)value, FloatValue = value, WriteCallback = t => answered = t });
      Assert.True(StandIn.PumpUntil(() => answered != null, 10000), "no answer");
    }

    private static void Queue(DeviceClass device, Transaction request)
    {
      request.Address = device.DeviceInfo.Zone;
      request.WatbusDevice = device.WatbusDevice;
      request.Connection = device.WatbusConnections[0];
      device.TransManagerRef.QueueRequest(request);
    }
  }

  /// <summary>
  /// What a user does on the window: click a button on its page, answer a message box, choose a
  /// parameter in the parameter selector.
  /// </summary>
  public static class WindowActions
  {
    /// <summary>
    /// Shows the pages that hold the button, then clicks it.
    /// </summary>
    public static void Click(Form1 form, string buttonName)
    {
      Button button = MainWindow.Find<Button>(form, buttonName);
      for (Control c = button; c != null; c = c.Parent)
        if (c is TabPage)
          ((TabControl)c.Parent).SelectedTab = (TabPage)c;
      button.PerformClick();
    }

    public static ToolStripMenuItem MenuItem(Form1 form, string name)
    {
      return form.MainMenuStrip.Items.Cast<ToolStripItem>().OfType<ToolStripMenuItem>()
        .SelectMany(i => new[] { i }.Concat(i.DropDownItems.OfType<ToolStripMenuItem>()))
        .Single(i => i.Name == name);
    }

    /// <summary>
    /// Answers the next message box with the given button, once it is shown.
    /// </summary>
    public static void AnswerMessageBox(DialogResult answer)
    {
      Timer timer = new Timer { Interval = 100 };
      timer.Tick += (s, e) =>
      {
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
        if (box == null)
          return;
        timer.Stop();
        MainWindowControls(box).OfType<Button>().First(b => b.Text.Replace("&", "") == answer.ToString()).PerformClick();
      };
      timer.Start();
    }

    /// <summary>
    /// Opens the parameter selector with the button and double-clicks the device's parameter.
    /// </summary>
    public static void ChooseParameter(Form1 form, string buttonName, string model, string parameter)
    {
      Click(form, buttonName);
      ParamSelectorForm selector = Application.OpenForms.OfType<ParamSelectorForm>().Last();
      TreeNode node = MainWindow.Nodes(((TreeView)selector.Controls[0]).Nodes)
        .First(n => n.Parent != null && n.Parent.Text == model && n.Text.StartsWith(parameter + " ("));
      typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
        .Invoke(node.TreeView, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
    }

    private static System.Collections.Generic.IEnumerable<Control> MainWindowControls(Control parent)
    {
      return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(MainWindowControls(c)));
    }
  }
}
