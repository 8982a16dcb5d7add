/*
 * Keeps a local copy of two eight-step tables, each pairing a temperature with a scale value, and
 * moves it between a device and an eight-row grid. DoPoll queues a read whose reply
 * ReadSpScaleResponse sorts into Zone by member number: odd members are temperatures and even
 * members are scales. RefreshGrid copies Zone into the grid, and Grid_CellBeginEdit tags each cell
 * the user starts editing. WriteGrid later turns tagged cells into queued single writes through
 * WriteMember and clears the tags. Setup must run first, because RefreshGrid indexes rows 0 to 7
 * and the tags it compares are created there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Two parallel lists indexed by step minus one, so step 1 is index 0 and step 8 is index 7.
    /// </summary>
    internal class ZoneScalingClass
    {
        public List<float> Temperature;
        public List<float> SpScale;

        public ZoneScalingClass()
        {
            Temperature = new List<float>();
            SpScale = new List<float>();
            // Pre-filling eight zeros lets the response handler assign by index, since a List
            // indexer throws on an index that was never added.
            for (int Count=0; Count <8; Count++)
            {
                Temperature.Add(0);
                SpScale.Add(0);
            }

        }
    }
    internal class SpScalingClass
    {
        public DeviceClass DeviceRef;
        public TransactionManagerClass TransManagerRef;
        public DataGridView Grid;
        /// <summary>
        /// Index 0 holds device instance 1 and index 1 holds instance 2, matching Zoneindex =
        /// Instance - 1 in the response handler.
        /// </summary>
        private List<ZoneScalingClass> Zone;

        public SpScalingClass()
        {
            Zone = new List<ZoneScalingClass>();
            Zone.Add(new ZoneScalingClass());
            Zone.Add(new ZoneScalingClass());
        }
        public void Setup()
        {
            int Count=0;
            if(Grid == null)return;
            Grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(Grid_CellBeginEdit);
            // Adds rows until there are eight, and gives the three value cells of each new row an
            // empty tag so later string comparisons see "not edited".
            while ( Grid.Rows.Count < 8)
            {
                Grid.Rows.Add();

                Grid.Rows[Count].Cells[1].Tag = "";
                Grid.Rows[Count].Cells[2].Tag = "";
                Grid.Rows[Count++].Cells[3].Tag = "";
            }
        }

        public void RefreshGrid()
        {
            if (Grid == null) return;
            DataGridViewRow Row;
            for (int CurrentRow = 0; CurrentRow < 8; CurrentRow++)
            {
                Row = Grid.Rows[CurrentRow];
                Row.Cells[0].Value = CurrentRow+1;
                // A cell being edited or still tagged "Edited" is not overwritten, so a poll
                // cannot erase typed input before WriteGrid sends it; the temperature column shows
                // zone 0 only.
                if(!Grid.Rows[CurrentRow].Cells[1].IsInEditMode && (string) Grid.Rows[CurrentRow].Cells[1].Tag != "Edited")Grid.Rows[CurrentRow].Cells[1].Value = Zone[0].Temperature[CurrentRow].ToString("F1");
                if (!Grid.Rows[CurrentRow].Cells[2].IsInEditMode && (string)Grid.Rows[CurrentRow].Cells[2].Tag != "Edited") Grid.Rows[CurrentRow].Cells[2].Value = Zone[0].SpScale[CurrentRow].ToString("F3");
                if (!Grid.Rows[CurrentRow].Cells[3].IsInEditMode && (string)Grid.Rows[CurrentRow].Cells[3].Tag != "Edited") Grid.Rows[CurrentRow].Cells[3].Value = Zone[1].SpScale[CurrentRow].ToString("F3");

            }
        }

        /// <summary>
        /// The read goes to the Device argument, not DeviceRef, and its reply arrives through
        /// ReadSpScaleResponse.
        /// </summary>
        public void DoPoll(DeviceClass Device, Byte Instance)
        {
            Transaction NewTrans = new Transaction();
            NewTrans.Command = "ReadClass";
            NewTrans.Instance = Instance;
            NewTrans.Class = 131;
            NewTrans.ReadCallback = ReadSpScaleResponse;
            NewTrans.CoeIndex = 0x83;
            NewTrans.Device = Device;
            NewTrans.Address = Device.DeviceInfo.WatbusAddress;
            NewTrans.EcatDevice = Device.EtherCATDevice;
            // The EtherCAT address is copied only when the device has an EtherCAT side, and a
            // Watbus device always uses its first connection.
            if (NewTrans.EcatDevice != null) NewTrans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            NewTrans.WatbusDevice = Device.WatbusDevice;
            if (NewTrans.WatbusDevice != null)
            {
                NewTrans.Connection = Device.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(NewTrans);

        }
        private void ReadSpScaleResponse(Transaction Trans)
        {
            if(Trans.PointsList == null) return;
            // Instance 1 fills Zone[0] and instance 2 fills Zone[1].
            int Zoneindex = Trans.Instance-1;
            foreach (CmiPoint point in Trans.PointsList)
            {
                // Member m maps to table index (m - 1) / 2 for odd m and m / 2 - 1 for even m; for
                // example, member 7 is Temperature[3] and member 8 is SpScale[3]. Members outside
                // 1 to 16 are ignored.
                switch (point.Member)
                {
                    case 2:
                        Zone[Zoneindex].SpScale[0] = point.FloatValue;
                        break;
                    case 4:
                        Zone[Zoneindex].SpScale[1] = point.FloatValue;
                        break;
                    case 6:
                        Zone[Zoneindex].SpScale[2] = point.FloatValue;
                        break;
                    case 8:
                        Zone[Zoneindex].SpScale[3] = point.FloatValue;
                        break;
                    case 10:
                        Zone[Zoneindex].SpScale[4] = point.FloatValue;
                        break;
                    case 12:
                        Zone[Zoneindex].SpScale[5] = point.FloatValue;
                        break;
                    case 14:
                        Zone[Zoneindex].SpScale[6] = point.FloatValue;
                        break;
                    case 16:
                        Zone[Zoneindex].SpScale[7] = point.FloatValue;
                        break;

                    case 1:
                        Zone[Zoneindex].Temperature[0] = point.FloatValue;
                        break;
                    case 3:
                        Zone[Zoneindex].Temperature[1] = point.FloatValue;
                        break;
                    case 5:
                        Zone[Zoneindex].Temperature[2] = point.FloatValue;
                        break;
                    case 7:
                        Zone[Zoneindex].Temperature[3] = point.FloatValue;
                        break;
                    case 9:
                        Zone[Zoneindex].Temperature[4] = point.FloatValue;
                        break;
                    case 11:
                        Zone[Zoneindex].Temperature[5] = point.FloatValue;
                        break;
                    case 13:
                        Zone[Zoneindex].Temperature[6] = point.FloatValue;
                        break;
                    case 15:
                        Zone[Zoneindex].Temperature[7] = point.FloatValue;
                        break;

                }
            }
        }

        private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // This tag both blocks RefreshGrid from overwriting the cell and marks it for
            // WriteGrid.
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = "Edited";
        }

        public void WriteGrid()
        {
        float Value;
        byte Step;
            foreach (DataGridViewRow Row in Grid.Rows)
            {
                // Resets the temperature cell's background to that of the step-number column.
                Row.Cells[1].Style.BackColor = Row.Cells[0].Style.BackColor;
                if ((string)Row.Cells[1].Tag == "Edited")
                {
                    // Row.Index + 1 gives the step, 1 to 8.
                    if(float.TryParse(Row.Cells[1].Value.ToString(), out Value))
                    {
                        Step = (byte)( Row.Index + 1);
                        WriteSpTemp(Step, Value);
                    }
                    // The tag is cleared even when parsing fails, so unparsable text is dropped
                    // and the next RefreshGrid shows the device value again.
                    Row.Cells[1].Tag ="";
                }
                if ((string)Row.Cells[2].Tag == "Edited")
                {
                    if (float.TryParse(Row.Cells[2].Value.ToString(), out Value))
                    {
                        Step = (byte)(Row.Index +1);
                        // Column 2 writes instance 1 and column 3 writes instance 2, mirroring how
                        // RefreshGrid fills those columns from Zone[0] and Zone[1].
                        WriteSpScale(Step, Value, 1);
                    }
                    Row.Cells[2].Tag = "";
                }
                if ((string)Row.Cells[3].Tag == "Edited")
                {

                    if (float.TryParse(Row.Cells[3].Value.ToString(), out Value))
                    {
                        Step = (byte)(Row.Index + 1);
                        WriteSpScale(Step, Value, 2);
                    }
                    Row.Cells[3].Tag = "";
                }
            }
        }

        /// <summary>
        /// Step s becomes member 2 * s, so step 3 writes member 6. This is the inverse of the
        /// even-member mapping in ReadSpScaleResponse.
        /// </summary>
        private void WriteSpScale(int Step, float Value, Byte Instance)
        {
            Byte MemberNumber = 100;
            switch (Step)
            {
                case 1:
                    MemberNumber = 2;
                    break;
                case 2:
                    MemberNumber = 4;
                    break;
                case 3:
                    MemberNumber = 6;
                    break;
                case 4:
                    MemberNumber = 8;
                    break;
                case 5:
                    MemberNumber = 10;
                    break;
                case 6:
                    MemberNumber = 12;
                    break;
                case 7:
                    MemberNumber = 14;
                    break;
                case 8:
                    MemberNumber = 16;
                    break;
                    
            }
            WriteMember(MemberNumber, Value, Instance);

        }

        /// <summary>
        /// Step s becomes member 2 * s - 1, so step 3 writes member 5. The same temperature is
        /// written to both instances because the grid has a single temperature column.
        /// </summary>
        private void WriteSpTemp(int Step, float Value)
        {
            Byte MemberNumber = 100;
            switch (Step)
            {
                case 1:
                    MemberNumber = 1;
                    break;
                case 2:
                    MemberNumber = 3;
                    break;
                case 3:
                    MemberNumber = 5;
                    break;
                case 4:
                    MemberNumber = 7;
                    break;
                case 5:
                    MemberNumber = 9;
                    break;
                case 6:
                    MemberNumber = 11;
                    break;
                case 7:
                    MemberNumber = 13;
                    break;
                case 8:
                    MemberNumber = 15;
                    break;

            }
            WriteMember(MemberNumber, Value, 1);
            WriteMember(MemberNumber, Value, 2);
        }

        private void WriteMember(Byte MemberNumber, float Value, Byte Instance)
        {
            Transaction NewTrans = new Transaction();
            // Without a device the method returns before anything is queued, so the edit is lost
            // while WriteGrid has already cleared its tag.
            if (DeviceRef == null) return;
            NewTrans.Command = "WriteSingle";
            NewTrans.Instance = Instance;
            NewTrans.Class = 131;
            NewTrans.ReadCallback = WriteSpScalingResponse;
            NewTrans.Member = MemberNumber;
            NewTrans.CoeIndex = 0x83;
            NewTrans.Device = DeviceRef;
            NewTrans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            // The value is sent as a float in FloatValue, with Member selecting the entry; the
            // class and CoE index match those used by DoPoll.
            NewTrans.DataType = "Float";
            NewTrans.FloatValue = Value;
            NewTrans.EcatDevice = DeviceRef.EtherCATDevice;
            if (NewTrans.EcatDevice != null) 
                NewTrans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            NewTrans.WatbusDevice = DeviceRef.WatbusDevice;
            if (NewTrans.WatbusDevice != null)
            {
                NewTrans.Connection = DeviceRef.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(NewTrans);
        }
        private void WriteSpScalingResponse(Transaction Trans)
        {

        }
    }
}
