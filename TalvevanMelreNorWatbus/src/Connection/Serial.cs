/*
 * Connects the Watbus link interface to a native serial-link library, choosing SerialLink64.dll or
 * SerialLink.dll by pointer size. Callers queue frames with SendPacket. The native library calls
 * TokenObtained to send one queued frame, or to resend the one still outstanding. It calls UpCall
 * with each received frame or failed exchange, and UpCall queues the result for a background
 * thread. That thread passes each result to the registered handler, with device type and zone
 * worked out from the source address. Close lets the queues drain before cleanup uninitialises the
 * library, while a static low-priority thread separately tracks which COM ports the library can
 * open.
 */
using System;using System.Diagnostics;using System.Collections;using System.Collections.Generic;using System.Linq;using System.Threading;using System.Runtime.InteropServices;

namespace Talvevan.MelreNor.Watbus.Connection
{
	/// <summary>
	/// Only one request is outstanding at a time: PacketLastSent holds it until UpCall matches a
	/// reply or gives up. The two queues are guarded by their SyncRoot locks because callers, the
	/// native callbacks and the response thread reach them from different threads.
	/// </summary>
	public class Serial:IWatbusLink
	{
		/// <summary>
		/// Set by RegisterReceivedPacketMethod and called on the response thread; while it is null,
		/// dequeued frames are simply returned to the pool.
		/// </summary>
		internal ReceivedPacket responseHandlerMethod;

		/// <summary>
		/// Holds SendPacketInfo items in send order; SendPacket, TokenObtained, Flush and Close all
		/// use it under its SyncRoot.
		/// </summary>
		Queue watbusRequestQueue;
		/// <summary>
		/// Filled by UpCall and Flush and drained only by ProcessResponseThread.
		/// </summary>
		Queue watbusResponseQueue;
		Thread processResponseThread;
		/// <summary>
		/// lastRequestTime and packetCounter measure the mean gap between sends, which
		/// TokenObtained folds into typicalRequestTime.
		/// </summary>
		DateTime lastRequestTime;
		TimeSpan typicalRequestTime;
		Int32 packetCounter;
		private bool processResponseThreadRunning = false;
		private int myPortNumber = 0;
		private bool portOpen = false;
		/// <summary>
		/// Static so that CanOpenPort calls from every instance and from the port finder thread run
		/// one at a time.
		/// </summary>
		private static object lockObjectCanOpenPort;

		/// <summary>
		/// 32-bit entry points; every call site picks this class or WatbusLink64 by checking
		/// IntPtr.Size.
		/// </summary>
		private class WatbusLink32
		{
			[DllImport("SerialLink.dll", CallingConvention = CallingConvention.Cdecl)]
			
			public static extern short WatbusLink_Init(byte PortName, byte NodeAddress, TokenObtainedDel fnTokenObtained, UpCallDel fnUpcall);

			[DllImport("SerialLink.dll", CallingConvention = CallingConvention.Cdecl)]
			
			public static extern short WatbusLink_SendFrame(byte destination, IntPtr AduFrame, UInt16 Size, byte ExpectingReply);

			[DllImport("SerialLink.dll", CallingConvention = CallingConvention.Cdecl)]
			
			public static extern short WatbusLink_UnInit();

			[DllImport("SerialLink.dll", CallingConvention = CallingConvention.Cdecl)]
			
			public static extern short WatbusLink_CanOpen(byte PortName);				
		}
			private class WatbusLink64
		{
			[DllImport("SerialLink64.dll", CallingConvention = CallingConvention.Cdecl)]
			
			public static extern short WatbusLink_Init(byte PortName, byte NodeAddress, TokenObtainedDel fnTokenObtained, UpCallDel fnUpcall);

			[DllImport("SerialLink64.dll", CallingConvention = CallingConvention.Cdecl)]
			
			public static extern short WatbusLink_SendFrame(byte destination, IntPtr AduFrame, UInt16 Size, byte ExpectingReply);

			[DllImport("SerialLink64.dll", CallingConvention = CallingConvention.Cdecl)]
			
			public static extern short WatbusLink_UnInit();

			[DllImport("SerialLink64.dll", CallingConvention = CallingConvention.Cdecl)]
			
