/*
 * Runs the program's discovery, upload, download, verify, disconnect and command-line paths
 * against the RMZ and RMG that StandIn serves on 127.0.0.1. Bench wires the services together
 * once, starts Ethernet discovery and waits until both devices and all their class instances are
 * known. xUnit then hands that one Bench to every CoreTests test and disposes it after the last
 * one. Because the fixture is shared, whatever one test writes to a device or to the discovered
 * classes is still there in the next test. For that reason the verify test restores the class it
 * removes, and the command-line test checks its starting value first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Talvevan.MelreNor.Watbus;
using Talvevan.Services;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The program's own classes, joined as Form1's constructor joins them, with the device
  /// stand-in on 127.0.0.1: an RMZ at zone 1 and an RMG at zone 2.
  /// </summary>
  public sealed class Bench : IDisposable
  {
    /// <summary>
    /// StandIn is given one "zone:model" entry per device; the tests below compare these model
    /// strings with the discovered model number.
    /// </summary>
    public readonly StandIn Device = new StandIn("1:RMZ4-1204-AAAA", "2:RMG4-0000-AAAA");
    /// <summary>
    /// Discovery fills this list, and both services hold this same list, so every service sees the
    /// same DeviceClass objects.
    /// </summary>
    public readonly List<DeviceClass> Devices = new List<DeviceClass>();
    public readonly TransactionManagerClass TransactionManager = new TransactionManagerClass();
    public readonly WatbusPollingEngine WatbusPolling = new WatbusPollingEngine();
    public readonly UploadServiceClass UploadService = new UploadServiceClass();
    public readonly DiscoveryServiceClass DiscoveryService = new DiscoveryServiceClass();

    public Bench()
    {
      File.WriteAllText("EthernetNodes.txt", "Add\n127.0.0.1,bench\n");
      ObjectSet ClassObjects = new ObjectSet();
      // Polling and the manager's requests go through one Watbus client object.
      WatbusPolling.Client = TransactionManager.WatbusClient;
      EtherCatClientClass EtherCatClient = new EtherCatClientClass();
      TransactionManager.EtherCATClient = EtherCatClient;
      // Upload and discovery share one ObjectSet, one device list and one manager.
      UploadService.TransManagerRef = TransactionManager;
      UploadService.ObjectRef = ClassObjects;
      UploadService.Devices = Devices;
      UploadService.Console = new ListBox();
      DiscoveryService.ObjectRef = ClassObjects;
      DiscoveryService.ActionMessages = new Queue<string>();
      DiscoveryService.DevicesRef = Devices;
      DiscoveryService.TransManagerRef = TransactionManager;
      // Discovery is given the master held by the manager's EtherCAT client.
      DiscoveryService.EcatMaster = EtherCatClient.EcatMaster;

      // Discovery finishes later. The wait below pumps until both devices are listed, each has
      // ClassesKnown, and every discovered class has at least one instance. If that takes more
      // than 20 s, the fixture fails.
      DiscoveryService.StartDeviceDiscovery(new PortSettingsClass { UseEthernet = true });
      Assert.True(StandIn.PumpUntil(() => Devices.Count == 2 && Devices.TrueForAll(d => d.ClassesKnown &&
                                          d.DiscoveredClasses.TrueForAll(c => c.InstanceList != null && c.InstanceList.Count > 0)), 20000));
    }

    /// <summary>
    /// Find returns null when no device of that type was discovered, so a test that uses it then
    /// fails on a null reference.
    /// </summary>
    public DeviceClass Rmz { get { return Devices.Find(d => d.Type == "RMZ"); } }
    public DeviceClass Rmg { get { return Devices.Find(d => d.Type == "RMG"); } }

    /// <summary>
    /// Called once, after the last CoreTests test.
    /// </summary>
    public void Dispose()
    {
      WatbusPolling.Terminate();
      TransactionManager.Terminate();
      Device.Dispose();
    }
  }

  public class CoreTests : IClassFixture<Bench>
  {
    private readonly Bench bench;

    public CoreTests(Bench bench)
    {
      this.bench = bench;
    }

    /// <summary>
    /// Uploads the given device, or the RMZ when none is given, and waits up to 30 s for
    /// UploadComplete. It returns the device's ParameterSet, so the caller reads what the device
    /// holds at that moment.
    /// </summary>
    private ParameterSetClass Upload(DeviceClass device = null)
    {
      device = device ?? bench.Rmz;
      bench.UploadService.StartUpload(device);
      Assert.True(StandIn.PumpUntil(() => bench.UploadService.UploadComplete, 30000));
      return device.ParameterSet;
    }

    [Fact]
    public void DiscoveryCreatesTheDeviceWithItsTypeAndModel()
    {
      Assert.Equal("RMZ", bench.Rmz.Type);
      Assert.Equal("RMZ4-1204-AAAA", bench.Rmz.DeviceInfo.ModelNumber);
      Assert.Equal("WatbusEthernet", bench.Rmz.ConnectionType);
    }

    [Fact]
    public void AnUploadedSetIsSavedAndLoadedBackTheSame()
    {
      ParameterSetClass uploaded = Upload();
      // Class 1, member 9, instance 1 holds the model number that was given to StandIn.
      Assert.Equal("RMZ4-1204-AAAA", uploaded.FindParamViaCMI(1, 9, 1).Value.String);

      string file = Path.Combine(StandIn.Folder, "uploaded.csv");
      uploaded.SaveToFile(file);
      ParameterSetClass loaded = new ParameterSetClass();
      loaded.LoadFromFile(file, false);

      // The counts must match. Each uploaded parameter must also give a CompareTo of 0 against the
      // loaded parameter with the same class, member and instance; the parameter's name is the
      // failure message.
      Assert.Equal(uploaded.Parameters.Count, loaded.Parameters.Count);
      foreach (ParameterClass parameter in uploaded.Parameters)
      {
        ComplexValue back = loaded.FindParamViaCMI(parameter.Class, parameter.Member, parameter.Instance).Value;
        Assert.True(parameter.Value.CompareTo(back) == 0, parameter.Name);
      }
    }

    [Fact]
    public void ADownloadChangesTheDeviceAndTheVerifyFindsAChangedValue()
    {
      ParameterSetClass set = Upload();
      ParameterClass loopEnable = set.FindParamViaCMI(8, 1, 2);
      // Flipping between 0 and 1 makes the download change the device, whatever an earlier test
      // left there.
      loopEnable.Value.Byte = (byte)(loopEnable.Value.Byte == 1 ? 0 : 1);
      byte written = loopEnable.Value.Byte;
      // A REAL with a fraction: the verify keeps the number downloaded, not its whole part.
      set.FindParamViaCMI(226, 35, 1).Value.Float = 1.5f;

      bench.UploadService.StartDownload(bench.Rmz, set);
      Assert.True(StandIn.PumpUntil(() => bench.UploadService.DownloadComplete, 30000));
      bench.UploadService.StartVerify();
      Assert.True(StandIn.PumpUntil(() => bench.UploadService.VerifyComplete, 30000));
      // Verify reads the device back against the downloaded set, and 0 negatives means every value
      // matched.
      Assert.Equal(0, bench.UploadService.VerifyNegatives);
      // Each fresh upload reads the device itself, not the set that was downloaded.
      Assert.Equal(written, Upload().FindParamViaCMI(8, 1, 2).Value.Byte);
      Assert.Equal(1.5f, Upload().FindParamViaCMI(226, 35, 1).Value.Float);

      // Only the set changes, not the device, so exactly one value now differs. The next verify
      // therefore counts 1 negative and marks that parameter FAILED.
      set.FindParamViaCMI(8, 1, 2).Value.Byte = (byte)(written == 1 ? 0 : 1);
      bench.UploadService.StartVerify();
      Assert.True(StandIn.PumpUntil(() => bench.UploadService.VerifyComplete, 30000));
      Assert.Equal(1, bench.UploadService.VerifyNegatives);
      Assert.Equal("FAILED", set.FindParamViaCMI(8, 1, 2).Verified);

      // A class the device did not report is not read back, so the bar ends at its maximum.
      ClassInfoClass notReported = bench.Rmz.DiscoveredClasses.Find(c => c.ClassId == 6);
      // The finally puts class 6 back, because later tests on the shared bench upload class 6 of
      // the RMZ.
      bench.Rmz.DiscoveredClasses.Remove(notReported);
      try
      {
        bench.UploadService.StartVerify();
        Assert.True(StandIn.PumpUntil(() => bench.UploadService.VerifyComplete, 30000));
        Assert.Equal(bench.UploadService.UploadProgressBarMaximum, bench.UploadService.UploadProgressBarValue);
      }
      finally
      {
        bench.Rmz.DiscoveredClasses.Add(notReported);
      }
    }

    [Fact]
    public void ClearingDataMappingsSetsTheRmgOutputsOfInstancesOneToFour()
    {
      // The test expects that calling RemoveConnection(d, false) on every device leaves the RMG's
      // class 6 as it is checked below.
      DisconnectServiceClass DisconnectService = new DisconnectServiceClass();
      DisconnectService.TransManagerRef = bench.TransactionManager;
      foreach (DeviceClass d in bench.Devices)
        DisconnectService.RemoveConnection(d, false);

      ParameterSetClass set = Upload(bench.Rmg);
      // Instances 1 to 4 must read 61, 1 and 0 in members 5, 6 and 12. Instance 5's member 5 must
      // stay 0, which limits the change to the first four instances.
      for (byte instance = 1; instance <= 4; instance++)
      {
        Assert.Equal(61, set.FindParamViaCMI(6, 5, instance).Value.UInt16);
        Assert.Equal(1, set.FindParamViaCMI(6, 6, instance).Value.Byte);
        Assert.Equal(0, set.FindParamViaCMI(6, 12, instance).Value.Byte);
      }
      Assert.Equal(0, set.FindParamViaCMI(6, 5, 5).Value.UInt16);
    }

    [Fact]
    public void TheCommandLineJobDownloadsTheFileToTheNamedDeviceAndExitsWith22()
    {
      // Checked first, so a 61 read after the job can only come from the job's download.
      Assert.NotEqual(61, Upload().FindParamViaCMI(6, 5, 1).Value.UInt16);

      // Runs the built program under mono in StandIn.Folder, with two arguments: a configuration
      // file path and the target model number.
      Process program = Process.Start(new ProcessStartInfo("mono", "Talvevan.exe " + Path.Combine("ConfigFiles", "RMZ4-1204-AAAA.csv") + " RMZ4-1204-AAAA")
      {
        UseShellExecute = false,
        WorkingDirectory = StandIn.Folder
      });

      // The job must end on its own within 60 s, with exit code 22.
      Assert.True(program.WaitForExit(60000));
      Assert.Equal(22, program.ExitCode);
      Assert.Equal(61, Upload().FindParamViaCMI(6, 5, 1).Value.UInt16);
    }

    [Fact]
    public void ARandomReadGivesAnEnumerationItsValue()
    {
      // Held.Queue fills in the RMZ's zone, Watbus device and connection, and waits up to 10 s for
      // the answer.
      Transaction answered = Held.Queue(bench.Rmz, new Transaction { Command = "ReadRandom",
                                                                     ReadRandomRequestList = new List<Cmi> { new Cmi(1, 16, 1) },
                                                                     ReadRandomAttributesList = new List<AttributeId> { AttributeId.kAttrValue } });

      // Member 16 of class 1, the device status, is an enumeration: 0x8A is OK.
      Assert.Equal((int)DataType.Enum, answered.PointsList[0].DataType);
      Assert.Equal(0x8A, answered.PointsList[0].ByteValue);
    }

    [Fact]
    public void ARequestToADeviceThatDoesNotAnswerEndsFailed()
    {
      // Zone 9 has no device on the bench, although the request goes out on the RMZ's connection.
      // The manager must still call back within 5 s, with State set to Failed.
      Transaction answered = null;
      Transaction request = new Transaction();
      request.Command = "ReadSingle";
      request.Class = 1;
      request.Member = 9;
      request.Instance = 1;
      request.WatbusDevice = new Talvevan.MelreNor.Watbus.WatbusEventArgs();
      request.WatbusDevice.deviceType = Talvevan.MelreNor.Watbus.DeviceType.Control;
      request.WatbusDevice.zone = 9;
      request.Connection = bench.Rmz.WatbusConnections[0];
      request.ReadCallback = t => answered = t;

      bench.TransactionManager.QueueRequest(request);

      Assert.True(StandIn.PumpUntil(() => answered != null, 5000));
      Assert.Equal("Failed", answered.State);
    }
  }
}
