/*
 * Bridges Watbus requests to a native USB link library through two queues. SendPacket only
 * enqueues a Frame with its computed bus address. The library's TokenObtained callback moves one
 * frame at a time onto the bus and keeps it in frameOnBus until UpCall sees its answer or its last
 * failed try. UpCall wraps the result in a closure on responseQueue, and a background thread runs
 * those closures through the handler set by RegisterReceivedPacketMethod. A separate static thread
 * probes ports 1 to 15 every portScanTime milliseconds, or at once when a port opens or closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Talvevan.MelreNor.Watbus.Connection
{
  /// <summary>
  /// The USB link, over the native UsbLink.dll (UsbLink64.dll in a 64-bit process), which has the
  /// same calls as the serial link library. The library asks for a frame whenever the bus is free
  /// (TokenObtained) and hands each answer, or a failed frame, to UpCall. A request that expects a
  /// reply is sent up to three times; the answers are handed up in order on one thread. WatbusFactory
  /// uses this class only when one of the two DLLs is in the working directory.
  /// </summary>
  public class Usb : IWatbusLink
  {
    /// <summary>
    /// Native32 and Native64 declare the same entry points against the two DLLs. Every call chooses
    /// one by IntPtr.Size, so only the DLL that matches the process bitness is loaded.
    /// </summary>
    private static class Native32
    {
      [DllImport("UsbLink.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern short WatbusLink_Init(byte PortName, byte NodeAddress, TokenObtainedDel fnTokenObtained, UpCallDel fnUpcall);
      [DllImport("UsbLink.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern short WatbusLink_SendFrame(byte destination, IntPtr AduFrame, UInt16 Size, byte ExpectingReply);
      [DllImport("UsbLink.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern short WatbusLink_UnInit();
      [DllImport("UsbLink.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern short WatbusLink_CanOpen(byte PortName);
    }

    private static class Native64
    {
      [DllImport("UsbLink64.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern short WatbusLink_Init(byte PortName, byte NodeAddress, TokenObtainedDel fnTokenObtained, UpCallDel fnUpcall);
      [DllImport("UsbLink64.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern short WatbusLink_SendFrame(byte destination, IntPtr AduFrame, UInt16 Size, byte ExpectingReply);
      [DllImport("UsbLink64.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern short WatbusLink_UnInit();
      [DllImport("UsbLink64.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern short WatbusLink_CanOpen(byte PortName);
    }

    private delegate byte TokenObtainedDel();
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void UpCallDel(IntPtr adu, byte source, UInt16 size, Int32 frameStatus);

    /// <summary>
    /// One queued request, plus what is needed to route its answer: device type, zone and
    /// transaction id for the handler, and the count of sends for retries.
    /// </summary>
    private class Frame
    {
      internal DeviceType deviceType;
      internal int zone;
      internal byte address;
      internal byte[] packet;
      internal bool expectingReply;
      internal uint transactionId;
      internal int timesSent;
    }

    /// <summary>
    /// Passed to WatbusLink_Init as this side's node address.
    /// </summary>
    private const byte PcNode = 3;
    private const int MaxTries = 3;
    private readonly int myPortNumber;
    /// <summary>
    /// The delegates are held in fields for the object's lifetime, so the garbage collector cannot
    /// collect them while the native library holds their function pointers.
    /// </summary>
    private readonly TokenObtainedDel tokenObtainedDel;
    private readonly UpCallDel upCallDel;
    /// <summary>
    /// Locking requestQueue also guards frameOnBus and the timing fields, because TokenObtained and
    /// UpCall both work under this lock.
    /// </summary>
    private readonly Queue<Frame> requestQueue = new Queue<Frame>();
    private readonly Queue<Action> responseQueue = new Queue<Action>();
    /// <summary>
    /// Wakes ResponseThread as soon as a response is queued, instead of it waiting out its 50 ms
    /// timeout.
    /// </summary>
    private readonly AutoResetEvent responseQueued = new AutoResetEvent(false);
    private ReceivedPacket responseHandlerMethod;
    private Frame frameOnBus;
    private bool portOpen;
    private DateTime frameSentTime;
    private TimeSpan typicalRequestTime = TimeSpan.Zero;
    private long totalSentItems, totalReceivedItems, totalFailedReceivedItems;

    public Usb(string UsbPort)
    {
      // Example: "USB2" gives 2. Text that is not a number after "USB" is removed makes int.Parse
      // throw.
      myPortNumber = int.Parse(UsbPort.Replace("USB", ""));
      tokenObtainedDel = TokenObtained;
      upCallDel = UpCall;
      // The response thread is running before the library is initialized, so it is ready for the
      // first answer. As a background thread it does not keep the process alive, and it never
      // exits otherwise.
      Thread responseThread = new Thread(ResponseThread);
      responseThread.Name = "UsbResponseThread";
      responseThread.IsBackground = true;
      responseThread.Start();
      try
      {
        // A return of 0 means the port opened. Any other value leaves portOpen false, and every
        // later SendPacket is dropped.
        portOpen = (IntPtr.Size == 8 ? Native64.WatbusLink_Init((byte)myPortNumber, PcNode, tokenObtainedDel, upCallDel)
                                     : Native32.WatbusLink_Init((byte)myPortNumber, PcNode, tokenObtainedDel, upCallDel)) == 0;
      }
      catch (Exception e)
      {
        throw new ApplicationException("Error trying to call WatbusLink_Init", e);
      }
      // Waking the port scanner makes the list of available locations refresh now.
      if (portOpen)
        UpdatePorts.Set();
    }

    public InterfaceType BusInterfaceType { get { return InterfaceType.Usb; } }
    public string BusLocation { get { return "USB" + myPortNumber; } }
    public bool IsOpen { get { return portOpen; } }
    public bool PauseSending { get; set; }
    public event EventHandler ReceivedBufferEmptyWhilePaused;

    /// <summary>
    /// Reset and RegisterDeviceChangedMethod do nothing on this link.
    /// </summary>
    public void Reset()
    { }

    public void RegisterDeviceChangedMethod(DeviceChanged deviceChangedMethod)
    { }

    public void RegisterReceivedPacketMethod(ReceivedPacket receivedPacketMethod)
    {
      responseHandlerMethod = receivedPacketMethod;
    }

    /// <summary>
    /// Addresses as on the serial bus: Controller = zone+3, V = zone+11, Custom = zone+15,
    /// H = zone-1, and 255 for a broadcast.
    /// </summary>
    public void SendPacket(DeviceType deviceType, int zone, WatbusLinkFrameType frameType, byte[] packet, uint transactionId)
    {
      if (!portOpen)
        return;
      Frame frame = new Frame { deviceType = deviceType, zone = zone, packet = packet, transactionId = transactionId };
      // Example: a Controller in zone 2 gets address 5, and a Custom device in zone 2 gets 17.
      frame.address = (byte)(frameType == WatbusLinkFrameType.Broadcast ? 255 :
                             deviceType == DeviceType.Controller ? zone + 3 :
                             deviceType == DeviceType.V ? zone + 11 :
                             deviceType == DeviceType.H ? zone - 1 : zone + 15);
      // Pings wait for a reply like ordinary requests. Every other frame type is sent once and not
      // tracked.
      frame.expectingReply = frameType == WatbusLinkFrameType.RequestExpectingReply || frameType == WatbusLinkFrameType.PingingDevice;
      // The frame only waits here. Nothing is sent until the library next calls TokenObtained.
      lock (requestQueue)
        requestQueue.Enqueue(frame);
    }

    /// <summary>
    /// Returns 1 when a frame was handed to the library and 0 when there is nothing to send. A
    /// frame left in frameOnBus is sent again on every token until UpCall clears it, and
    /// PauseSending holds back only new frames.
    /// </summary>
    private byte TokenObtained()
    {
      lock (requestQueue)
      {
        if (frameOnBus == null)
        {
          if (requestQueue.Count == 0 || PauseSending)
            return 0;
          frameOnBus = requestQueue.Dequeue();
          // frameSentTime marks the first send only, so the round-trip time measured in UpCall
          // includes any retries.
          frameSentTime = DateTime.Now;
        }
        Frame frame = frameOnBus;
        // The packet is copied into unmanaged memory for the call, and that memory is freed as
        // soon as SendFrame returns.
        IntPtr adu = Marshal.AllocHGlobal(frame.packet.Length);
        try
        {
          Marshal.Copy(frame.packet, 0, adu, frame.packet.Length);
          byte expecting = (byte)(frame.expectingReply ? 1 : 0);
          if (IntPtr.Size == 8)
            Native64.WatbusLink_SendFrame(frame.address, adu, (UInt16)frame.packet.Length, expecting);
          else
            Native32.WatbusLink_SendFrame(frame.address, adu, (UInt16)frame.packet.Length, expecting);
        }
        catch (Exception e)
        {
          throw new ApplicationException("Error trying to call WatbusLink_SendFrame", e);
        }
        finally
        {
          Marshal.FreeHGlobal(adu);
        }
        // UpCall compares timesSent with MaxTries.
        frame.timesSent++;
        Interlocked.Increment(ref totalSentItems);
        // A frame that expects no reply leaves the bus at once, so the next token takes the next
        // queued frame.
        if (!frame.expectingReply)
          frameOnBus = null;
        return 1;
      }
    }

    /// <summary>
    /// A good frame's byte 0 tells a reply (2) from a broadcast (3); a failed frame is sent again
    /// while tries are left, and then handed up as a ReplyTimeout carrying the request.
    /// </summary>
    private void UpCall(IntPtr adu, byte source, UInt16 size, Int32 frameStatus)
    {
      // Copies the native buffer into a managed array. A size of 0 gives an empty array.
      byte[] packet = new byte[size];
      if (size > 0)
        Marshal.Copy(adu, packet, 0, size);
      Frame answered;
      WatbusLinkFrameType frameType;
      lock (requestQueue)
      {
        // An unsolicited broadcast is handed up as coming from a Custom device. Its zone is worked
        // back from the source address, the inverse of the Custom and Controller offsets in
        // SendPacket: source 20 gives 5, and source 7 gives 4.
        if (frameStatus == 0 && size > 1 && packet[0] == 3)
        {
          answered = new Frame { deviceType = DeviceType.Custom, zone = source > 15 ? source - 15 : source - 3 };
          frameType = WatbusLinkFrameType.Broadcast;
        }
        else
        {
          // An answer from any address other than the frame on the bus is ignored, which also
          // drops late answers to frames already handed up.
          if (frameOnBus == null || frameOnBus.address != source)
            return;
          // While tries are left, a failure just leaves frameOnBus set, so the next TokenObtained
          // sends it again. After the third send (timesSent 3), a failure falls through.
          if (frameStatus != 0 && frameOnBus.timesSent < MaxTries)
            return;
          answered = frameOnBus;
          frameOnBus = null;
          // A good status with one byte or fewer also counts as a timeout.
          frameType = frameStatus == 0 && size > 1 ? WatbusLinkFrameType.Reply : WatbusLinkFrameType.ReplyTimeout;
          // A timeout hands up the original request bytes in place of the failed answer.
          if (frameType == WatbusLinkFrameType.ReplyTimeout)
            packet = answered.packet;
          // Weights the new sample 1 to 10 against the old average. Example: an old average of 100
          // ms and a new sample of 210 ms give (210 + 1000) / 11 = 110 ms. Starting from zero, a
          // first sample of 110 ms gives only 10 ms.
          typicalRequestTime = new TimeSpan((DateTime.Now.Subtract(frameSentTime).Ticks + typicalRequestTime.Ticks * 10) / 11);
          // The conditional picks which counter is passed by reference, so replies and failures
          // each bump their own total.
          Interlocked.Increment(ref frameType == WatbusLinkFrameType.Reply ? ref totalReceivedItems : ref totalFailedReceivedItems);
        }
      }
      // The handler itself always runs later on ResponseThread, never inside this native callback.
      QueueResponse(answered, frameType, packet);
    }

    private void QueueResponse(Frame frame, WatbusLinkFrameType frameType, byte[] packet)
    {
      lock (responseQueue)
        responseQueue.Enqueue(() =>
        {
          // responseHandlerMethod is read when the closure runs, so a handler registered after the
          // answer arrived still gets it. With no handler registered, the answer is dropped.
          if (responseHandlerMethod != null)
            responseHandlerMethod(frame.deviceType, frame.zone, frameType, packet.Length, packet, frame.transactionId);
        });
      responseQueued.Set();
    }

    private void ResponseThread()
    {
      while (true)
      {
        Action next = null;
        lock (responseQueue)
          if (responseQueue.Count > 0)
            next = responseQueue.Dequeue();
        if (next != null)
          next();
        else
        {
          // While sending is paused, every idle pass, at least every 50 ms, raises
          // ReceivedBufferEmptyWhilePaused again, not just once.
          if (PauseSending && ReceivedBufferEmptyWhilePaused != null)
            ReceivedBufferEmptyWhilePaused(this, EventArgs.Empty);
          responseQueued.WaitOne(50);
        }
      }
    }

    /// <summary>
    /// Drops the queued requests for a zone and hands each up as a ReplyTimeout.
    /// </summary>
    public void Flush(Int32 flushAddress)
    {
      lock (requestQueue)
      {
        // Rebuilds the queue so the other frames keep their order. flushAddress is compared with
        // the zone, not the bus address, and the frame already on the bus is not touched.
        List<Frame> all = requestQueue.ToList();
        requestQueue.Clear();
        foreach (Frame frame in all)
        {
          if (frame.zone != flushAddress)
            requestQueue.Enqueue(frame);
          else
            QueueResponse(frame, WatbusLinkFrameType.ReplyTimeout, new byte[0]);
        }
      }
    }

    /// <summary>
    /// Takes no new requests; queued writes (function 4) are still sent when flush is set, and the
    /// link library is closed once the queue is empty.
    /// </summary>
    public void Close(bool flush)
    {
      if (!portOpen)
        return;
      // Clearing portOpen first makes SendPacket drop new requests while the queue drains.
      portOpen = false;
      lock (requestQueue)
      {
        // Without flush nothing is kept. With flush, only frames whose byte 1 is 4 stay, in their
        // order.
        List<Frame> kept = requestQueue.Where(f => flush && f.packet[1] == 4).ToList();
        requestQueue.Clear();
        kept.ForEach(requestQueue.Enqueue);
      }
      // Waits up to 100 × 100 ms, about 10 s, for the kept frames and the frame on the bus to
      // finish, then closes the library regardless.
      for (int i = 0; i < 100 && (SendQueueSize > 0 || frameOnBus != null); i++)
        Thread.Sleep(100);
      // Any error from UnInit is ignored, so Close always goes on to wake the port scanner.
      try
      {
        if (IntPtr.Size == 8)
          Native64.WatbusLink_UnInit();
        else
          Native32.WatbusLink_UnInit();
      }
      catch { }
      UpdatePorts.Set();
    }

    /// <summary>
    /// QueueSize counts only the send queue.
    /// </summary>
    public Int32 QueueSize { get { return SendQueueSize; } }
    public Int32 SendQueueSize { get { lock (requestQueue) return requestQueue.Count; } }
    public Int32 ReceiveQueueSize { get { lock (responseQueue) return responseQueue.Count; } }
    public long TotalSentItems { get { return Interlocked.Read(ref totalSentItems); } }
    public long TotalReceivedItems { get { return Interlocked.Read(ref totalReceivedItems); } }
    public long TotalFailedReceivedItems { get { return Interlocked.Read(ref totalFailedReceivedItems); } }
    public TimeSpan TypicalTimePerQueueItem { get { return typicalRequestTime; } }

    /// <summary>
    /// The static members serve one port scan shared by all instances. UpdatePorts cuts the scan
    /// wait short when an instance opens or closes a port.
    /// </summary>
    private static readonly AutoResetEvent UpdatePorts = new AutoResetEvent(false);
    private static readonly List<WatbusLocation> availableDevices = new List<WatbusLocation>();
    private static readonly object lockObjectCanOpenPort = new object();
    private static Int32 portScanTime = 10000;
    internal static event EventHandler AvailableLocationsChanged;

    /// <summary>
    /// Starts the scan for USB ports that the link library can open; WatbusFactory calls it only
    /// when the library is present.
    /// </summary>
    public static void Init()
    {
      // Every call starts its own scanner thread, which loops forever at the lowest priority.
      Thread portFinderThread = new Thread(() =>
      {
        while (true)
        {
          UpdatePortsStatus();
          UpdatePorts.WaitOne(portScanTime);
        }
      });
      portFinderThread.Name = "UsbPortFinderThread";
      portFinderThread.IsBackground = true;
      portFinderThread.Priority = ThreadPriority.Lowest;
      portFinderThread.Start();
    }

    public static Int32 PortScanTimeMs
    {
      get { return portScanTime; }
      // Zero or negative values are ignored and the old period is kept. A new period applies from
      // the scanner's next wait.
      set { if (value > 0) portScanTime = value; }
    }

    internal static List<WatbusLocation> AvailableLocations
    {
      // Returns a copy, so callers can iterate without holding the lock while the scanner replaces
      // the list.
      get { lock (availableDevices) return new List<WatbusLocation>(availableDevices); }
    }

    /// <summary>
    /// The link library numbers the USB ports it finds from 1 up.
    /// </summary>
    private static void UpdatePortsStatus()
    {
      List<WatbusLocation> found = new List<WatbusLocation>();
      // Probes ports 1 to 15 in turn.
      for (int port = 1; port < 16; port++)
        if (CanOpenPort(port.ToString()))
          found.Add(new WatbusLocation(InterfaceType.Usb, port.ToString(), "USB" + port, "USB" + port, ""));
      bool changed;
      lock (availableDevices)
      {
        // The event is raised only when SequenceEqual finds that the new list differs from the old
        // one. The stored list is replaced either way.
        changed = !found.SequenceEqual(availableDevices);
        availableDevices.Clear();
        availableDevices.AddRange(found);
      }
      if (changed && AvailableLocationsChanged != null)
        AvailableLocationsChanged(null, EventArgs.Empty);
    }

    internal static bool CanOpenPort(string port)
    {
      // Accepts "3" or "USB3". Convert.ToByte throws on text that is not a number from 0 to 255.
      byte portNumber = Convert.ToByte(port.Replace("USB", ""));
      // The lock is static, so only one probe runs at a time across all threads and instances.
      lock (lockObjectCanOpenPort)
      {
        try
        {
          // Only a return of exactly 1 counts as a port that can be opened.
          return (IntPtr.Size == 8 ? Native64.WatbusLink_CanOpen(portNumber) : Native32.WatbusLink_CanOpen(portNumber)) == 1;
        }
        catch (Exception e)
        {
          throw new ApplicationException("Error trying to call WatbusLink_CanOpen(portNumber)", e);
        }
      }
    }
  }
}