			public static extern short WatbusLink_CanOpen(byte PortName);				
		}

		/// <summary>
		/// One queued frame: aduFrame is unmanaged memory from AllocHGlobal, freed with FreeHGlobal
		/// when the frame completes, is flushed, or is dropped by Close.
		/// </summary>
		internal class SendPacketInfo
		{
			internal byte targetAddress;
			internal ushort aduFrameSize;
			internal IntPtr aduFrame;
			internal byte expectingReply;
			internal byte functionCode;
			internal Int32 maxTries;
			/// <summary>
			/// Incremented on each send of a frame that expects a reply; UpCall compares it with
			/// maxTries to decide whether a failure is retried.
			/// </summary>
			internal Int32 timesSent;
			internal uint packetId;
			internal bool addressChange;
		}

		/// <summary>
		/// While non-null, TokenObtained resends this frame instead of taking a new one from the
		/// queue.
		/// </summary>
		private SendPacketInfo PacketLastSent = null;
		/// <summary>
		/// Set when a reply or timeout ends a frame that was sent more than once, so the next token
		/// is skipped.
		/// </summary>
		private bool delaySendingNextPacket = false;

		public Serial( string ComPort)   // constructor
		{
			// int.Parse accepts only a plain number, so a caller passes "4", not "COM4".
			myPortNumber = int.Parse(ComPort);

			lastRequestTime = DateTime.Now;
			typicalRequestTime = TimeSpan.FromMilliseconds(0);
			packetCounter = 0;

			tokenObtainedDel = TokenObtained;
			upCallDel = UpCall;

			watbusRequestQueue = new Queue();
			watbusResponseQueue = new Queue();

			processResponseThread = new Thread(ProcessResponseThread);
			processResponseThread.Name = "processResponseThread";
			processResponseThread.IsBackground = true;
			// The response thread is running before WatbusLink_Init is called, so it is already
			// draining the queue when the first upcall can arrive.
			processResponseThread.Start();

			PauseSending = false;

			Int32 ok;
			if(IntPtr.Size==8)
			{	try
				{	ok = WatbusLink64.WatbusLink_Init((byte)myPortNumber, 3, tokenObtainedDel, upCallDel);							
				}
                catch(Exception e)
                {	ok = -1; // it is assumed that ok=0 means success, we just need it to not equal 0
					// An interop failure here is rethrown wrapped, so the constructor throws
					// instead of returning a link that never opened.
					throw new ApplicationException("Error trying to call WatbusLink_Init", e);
				}
			}else
			{	try
				{ ok = WatbusLink32.WatbusLink_Init((byte)myPortNumber, 3, tokenObtainedDel, upCallDel);		
				}
				catch(Exception e)
				{	ok = -1; // it is assumed that ok=0 means success, we just need it to not equal 0
					throw new ApplicationException("Error trying to call WatbusLink_Init",e);
				}				
			}
			// A nonzero result leaves portOpen false, so SendPacket ignores every request; on
			// success the port finder is woken for an immediate rescan.
			if(ok!=0)
			{	portOpen = false;
				
			}else
			{	portOpen = true;
				UpdatePorts.Set();
			}
		}
		// destructor
		~Serial()  
		{	if (portOpen) cleanup();
		}

		/// <summary>
		/// Shared by Close and the finalizer. portOpen is cleared first so SendPacket stops
		/// queuing, then the library is uninitialised and the response loop is told to stop. The
		/// loop is woken at once rather than waiting out its 50 ms poll.
		/// </summary>
		private void cleanup()
		{
			portOpen = false;
			try
			{	if(IntPtr.Size==8)
				{	WatbusLink64.WatbusLink_UnInit();
				} else
				{	WatbusLink32.WatbusLink_UnInit();
				}
			}catch {}
			processResponseThreadRunning = false;
			waitForResponse.Set();
			// Asks the port finder to rescan now that the library has been uninitialised.
			UpdatePorts.Set();
			watbusRequestQueue.Clear();
			watbusResponseQueue.Clear();
		}
		public static void Init()
		{}

		public InterfaceType BusInterfaceType 
		{ 
			get 
			{ return InterfaceType.Serial; 
			}
		}

		public string BusLocation 
		{ get 
			{ return "COM"+myPortNumber.ToString(); 
			}
		 
		}

