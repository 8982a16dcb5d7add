/*
 * Describes one device parameter: where it lives on the device (class, member, instance, CoE index
 * and subindex, Modbus register), how it is presented, and the values read from or written to it.
 * CompareTo sorts parameters by Class, then Instance, then Member. DoWrite turns the pending
 * WriteValue into a prioritised "WriteSingle" Transaction and queues it on a
 * TransactionManagerClass. The caller sets WriteValue and, when needed, Instance before calling
 * DoWrite; the instance shifts the CoE index by 16 per step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan
{
    public class ParameterClass : IComparable
    {

        public String Name;
        public String DataType;
        public String Units;
        public String Access;
        public Byte Class;
        public Byte Member;
        public Byte Instance;
        public Byte MaxInstance;
        public UInt16 CoeIndex;
        public UInt16 CoeDistance;
        public Byte CoeSubIndex;
        public UInt16 ModbusRegister;
        public UInt16 ArrayOffset;
        public Boolean SaveParameter;
        public Boolean DataLog;
        public Boolean SupportedByModelNumber;
        public Boolean PartOfConfigSave;
        public Byte Zone;
        public float Precision;
        public Byte Address;
        public UInt16 EtherCatAddress;
        public ObjectClass Object;
        public ComplexValue Value;
        public ComplexValue WriteValue;
        public Boolean WritePending;
        public string Written;
        public string Verified;
        public ComplexValue ReferenceValue;
        public List<Series> MyChartSeries;
        public List<DataGridViewRow> MyGridRows;

        // Constructor
        public ParameterClass()
        {
            // Defaults for a fresh parameter: a read-only float with 0.1 precision, data logging
            // on, address 1, nothing written or verified yet, and empty value holders.
            MyChartSeries = new List<Series>();
            MyGridRows = new List<DataGridViewRow>();
            Precision = .1F;
            DataType = "Float";
            Access = "R";
            DataLog = true;
            Address = 1;
            Value = new ComplexValue();
            WriteValue = new ComplexValue();
            WritePending = false;
            Written = "";
            Verified = "";
            ReferenceValue = new ComplexValue();
        }

        /// <summary>
        /// Sorts by Class first, then Instance, then Member, so (Class 5, Instance 1, Member 9)
        /// comes before (Class 5, Instance 2, Member 1). obj must be a non-null ParameterClass;
        /// anything else makes p null and the first comparison throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            ParameterClass p = obj as ParameterClass;
            if (p.Class < Class) return 1;
            else if (p.Class > Class) return -1;

            else if (p.Instance > Instance) return -1;
            else if (p.Instance < Instance) return 1;

            if (p.Member > Member) return -1;
            else if (p.Member < Member) return 1;

            return 0;
        }

        /// <summary>
        /// MemberwiseClone gives the copy its own value-type fields such as Class, Member and
        /// Instance, but the copy shares the chart series and grid row lists with the original.
        /// </summary>
        public ParameterClass ShallowCopy()
        {
            return (ParameterClass)this.MemberwiseClone();
        }

        public void DoWrite(DeviceClass Dev,
    TransactionManagerClass TransManager)
        {
            Transaction cTrans = new Transaction();

            // Returns before building anything from Dev, so a null device queues nothing.
            if (Dev == null) return;

            cTrans.Address = Dev.DeviceInfo.Zone;
            cTrans.EcatDevice = Dev.EtherCATDevice;
            if (cTrans.EcatDevice != null)
                cTrans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
            cTrans.WatbusDevice = Dev.WatbusDevice;
            if (cTrans.WatbusDevice != null)
                cTrans.Connection = Dev.WatbusConnections[0];
            cTrans.Param = this;
            cTrans.Command = "WriteSingle";

            // The parameter's DataType text picks both the wire type name and which part of
            // WriteValue is sent; the four float spellings all become "Float".
            if (DataType == "REAL" || DataType == "EXP" || DataType == "Float" || DataType == "FLOAT")
            {
                cTrans.DataType = "Float";
                cTrans.FloatValue = WriteValue.Float;
            }
            else if (DataType == "ENUM" || DataType == "WIDE_ENUM")
            {
                cTrans.DataType = "WideEnum";
                cTrans.UWordValue = WriteValue.UInt16;
            }
            else if (DataType == "ENUM8")
            {
                cTrans.DataType = "Enum";
                cTrans.ByteValue = WriteValue.Byte;
            }
            else if (DataType == "USINT")
            {
                cTrans.DataType = "UByte";
                // Only the low 8 bits of the 16-bit value are kept, so 300 is sent as 44.
                cTrans.ByteValue = (byte)WriteValue.UInt16;
            }
            else if (DataType == "UINT")
            {
                cTrans.DataType = "UWord";
                cTrans.UWordValue = WriteValue.UInt16;
            }
            else if (DataType == "DINT")
            {
                cTrans.DataType = "Long";
                // In the default unchecked context the cast reinterprets the bits, so 0xFFFFFFFF
                // goes out as -1.
                cTrans.LongValue = (int)WriteValue.UInt32;
            }
            else if (DataType == "UDINT")
            {
                cTrans.DataType = "ULong";
                cTrans.ULongValue = WriteValue.UInt32;
            }
            else if (DataType == "BOOL")
            {
                cTrans.DataType = "UByte";
                cTrans.ByteValue = (byte)WriteValue.UInt16;
            }
            else
            {
                // Any DataType not matched above is sent as a 16-bit unsigned word.
                cTrans.DataType = "UWord";
                cTrans.UWordValue = WriteValue.UInt16;
            }

            cTrans.Instance = Instance;
            cTrans.Class = Class;
            cTrans.Member = Member;
            // Each instance moves the CoE index up by 16: CoeIndex 0x6000 with Instance 3 gives
            // 0x6020, and Instance 1 leaves it unchanged. The sum is cast to UInt16, so it wraps
            // past 0xFFFF.
            cTrans.CoeIndex = (UInt16)(CoeIndex + (Instance - 1) * 16);
            cTrans.CoeSubIndex = CoeSubIndex;

            // this transaction has no callback
            // - the done flag is implemented to detect
            // when the parameter has been written,
            // so we'll define a callback
            cTrans.ReadCallback = WriteSingleResponse;
            // The write is flagged as a priority request before it is handed to the queue.
            cTrans.PriorityWrite = 1;
            TransManager.QueueRequest(cTrans);
        }
        // handle the response to a WriteSingle command

        void WriteSingleResponse(Transaction Trans)
        {

        }

    }

}
