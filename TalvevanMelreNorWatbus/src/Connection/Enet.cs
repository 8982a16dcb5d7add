using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Talvevan.MelreNor.Watbus.Connection
{
  /// <summary>
  /// The Ethernet link. Each message goes in one UDP datagram to the location's address on Port:
  /// bytes 0-3 hold the transaction id (high byte first), byte 4 the zone, and the message
  /// follows. A device answers with a datagram of the same layout and the same transaction id,
  /// which matches the answer to its request, so up to MaxOutstanding requests are on the wire at
  /// once. A request that gets no answer after MaxTries tries of ReplyTimeoutMs is handed up as a
  /// ReplyTimeout. Answers and timeouts are handed up from the send thread only, and in the order
  /// the requests were sent, as on the serial bus: callers may match answers to requests by order.
  /// </summary>
  public class Enet : IWatbusLink
  {
    public const int Port = 50100;
    private const int ReplyTimeoutMs = 200;
    private const int MaxTries = 3;
    private const int HeaderSize = 5;
    private const int MaxOutstanding = 32;

    private class Request
    {
      internal DeviceType deviceType;
      internal int zone;
      internal WatbusLinkFrameType frameType;
      internal byte[] packet;
      internal uint transactionId;
      internal byte[] datagram;
      internal int tries;
      internal DateTime firstSent, lastSent;
      internal byte[] reply;
      internal bool done;
    }

    private ReceivedPacket responseHandlerMethod;
    private readonly Queue<Request> requestQueue = new Queue<Request>();
    private readonly Queue<Request> flushedQueue = new Queue<Request>();
    private readonly AutoResetEvent requestQueued = new AutoResetEvent(false);
    // The requests on the wire by transaction id, and in send order; both under requestQueue's lock.
    private readonly Dictionary<uint, Request> outstanding = new Dictionary<uint, Request>();
    private readonly List<Request> inFlight = new List<Request>();
    private readonly string myLocation;
    private UdpClient socket;
    private bool portOpen;
    private bool sending;
    private TimeSpan typicalRequestTime = TimeSpan.Zero;
    private long totalSentItems, totalReceivedItems, totalFailedReceivedItems;

    public Enet(string location)
    {
      myLocation = location;
      try
      {
        socket = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
        socket.Connect(new IPEndPoint(Resolve(location), Port));
        portOpen = true;
      }
      catch (Exception)
      {
        portOpen = false;
        return;
      }
      Thread receiveThread = new Thread(ReceiveThread);
      receiveThread.Name = "EnetReceiveThread";
      receiveThread.IsBackground = true;
      receiveThread.Start();
      Thread sendThread = new Thread(SendThread);
      sendThread.Name = "EnetSendThread";
      sendThread.IsBackground = true;
      sendThread.Start();
    }

    public InterfaceType BusInterfaceType { get { return InterfaceType.Ethernet; } }
    public string BusLocation { get { return myLocation; } }
    public bool IsOpen { get { return portOpen; } }
    public bool PauseSending { get; set; }
    public event EventHandler ReceivedBufferEmptyWhilePaused;

    public void Reset()
    { }

    public void RegisterDeviceChangedMethod(DeviceChanged deviceChangedMethod)
    { }

    public void RegisterReceivedPacketMethod(ReceivedPacket receivedPacketMethod)
    {
      responseHandlerMethod = receivedPacketMethod;
    }

    public void SendPacket(DeviceType deviceType, int zone, WatbusLinkFrameType frameType, byte[] packet, uint transactionId)
    {
      if (!portOpen)
        return;
      Request request = new Request { deviceType = deviceType, zone = zone, frameType = frameType, packet = packet, transactionId = transactionId };
      lock (requestQueue)
        requestQueue.Enqueue(request);
      requestQueued.Set();
    }

    /// <summary>
    /// Drops the queued requests for a zone. The send thread hands each up as a ReplyTimeout in its
    /// turn, so a handler that calls Flush is not called again from inside.
    /// </summary>
    public void Flush(int flushAddress)
    {
      lock (requestQueue)
      {
        List<Request> kept = requestQueue.Where(r => r.zone != flushAddress).ToList();
        foreach (Request dropped in requestQueue.Where(r => r.zone == flushAddress))
          flushedQueue.Enqueue(dropped);
        requestQueue.Clear();
        kept.ForEach(requestQueue.Enqueue);
      }
      requestQueued.Set();
    }

    /// <summary>
    /// Takes no new requests, lets the send thread finish the queued ones when flush is set (or
    /// drops them otherwise), then closes the socket.
    /// </summary>
    public void Close(bool flush)
    {
      if (!portOpen)
        return;
      portOpen = false;
      if (!flush)
        lock (requestQueue)
          requestQueue.Clear();
      requestQueued.Set();
      for (int i = 0; i < 100 && (QueueSize > 0 || sending); i++)
        Thread.Sleep(50);
      socket.Close();
    }

    public int QueueSize { get { return SendQueueSize; } }
    public int SendQueueSize { get { lock (requestQueue) return requestQueue.Count; } }
    public int ReceiveQueueSize { get { lock (requestQueue) return flushedQueue.Count; } }
    public long TotalSentItems { get { return Interlocked.Read(ref totalSentItems); } }
    public long TotalReceivedItems { get { return Interlocked.Read(ref totalReceivedItems); } }
    public long TotalFailedReceivedItems { get { return Interlocked.Read(ref totalFailedReceivedItems); } }
    public TimeSpan TypicalTimePerQueueItem { get { return typicalRequestTime; } }

    private void SendThread()
    {
      while (portOpen || QueueSize > 0 || sending)
      {
        List<Request> toSend = new List<Request>(), handUp = new List<Request>();
        lock (requestQueue)
        {
          while (flushedQueue.Count > 0)
          {
            Request flushed = flushedQueue.Dequeue();
            flushed.done = true;
            inFlight.Add(flushed);
          }
          foreach (Request waiting in outstanding.Values.Where(r => DateTime.Now - r.lastSent >= TimeSpan.FromMilliseconds(ReplyTimeoutMs)).ToList())
          {
            if (waiting.tries < MaxTries)
              toSend.Add(waiting);
            else
            {
              outstanding.Remove(waiting.transactionId);
              waiting.done = true;
            }
          }
          while (requestQueue.Count > 0 && !PauseSending && outstanding.Count < MaxOutstanding)
          {
            Request request = requestQueue.Dequeue();
            if (request.frameType == WatbusLinkFrameType.RequestExpectingReply || request.frameType == WatbusLinkFrameType.PingingDevice)
            {
              outstanding[request.transactionId] = request;
              inFlight.Add(request);
            }
            toSend.Add(request);
          }
          while (inFlight.Count > 0 && inFlight[0].done)
          {
            handUp.Add(inFlight[0]);
            inFlight.RemoveAt(0);
          }
          sending = inFlight.Count > 0;
        }
        toSend.ForEach(Send);
        foreach (Request request in handUp)
        {
          if (request.reply != null)
          {
            Interlocked.Increment(ref totalReceivedItems);
            typicalRequestTime = new TimeSpan((DateTime.Now.Subtract(request.firstSent).Ticks + typicalRequestTime.Ticks * 10) / 11);
            HandUp(request, WatbusLinkFrameType.Reply, request.reply);
          }
          else
          {
            Interlocked.Increment(ref totalFailedReceivedItems);
            HandUp(request, WatbusLinkFrameType.ReplyTimeout, request.tries > 0 ? request.packet : new byte[0]);
          }
        }
        if (toSend.Count == 0 && handUp.Count == 0)
        {
          if (PauseSending && !sending && ReceivedBufferEmptyWhilePaused != null)
            ReceivedBufferEmptyWhilePaused(this, EventArgs.Empty);
          requestQueued.WaitOne(10);
        }
      }
    }

    /// <summary>
    /// Sends a request, or sends it again when its answer is late.
    /// </summary>
    private void Send(Request request)
    {
      if (request.datagram == null)
      {
        request.datagram = new byte[HeaderSize + request.packet.Length];
        request.datagram[0] = (byte)(request.transactionId >> 24);
        request.datagram[1] = (byte)(request.transactionId >> 16);
        request.datagram[2] = (byte)(request.transactionId >> 8);
        request.datagram[3] = (byte)request.transactionId;
        request.datagram[4] = (byte)request.zone;
        Array.Copy(request.packet, 0, request.datagram, HeaderSize, request.packet.Length);
        request.firstSent = DateTime.Now;
      }
      request.tries++;
      request.lastSent = DateTime.Now;
      try
      {
        socket.Send(request.datagram, request.datagram.Length);
        Interlocked.Increment(ref totalSentItems);
      }
      catch (Exception)
      {
        request.tries = MaxTries;
      }
    }

    private void HandUp(Request request, WatbusLinkFrameType frameType, byte[] packet)
    {
      if (responseHandlerMethod != null)
        responseHandlerMethod(request.deviceType, request.zone, frameType, packet.Length, packet, request.transactionId);
    }

    /// <summary>
    /// Takes each datagram from the device: the answer to a request on the wire, which the send
    /// thread hands up in turn, or a broadcast (message byte 0 is 3), which is handed up at once. Anything else
    /// is stale and dropped.
    /// </summary>
    private void ReceiveThread()
    {
      IPEndPoint from = null;
      while (portOpen)
      {
        byte[] datagram;
        try
        {
          datagram = socket.Receive(ref from);
        }
        catch (Exception)
        {
          if (portOpen)
            continue;
          return;
        }
        if (datagram.Length < HeaderSize + 2)
          continue;
        uint transactionId = (uint)(datagram[0] << 24 | datagram[1] << 16 | datagram[2] << 8 | datagram[3]);
        byte[] packet = new byte[datagram.Length - HeaderSize];
        Array.Copy(datagram, HeaderSize, packet, 0, packet.Length);
        Request waiting;

        if (packet[0] == 3)
          HandUp(new Request { deviceType = DeviceType.Control, zone = datagram[4] }, WatbusLinkFrameType.Broadcast, packet);
        else
          lock (requestQueue)
            if (outstanding.TryGetValue(transactionId, out waiting))
            {
              outstanding.Remove(transactionId);
              waiting.reply = packet;
              waiting.done = true;
              requestQueued.Set();
            }
      }
    }

    private static IPAddress Resolve(string hostNameOrAddress)
    {
      IPAddress address;
      if (IPAddress.TryParse(hostNameOrAddress, out address))
        return address;
      return Dns.GetHostAddresses(hostNameOrAddress).First(a => a.AddressFamily == AddressFamily.InterNetwork);
    }

    static int portScanTime = 10000;
    private static readonly List<WatbusLocation> availableDevices = new List<WatbusLocation>();
    internal static event EventHandler AvailableLocationsChanged;

    /// <summary>
    /// Ethernet locations are not scanned for; they are added by AddLocation.
    /// </summary>
    public static void Init()
    { }

    public static Int32 PortScanTimeMs
    {
      get { return portScanTime; }
      set { if (value > 0) portScanTime = value; }
    }

    internal static List<WatbusLocation> AvailableLocations
    {
      get { lock (availableDevices) return new List<WatbusLocation>(availableDevices); }
    }

    internal static bool CanOpenPort(string location)
    {
      try
      {
        Resolve(location);
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Adds the location of the host, named by address or host name; the location holds the
    /// resolved address.
    /// </summary>
    internal static WatbusLocation AddLocation(string HostNameOrAddress, string Description)
    {
      string address = Resolve(HostNameOrAddress).ToString();
      WatbusLocation location = new WatbusLocation(InterfaceType.Ethernet, address, Description, "ENET:" + address, HostNameOrAddress);
      AddLocation(location);
      return location;
    }

    internal static void AddLocation(WatbusLocation Location)
    {
      lock (availableDevices)
      {
        if (availableDevices.Contains(Location))
          return;
        availableDevices.Add(Location);
      }
      if (AvailableLocationsChanged != null)
        AvailableLocationsChanged(null, EventArgs.Empty);
    }

    internal static void RemoveLocation(WatbusLocation Location)
    {
      bool removed;
      lock (availableDevices)
        removed = availableDevices.Remove(Location);
      if (removed && AvailableLocationsChanged != null)
        AvailableLocationsChanged(null, EventArgs.Empty);
    }
  }
}