		public void Reset()
		{}

		public void RegisterDeviceChangedMethod(DeviceChanged deviceChangedMethod)
		{
		}

		public void RegisterReceivedPacketMethod(ReceivedPacket receivedPacketMethod)
		{
			responseHandlerMethod = receivedPacketMethod;
		}

		private bool pauseSending;
		/// <summary>
		/// TokenObtained sets this when it sends an address-change request; nothing else in the
		/// class clears it apart from the constructor, so callers must reset it.
		/// </summary>
		public bool PauseSending { get { return pauseSending; } set {pauseSending = value;} }
		public event EventHandler ReceivedBufferEmptyWhilePaused;

		AutoResetEvent waitForResponse= new AutoResetEvent(false);
		/// <summary>
		/// Runs until cleanup clears processResponseThreadRunning, emptying the response queue
		/// completely on each wake before waiting again.
		/// </summary>
		private void ProcessResponseThread()
		{	bool gotResponse;
			ReceivePacketInfo currentResponse = null;

			processResponseThreadRunning = true;
			while (processResponseThreadRunning)
			{	waitForResponse.WaitOne(50);			
				do
				{	lock (watbusResponseQueue.SyncRoot)
					{	if (watbusResponseQueue.Count > 0)
						{	currentResponse = (ReceivePacketInfo)watbusResponseQueue.Dequeue();
							gotResponse = true;
						}else
						{	gotResponse = false;
							// Raised while the lock is held, on every check that finds the queue
							// empty during a pause, so it can fire about every 50 ms; handler
							// exceptions are swallowed.
							if (PauseSending)
							{ if(ReceivedBufferEmptyWhilePaused != null)
							    {try
								 { ReceivedBufferEmptyWhilePaused.Invoke(this,new EventArgs());									
								 } catch { }
								}
							}
						}
					}
					// The handler runs outside the lock so UpCall can keep queuing meanwhile; the
					// item goes back to the pool once the handler returns.
					if (gotResponse)
					{   if (responseHandlerMethod!= null)
							responseHandlerMethod(GetDeviceType(currentResponse.sourceAddress),
										GetZone(currentResponse.sourceAddress), 
										currentResponse.frameType, 
										currentResponse.packetLength, 
										currentResponse.packet, currentResponse.packetId);						
						receivePool.Free(currentResponse);
					}
				}while (gotResponse);
			}
			waitForResponse.Close();
		}

		void DisplayErrorMessage(string ErrorMessage)
		{
			Debug.WriteLine(ErrorMessage);
		}
		/// <summary>
		/// Copies the caller's bytes into unmanaged memory and queues them, so the caller's array
		/// may be reused after this returns. Nothing is sent here; the next TokenObtained call does
		/// that.
		/// </summary>
		public void SendPacket(DeviceType deviceType, int zone, WatbusLinkFrameType frameType, byte[] packet, uint transactionId)
		{
			if (!portOpen)
				return;

			SendPacketInfo packetInfo = new SendPacketInfo();			
			
			// Marshal.SizeOf of a byte is 1, so size equals packet.Length; the packet needs at
			// least two bytes because packet[1] is read below.
			Int32 size=	Marshal.SizeOf(packet[0]) * packet.Length;
			packetInfo.aduFrame = Marshal.AllocHGlobal(size);
			Marshal.Copy(packet, 0, packetInfo.aduFrame, size);
		
			// Any other frame type maps through GetAddress, and Convert.ToByte throws when the
			// result falls outside 0..255, e.g. H with zone 0 gives -1.
			if (frameType == WatbusLinkFrameType.Broadcast)
				packetInfo.targetAddress = 255; // address for device changed
			else
				packetInfo.targetAddress = Convert.ToByte(GetAddress(deviceType, zone));  // set address

			packetInfo.aduFrameSize = (UInt16)packet.Length;
			packetInfo.packetId = transactionId;
			if (frameType == WatbusLinkFrameType.ChangeAddressRequest) 
				packetInfo.addressChange = true; 
			else 
				packetInfo.addressChange = false;

			// Only RequestExpectingReply gets three attempts; PingingDevice also waits for a
			// reply, but its first failure is reported.
			if (frameType == WatbusLinkFrameType.RequestExpectingReply)
			{	packetInfo.maxTries = 3;
			}else
			{	packetInfo.maxTries = 1;
			}
			if (frameType == WatbusLinkFrameType.RequestExpectingReply || frameType == WatbusLinkFrameType.PingingDevice)
			{	packetInfo.expectingReply = 1;
			}else
			{	packetInfo.expectingReply = 0;
			}
			packetInfo.timesSent = 0;
			packetInfo.functionCode = packet[1];


			// Resetting the clock when the link is idle keeps idle time out of the next average.
			lock (watbusRequestQueue.SyncRoot)
			{	if (watbusRequestQueue.Count == 0 && packetCounter == 0 )
				{	lastRequestTime = System.DateTime.Now;
				}
				watbusRequestQueue.Enqueue(packetInfo);
			}

		}

