using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;

namespace Talvevan
{
    /// <summary>
    /// Called with a finished transaction.
    /// </summary>
    public delegate void Callback(Transaction Trans);

    /// <summary>
    /// Called when a longer job ends, with a message that tells how.
    /// </summary>
    public delegate void CompleteCallback(string Message);

    /// <summary>
    /// One step of an analysis, run again on each refresh.
    /// </summary>
    public delegate void AnalysisHandler();

    /// <summary>
    /// Values for Transaction.PriorityWrite. Any value but 0 puts the request on the priority
    /// queue, which is sent before the normal one.
    /// </summary>
    public enum PriorityLevels : byte
    {
        MenuPriority = 1
    }

    /// <summary>
    /// Takes every request of the program. Watbus requests go on the Watbus client's queues, where
    /// the polling engine picks them up (priority writes first); a request for an EtherCAT device
    /// is handed to the EtherCAT client. A dispatcher thread takes the finished transactions from
    /// both clients' response queues, through ResponseQueue, and calls the transaction's callback:
    /// the WriteCallback of a write when it has one, otherwise whichever callback is set.
    /// </summary>
    public class TransactionManagerClass
    {
        public WatbusClientClass WatbusClient;
        public EtherCatClientClass EtherCATClient;
        public Queue<Transaction> ResponseQueue;

        private bool running;

        public TransactionManagerClass()
        {
            WatbusClient = new WatbusClientClass();
            ResponseQueue = new Queue<Transaction>();
            running = true;
            Thread dispatcher = new Thread(Dispatch);
            dispatcher.Name = "TransactionDispatcher";
            dispatcher.IsBackground = true;
            dispatcher.Start();
        }

        public ConcurrentQueue<Transaction> WatbusRequestQueue
        {
            get { return WatbusClient.TxQueue; }
        }

        public int GetWatbusRequestQueueSize()
        {
            return WatbusClient.TxQueue.Count + WatbusClient.PriorityTxQueue.Count;
        }

        public void QueueRequest(Transaction Trans)
        {
            if (Trans.EcatDevice != null && EtherCATClient != null)
            {
                Trans.PutInQueueTime = DateTime.Now;
                EtherCATClient.HandleTransaction(Trans);
            }
            else if (Trans.PriorityWrite != 0)
            {
                Trans.PutInQueueTime = DateTime.Now;
                Trans.State = "InQueue";
                WatbusClient.PriorityTxQueue.Enqueue(Trans);
            }
            else
                WatbusClient.AddToTxQueue(Trans);
        }

        public void Terminate()
        {
            running = false;
        }

        private void Dispatch()
        {
            while (running)
            {
                Transaction Trans;
                bool moved = false;
                while (WatbusClient.RxQueue.TryDequeue(out Trans) ||
                       (EtherCATClient != null && EtherCATClient.RxQueue.TryDequeue(out Trans)))
                {
                    Trans.RxTime = DateTime.Now;
                    Trans.TotalTime = Trans.RxTime - Trans.PutInQueueTime;
                    lock (ResponseQueue)
                        ResponseQueue.Enqueue(Trans);
                    moved = true;
                }
                while (true)
                {
                    lock (ResponseQueue)
                    {
                        if (ResponseQueue.Count == 0)
                            break;
                        Trans = ResponseQueue.Dequeue();
                    }
                    Callback callback = Trans.Command.StartsWith("Write") && Trans.WriteCallback != null
                                        ? Trans.WriteCallback
                                        : Trans.ReadCallback ?? Trans.WriteCallback;
                    if (callback != null)
                        callback(Trans);
                }
                if (!moved)
                    Thread.Sleep(5);
            }
        }
    }
}
