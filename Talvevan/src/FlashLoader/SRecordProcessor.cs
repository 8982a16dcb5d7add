using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Talvevan.MelreNor.Watbus;
using Talvevan.MelreNor.Watbus.Connection;

namespace Talvevan.FlashLoader
{
    /// <summary>
    /// Raised once the whole file has been read and every record passed its checks.
    /// </summary>
    public class LoadCompleteEventArgs : EventArgs
    {
        public int RecordCount;
    }

    /// <summary>
    /// Raised after the device has taken one record.
    /// </summary>
    public class RecordEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Raised when the file holds a bad record, or the device did not take a record.
    /// </summary>
    public class UpdateFailedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The program's flash loader. It reads an S-record file (S0, S1, S2, S3, S5, S7, S8, S9),
    /// checks every line and its checksum, then sends the records in file order to the selected
    /// device, one at a time, each after the device has answered the one before.
    ///
    /// Each record goes in one "flash record" frame sent with WatbusConnection.SendFrame:
    ///   01 EA 01 s3 s2 s1 s0 type count bytes...
    /// s3..s0 is the record's 0-based position in the file (big-endian), type is the digit after
    /// the 'S', count is the record's byte count and bytes are the count bytes that follow it in
    /// the line (address, data and checksum, as written). The device answers 02 EA 01 s3 s2 s1 s0;
    /// any other function code, or no answer, fails the update.
    /// </summary>
    public class SRecordProcessor
    {
        private const byte FlashFunction = 0xEA;
        private const byte FlashWriteRecord = 0x01;

        /// <summary>How long to wait for the device to answer one record.</summary>
        private const int RecordTimeoutMs = 5000;

        public delegate void LoadCompleteEventHandler(object sender, LoadCompleteEventArgs e);
        public delegate void RecordSentEventHandler(object sender, RecordEventArgs e);
        public delegate void UpdateCompleteEventHandler(object sender, EventArgs e);
        public delegate void UpdateFailedEventHandler(object sender, UpdateFailedEventArgs e);

        public event LoadCompleteEventHandler LoadComplete;
        public event RecordSentEventHandler RecordSent;
        public event UpdateCompleteEventHandler UpdateComplete;
        public event UpdateFailedEventHandler UpdateFailed;

        public string FileName;

        private WatbusEventArgs Device;
        private IWatbusComplete Connection;

        public void SelectDevice(WatbusEventArgs Dev)
        {
            Device = Dev;
        }

        public void SetConnection(IWatbusComplete Conn)
        {
            Connection = Conn;
        }

        /// <summary>
        /// Starts the update on a worker thread and returns at once. The events are raised on that
        /// thread.
        /// </summary>
        public void UpdateDevice()
        {
            Thread worker = new Thread(Run);
            worker.Name = "FlashLoader";
            worker.IsBackground = true;
            worker.Start();
        }

        private void Run()
        {
            List<byte[]> records = Load();
            if (records == null)
            {
                Fail();
                return;
            }
            LoadComplete?.Invoke(this, new LoadCompleteEventArgs { RecordCount = records.Count });

            WatbusConnection conn = Connection as WatbusConnection;
            if (conn == null || Device == null)
            {
                Fail();
                return;
            }

            for (int i = 0; i < records.Count; i++)
            {
                if (!Send(conn, (uint)i, records[i]))
                {
                    Fail();
                    return;
                }
                RecordSent?.Invoke(this, new RecordEventArgs());
            }
            UpdateComplete?.Invoke(this, EventArgs.Empty);
        }

        private void Fail()
        {
            UpdateFailed?.Invoke(this, new UpdateFailedEventArgs());
        }

        /// <summary>
        /// Reads the file. Each record comes back as its type followed by its count and the bytes
        /// after it. Returns null if the file cannot be read or any line is not a good record.
        /// Blank lines are skipped.
        /// </summary>
        private List<byte[]> Load()
        {
            List<byte[]> records = new List<byte[]>();
            string[] lines;
            try
            {
                lines = File.ReadAllLines(FileName);
            }
            catch (Exception)
            {
                return null;
            }
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0)
                    continue;
                byte[] record = ParseRecord(line);
                if (record == null)
                    return null;
                records.Add(record);
            }
            return records;
        }

        /// <summary>
        /// Parses "Stcc..." into {t, cc, ...}, or returns null when the line is malformed or its
        /// checksum is wrong (the count, address, data and checksum bytes must sum to 0xFF).
        /// </summary>
        private static byte[] ParseRecord(string line)
        {
            if (line.Length < 4 || line[0] != 'S' || line.Length % 2 != 0)
                return null;
            int type = line[1] - '0';
            int addressLength;
            switch (type)
            {
                case 0: case 1: case 5: case 9: addressLength = 2; break;
                case 2: case 8: addressLength = 3; break;
                case 3: case 7: addressLength = 4; break;
                default: return null;
            }
            int count = (line.Length - 2) / 2;
            byte[] record = new byte[count + 1];
            record[0] = (byte)type;
            int sum = 0;
            for (int i = 0; i < count; i++)
            {
                byte b;
                if (!byte.TryParse(line.Substring(2 + 2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out b))
                    return null;
                record[i + 1] = b;
                sum += b;
            }
            // The count byte gives the number of bytes after it: address, data and checksum.
            if (record[1] != count - 1 || record[1] < addressLength + 1)
                return null;
            if ((sum & 0xFF) != 0xFF)
                return null;
            return record;
        }

        /// <summary>
        /// Sends one record and waits for the device's answer. True if the device took it.
        /// </summary>
        private bool Send(WatbusConnection conn, uint sequence, byte[] record)
        {
            byte[] adu = new byte[7 + record.Length];
            adu[0] = Protocol.AduType.RequestExpectingReply;
            adu[1] = FlashFunction;
            adu[2] = FlashWriteRecord;
            adu[3] = (byte)(sequence >> 24);
            adu[4] = (byte)(sequence >> 16);
            adu[5] = (byte)(sequence >> 8);
            adu[6] = (byte)sequence;
            Array.Copy(record, 0, adu, 7, record.Length);

            bool accepted = false;
            ManualResetEvent answered = new ManualResetEvent(false);
            try
            {
                conn.SendFrame(Device.deviceType, (byte)Device.zone, WatbusLinkFrameType.RequestExpectingReply, adu,
                    (byte[] rcvdData, CallbackStatusInfo statusInfo) =>
                    {
                        accepted = statusInfo.Status == CallbackStatus.Success;
                        answered.Set();
                    });
            }
            catch (Exception)
            {
                return false;
            }
            return answered.WaitOne(RecordTimeoutMs) && accepted;
        }
    }
}
