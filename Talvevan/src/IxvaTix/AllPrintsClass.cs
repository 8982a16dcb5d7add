/*
 * Holds eight print records for one device instance and moves them between a settings grid, the
 * device and a text file. WritePrint turns each filled write cell of a DataGridView into one
 * queued WriteSingle transaction through WritePrintMember, and WriteAllPrintsToDevice sends the
 * members of every print the same way. Read replies arrive in ReadPrintResponse, which copies the
 * values of members 17 to 35 into the matching record. SaveToFile and LoadFromFile store the
 * records as comma-separated rows in the invariant culture. Device and TransManagerRef are
 * assigned from outside and must be set before any write is queued.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Globalization;

namespace Talvevan.IxvaTix
{
    public class AllPrintsClass
    {
        /// <summary>
        /// Row tag value that makes WritePrint grey out the row's write cell; in all other cases
        /// the tag is used as the member number sent to the device.
        /// </summary>
        const byte READ_ONLY = 0xFF;

        /// <summary>
        /// Grid column indexes used by WritePrint: the name cell carries the data type string in
        /// its Tag, the read cell supplies the colours to restore, and the write cell holds the
        /// typed value.
        /// </summary>
        const int NameColumn = 0;
        const int ReadColumn = 2;
        const int WriteColumn = 3;

        /// <summary>
        /// Sets how slots map to print instances on the device: when it is 1, slot 0 is instance 9,
        /// otherwise slot 0 is instance 1.
        /// </summary>
        public byte Instance;
        /// <summary>
        /// Holds exactly eight records, created in the constructor and never replaced; the file and
        /// device routines index it by slot 0 to 7.
        /// </summary>
        private List<FingerPrintClass> Prints;
        /// <summary>
        /// Queue that WritePrintMember hands every transaction to; nothing in this class assigns
        /// it.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Target of every write; while it is null, WritePrintMember drops writes without any
        /// notice.
        /// </summary>
        public DeviceClass Device;


        /// <summary>
        /// Fills all eight slots with new records so GetPrint and the load and read routines can
        /// index them without null checks.
        /// </summary>
        public AllPrintsClass(byte Inst)
        {
            int i;

            this.Instance = Inst;
            this.Prints = new List<FingerPrintClass>();

            for (i=0; i<8; i++)
            {
                this.Prints.Add(new FingerPrintClass());
            }
        }
        /// <summary>
        /// Returns the record for slot 0 to 7 and null for any other number, so GetPrint(8) gives
        /// null.
        /// </summary>
        public FingerPrintClass GetPrint(int Number)
        {
            if (Number < 0) return null;
            if (Number >= 8) return null;

            return (Prints[Number]);

        }

        /// <summary>
        /// Sends each edited write cell of the grid to print instance PrintNumber and then resets
        /// the cell. Rows without a Tag are skipped, and rows with a null or empty write cell only
        /// get their colour refreshed. The text is parsed with float.TryParse in the current
        /// culture, unlike the file routines; text that fails to parse turns the cell red and sends
        /// nothing. In both outcomes the cell is cleared afterwards, so the same edit is not sent
        /// twice.
        /// </summary>
        public void WritePrint(DataGridView PrintGrid, byte PrintNumber)
        {
            float Val = 0;
            byte MemberNum = 0;
            string Type;

            foreach (DataGridViewRow row in PrintGrid.Rows)
            {
                if (row.Tag == null) continue;
                // The Tag is unboxed as a byte, so rows must be tagged with a byte; a boxed value
                // of any other type throws InvalidCastException here.
                MemberNum = (byte)row.Tag;

                // The colour is reset on every pass, which removes a red mark left by an earlier
                // failed parse once the row is processed again.
                if (MemberNum == READ_ONLY)
                    row.Cells[WriteColumn].Style.BackColor = Color.LightGray;
                else
                    row.Cells[WriteColumn].Style.BackColor = row.Cells[ReadColumn].Style.BackColor;

                if (row.Cells[WriteColumn].Value == null)
                    continue;

                if (row.Cells[WriteColumn].Value.ToString() != "")
                {
                    // The type string stored on the name cell decides which value field
                    // WritePrintMember fills.
                    Type = (string)row.Cells[NameColumn].Tag;
                    if (float.TryParse(row.Cells[WriteColumn].Value.ToString(), out Val) == true)
                    {
                        WritePrintMember(MemberNum, Val, Type, PrintNumber);
                    }
                    else
                    {
                        row.Cells[WriteColumn].Style.BackColor = Color.Red;
                        // Deselects the row so the red background shows; a selected cell is drawn
                        // in the selection colour instead.
                        row.Selected = false;

                    }
                    row.Cells[WriteColumn].Value = "";
                    row.Cells[WriteColumn].Style.ForeColor = row.Cells[ReadColumn].Style.ForeColor;
                }
            }
        }

        /// <summary>
        /// Builds one WriteSingle transaction for a single member of one print and queues it, with
        /// replies routed to WritePrintResponse. Class and CoeIndex are both fixed at 200. Only
        /// "Float", "Byte" and "Enum" set a value field; any other type string queues the
        /// transaction with DataType set but no value assigned here. The casts truncate, so 3.7
        /// sent as "Byte" becomes 3.
        /// </summary>
        private void WritePrintMember(byte MemberNumber, float Value, string Type, byte PrintNumber)
        {
            Transaction Trans = new Transaction();
            
            // The Transaction is created before this check, but nothing is queued while no device
            // is attached.
            if (Device == null) return;
            
            Trans.Command = "WriteSingle";
            Trans.Instance = PrintNumber;
            Trans.Class = 200;
            Trans.ReadCallback = WritePrintResponse;

            Trans.Member = MemberNumber;
            Trans.CoeIndex = 200;

            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;

            Trans.DataType = Type;
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;
            else if (Type == "Enum")
                Trans.UWordValue = (ushort)Value;


            // The EtherCAT and Watbus addressing are each filled in only when the matching device
            // object exists.
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = Device.WatbusDevice;
            if (Trans.WatbusDevice != null)
            {
                // The first entry of WatbusConnections is used, so that list needs at least one
                // connection whenever a Watbus device is present.
                Trans.Connection = Device.WatbusConnections[0];
            }

            TransManagerRef.QueueRequest(Trans);

        }



        private void WritePrintResponse(Transaction Trans)
        {

        }

        /// <summary>
        /// Copies one read reply into the matching record. Instances outside 1 to 16 are ignored.
        /// When this.Instance is 1, instance 9 fills slot 0 and instance 16 fills slot 7; otherwise
        /// instance 1 fills slot 0 and instance 8 fills slot 7.
        /// </summary>
        public void ReadPrintResponse(Transaction Trans)
        {
           
            FingerPrintClass FpClass;

            if ((Trans.Instance > 16) || (Trans.Instance < 1))
            {
                return;
            }

            if (this.Instance == 1)
                FpClass = Prints[Trans.Instance - 9];
            else
                FpClass = Prints[Trans.Instance - 1];

            // A reply without a point list leaves the selected record unchanged.
            if (Trans.PointsList == null) return;

            foreach (CmiPoint Point in Trans.PointsList)
            {
                // Points are routed by member number, and any number not listed is ignored.
                // Members 17, 18, 26, 29, 30 and 33 are read as bytes and the rest as floats,
                // matching the type strings WriteAllPrintsToDevice sends for the same members.
                switch (Point.Member)
                {
                    case 17:
                        FpClass.PrintType = Point.ByteValue;
                        break;
                    case 18:
                        FpClass.StartAction = Point.ByteValue;
                        break;
                    case 19:
                        FpClass.Scale = Point.FloatValue;
                        break;
                    case 20:
                        FpClass.Offset = Point.FloatValue;
                        break;
                    // One device value fills three fields, so Constant, Timer and ManualRampMax
                    // agree after a read; LoadFromFile applies the same rule to field 4.
                    case 21:
                        FpClass.Constant = Point.FloatValue;
                        FpClass.Timer = Point.FloatValue;
                        FpClass.ManualRampMax = Point.FloatValue;
                        break;
                    case 22:
                        FpClass.Pb = Point.FloatValue;
                        break;
                    case 23:
                        FpClass.Ti = Point.FloatValue;
                        break;
                    case 24:
                        FpClass.Td = Point.FloatValue;
                        break;
                    case 25:
                        FpClass.RateSp = Point.FloatValue;
                        break;
                    case 26:
                        FpClass.ExitCondition1 = Point.ByteValue;
                        break;
                    case 27:
                        FpClass.ExitAbsParameter1 = Point.FloatValue;
                        break;
                    case 28:
                        FpClass.ExitRelParameter1 = Point.FloatValue;
                        break;
                    case 29:
                        FpClass.NextPrint1 = Point.ByteValue;
                        break;
                    case 30:
                        FpClass.ExitCondition2 = Point.ByteValue;
                        break;
                    case 31:
                        FpClass.ExitAbsParameter2 = Point.FloatValue;
                        break;
                    case 32:
                        FpClass.ExitRelParameter2 = Point.FloatValue;
                        break;
                    case 33:
                        FpClass.NextPrint2 = Point.ByteValue;
                        break;
                    // Members 34 and 35 are only read; the file routines and
                    // WriteAllPrintsToDevice do not carry MaxDelta or MaxRate.
                    case 34:
                        FpClass.MaxDelta = Point.FloatValue;
                        break;
                    case 35:
                        FpClass.MaxRate = Point.FloatValue;
                        break;
                }

            }
        }
        /// <summary>
        /// Asks for a file name, then writes a header row and one comma-separated row per slot in
        /// slot order. Both filter choices produce the same comma-separated text, and cancelling
        /// the dialog writes nothing.
        /// </summary>
        public void SaveToFile()
        {
            
           

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Text|*.txt|Comma Delimited|*.csv";
            dlg.AddExtension = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                StreamWriter sr = new StreamWriter(dlg.FileName);
                // Names the 17 columns in the order that SaveToFile writes and LoadFromFile reads;
                // Timer and ManualRampMax have no column because they share the Constant value.
                sr.WriteLine("PrintType,StartAction,Scale,Offset,Constant,Pb,Ti,Td,RateSp,ExitCondition1,ExitAbsParameter1,ExitRelParameter1,NextPrint1,ExitCondition2,ExitAbsParameter2,ExitRelParameter2,NextPrint2");

                for (int j = 0; j < Prints.Count; j++)
                {
                    // Floats use the invariant culture, so the decimal separator is a dot and
                    // cannot clash with the comma field separator; 1.5 stays "1.5" rather than
                    // "1,5".
                    sr.WriteLine(Prints[j].PrintType.ToString() + "," +
                                 Prints[j].StartAction.ToString() + "," +
                                 Prints[j].Scale.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].Offset.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].Constant.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].Pb.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].Ti.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].Td.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].RateSp.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].ExitCondition1.ToString() + "," +
                                 Prints[j].ExitAbsParameter1.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].ExitRelParameter1.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].NextPrint1.ToString() + "," +
                                 Prints[j].ExitCondition2.ToString() + "," +
                                 Prints[j].ExitAbsParameter2.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].ExitRelParameter2.ToString(CultureInfo.InvariantCulture) + "," +
                                 Prints[j].NextPrint2.ToString()
                        );
                }
                sr.Close();
            }
        }


        /// <summary>
        /// Reads a file in the SaveToFile layout back into the records. Returns true after reading
        /// and false when the dialog is cancelled. Byte fields go through byte.Parse and floats use
        /// the invariant culture; a malformed or short row throws, and nothing in this method
        /// catches it.
        /// </summary>
        public bool LoadFromFile()
        {
            string row, firstrow;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Text|*.txt|Comma Delimited|*.csv";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                StreamReader sr = new StreamReader(dlg.FileName);

                // The header line is read and discarded without checking its contents.
                firstrow = sr.ReadLine();
                for (int j = 0; j < Prints.Count; j++)
                {
                    row = sr.ReadLine();
                    string[] fields = row.Split(',');

                    Prints[j].PrintType = byte.Parse(fields[0]);
                    Prints[j].StartAction = byte.Parse(fields[1]);
                    Prints[j].Scale = float.Parse(fields[2], CultureInfo.InvariantCulture);
                    Prints[j].Offset = float.Parse(fields[3], CultureInfo.InvariantCulture);
                    Prints[j].Constant = float.Parse(fields[4], CultureInfo.InvariantCulture);
                    // Field 4 fills Constant, Timer and ManualRampMax alike, as ReadPrintResponse
                    // does for member 21.
                    Prints[j].Timer = float.Parse(fields[4], CultureInfo.InvariantCulture);
                    Prints[j].ManualRampMax = float.Parse(fields[4], CultureInfo.InvariantCulture);
                    Prints[j].Pb = float.Parse(fields[5], CultureInfo.InvariantCulture);
                    Prints[j].Ti = float.Parse(fields[6], CultureInfo.InvariantCulture);
                    Prints[j].Td = float.Parse(fields[7], CultureInfo.InvariantCulture);
                    Prints[j].RateSp = float.Parse(fields[8], CultureInfo.InvariantCulture);
                    Prints[j].ExitCondition1 = byte.Parse(fields[9]);
                    Prints[j].ExitAbsParameter1 = float.Parse(fields[10], CultureInfo.InvariantCulture);
                    Prints[j].ExitRelParameter1 = float.Parse(fields[11], CultureInfo.InvariantCulture);
                    Prints[j].NextPrint1 = byte.Parse(fields[12]);
                    Prints[j].ExitCondition2 = byte.Parse(fields[13]);
                    Prints[j].ExitAbsParameter2 = float.Parse(fields[14], CultureInfo.InvariantCulture);
                    Prints[j].ExitRelParameter2 = float.Parse(fields[15], CultureInfo.InvariantCulture);
                    Prints[j].NextPrint2 = byte.Parse(fields[16]);

                    // Stops at the end of the stream, so a file with fewer than eight data rows
                    // updates only the first slots and leaves the rest as they were; three rows
                    // update slots 0 to 2.
                    if (sr.EndOfStream)
                    {
                        sr.Close();
                        return (true);
                    }

                }

                // Reached after all eight slots are filled; any lines after the eighth data row
                // are ignored.
                sr.Close();
                return (true);
            }
            else
            {
                return (false);
            }
        }


        /// <summary>
        /// Queues writes for members 17 to 33 of every print in slot order, which is 17 per slot
        /// and 136 for all eight. Member 21 is sent from Constant only.
        /// </summary>
        public void WriteAllPrintsToDevice()
        {
            byte i;


            for (i = 0; i < Prints.Count; i++)
            {
                // Index 0 is sent as print instance 9 when this.Instance is 1, otherwise as 1.
                byte PrintInstance = (byte)(this.Instance == 1 ? i + 9 : i + 1);
                // The byte fields widen to float for this call and are cast back to byte inside
                // WritePrintMember.
                WritePrintMember(17, this.Prints[i].PrintType, "Byte", PrintInstance);
                WritePrintMember(18, this.Prints[i].StartAction, "Byte", PrintInstance);
                WritePrintMember(19, this.Prints[i].Scale, "Float", PrintInstance);
                WritePrintMember(20, this.Prints[i].Offset, "Float", PrintInstance);
                WritePrintMember(21, this.Prints[i].Constant, "Float", PrintInstance);
                WritePrintMember(22, this.Prints[i].Pb, "Float", PrintInstance);
                WritePrintMember(23, this.Prints[i].Ti, "Float", PrintInstance);
                WritePrintMember(24, this.Prints[i].Td, "Float", PrintInstance);
                WritePrintMember(25, this.Prints[i].RateSp, "Float", PrintInstance);
                WritePrintMember(26, this.Prints[i].ExitCondition1, "Byte", PrintInstance);
                WritePrintMember(27, this.Prints[i].ExitAbsParameter1, "Float", PrintInstance);
                WritePrintMember(28, this.Prints[i].ExitRelParameter1, "Float", PrintInstance);
                WritePrintMember(29, this.Prints[i].NextPrint1, "Byte", PrintInstance);
                WritePrintMember(30, this.Prints[i].ExitCondition2, "Byte", PrintInstance);
                WritePrintMember(31, this.Prints[i].ExitAbsParameter2, "Float", PrintInstance);
                WritePrintMember(32, this.Prints[i].ExitRelParameter2, "Float", PrintInstance);
                WritePrintMember(33, this.Prints[i].NextPrint2, "Byte", PrintInstance);
            }
        }

    }
}
