using System.Windows.Forms;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The Tune page's RMZ tools: the RMZ mode and the global safe mode.
  /// </summary>
  public class TunePageTests : IClassFixture<ReadmeWindow>
  {
    private readonly MainWindow window;

    public TunePageTests(ReadmeWindow window)
    {
      this.window = window;
    }

    [Fact]
    public void TheRmzModeIsReadThenToggledAndSaved()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        DeviceBus.Write(rmz, 1, 52, 1, "WideEnum", 10085);
        DeviceBus.Write(rmz, 1, 49, 1, "WideEnum", 0);
        TextBox mode = MainWindow.Find<TextBox>(form, "textBoxRmzMode");

        WindowActions.Click(form, "button13");
        Assert.True(StandIn.PumpUntil(() => mode.Text == "EtherCAT Mode", 10000));

        WindowActions.Click(form, "button14");
        Assert.True(StandIn.PumpUntil(() => mode.Text == "Device Net Mode", 10000));
        Assert.Equal(10087, DeviceBus.Read(rmz, 1, 52, 1).UInt16Value);
        Assert.True(DeviceBus.Holds(rmz, 1, 49, 1, p => p.UInt16Value == 106));
      });
    }

    [Fact]
    public void TheGlobalSafeModeIsWrittenToEveryLoop()
    {
      window.Run(form =>
      {
        DeviceClass rmz = MainWindow.Device(form, "RMZ4-1204-AAAA");
        MainWindow.Find<ComboBox>(form, "comboBoxGlobalSafeMode").SelectedItem = "Local";

        WindowActions.Click(form, "buttonSetGlobalSafeMode");

        for (byte loop = 1; loop <= 12; loop++)
          Assert.True(DeviceBus.Holds(rmz, 226, 22, loop, p => p.ByteValue == 4), "loop " + loop);
      });
    }
  }
}
