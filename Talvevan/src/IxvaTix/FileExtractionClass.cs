/*
 * Performs a file extraction on its own thread. DoExtract starts FileAccessTask, which queues a
 * mount request naming the drive and then polls every 100 ms until MountResponse sets the mounted
 * flag or the error flag. The outcome reaches the owner through ReadCompleteCallback: an error
 * string if the mount fails, otherwise the text that ReadFile passes. The two flags are shared
 * between the worker thread and the response path.
 */
using System;
using System.Threading;


namespace Talvevan.IxvaTix
{
    class FileExtractionClass
    {
        private Thread FileTransactionThread;
        private bool DriveMounted;
        private bool ExceptionHappened;

        public string Drive;
        public string File;
        public DeviceClass Device;

        public CompleteCallback ReadCompleteCallback;

        public FileExtractionClass(string DriveName, string FileName, DeviceClass DeviceRef) 
        {
            Drive = DriveName;
            File = FileName;
            Device = DeviceRef;
            ExceptionHappened = false;
            // The thread is created here but does not run until DoExtract.
            FileTransactionThread = new Thread(FileAccessTask);
        }

        ~FileExtractionClass()
        {
            Drive = "";
        }

        public void DoExtract()
        {
            // Thread.Start throws ThreadStateException on a second call, so each instance extracts
            // at most once.
            FileTransactionThread.Start();
        }

        private void FileAccessTask()
        {
            // With no device, the task ends without invoking the callback, so the owner receives
            // nothing.
            if ((Device == null))
                return;

            MountDrive();
            if (ExceptionHappened)
            {
                //return an error
                if (ReadCompleteCallback != null)
                    ReadCompleteCallback("Exception in File Connection");
            }
            else
            {
                ReadFile();
                EjectDrive();
            }

           
        }

        private void MountDrive()
        {
            DriveMounted = false;
            SendMountCommand();
            // There is no time limit on this wait; it ends only when MountResponse sets one of the
            // flags.
            while (!DriveMounted && !ExceptionHappened)
            {
                Thread.Sleep(100);
            }
        }

        private void EjectDrive()
        {
        }


        private void ReadFile()
        {
            if (ReadCompleteCallback != null)
                ReadCompleteCallback("Here is the file!");
        }


        /// <summary>
        /// Queues a string write that carries the drive name, sent through the device's own
        /// transaction manager.
        /// </summary>
        private void SendMountCommand()
        {
            Transaction Trans = new Transaction();
            Trans.Device = Device;
            Trans.Command = "WriteSingle";
            Trans.Instance = 1;


            //File Network Connection Parameters
            Trans.Class = 0x01;
            Trans.ReadCallback = MountResponse;
            Trans.Member = 0x32;
            Trans.CoeIndex = 0x84;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = "String";
            Trans.StringValue = Drive;


            Trans.EcatDevice = Device.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = Device.WatbusDevice;
            if(Trans.WatbusDevice != null)
            {
                Trans.Connection = Device.WatbusConnections[0];
            }
            Device.TransManagerRef.QueueRequest(Trans);
        }

        void MountResponse(Transaction Trans)
        {
            // This runs on the response path and sets the flag that ends the MountDrive wait:
            // mounted on success, an error for any other outcome.
            if (Trans.State == "Success")
                DriveMounted = true;
            else
                ExceptionHappened = true;
        }
    }
}