		////////////////////  C-DLL Callback function
		////////////////////  belongs to CLDLL Init function

		byte TokenObtained()   
		{	
			// Native callback registered in WatbusLink_Init; it returns 1 after handing a frame to
			// WatbusLink_SendFrame and 0 when nothing is sent.
			if (PacketLastSent == null)
			{	// we should send a new packet
				
				// Skips exactly one call after a retried exchange ends, clearing the flag so the
				// following call proceeds.
				if (delaySendingNextPacket)
				{	delaySendingNextPacket = false;
					return 0;
				}

				lock (watbusRequestQueue.SyncRoot)
				{	if (watbusRequestQueue.Count > 0 && !PauseSending)
					{	PacketLastSent = (SendPacketInfo)watbusRequestQueue.Dequeue();
						System.Threading.Interlocked.Increment(ref totalSentItems);
						packetCounter++;

						// Every 11th dequeue blends the mean gap into typicalRequestTime at 1:10.
						// For example, with typical at 0 and 22 ms over 11 sends, the gap is 2 ms
						// and the new typical is 2/11 ms.
						if (packetCounter > 10)
						{	TimeSpan averageTimeBetweenRequest = new TimeSpan(System.DateTime.Now.Subtract(lastRequestTime).Ticks / packetCounter);
							TimeSpan newAverage = new TimeSpan(((averageTimeBetweenRequest.Ticks + (typicalRequestTime.Ticks * 10)) / 11));
							typicalRequestTime = newAverage;
							lastRequestTime = System.DateTime.Now;
							packetCounter = 0;
						}

					}else
					{	if (packetCounter > 0)
						{	TimeSpan averageTimeBetweenRequest = new TimeSpan(System.DateTime.Now.Subtract(lastRequestTime).Ticks / packetCounter);
							TimeSpan newAverage = new TimeSpan(((averageTimeBetweenRequest.Ticks + (typicalRequestTime.Ticks * 20)) / 21));
							typicalRequestTime = newAverage;
							lastRequestTime = System.DateTime.Now;
							packetCounter = 0;
						}
					}
				}
			}
			if (PacketLastSent != null)
			{	bool exception = false;
				if(PacketLastSent.addressChange)
				{	PauseSending = true;
				}
				
				try
				{	if(IntPtr.Size==8)
					{	WatbusLink64.WatbusLink_SendFrame(PacketLastSent.targetAddress, 
									PacketLastSent.aduFrame, PacketLastSent.aduFrameSize, 
									PacketLastSent.expectingReply);						
					
					}else
					{	WatbusLink32.WatbusLink_SendFrame(PacketLastSent.targetAddress, 
									PacketLastSent.aduFrame, PacketLastSent.aduFrameSize, 
									PacketLastSent.expectingReply);						
					}

				}catch(System.Exception e)
				{	PacketLastSent.timesSent++;
					exception = true;
					// A failed native call still counts as an attempt before it is rethrown
					// wrapped.
					throw new System.ApplicationException("Error trying to call WatbusLink_SendFrame",e);
					
				}
				if (exception) 
				{	return 0;
				}else
				{	if (PacketLastSent.expectingReply == 0)  // don't expect a reply
					{	Marshal.FreeHGlobal(PacketLastSent.aduFrame);
						PacketLastSent = null;
					}else
					{	PacketLastSent.timesSent++;
					}
					return 1;
				}			
			}else
			{	return 0;
			}						
		}
        
