using System.Collections.Concurrent;
using Talvevan.MelreNor.Watbus;
using Talvevan.MelreNor.Watbus.Connection;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// The library through WatbusFactory, WatbusConnection and Enet to the device stand-in.
  /// </summary>
  public class StandInLinkTests
  {
    private static WatbusConnection Connect()
    {
      WatbusLocation location = WatbusFactory.AddLocation("127.0.0.1", "bench");
      return (WatbusConnection)WatbusFactory.GetWatbusConnection(location);
    }

    [Fact]
    public void DiscoveryReportsTheZoneAndPartNumberOfTheDevice()
    {
      using (new StandIn("3:RMZ4-1204-AAAA"))
      {
        WatbusConnection connection = Connect();
        // The handler adds to a BlockingCollection, so the test can wait up to 5000 ms for the
        // event with TryTake.
        BlockingCollection<WatbusEventArgs> joined = new BlockingCollection<WatbusEventArgs>();
        connection.DeviceJoinedBus += (o, e) => joined.Add(e);

        connection.DiscoverDevices(DeviceType.Control, 3, 3);

        WatbusEventArgs device;
        Assert.True(joined.TryTake(out device, 5000));
        Assert.Equal(3, device.zone);
        Assert.Equal("RMZ4-1204-AAAA", device.partNumber);
        connection.Close();
      }
    }

    [Fact]
    public void ABlockingDiscoveryWaitsForItsZoneWhileOtherDevicesAreKnown()
    {
      using (new StandIn("1:RMZ4-1204-AAAA", "2:RMZ4-1204-AAAA"))
      {
        WatbusConnection connection = Connect();
        // The call for zone 2 must still wait for zone 2, even though zone 1 is already known from
        // the first call.
        Assert.Contains(1, connection.sDiscoverDevices(DeviceType.Control, 1, 1).Keys);

        Assert.Contains(2, connection.sDiscoverDevices(DeviceType.Control, 2, 2).Keys);
        connection.Close();
      }
    }

    [Fact]
    public void AWrittenValueIsReadBack()
    {
      using (new StandIn("1:RMZ4-1204-AAAA"))
      {
        WatbusConnection connection = Connect();
        // Writes 1 as a Byte to zone 1 at 8, 2, 1. Reading there must give 1, while 8, 3, 1 must
        // still read 0, so the write reached only its own address.
        connection.sSetValue(DeviceType.Control, 1, 8, 2, 1, DataRepresentation.Byte, 1, eTemperatureUnits.Legacy);

        WatbusAttributes read = connection.sGetValue(DeviceType.Control, 1, 8, 2, 1, eTemperatureUnits.Legacy, eReadType.Value);

        Assert.Equal(1, read.ValueAsLong);
        Assert.Equal(0, connection.sGetValue(DeviceType.Control, 1, 8, 3, 1, eTemperatureUnits.Legacy, eReadType.Value).ValueAsLong);
        connection.Close();
      }
    }

    [Fact]
    public void AZoneWithoutDeviceEndsNotOnBus()
    {
      using (new StandIn("1:RMZ4-1204-AAAA"))
      {
        WatbusConnection connection = Connect();
        BlockingCollection<int> notOnBus = new BlockingCollection<int>();
        connection.DeviceNotOnBus += (o, e) => notOnBus.Add(e.zone);

        connection.DiscoverDevices(DeviceType.Control, 5, 5);

        int zone;
        Assert.True(notOnBus.TryTake(out zone, 5000));
        Assert.Equal(5, zone);
        connection.Close();
      }
    }
  }
}
