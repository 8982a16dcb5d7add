/*
 * Opens the Flash page for the RMZ and selects the RMZ in the flash tree. It does so by calling
 * TreeView's protected OnNodeMouseClick through reflection, then checks that the device details
 * show the hardware id. Choose writes a three-line S19 file and calls the loader's private
 * ExamineFile with it; the file label then shows whether the file suits the device. button7 must
 * refuse a file with another id and program one with the right id. After that, the StandIn reports
 * the image it received.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Flash page with the README's devices.
  /// </summary>
  public class FlashPageTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public FlashPageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void AFileWithTheDevicesHardwareIdIsFlashedIntoItAndOneWithAnotherIdIsRefused()
    {
      window.Run(form =>
      {
        MainWindow.Device(form, "RMZ4-1204-AAAA");
        TabControl pages = MainWindow.Find<TabControl>(form, "tabControl1");
        pages.SelectedTab = pages.TabPages["tabPageFlash"];
        MainWindow.Find<Button>(form, "buttonRefreshFlashTree").PerformClick();
        TreeView tree = MainWindow.Find<TreeView>(form, "TreeViewFlashDevices");
        TreeNode node = MainWindow.Nodes(tree.Nodes).First(n => n.Text.StartsWith("RMZ4-1204-AAAA"));
        // Reflection is needed because TreeView has no public way to raise NodeMouseClick, and the
        // details label is filled only after that event.
        typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        // The RMZ's hardware id is 0xF9; the second record carries the file's at characters 24-25.
        Assert.Contains("HW ID:      249", MainWindow.Find<Label>(form, "labelFlashDeviceDetails").Text);

        ListBox status = MainWindow.Find<ListBox>(form, "listBoxFlashStatus");
        // This record carries a different hardware id from the accepted one below. Both go through
        // the same button7, so the id is the deciding difference.
        Assert.Contains("Incompatible File", Choose(form, "S11601000000000000000000F8020059000005524D5A3463"));
        MainWindow.Find<Button>(form, "button7").PerformClick();
        Assert.Contains("File incompatible with Device", status.Items.Cast<string>());

        Assert.DoesNotContain("Incompatible", Choose(form, "S11601000000000000000000F9020059000005524D5A3462"));
        MainWindow.Find<Button>(form, "button7").PerformClick();
        Assert.True(StandIn.PumpUntil(() => status.Items.Contains("Program Complete"), 20000));
        // ReadLine takes the StandIn's next report. If the refused file had been programmed, that
        // report would not describe this image.
        Assert.Equal("flash image: 3 records, 19 bytes from 0x100", window.StandIn.ReadLine());
      });
    }

    // Picks an S19 file with this second record as the file dialog of Select File would;
    // returns the file label.
    private static string Choose(Form1 form, string record)
    {
      string file = Path.Combine(StandIn.Folder, "Flash.S19");
      // The first and last records stay fixed; only the middle record passed in changes from call
      // to call.
      File.WriteAllLines(file, new[] { "S00600004844521B", record, "S9030000FC" });
      MainWindow.Find<TextBox>(form, "textBoxFlashFile").Text = file;
      // FlashLoader is a private field of Form1. ExamineFile is invoked on it with the same path
      // the text box now shows, so the label reflects this file.
      object loader = typeof(Form1).GetField("FlashLoader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
      loader.GetType().GetMethod("ExamineFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(loader, new object[] { file });
      return MainWindow.Find<Label>(form, "labelFileVersion").Text;
    }
  }
}
