/*
 * Wraps an asynchronous IWatbusData connection in blocking calls. Each request method starts the
 * async request with one of this class's handlers as its callback, then waits on a shared
 * AutoResetEvent. The handler stores the status and result in shared fields and sets the event,
 * and the method returns the stored result or throws ApplicationException with the status message.
 * The wrapped connection's join, leave and not-on-bus events are forwarded through this object's
 * own events. DiscoverDevices and Close throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Talvevan.MelreNor.Watbus;

namespace Talvevan.MelreNor.Watbus.Connection
{
  class WatbusSynchronous : IWatbusSyncData
  {
    IWatbusData myAsyncConnection;
    /// <summary>
    /// Starts unsignaled; because it auto-resets, each Set releases one WaitOne and then resets, so
    /// one handler call completes one waiting method.
    /// </summary>
    AutoResetEvent waitForCompletion = new AutoResetEvent(false);
    /// <summary>
    /// Result fields are written by whichever handler ran last and read after the wait. listOfInts
    /// serves the class, instance and member list requests, and watbusAttributes serves
    /// GetAllAttributes, GetValue and every SetValue. All request methods share these fields and
    /// the event, so calls on one instance are expected to run one at a time.
    /// </summary>
    List<Int32> listOfInts;
    WatbusAttributes watbusAttributes;
    int myNameId;
    /// <summary>
    /// Status from the latest callback; every blocking method checks it for CallbackStatus.Success
    /// after waking.
    /// </summary>
    CallbackStatusInfo callbackStatus;

    /// <summary>
    /// Subscribes to the three bus events at construction, so forwarding is active as soon as the
    /// object exists.
    /// </summary>
    public WatbusSynchronous(IWatbusData asyncConnection)
    {
      myAsyncConnection = asyncConnection;
      myAsyncConnection.DeviceLeftBus += new WatbusEventHandler(deviceLeftBus);
      myAsyncConnection.DeviceJoinedBus += new WatbusEventHandler(deviceJoinedBus);
      myAsyncConnection.DeviceNotOnBus += new WatbusEventHandler(deviceNotOnBus);
    }

    public event WatbusEventHandler DeviceJoinedBus;

    /// <summary>
    /// Re-raises the event with the original sender and args, and does nothing when this object has
    /// no subscriber; the other two forwarders work the same way.
    /// </summary>
    void deviceJoinedBus(object o, WatbusEventArgs e)
    {
      if (DeviceJoinedBus != null)
      {
        DeviceJoinedBus(o, e);
      }
    }

    public event WatbusEventHandler DeviceLeftBus;

    void deviceLeftBus(object o, WatbusEventArgs e)
    {
      if (DeviceLeftBus != null)
      {
        DeviceLeftBus(o, e);
      }
    }
    public event WatbusEventHandler DeviceNotOnBus;

    void deviceNotOnBus(object o, WatbusEventArgs e)
    {
      if (DeviceNotOnBus != null)
      {
        DeviceNotOnBus(o, e);
      }
    }

    /// <summary>
    /// Throws whatever the arguments; discovery is not offered through the blocking wrapper.
    /// </summary>
    public void DiscoverDevices(DeviceType deviceType, int startingZone, int endingZone)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Throws, so the wrapped connection cannot be closed through this object.
    /// </summary>
    public void Close()
    {
      throw new NotSupportedException();
    }

    public bool IsOpen()
    {
      return myAsyncConnection.IsOpen();
    }

    /// <summary>
    /// The async call returns first, then WaitOne blocks, with no timeout, until
    /// deviceClassesResponseHandler sets the event. If starting the request throws, the rethrow
    /// passes that exception on unchanged and no wait happens.
    /// </summary>
    public List<Int32> GetDeviceClasses(DeviceType deviceType, int zone)
    {
      try
      {
        myAsyncConnection.GetDeviceClasses(deviceType, zone, new DeviceClassesResponse(deviceClassesResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return listOfInts;
      }
      else
        throw new ApplicationException(callbackStatus.Message);
    }

    /// <summary>
    /// Stores the status and the list before calling Set, so both are already written when the
    /// waiting method wakes and reads them.
    /// </summary>
    void deviceClassesResponseHandler(List<Int32> classList, CallbackStatusInfo statusInfo)
    {
      callbackStatus = statusInfo;
      listOfInts = classList;
      waitForCompletion.Set();
    }

    /// <summary>
    /// Same start-then-wait pattern; classInstanceResponseHandler fills listOfInts with the
    /// instance list and ignores the echoed classId.
    /// </summary>
    public List<Int32> GetClassInstances(DeviceType deviceType, int zone, Int32 classId)
    {
      try
      {
        myAsyncConnection.GetClassInstances(deviceType, zone, classId, new ClassInstanceResponse(classInstanceResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return listOfInts;
      }
      else
        throw new ApplicationException(callbackStatus.Message);

    }

    void classInstanceResponseHandler(Int32 classId, List<Int32> instanceList, CallbackStatusInfo statusInfo)
    {
      callbackStatus = statusInfo;
      listOfInts = instanceList;
      waitForCompletion.Set();
    }

    /// <summary>
    /// Same pattern; classMembersResponseHandler fills listOfInts with the member list.
    /// </summary>
    public List<Int32> GetClassMembers(DeviceType deviceType, int zone, Int32 classId)
    {
      try
      {
        myAsyncConnection.GetClassMembers(deviceType, zone, classId, new ClassMembersResponse(classMembersResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return listOfInts;
      }
      else
        throw new ApplicationException(callbackStatus.Message);
    }

    void classMembersResponseHandler(Int32 classId, List<Int32> membersList, CallbackStatusInfo statusInfo)
    {
      callbackStatus = statusInfo;
      listOfInts = membersList;
      waitForCompletion.Set();
    }

    /// <summary>
    /// Returns the name ID stored in myNameId by classNameResponseHandler.
    /// </summary>
    public int GetClassNameId(DeviceType deviceType, int zone, Int32 classId)
    {
      try
      {
        myAsyncConnection.GetClassNameId(deviceType, zone, classId, new ClassNameResponse(classNameResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return myNameId;
      }
      else
        throw new ApplicationException(callbackStatus.Message);

    }

    void classNameResponseHandler(Int32 classId, Int32 nameId, CallbackStatusInfo statusInfo)
    {
      callbackStatus = statusInfo;
      myNameId = nameId;
      waitForCompletion.Set();
    }

    /// <summary>
    /// Same pattern; the attributes come back through watbusAttributes.
    /// </summary>
    public WatbusAttributes GetAllAttributes(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member)
    {
      try
      {
        myAsyncConnection.GetAllAttributes(deviceType, zone, classId, instance, member, new GetAllAttributesResponse(getAllAttributesResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return watbusAttributes;
      }
      else
        throw new ApplicationException(callbackStatus.Message);

    }

    void getAllAttributesResponseHandler(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
    {
      callbackStatus = statusInfo;
      watbusAttributes = memberAttributes;
      waitForCompletion.Set();
    }

    /// <summary>
    /// Shares getSetValueResponseHandler with every SetValue overload, so both store into
    /// watbusAttributes.
    /// </summary>
    public WatbusAttributes GetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member)
    {
      try
      {
        myAsyncConnection.GetValue(deviceType, zone, classId, instance, member, new GetSetValueResponse(getSetValueResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return watbusAttributes;
      }
      else
        throw new ApplicationException(callbackStatus.Message);

    }

    void getSetValueResponseHandler(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
    {
      callbackStatus = statusInfo;
      watbusAttributes = memberAttributes;
      waitForCompletion.Set();
    }

    /// <summary>
    /// The five SetValue overloads differ only in the type of value. Each waits for the callback
    /// status and discards the attributes that the handler stores.
    /// </summary>
    public void SetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, Int64 value)
    {
      try
      {
        myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, new GetSetValueResponse(getSetValueResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return;
      }
      else
        throw new ApplicationException(callbackStatus.Message);
    }

    public void SetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, float value)
    {
      try
      {
        myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, new GetSetValueResponse(getSetValueResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return;
      }
      else
        throw new ApplicationException(callbackStatus.Message);
    }

    public void SetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, string value)
    {
      try
      {
        myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, new GetSetValueResponse(getSetValueResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return;
      }
      else
        throw new ApplicationException(callbackStatus.Message);
    }

    public void SetValue(DeviceType deviceType, int zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, Cmi value)
    {
      try
      {
        myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, new GetSetValueResponse(getSetValueResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return;
      }
      else
        throw new ApplicationException(callbackStatus.Message);
    }

    public void SetValue(DeviceType deviceType, Int32 zone, Int32 classId, Int32 instance, Int32 member, DataRepresentation dataType, List<Int32> value)
    {
      try
      {
        myAsyncConnection.SetValue(deviceType, zone, classId, instance, member, dataType, value, new GetSetValueResponse(getSetValueResponseHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return;
      }
      else
        throw new ApplicationException(callbackStatus.Message);
    }

    /// <summary>
    /// Waits like the other requests, but deviceResetCallbackHandler stores only the status and
    /// ignores the returned zone.
    /// </summary>
    public void ResetDevice(DeviceType deviceType, Int32 zone)
    {
      try
      {
        myAsyncConnection.ResetDevice(deviceType, zone, new DeviceResetCallback(deviceResetCallbackHandler));
      }
      catch
      {
        throw;
      }
      waitForCompletion.WaitOne();
      if (callbackStatus.Status == CallbackStatus.Success)
      {
        return;
      }
      else
        throw new ApplicationException(callbackStatus.Message);
    }

    void deviceResetCallbackHandler(Int32 zone, CallbackStatusInfo statusInfo)
    {
      callbackStatus = statusInfo;
      waitForCompletion.Set();
    }

    /// <summary>
    /// Unlike the other requests, this returns right after the async call, with no callback, no
    /// wait and no status check.
    /// </summary>
    public void ChangeZone(DeviceType deviceType, Int32 currentZoneNumber, Int32 newZoneNumber)
    {
      try
      {
        myAsyncConnection.ChangeZone(deviceType, currentZoneNumber, newZoneNumber);
      }
      catch
      {
        throw;
      }
    }
  }
}
