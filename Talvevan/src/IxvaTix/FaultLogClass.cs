/*
 * Starts a background read of the FaultLog file on the NOR_FLASH drive as soon as it is
 * constructed, and queues each string the extraction delivers. Callers poll GotResults and then
 * drain the queue with PullResults.
 */
using System.Collections.Generic;

namespace Talvevan.IxvaTix
{
    class FaultLogClass
    {
        private Queue<string> ResultsQueue = new Queue<string>();

        private FileExtractionClass Extract;
        private DeviceClass Device;

        public FaultLogClass(DeviceClass DeviceRef)
        {
            Device = DeviceRef;
            Extract = new FileExtractionClass("NOR_FLASH", "FaultLog", Device);
            Extract.ReadCompleteCallback = GotFile;
            Extract.DoExtract();
        }

        /// <summary>
        /// Called from the extraction's worker thread, not the thread that built this object.
        /// </summary>
        void GotFile(string Contents)
        {
            ResultsQueue.Enqueue(Contents);
        }

        public bool GotResults()
        {
            if (ResultsQueue.Count > 0)
                return true;
            return false;
        }

        public string PullResults()
        {
            // Queue.Dequeue throws InvalidOperationException on an empty queue, so check
            // GotResults first.
            return ResultsQueue.Dequeue();
        }
    }
}
