/*
 * Drives the EtherCAT path. Slave wires a new TransactionManagerClass to a fresh
 * EtherCatClientClass and its master. It then lets DiscoveryServiceClass connect through the first
 * network device with the StandIn.xml ENI file, and returns the single slave found. Each test
 * builds its own manager this way and either queues CoE requests or runs an upload, download and
 * verify through it. The manager is terminated before the results are checked.
 */
using System.Collections.Generic;
using EcatMaster;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The EtherCAT connection as the port settings choose it, then CoE requests through
  /// TransactionManagerClass and EtherCatClientClass to the slave of the master stand-in that the
  /// shipped ENI file lists, and the upload service's download and verify through them.
  /// </summary>
  public class EtherCatTests
  {
    /// <summary>
    /// Connects the manager's EtherCAT client as the port settings choose it and returns the slave.
    /// </summary>
    private static DeviceClass Slave(TransactionManagerClass manager)
    {
      // The ENI file is named without a folder, so it is looked up in StandIn.Folder, which this
      // line makes the process's working directory.
      System.IO.Directory.SetCurrentDirectory(StandIn.Folder);
      manager.EtherCATClient = new EtherCatClientClass();
      WatloweCatMasterClass master = manager.EtherCATClient.EcatMaster;
      // Discovery's DevicesRef is this same list, so the slave it adds shows up here.
      master.DeviceRef = new List<DeviceClass>();
      master.TransManagerRef = manager;
      DiscoveryServiceClass discovery = new DiscoveryServiceClass { EcatMaster = master, DevicesRef = master.DeviceRef, TransManagerRef = manager };
      discovery.ConnectViaEtherCAT(new PortSettingsClass { UseEtherCAT = true, EtherCATPort = master.eCatGetNetworkDevices()[0].Description, EtherCatEniFile = "StandIn.xml" });
      // Fails unless the connection added exactly one device.
      return Assert.Single(master.DeviceRef);
    }

    [Fact]
    public void AWrittenParameterIsReadBackAndAMissingIndexFails()
    {
      TransactionManagerClass manager = new TransactionManagerClass();
      DeviceClass slave = Slave(manager);
      Assert.Equal("RMZ", slave.Type);

      // Both sides lock the list, so a callback adding an answer and the wait counting the answers
      // never use it at the same time.
      List<Transaction> answered = new List<Transaction>();
      Transaction write = new Transaction { Command = "WriteSingle", Device = slave, EcatDevice = slave.EtherCATDevice, CoeIndex = 0x0008, Member = 1, DataType = "USINT", ByteValue = 1 };
      Transaction read = new Transaction { Command = "ReadSingle", Device = slave, EcatDevice = slave.EtherCATDevice, CoeIndex = 0x0008, Member = 1, CoeSubIndex = 1, Class = 8 };
      Transaction missing = new Transaction { Command = "ReadSingle", Device = slave, EcatDevice = slave.EtherCATDevice, CoeIndex = 0x0999, Member = 1, CoeSubIndex = 1 };
      // Queued in this order. The read expects the 1 that the write put at index 0x0008. Index
      // 0x0999 is expected to be absent, so that read ends Failed.
      foreach (Transaction request in new[] { write, read, missing })
      {
        request.ReadCallback = t => { lock (answered) answered.Add(t); };
        manager.QueueRequest(request);
      }

      Assert.True(StandIn.PumpUntil(() => { lock (answered) return answered.Count == 3; }, 5000));
      // Stopped once all three answers have arrived, before their states are checked.
      manager.Terminate();
      Assert.Equal("Success", write.State);
      Assert.Equal(1, Assert.Single(read.PointsList).ByteValue);
      Assert.Equal("Failed", missing.State);
    }

    [Fact]
    public void AVerifyAfterADownloadReadsTheSlavesObjectsBack()
    {
      TransactionManagerClass manager = new TransactionManagerClass();
      DeviceClass slave = Slave(manager);
      UploadServiceClass service = new UploadServiceClass { TransManagerRef = manager, ObjectRef = new ObjectSet(), Devices = new List<DeviceClass> { slave }, Console = new System.Windows.Forms.ListBox() };

      service.StartUpload(slave);
      Assert.True(StandIn.PumpUntil(() => service.UploadComplete, 20000));
      // Takes the first REAL that is read-write and saved. Adding 1.5 makes sure the download
      // changes a value that verify then has to read back.
      ParameterClass changed = slave.ParameterSet.Parameters.Find(p => p.DataType == "REAL" && p.Access == "RW" && p.SaveParameter);
      changed.Value.Float += 1.5f;
      service.StartDownload(slave, slave.ParameterSet);
      Assert.True(StandIn.PumpUntil(() => service.DownloadComplete, 20000));
      service.StartVerify();
      Assert.True(StandIn.PumpUntil(() => service.VerifyComplete, 20000));
      manager.Terminate();
      // A count above 0 shows that verify actually read objects back, so 0 negatives is not an
      // empty pass.
      Assert.True(service.VerifyCount > 0);
      Assert.Equal(0, service.VerifyNegatives);
    }
  }
}
