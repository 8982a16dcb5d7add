/*
 * Checks that WatbusFactory opens a WatbusConnection for a registered loopback location and lists
 * it among Ethernet locations. A host under the reserved .invalid domain must give a closed result
 * of another IWatbusData type. Removing the location must take it off the list.
 */
using Talvevan.MelreNor.Watbus;
using Talvevan.MelreNor.Watbus.Connection;
using Xunit;

namespace Talvevan.Tests
{
  public class WatbusFactoryTests
  {
    [Fact]
    public void EthernetLocationOpensAConnectionAndAnUnknownHostDoesNot()
    {
      WatbusLocation location = WatbusFactory.AddLocation("127.0.0.1", "bench");
      Assert.Contains(location, WatbusFactory.AvailableLocations(InterfaceType.Ethernet));

      IWatbusData open = WatbusFactory.GetWatbusConnection(location);
      Assert.True(open.IsOpen());
      Assert.IsType<WatbusConnection>(open);
      open.Close();

      IWatbusData none = WatbusFactory.GetWatbusConnection(InterfaceType.Ethernet, "no-such-host.invalid");
      Assert.False(none.IsOpen());
      Assert.IsNotType<WatbusConnection>(none);
      WatbusFactory.RemoveLocation(location);
      Assert.DoesNotContain(location, WatbusFactory.AvailableLocations(InterfaceType.Ethernet));
    }
  }
}
