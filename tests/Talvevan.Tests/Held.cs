using System;
using Xunit;

namespace Talvevan.Tests
{
  /// <summary>
  /// What a device holds: its members read and written through the program's transaction manager,
  /// as the program's services do, to see or set what the stand-in holds.
  /// </summary>
  public static class Held
  {
    public static CmiPoint Read(DeviceClass device, byte cls, byte member, byte instance)
    {
      Transaction answer = Queue(device, new Transaction { Command = "ReadSingle", Class = cls, Member = member, Instance = instance });
      Assert.Equal("Success", answer.State);
      return answer.PointsList[0];
    }

    /// <summary>
    /// Reads the value again until it is as expected, for up to ten seconds.
    /// </summary>
    public static bool Holds(DeviceClass device, byte cls, byte member, byte instance, Func<CmiPoint, bool> expected)
    {
      return StandIn.PumpUntil(() => expected(Read(device, cls, member, instance)), 10000);
    }

    /// <summary>
    /// Sets a value on the device, as its own hardware would (a reading changing).
    /// </summary>
    public static void Write(DeviceClass device, byte cls, byte member, byte instance, uint value)
    {
      Write(device, cls, member, instance, "ULong", value);
    }

    public static void Write(DeviceClass device, byte cls, byte member, byte instance, float value)
    {
      Write(device, cls, member, instance, "Float", value);
    }

    public static void Write(DeviceClass device, byte cls, byte member, byte instance, string dataType, float value)
    {
      Transaction answer = Queue(device, new Transaction { Command = "WriteSingle", Class = cls, Member = member, Instance = instance, DataType = dataType,
                                                           ByteValue = (byte)value, UWordValue = (ushort)value, ULongValue = (uint)value, FloatValue = value });
      Assert.Equal("Success", answer.State);
    }

    /// <summary>
    /// Queues the request to the device through its transaction manager and waits for the answer.
    /// </summary>
    public static Transaction Queue(DeviceClass device, Transaction request)
    {
      Transaction answer = null;
      request.Address = device.DeviceInfo.Zone;
      request.WatbusDevice = device.WatbusDevice;
      request.Connection = device.WatbusConnections[0];
      request.ReadCallback = t => answer = t;
      request.WriteCallback = t => answer = t;
      device.TransManagerRef.QueueRequest(request);
      Assert.True(StandIn.PumpUntil(() => answer != null, 10000), "no answer");
      return answer;
    }
  }
}