		/// <summary>
		/// Native callback for each received frame or failed exchange. A nonzero frameStatus is
		/// ignored while attempts remain, so the unchanged PacketLastSent is resent on the next
		/// token. For example, a RequestExpectingReply that fails at timesSent 1 and 2 is retried,
		/// and its failure at 3 is reported.
		/// </summary>
		void UpCall(IntPtr adu, byte source, UInt16 size, Int32 frameStatus)
		{	ReceivePacketInfo packetInfo;
			if (frameStatus != 0 && PacketLastSent != null && PacketLastSent.timesSent < PacketLastSent.maxTries)
			{	// if this was a failure, and we haven't tried as many times as allowed, don't report failure yet
			}else
			{	packetInfo = receivePool.Get();
			
				// A good frame longer than one byte is copied into the pooled buffer and
				// classified by its first byte; an unrecognised value is treated as a timeout.
				if (size > 1 && frameStatus == 0)
				{	Marshal.Copy(adu, packetInfo.packet, 0, size);
				
					switch (packetInfo.packet[0])
					{	case 1:
						packetInfo.frameType = WatbusLinkFrameType.RequestExpectingReply;
						break;
						case 2:
						packetInfo.frameType = WatbusLinkFrameType.Reply;
						break;
						case 3:
						packetInfo.frameType = WatbusLinkFrameType.Broadcast;
						break;
						default:
						packetInfo.frameType = WatbusLinkFrameType.ReplyTimeout;
						break;
					}
				}else
				{	packetInfo.frameType = WatbusLinkFrameType.ReplyTimeout;
					// On failure, or for a frame of one byte or less, the handler gets the
					// original request back as a ReplyTimeout, with size replaced by that
					// request's length.
					if (PacketLastSent != null)
					{	size = PacketLastSent.aduFrameSize;
						Marshal.Copy(PacketLastSent.aduFrame, packetInfo.packet, 0, size);
					}
				}
				packetInfo.sourceAddress = source;
				packetInfo.packetLength = size;
				// Replies and timeouts end the outstanding frame only when the source equals its
				// target. Otherwise they are dropped, and with nothing outstanding the delay flag
				// is also cleared.
				if (packetInfo.frameType == WatbusLinkFrameType.Reply || packetInfo.frameType == WatbusLinkFrameType.ReplyTimeout)
				{	if (PacketLastSent != null)
					{	if (PacketLastSent.timesSent > 1)
						{	delaySendingNextPacket = true;
						}
						// A match carries the caller's transactionId into the response and frees
						// the unmanaged frame.
						if (PacketLastSent.targetAddress == source)
						{	packetInfo.packetId = PacketLastSent.packetId;
							Marshal.FreeHGlobal(PacketLastSent.aduFrame);
							PacketLastSent = null;
						}else
						{	return; 	// this is a reply from somewhere else
						}
					}else
					{	if (PauseSending && (packetInfo.frameType == WatbusLinkFrameType.Broadcast))
						{	// we want to ignore any more broadcast messages while in this state
							receivePool.Free(packetInfo);
							return;
						}

						delaySendingNextPacket = false;
						return;	// this is a reply from somewhere else
					}
				}else
				{	packetInfo.packetId = 0;
				}


				// Incoming requests and broadcasts reach here with packetId 0 and leave
				// PacketLastSent as it was.
				lock (watbusResponseQueue.SyncRoot)
				{	watbusResponseQueue.Enqueue(packetInfo);
					// Only Reply counts as received; every other frame type queued here, including
					// broadcasts, adds to the failed total.
					if (packetInfo.frameType == WatbusLinkFrameType.Reply)
					{	System.Threading.Interlocked.Increment(ref totalReceivedItems);
					}else
					{	System.Threading.Interlocked.Increment(ref totalFailedReceivedItems);
					}
					waitForResponse.Set();
				}

							
			}
		}

