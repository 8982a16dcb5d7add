/*
 * An IWatbusData that reports itself closed, keeps no event handlers and refuses every request
 * with an InvalidOperationException. A caller holding it therefore fails at the call rather than
 * on a null reference.
 */
using System;
using System.Collections.Generic;

namespace Talvevan.MelreNor.Watbus.Connection
{
  /// <summary>
  /// Stands for no connection: WatbusFactory hands it out when a location can't be opened.
  /// IsOpen() is false, no bus event is ever raised, and a request throws.
  /// </summary>
  public class Unconnected_Connection : IWatbusData
  {
    /// <summary>
    /// The empty accessors discard subscriptions, so handlers added here are never kept or called,
    /// and removing them does nothing.
    /// </summary>
    public event WatbusEventHandler DeviceJoinedBus { add { } remove { } }
    public event WatbusEventHandler DeviceLeftBus { add { } remove { } }
    public event WatbusEventHandler DeviceNotOnBus { add { } remove { } }
    public event WatbusEventHandler BusClosed { add { } remove { } }

    public bool IsOpen() { return false; }
    /// <summary>
    /// Close has nothing to release, so calling it any number of times does nothing.
    /// </summary>
    public void Close() { }

    /// <summary>
    /// Every request method below throws a new instance of this exception, all with the same
    /// message.
    /// </summary>
    private static Exception NotConnected()
    {
      return new InvalidOperationException("There is no Watbus connection.");
    }

    /// <summary>
    /// Discovery throws too, so a caller that wants to avoid the exception has to check IsOpen()
    /// first.
    /// </summary>
    public void DiscoverDevices(DeviceType deviceType, int startingZone, int endingZone) { throw NotConnected(); }
    public void GetDeviceClasses(DeviceType deviceType, int zone, DeviceClassesResponse myDeviceClassesResponse) { throw NotConnected(); }
    public void GetClassInstances(DeviceType deviceType, int zone, int classId, ClassInstanceResponse myClassInstanceResponse) { throw NotConnected(); }
    public void GetClassMembers(DeviceType deviceType, int zone, int classId, ClassMembersResponse myClassMembersResponse) { throw NotConnected(); }
    public void GetClassNameId(DeviceType deviceType, int zone, int classId, ClassNameResponse classNameResponseCallback) { throw NotConnected(); }
    public void GetAllAttributes(DeviceType deviceType, int zone, int classId, int instance, int member, GetAllAttributesResponse myGetAllAttributesResponse) { throw NotConnected(); }
    public void GetValue(DeviceType deviceType, int zone, int classId, int instance, int member, GetSetValueResponse myGetValueResponse) { throw NotConnected(); }
    /// <summary>
    /// The Get and SetValue methods throw before the response delegate is touched, so a delegate
    /// passed here is never invoked.
    /// </summary>
    public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, long value, GetSetValueResponse mySetValueResponse) { throw NotConnected(); }
    public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, float value, GetSetValueResponse mySetValueResponse) { throw NotConnected(); }
    public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, String value, GetSetValueResponse mySetValueResponse) { throw NotConnected(); }
    public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, Cmi value, GetSetValueResponse mySetValueResponse) { throw NotConnected(); }
    public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, List<int> value, GetSetValueResponse mySetValueResponse) { throw NotConnected(); }
    /// <summary>
    /// ResetDevice's callback is likewise never invoked.
    /// </summary>
    public void ResetDevice(DeviceType deviceType, int zone, DeviceResetCallback callback) { throw NotConnected(); }
    public void ChangeZone(DeviceType deviceType, int currentZoneNumber, int newZoneNumber) { throw NotConnected(); }
  }
}
