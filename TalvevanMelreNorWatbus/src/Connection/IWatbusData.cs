/*
 * Declares four views of a Watbus connection. Every request names a device by DeviceType and zone,
 * then narrows it to class, instance and member ids. IWatbusData and IWatbusComplete return
 * nothing and deliver each answer through the response delegate passed last. ILabVIEW and
 * IWatbusSyncData return the ids or WatbusAttributes directly. IWatbusComplete and ILabVIEW also
 * take an eTemperatureUnits argument on value calls.
 */
using System;
using System.Collections.Generic;

namespace Talvevan.MelreNor.Watbus.Connection
{
  /// <summary>
  /// A connection to the devices on one bus location, as WatbusFactory hands it out.
  /// </summary>
  public interface IWatbusData
  {
    /// <summary>
    /// Implementations may make these events do nothing, as Unconnected_Connection does.
    /// </summary>
    event WatbusEventHandler DeviceJoinedBus;
    event WatbusEventHandler DeviceLeftBus;
    event WatbusEventHandler DeviceNotOnBus;
    event WatbusEventHandler BusClosed;
    bool IsOpen();
    void Close();
    /// <summary>
    /// Takes no callback and returns nothing, so any devices found can only be reported through the
    /// events above.
    /// </summary>
    void DiscoverDevices(DeviceType deviceType, int startingZone, int endingZone);
    /// <summary>
    /// Each Get call hands its answer to the delegate passed last. The call itself returns nothing.
    /// </summary>
    void GetDeviceClasses(DeviceType deviceType, int zone, DeviceClassesResponse myDeviceClassesResponse);
    void GetClassInstances(DeviceType deviceType, int zone, int classId, ClassInstanceResponse myClassInstanceResponse);
    void GetClassMembers(DeviceType deviceType, int zone, int classId, ClassMembersResponse myClassMembersResponse);
    void GetClassNameId(DeviceType deviceType, int zone, int classId, ClassNameResponse classNameResponseCallback);
    void GetAllAttributes(DeviceType deviceType, int zone, int classId, int instance, int member, GetAllAttributesResponse myGetAllAttributesResponse);
    void GetValue(DeviceType deviceType, int zone, int classId, int instance, int member, GetSetValueResponse myGetValueResponse);
    /// <summary>
    /// SetValue is overloaded on the value's type, and dataType travels with every overload.
    /// </summary>
    void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, long value, GetSetValueResponse mySetValueResponse);
    void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, float value, GetSetValueResponse mySetValueResponse);
    void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, String value, GetSetValueResponse mySetValueResponse);
    void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, Cmi value, GetSetValueResponse mySetValueResponse);
    /// <summary>
    /// The List&lt;int&gt; overload exists here and in IWatbusSyncData, but not in IWatbusComplete.
    /// </summary>
    void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, List<int> value, GetSetValueResponse mySetValueResponse);
    /// <summary>
    /// ResetDevice reports through its callback, while ChangeZone takes none.
    /// </summary>
    void ResetDevice(DeviceType deviceType, int zone, DeviceResetCallback callback);
    void ChangeZone(DeviceType deviceType, int currentZoneNumber, int newZoneNumber);
  }

  /// <summary>
  /// The requests the program's polling engine sends, in the temperature-unit form.
  /// </summary>
  public interface IWatbusComplete
  {
    /// <summary>
    /// Same kind of requests as IWatbusData under other names, with the zone passed as ZoneId.
    /// DiscoverFunctions has no counterpart there.
    /// </summary>
    void DiscoverClasses(DeviceType Type, int ZoneId, DeviceClassesResponse Response);
    void DiscoverFunctions(DeviceType Type, int ZoneId, DiscoverFunctionsResponse Response);
    void DiscoverInstances(DeviceType Type, int ZoneId, int ClassId, ClassInstanceResponse Response);
    void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    /// <summary>
    /// Takes no member id and answers through GetAllValueResponse.
    /// </summary>
    void GetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response);
    /// <summary>
    /// Pairs a list of Cmi values with a list of AttributeId values, and answers through
    /// GetMultipleAttributesResponse.
    /// </summary>
    void GetRandomAttributes(DeviceType Type, int ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits, GetMultipleAttributesResponse Response);
    /// <summary>
    /// Only this Int64 overload takes a DataRepresentation. The float, string and Cmi overloads
    /// carry none, and there is no List overload.
    /// </summary>
    void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, Int64 Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, float Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, String Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
    void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, Cmi Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response);
  }

  /// <summary>
  /// The blocking calls of WatbusConnection, for callers that wait for each answer.
  /// </summary>
  public interface ILabVIEW
  {
    /// <summary>
    /// The only property in these interfaces, and it can be set as well as read.
    /// </summary>
    int MaxRandomMembers { get; set; }
    /// <summary>
    /// Returns the devices found as a dictionary keyed by int, each with its WatbusEventArgs,
    /// instead of raising events.
    /// </summary>
    Dictionary<int, WatbusEventArgs> sDiscoverDevices(DeviceType Type, int ZoneIdBegin, int ZoneIdEnd);
    int[] sDiscoverClasses(DeviceType Type, int ZoneId);
    int[] sDiscoverInstances(DeviceType Type, int ZoneId, int ClassId);
    int[] sDiscoverMembers(DeviceType Type, int ZoneId, int ClassId);
    /// <summary>
    /// Returns the class name as an int id, like GetClassNameId.
    /// </summary>
    int sDiscoverName(DeviceType Type, int ZoneId, int ClassId);
    /// <summary>
    /// eReadType selects the kind of read, and the answer comes back as one WatbusAttributes.
    /// </summary>
    WatbusAttributes sGetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, eReadType ReadType);
    void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, Int64 Value, eTemperatureUnits TemperatureUnits);
    void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, float Value, eTemperatureUnits TemperatureUnits);
    void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, String Value, eTemperatureUnits TemperatureUnits);
    void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, Cmi Value, eTemperatureUnits TemperatureUnits);
    /// <summary>
    /// Returns an array of WatbusAttributes for the requested members and attributes.
    /// </summary>
    WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits);
  }

  /// <summary>
  /// A connection whose calls wait for the device's answer and return it.
  /// </summary>
  public interface IWatbusSyncData
  {
    /// <summary>
    /// The same bus events as IWatbusData, except that there is no BusClosed.
    /// </summary>
    event WatbusEventHandler DeviceJoinedBus;
    event WatbusEventHandler DeviceLeftBus;
    event WatbusEventHandler DeviceNotOnBus;
    void DiscoverDevices(DeviceType deviceType, int startingZone, int endingZone);
    void Close();
    bool IsOpen();
    /// <summary>
    /// Each call returns the answer that IWatbusData would pass to a callback. Id lists come back
    /// as List&lt;Int32&gt;.
    /// </summary>
    List<Int32> GetDeviceClasses(DeviceType deviceType, int zone);
    List<Int32> GetClassInstances(DeviceType deviceType, int zone, Int32 classId);
    List<Int32> GetClassMembers(DeviceType deviceType, int zone, Int32 classId);
    int GetClassNameId(DeviceType deviceType, int zone, Int32 classId);
    WatbusAttributes GetAllAttributes(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member);
    WatbusAttributes GetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member);
    /// <summary>
    /// The same SetValue overloads as IWatbusData, without the response delegates and with no
    /// return value.
    /// </summary>
    void SetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, Int64 value);
    void SetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, float value);
    void SetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, string value);
    void SetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, Cmi value);
    void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, List<Int32> value);
    /// <summary>
    /// ResetDevice and ChangeZone also take no callback here.
    /// </summary>
    void ResetDevice(DeviceType deviceType, Int32 zone);
    void ChangeZone(DeviceType deviceType, Int32 currentZoneNumber, Int32 newZoneNumber);
  }
}