		/// <summary>
		/// Goes through the request queue once, keeping frames for other addresses in their order.
		/// flushAddress is a bus address as produced by GetAddress, not a zone. Each frame for that
		/// address gets an empty ReplyTimeout with its packetId and has its buffer freed. The frame
		/// in PacketLastSent is not touched.
		/// </summary>
		public void Flush(Int32 flushAddress)
		{	SendPacketInfo foundPacketInfo;
			Int32 initialCount, i;
			ReceivePacketInfo packetInfo;

			lock(watbusRequestQueue.SyncRoot)
			{
				if(watbusRequestQueue.Count>0)
				{
					initialCount = watbusRequestQueue.Count;
			
					for(i = 0; i < initialCount; i++)
					{	foundPacketInfo = (SendPacketInfo)watbusRequestQueue.Dequeue();
						if(foundPacketInfo.targetAddress != flushAddress)
						{	watbusRequestQueue.Enqueue(foundPacketInfo);
						}else
						{	packetInfo = receivePool.Get();
							packetInfo.sourceAddress = (byte)flushAddress;
							packetInfo.packetLength = 0;
							packetInfo.packetId = foundPacketInfo.packetId;	
							packetInfo.packet = new byte[0];
							packetInfo.frameType = WatbusLinkFrameType.ReplyTimeout;
							// The request lock is held while the response lock is taken; no method
							// in this class takes them in the opposite order.
							lock (watbusResponseQueue.SyncRoot)
							{	watbusResponseQueue.Enqueue(packetInfo);
							}
							Marshal.FreeHGlobal(foundPacketInfo.aduFrame);
						}
					}
				}
			}
		}
		/// <summary>
		/// Drops queued frames except those whose function code, packet[1], is 4. It then polls
		/// every 100 ms until sending finishes or stalls, and finally calls cleanup.
		/// </summary>
		public void Close(bool flush)
		{ bool stillsending;
		  int terminateSendQueueSize = int.MaxValue;
		  int terminateResponseQueueSize = int.MaxValue;
		  int stuckInTerminate = 0;

		  if (!portOpen)
				return;

			// mark the port as closed, which will block new sends and flush the request queue
			// leave the thread running and the link open to allow retries and receives
			portOpen = false;

			SendPacketInfo foundPacketInfo;
			Int32 initialCount, i;
			lock(watbusRequestQueue.SyncRoot)
			{
				if(watbusRequestQueue.Count>0)
				{
					initialCount = watbusRequestQueue.Count;
			
					for(i = 0; i < initialCount; i++)
					{	foundPacketInfo = (SendPacketInfo)watbusRequestQueue.Dequeue();
						if(foundPacketInfo.functionCode == 4)
						{	watbusRequestQueue.Enqueue(foundPacketInfo);
						}else
						{	Marshal.FreeHGlobal(foundPacketInfo.aduFrame);
						}
					}
				}
			}

			// wait until the request queue is empty, or any retries are complete
			do{	Thread.Sleep(100);			
				// A shrinking request queue keeps the wait going and resets the stall count; an
				// unchanged size gets two more checks. For example, sizes 5, 3, 3, 3, 3 keep
				// waiting through four checks and stop at the fifth.
				stillsending = false;
				lock(watbusRequestQueue.SyncRoot)
				{	if (watbusRequestQueue.Count>0)
					{	if (watbusRequestQueue.Count < terminateSendQueueSize)
						{   stillsending = true;
							terminateSendQueueSize = watbusRequestQueue.Count;
							stuckInTerminate = 0;
						}else
						{   if (stuckInTerminate < 2)
							{	stuckInTerminate ++ ;
							    stillsending = true;
							}
						}
					}else
					{   if (terminateSendQueueSize != 0)
						{	stillsending = true;
							terminateSendQueueSize = 0;
						}else
						{	// check the response Queue
							// Keeps waiting only while the response queue shrinks; once it is
							// empty or stops shrinking, the loop ends.
							lock(watbusResponseQueue.SyncRoot)
							{	if(watbusResponseQueue.Count>0)
								{	if (watbusResponseQueue.Count < terminateResponseQueueSize)
									{	stillsending = true;
										terminateResponseQueueSize = watbusResponseQueue.Count;
									}
								}
							}
						}
					}
				}

			}while(stillsending) ;

			// cleanup also clears any frames still queued.
			cleanup();
		}


		public Int32 QueueSize
		{ get
			{ return SendQueueSize;	
			}
		}

