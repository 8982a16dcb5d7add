using System;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// What a device holds: a value read back through the device's transaction manager.
  /// </summary>
  public static class Held
  {
    public static CmiPoint Read(DeviceClass device, byte cls, byte member, byte instance)
    {
      Transaction answer = null;
      Transaction read = new Transaction();
      read.Command = "ReadSingle";
      read.Class = cls;
      read.Member = member;
      read.Instance = instance;
      read.Address = device.DeviceInfo.Zone;
      read.WatbusDevice = device.WatbusDevice;
      read.Connection = device.WatbusConnections[0];
      read.ReadCallback = t => answer = t;
      device.TransManagerRef.QueueRequest(read);
      Assert.True(StandIn.PumpUntil(() => answer != null, 10000));
      Assert.Equal("Success", answer.State);
      return answer.PointsList[0];
    }

    /// <summary>
    /// Sets a value on the device, as its own hardware would (a reading changing).
    /// </summary>
    public static void Write(DeviceClass device, byte cls, byte member, byte instance, uint value)
    {
      Write(device, new Transaction { Class = cls, Member = member, Instance = instance, DataType = "ULong", ULongValue = value });
    }

    public static void Write(DeviceClass device, byte cls, byte member, byte instance, float value)
    {
      Write(device, new Transaction { Class = cls, Member = member, Instance = instance, DataType = "Float", FloatValue = value });
    }

    private static void Write(DeviceClass device, Transaction write)
    {
      Transaction answer = null;
      write.Command = "WriteSingle";
      write.Address = device.DeviceInfo.Zone;
      write.WatbusDevice = device.WatbusDevice;
      write.Connection = device.WatbusConnections[0];
      write.ReadCallback = t => answer = t;
      device.TransManagerRef.QueueRequest(write);
      Assert.True(StandIn.PumpUntil(() => answer != null, 10000));
      Assert.Equal("Success", answer.State);
    }

    /// <summary>
    /// Reads the value again until it is as expected, for up to ten seconds.
    /// </summary>
    public static bool Holds(DeviceClass device, byte cls, byte member, byte instance, Func<CmiPoint, bool> expected)
    {
      return StandIn.PumpUntil(() => expected(Read(device, cls, member, instance)), 10000);
    }
  }
}
