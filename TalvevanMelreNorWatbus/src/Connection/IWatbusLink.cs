using System;

namespace Talvevan.MelreNor.Watbus.Connection
{
  /// <summary>
  /// The kind of frame a link sends or has received.
  /// </summary>
  public enum WatbusLinkFrameType
  {
    RequestExpectingReply,
    RequestNotExpectingReply,
    Reply,
    ReplyTimeout,
    Broadcast,
    ChangeAddressRequest,
    DelayedResponse,
    PingingDevice
  }

  /// <summary>
  /// Called by a link for each reply, timeout or broadcast it receives.
  /// </summary>
  public delegate void ReceivedPacket(DeviceType deviceType, int zone, WatbusLinkFrameType frameType, int packetLength, byte[] packet, uint transactionId);

  /// <summary>
  /// Called by a link when the device behind it is attached or removed.
  /// </summary>
  public delegate void DeviceChanged(bool deviceAdded);

  /// <summary>
  /// The link layer under a WatbusConnection: it carries each message to a zone and hands the
  /// answers back through the registered ReceivedPacket method.
  /// </summary>
  public interface IWatbusLink
  {
    InterfaceType BusInterfaceType { get; }
    string BusLocation { get; }
    bool IsOpen { get; }
    bool PauseSending { get; set; }
    event EventHandler ReceivedBufferEmptyWhilePaused;
    int QueueSize { get; }
    int SendQueueSize { get; }
    int ReceiveQueueSize { get; }
    long TotalSentItems { get; }
    long TotalReceivedItems { get; }
    long TotalFailedReceivedItems { get; }
    TimeSpan TypicalTimePerQueueItem { get; }
    void Reset();
    void RegisterDeviceChangedMethod(DeviceChanged deviceChangedMethod);
    void RegisterReceivedPacketMethod(ReceivedPacket receivedPacketMethod);
    void SendPacket(DeviceType deviceType, int zone, WatbusLinkFrameType frameType, byte[] packet, uint transactionId);
    void Flush(int flushAddress);
    void Close(bool flush);
  }
}