		/// <summary>
		/// A snapshot taken under the lock; QueueSize returns the same value.
		/// </summary>
		public Int32 SendQueueSize
		{ get
			{ Int32 queueSize;
				lock(watbusRequestQueue.SyncRoot)
				{	queueSize = watbusRequestQueue.Count;
				
				}
				return queueSize;
			}
		}

		public Int32 ReceiveQueueSize
		{ get
			{ Int32 queueSize;
				lock(watbusResponseQueue.SyncRoot)
				{	queueSize = watbusResponseQueue.Count;
				
				}
				return queueSize;
			}
		}


	
		/// <summary>
		/// Interlocked.Read gives a whole 64-bit value even on a 32-bit process.
		/// </summary>
		public long TotalSentItems
		{	get
			{	return System.Threading.Interlocked.Read(ref totalSentItems);
			}
		}
		public long TotalReceivedItems
		{	get
			{	return System.Threading.Interlocked.Read(ref totalReceivedItems);
			}
		}

		public long TotalFailedReceivedItems
		{	get
			{	return System.Threading.Interlocked.Read(ref totalFailedReceivedItems);
			}
		}

		/// <summary>
		/// Smoothed gap between sends, computed in TokenObtained; it stays zero until the first
		/// batch is folded in.
		/// </summary>
		public TimeSpan TypicalTimePerQueueItem
		{ get
			{	return typicalRequestTime;
			}
		}

		/// <summary>
		/// Incremented with Interlocked from the native callback threads.
		/// </summary>
		long totalSentItems = 0, totalReceivedItems = 0, totalFailedReceivedItems = 0;

		static Serial()
		{
			lockObjectCanOpenPort = new object();
			UpdatePorts = new AutoResetEvent(false);
          
			receivePool = new Pool<ReceivePacketInfo>();
			portScanTime = 10000;
			availableDevices = new List<WatbusLocation>();
			// File.Exists resolves these names against the current working directory, so the port
			// finder starts only when a library is found there.
			if(System.IO.File.Exists("SerialLink64.dll") || System.IO.File.Exists("SerialLink.dll"))
			{	portFinderThread = new System.Threading.Thread(new System.Threading.ThreadStart(PortFinderThread));
				portFinderThread.Name = "PortFinderThread";
				portFinderThread.IsBackground=true;
				portFinderThread.Priority = ThreadPriority.Lowest;
				portFinderThread.Start();
			}
		}
		static Int32 portScanTime;
		public static Int32 PortScanTimeMs
		{
			get { return portScanTime;}
			// Zero or negative values are ignored and the previous interval is kept.
			set { if (value> 0) portScanTime = value;}
		}

		private static void PortFinderThread()
		{
			// First scan after 200 ms, then again every portScanTime ms, or sooner when any
			// instance sets UpdatePorts.
			System.Threading.Thread.Sleep(200);
			updatePortsStatus();
			while (true)
			{
				UpdatePorts.WaitOne(portScanTime);
				updatePortsStatus();
			}
		}
        /// <summary>
        /// Builds the set of ports the library reports as openable and merges it into
        /// availableDevices by set difference, which relies on WatbusLocation equality. The event
        /// is raised outside the lock, with a null sender, only when something was added or
        /// removed.
        /// </summary>
        private static void updatePortsStatus()
        {
            List<WatbusLocation> temp = new List<WatbusLocation>();
            WatbusLocation device;
            foreach (string comPort in System.IO.Ports.SerialPort.GetPortNames())
            {
                // CanOpenPort throws an ApplicationException when the rest of the name is not a
                // number from 0 to 255.
                string portNumber = comPort.Replace("COM", "");
                if (CanOpenPort(portNumber))
                {
                    device = new WatbusLocation( InterfaceType.Serial, portNumber, "COM" + portNumber, "COM" + portNumber, "");
                    temp.Add(device);
                }
            }
            bool changed = false;
            lock (availableDevices)
            {
                changed = false;
                List<WatbusLocation> removedDevice = availableDevices.Except(temp).ToList();	// note must check removedDevice before addedDevice
                List<WatbusLocation> addedDevice = temp.Except(availableDevices).ToList();
                if (addedDevice.Count > 0)
                {
                    foreach (WatbusLocation newDevice in addedDevice)
                        availableDevices.Add(newDevice);
                    changed = true;
                }
                if (removedDevice.Count > 0)
                {
                    foreach (WatbusLocation toRemove in removedDevice)
                        availableDevices.Remove(toRemove);
                    changed = true;
                }
            }
            
            if (changed && AvailableLocationsChanged != null)
            {
                AvailableLocationsChanged(null, EventArgs.Empty);
            }
        }
 
