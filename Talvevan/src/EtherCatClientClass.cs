/*
 * Turns tool-level Transaction requests into EcatMaster CoE reads and writes and hands finished
 * transactions back through a queue. HandleTransaction picks the master call from Trans.Command
 * and fills a scratch buffer. For reads it decodes the reply into CmiPoint entries by looking up
 * each parameter in the device's ParameterSet. Each transaction that has a device is stamped
 * "Success" or "Failed" and enqueued on RxQueue, and GetNextResponse later takes it off, so the
 * queue is the state shared between producer and consumer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Concurrent; 
using EcatMaster; 
using CmiLib;

namespace Talvevan
{
    public class EtherCatClientClass
    {
        public WatloweCatMasterClass EcatMaster;
        /// <summary>
        /// Completed transactions wait here; ConcurrentQueue lets HandleTransaction enqueue and
        /// GetNextResponse dequeue from different threads.
        /// </summary>
        public ConcurrentQueue<Transaction> RxQueue; 
        public EtherCatClientClass()
        {
            EcatMaster = new WatloweCatMasterClass();
            RxQueue = new ConcurrentQueue<Transaction>();
            
        }
        // Handle a transaction from tool specific information to EcatMaster commands
        public void HandleTransaction(Transaction Trans)
        {

            // Starts as EC_ERROR so an unrecognised Command ends up marked "Failed".
            WatloweCatMasterClass.eCatMasterRC RetVal = WatloweCatMasterClass.eCatMasterRC.EC_ERROR;
            // Reads land in this 400-byte array; for WriteSingle it is swapped for a fresh 2- or
            // 4-byte array by BuildWriteSingle.
            byte[] Buffer = new byte[400];

            // A transaction without a device is dropped here and never reaches RxQueue, so its
            // caller gets no response.
            if (Trans.EcatDevice == null) return;
            EtherCATDeviceInfoClass Device = Trans.EcatDevice;
            // A fresh list on each call, so a failed read leaves PointsList empty rather than
            // holding points from an earlier call.
            Trans.PointsList = new List<CmiPoint>();
            switch (Trans.Command)
            {
                case "ReadClass" : 
                    // The state set at the end follows only this complete-object read; the
                    // ReadSingle that comes after it does not change RetVal.
                    RetVal = EcatMaster.ReadCompleteObject(Device, Trans.CoeIndex, ref Buffer);
                    if (RetVal == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                    {
                        ParseClassResponse(Buffer, Trans); 
                    }
                        
                        // get the number of instances
                    EcatMaster.ReadSingle(Device, 0x2000, 21, ref Buffer);
                    break;

                case "ReadSingle":
                    RetVal = EcatMaster.ReadSingle(Device, Trans.CoeIndex, Trans.Member, ref Buffer);
                    if (RetVal == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                    {
                        ParseSingleResponse(Buffer, Trans);
                    }
                    break;

                case "WriteClass":
                    RetVal = EcatMaster.WriteCompleteObject(Device, Trans.CoeIndex, Buffer);
                    if (RetVal == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                    {

                    }
                    break;
                
                case "WriteSingle":
                    // Buffer is replaced by the encoded value, so the 400-byte array is not what
                    // gets written.
                    BuildWriteSingle(ref Buffer, Trans); 
                    RetVal = EcatMaster.WriteSingle(Device, Trans.CoeIndex, Trans.Member, Buffer);
                    if (RetVal == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
                    {

                    }
                    break;
            }
            // RetVal holds the last master result assigned in the switch; anything other than
            // EC_NOERROR, including an unmatched command, gives "Failed".
            Trans.State = RetVal == WatloweCatMasterClass.eCatMasterRC.EC_NOERROR ? "Success" : "Failed";
            RxQueue.Enqueue(Trans); 
        }

        // parse the response from a read single command
        public void ParseSingleResponse(byte[] Buffer, Transaction Trans)
        {
            DeviceClass Device;
            ParameterSetClass AppRamParamSet;
            ParameterClass AppRamParam;
            ushort CoeIndex;
            byte MaxNumOfInst;
            byte NumOfInstActual;

            MaxNumOfInst = Buffer[0];
            Device = Trans.Device;
            CoeIndex = Trans.CoeIndex;
            AppRamParamSet = Device.ParameterSet;
            // Looks up the parameter by CoE index and sub-index; if none matches, no point is
            // added and PointsList stays empty.
            AppRamParam = AppRamParamSet.FindParamViaCoE(CoeIndex, Trans.CoeSubIndex);

            if (AppRamParam != null)
            {
                CmiPoint Point = new CmiPoint();
                Point.Class = Trans.Class;
                Point.Member = Trans.CoeSubIndex;
                // Bits 4 to 11 of the CoE index give the zero-based instance: 0x2013 & 0x0FF0 =
                // 0x0010, shifted right by 4 gives 1, so Instance is 2; the top and bottom nibbles
                // are ignored.
                UInt16 Temp = (UInt16)(CoeIndex & 0x0FF0);
                Point.Instance = (byte)((Temp >> 4) + 1);
                ParseSingleParam(AppRamParam, Point, Buffer);
                Trans.PointsList.Add(Point);
            }

        }

        // parse the response from a complete read of an object
        public void ParseClassResponse(byte[] Buffer, Transaction Trans)
        {
            DeviceClass Device;
            ParameterSetClass AppRamParamSet;
            ParameterClass AppRamParam;
            ushort CoeIndex;
            byte SubIndexCount;
            byte SubIndex;
            byte NumOfInstActual;

            // Byte 0 of a complete-object reply is the sub-index count; sub-indexes 1 up to that
            // count are each looked up, and only those with a matching parameter become points.
            SubIndexCount = Buffer[0];
            Device = Trans.Device;
            CoeIndex = Trans.CoeIndex;
            AppRamParamSet = Device.ParameterSet;

            for (SubIndex = 1; SubIndex <= SubIndexCount; SubIndex++) // SubIndex > 0 contains data
            {
                AppRamParam = AppRamParamSet.FindParamViaCoE(CoeIndex, SubIndex);

                if (AppRamParam != null)
                {
                    if (CoeIndex == 0x4002)
                    {

                    }
                    CmiPoint Point = new CmiPoint();
                    Point.Class = Trans.Class;
                    Point.Member = SubIndex;
                    // Same instance rule as ParseSingleResponse, e.g. 0x4002 masks to 0, so every
                    // point from that object gets Instance 1.
                    UInt16 Temp = (UInt16)(CoeIndex & 0x0FF0);
                    Point.Instance = (byte)((Temp >> 4) + 1);
                    ParseParamFromClass(AppRamParam, Point, Buffer);
                    Trans.PointsList.Add(Point);
                }
            }
        }

    
        // parse a signle parameter from a read single response
        private void ParseSingleParam(ParameterClass Param, CmiPoint Point, byte[] Buffer)
        {
          
            ParseParam(Param, Point, Buffer, 0);
                }


        // Parse a parameter from a read print list response
        private void ParseParamFromClass(ParameterClass Param, CmiPoint Point, byte[] Buffer)
        {
            // Uses the parameter's ArrayOffset into the whole-object buffer, whereas a single read
            // decodes its value from offset 0.
            ParseParam(Param, Point, Buffer, Param.ArrayOffset); 

        }

       /// <summary>
       /// Writes the decoded value into the Point field that matches Param.DataType and sets
       /// Point.DataType; BitConverter reads multi-byte values in the platform's byte order. STRING
       /// and unknown types leave the point's value and type untouched.
       /// </summary>
       private void ParseParam(ParameterClass Param, CmiPoint Point, byte[] Buffer, int Offset)
        {
            switch (Param.DataType)
            {
                case "BOOL":
                    Point.ByteValue = Buffer[Offset];
                    Point.DataType = CmiDataType.UnsignedChar;
                    break;
                case "USINT":
                    Point.ByteValue = Buffer[Offset];
                    Point.DataType = CmiDataType.UnsignedChar;
                    break;
                case "REAL":
                    Point.FloatValue = BitConverter.ToSingle(Buffer, Offset);
                    Point.DataType = CmiDataType.Real;
                    break;
                case "UINT":
                    Point.UInt16Value = BitConverter.ToUInt16(Buffer, Offset);
                    Point.DataType = CmiDataType.UnsignedInt;
                    break;
                case "INT":
                    Point.ByteValue = Buffer[Offset];
                    Point.DataType = CmiDataType.Int;
                    break;
                case "UDINT":
                    Point.UInt32Value = BitConverter.ToUInt32(Buffer, Offset);
                    Point.DataType = CmiDataType.UnsignedLong;
                    break;
                case "STRING":
                    // Currently Strings are not supported
                    break;
            }
        }
        /// <summary>
        /// Replaces Buffer with the bytes of the value: USINT and UByte become a 2-byte short,
        /// Float becomes 4 bytes, and any other type becomes the bytes of UWordValue.
        /// </summary>
        private void BuildWriteSingle(ref byte[] Buffer, Transaction Trans)
        {
            switch(Trans.DataType)
            {
                case "USINT":
                    Buffer = BitConverter.GetBytes((short)Trans.ByteValue);
                    break;
                case "UByte":
                    Buffer = BitConverter.GetBytes((short)Trans.ByteValue);
                    break;
                case "Float":
                    Buffer = BitConverter.GetBytes(Trans.FloatValue);
                    break;
                default:
                    Buffer = BitConverter.GetBytes(Trans.UWordValue);
                    break;

            }


        }
        // get the next output for the rx thread.  called from the Ecat thread
        public Transaction GetNextResponse()
        {
            Transaction NextTrans; 
            // An empty queue returns null early; TryDequeue can still fail if another reader took
            // the last item, which also yields null.
            if (RxQueue.Count == 0)
                return null;
            try
            {
                if (RxQueue.TryDequeue(out NextTrans))
                    return NextTrans;
            }
            catch
            { return null; }
            return null;
        }
    }
}