		static AutoResetEvent UpdatePorts;
		static Pool<ReceivePacketInfo> receivePool;

		private static System.Threading.Thread portFinderThread;
		private static List<WatbusLocation> availableDevices;
		internal static  event EventHandler AvailableLocationsChanged;
	internal static List<WatbusLocation> AvailableLocations 
	{
		get{
		// Callers get a copy, so later scans never change a list they are holding.
		lock (availableDevices)	// below returns new list, but we want to make sure it doesn't grab half of an old one
			{	
			return new List<WatbusLocation>(availableDevices);
			}
		}
	}
	

	/// <summary>
	/// Accepts "5" or "COM5"; only a native result of exactly 1 counts as openable.
	/// </summary>
	internal static bool CanOpenPort(string port)
		{
			Int16 ok = 0;
			port = port.Replace("COM", "");

			
			lock(lockObjectCanOpenPort)
			{
				if (IntPtr.Size == 8)
				{	try
					{
						ok = WatbusLink64.WatbusLink_CanOpen(Convert.ToByte(port));
					} catch (System.Exception e)
					{
						throw new System.ApplicationException("Error trying to call WatbusLink_CanOpen(portNumber)", e);
					}
				}else
				{	try
					{	ok = WatbusLink32.WatbusLink_CanOpen(Convert.ToByte(port));
					} catch (System.Exception e)
					{
						throw new System.ApplicationException("Error trying to call WatbusLink_CanOpen(portNumber)", e);
					}
				}
			}

			if(ok==1)
			{
				return true;
			}else
			{
				return false;
			}

		}


		/// <summary>
		/// False after a failed init, and from the moment Close begins.
		/// </summary>
		public bool IsOpen
		{
			get{ return portOpen;}
		}

		#region Utility Functions 
		
		// this method returns the address associated with a particular device type and zone			- Utility method
		private int GetAddress(DeviceType deviceType, int zone)
		{	int retVal = 0;
			// Maps H zones 1..4 to 0..3, Controller 1..8 to 4..11 and V 1..4 to 12..15; Custom and
			// unlisted types use zone+15. GetZone and GetDeviceType undo this only within those
			// ranges: Controller zone 9 gives 12, which reads back as V zone 1.
			switch (deviceType)
			{	case DeviceType.Custom:
				default:
				retVal = zone + 15;
				break;
				case DeviceType.Controller:
				retVal = zone + 3;
				break;
				case DeviceType.V:
				retVal = zone + 11;
				break;
				case DeviceType.H:
				retVal = zone - 1;
				break;
			}
			return retVal;
		}
		// this method returns the zone associated with an address									- Utility method
		private int GetZone(int address)
		{	int zone;
			// Worked case: address 5 is above 3 but not above 11, so zone 2; broadcast address 255
			// reads back as zone 240.
			if (address > 3)
				if (address > 11)
					if (address > 15)
						zone = address - 15;
					else
						zone = address - 11;
				else
					zone = address - 3;
			else
				zone = address + 1;
			return zone;
		}
		// this method returns the device type associated with an address							- Utility method
		private DeviceType GetDeviceType(int address)
		{	DeviceType deviceType;
			// Uses the same thresholds as GetZone, so GetAddress, GetZone and this method must
			// change together.
			if (address > 3)
				if (address > 11)
					if (address > 15)
						deviceType = DeviceType.Custom;
					else
						deviceType = DeviceType.V;
				else
					deviceType = DeviceType.Controller;
			else
				deviceType = DeviceType.H;
			return deviceType;

		}
		#endregion
		private delegate byte TokenObtainedDel();
		/// <summary>
		/// Held in a field, like upCallDel, so the delegate stays reachable while the native
		/// library keeps the callback pointer.
		/// </summary>
		private TokenObtainedDel tokenObtainedDel;

		[UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
		private delegate void UpCallDel(IntPtr adu, byte source, UInt16 size, Int32 frameStatus);
		private UpCallDel upCallDel;



	}
}
