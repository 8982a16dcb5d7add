/*
 * Keeps protection data for four device channels, shows two of them in a zone fault grid, and
 * writes edited limits and per-group enable choices back to the device. Setup creates the channel
 * and DIO lists and hooks the grid's key handler, so it runs first. ReadResponse and
 * ReadDioResponse copy transaction points into Data and DioState by member number.
 * RefreshZoneFaultsGrid redraws the grid from Data but keeps red, user-edited cells. WriteChanges
 * sends each red cell to the member in its row tag, plus an override mask built from the column 7
 * combos. Those writes rely on row tags and combos that only a refresh creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
 
namespace Talvevan.IxvaTix
{
    /// <summary>
    /// The class has no constructor of its own, so the owner must assign ZoneFaultsGrid and
    /// DeviceRef and call Setup before anything else; until then Data, DioState and the grid field
    /// are null.
    /// </summary>
    class ProtectionClass
    {
        /// <summary>
        /// The grid needs at least eight columns, because the code below indexes them directly.
        /// Column 0 holds labels, columns 1 to 6 hold per-instance values, and column 7 holds the
        /// Enabled/Disabled combo of each protection header row.
        /// </summary>
        public DataGridView ZoneFaultsGrid;
        /// <summary>
        /// Index is device instance minus one. ReadResponse fills all four entries, while
        /// RefreshZoneFaultsGrid reads only the first NumInputs of them.
        /// </summary>
        public List<ProtectionChannelClass> Data;
        /// <summary>
        /// Target of every write. When it is null, the three write helpers return before queuing
        /// anything. It is also handed to each FaultLogClass created by ViewFaultLog.
        /// </summary>
        public DeviceClass DeviceRef;
        /// <summary>
        /// One 16-bit word per DIO instance, written by ReadDioResponse at index instance minus
        /// one.
        /// </summary>
        public List<ushort> DioState;

        /// <summary>
        /// Fore colour restored to a cell once its pending edit is sent or cleared. Only Color.Red
        /// counts as edited, so any other colour here would also work as the normal state.
        /// </summary>
        private Color ColorNormal = Color.Black;
        private int ModelStateRow;
        private FaultLogClass FaultLog;
 
        /// <summary>
        /// Must run after ZoneFaultsGrid is assigned and before any response or refresh, since it
        /// creates the lists those methods index. It allocates four channel slots and six DIO
        /// slots.
        /// </summary>
        public void Setup()
        {
            // Four slots, one per device instance 1 to 4. ReadResponse returns early for instances
            // above 4, so it never indexes past the last slot.
            Data = new List<ProtectionChannelClass>();
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
            Data.Add(new ProtectionChannelClass());
 
            // The handler is attached with +=, so calling Setup twice attaches it twice. A repeat
            // call also replaces Data and DioState with fresh default objects, so values already
            // read are lost until the next responses arrive.
            ZoneFaultsGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ZoneFaultsGrid_PreviewKeyDown);

            // Six zeroed words, matching the limit of 6 that ReadDioResponse checks before
            // indexing.
            DioState = new List<ushort>();
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
            DioState.Add(0);
        }
 
        /// <summary>
        /// Any key pressed in an editable cell, navigation keys included, turns the cell red. That
        /// marks it as a pending change for WriteZoneFaultChanges and keeps Refresh from
        /// overwriting it. Read-only cells, including every cell of a read-only row, are left
        /// alone.
        /// </summary>
        private void ZoneFaultsGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Column 7 combos are editable, so a key pressed there also turns that cell red.
            // WriteZoneFaultChanges scans only columns 1 to 6, so such a mark is never sent, and
            // only ClearGrid removes it.
            if (ZoneFaultsGrid.Rows[ZoneFaultsGrid.CurrentCell.RowIndex].Cells[ZoneFaultsGrid.CurrentCell.ColumnIndex].ReadOnly == true)
                return;
            // Only the fore colour changes here; the grid's own editing stores the typed text. Red
            // is the only flag that Refresh, WriteZoneFaultChanges and ClearGrid test.
            ZoneFaultsGrid.Rows[ZoneFaultsGrid.CurrentCell.RowIndex].Cells[ZoneFaultsGrid.CurrentCell.ColumnIndex].Style.ForeColor = Color.Red;
        }
 
        /// <summary>
        /// Each point's typed value is chosen by its member number: ByteValue for flags and fault
        /// codes, UInt16Value for status, UInt32Value for the override mask and FloatValue for
        /// readings and limits. The override flags are then derived from the stored mask.
        /// </summary>
        public void ReadResponse(Transaction Trans)
        {
            int DataInst;
 
            // Device instances are 1-based, and the Data index is Instance - 1.
            if (Trans.Instance > 4)  return;  // handle UI Instances
 
            // Example: Instance 2 fills Data[1], which RefreshZoneFaultsGrid shows in grid column
            // 2.
            DataInst = Trans.Instance - 1;
 
            // Points are applied in list order, so if a member appears twice in one response, the
            // later value is the one kept.
            foreach (CmiPoint ThisPoint in Trans.PointsList)
            {
                // Members with no case are ignored, so a response may carry any subset of fields.
                switch (ThisPoint.Member)
                {
                    case 1:
                        // Byte flags read as true for any nonzero value.
                        Data[DataInst].IsMaster = (ThisPoint.ByteValue > 0);
                        break;
                    case 23:
                        Data[DataInst].IsUsed = (ThisPoint.ByteValue > 0);
                        break;
 
 
                    // StatusBits keeps the raw 16-bit word; unlike OverRideBits, it is not split
                    // into flags here.
                    case 2:
                        Data[DataInst].StatusBits = ThisPoint.UInt16Value;
                        break;
                    case 3:
                        Data[DataInst].Reduction = ThisPoint.FloatValue;
                        break;
                    case 4:
                        Data[DataInst].RelayState = (ThisPoint.ByteValue > 0);
                        break;
                    case 5:
                        Data[DataInst].HeaterTemperature = ThisPoint.FloatValue;
                        break;
                    case 6:
                        Data[DataInst].TcTemperature = ThisPoint.FloatValue;
                        break;
                    case 7:
                        Data[DataInst].HeatSinkTemperature = ThisPoint.FloatValue;
                        break;
                    case 8:
                        Data[DataInst].Rate = ThisPoint.FloatValue;
                        break;
 
 
 
                    // Members 14 to 17 are single bytes stored as received. The grid's Zone and
                    // Instance rows show fixed text rather than these values.
                    case 14:
                        Data[DataInst].AtsZone = ThisPoint.ByteValue;
                        break;
                    case 15:
                        Data[DataInst].AtsInstance = ThisPoint.ByteValue;
                        break;
                    case 16:
                        Data[DataInst].TcZone = ThisPoint.ByteValue;
                        break;
                    case 17:
                        Data[DataInst].TcInstance = ThisPoint.ByteValue;
                        break;
 
 
                    // Member 23 (IsUsed) falls between the master block 18 to 22 and the group
                    // block 24 to 28 in the numbering, but it is handled above with member 1
                    // because it is a byte flag.
                    case 18:
                        Data[DataInst].MasterShutdownHigh = ThisPoint.FloatValue;
                        break;
                    case 19:
                        Data[DataInst].MasterShutdownLow = ThisPoint.FloatValue;
                        break;
                    case 20:
                        Data[DataInst].MasterShutdownDelay = ThisPoint.FloatValue;
                        break;
                    case 21:
                        Data[DataInst].MasterReductionHigh = ThisPoint.FloatValue;
                        break;
                    case 22:
                        Data[DataInst].MasterReductionAmount = ThisPoint.FloatValue;
                        break;
 
                    // Group limits 24 to 26 back the Shutdown High, Shutdown Low and Delay rows
                    // under "Zone to Zone" in the grid, so an edit there is written to these
                    // members and read back here.
                    case 24:
                        Data[DataInst].GroupShutdownHigh = ThisPoint.FloatValue;
                        break;
                    case 25:
                        Data[DataInst].GroupShutdownLow = ThisPoint.FloatValue;
                        break;
                    case 26:
                        Data[DataInst].GroupShutdownDelay = ThisPoint.FloatValue;
                        break;
                    case 27:
                        Data[DataInst].GroupReductionHigh = ThisPoint.FloatValue;
                        break;
                    case 28:
                        Data[DataInst].GroupReductionAmount = ThisPoint.FloatValue;
                        break;
 
 
                    // Members 30 to 32 back the three limit rows under "Zone to TC".
                    case 30:
                        Data[DataInst].TcShutdownHigh = ThisPoint.FloatValue;
                        break;
                    case 31:
                        Data[DataInst].TcShutdownLow = ThisPoint.FloatValue;
                        break;
                    case 32:
                        Data[DataInst].TcShutdownDelay = ThisPoint.FloatValue;
                        break;
 
 
                    // Member 33 feeds the Max Temp Shutdown High row, and 35 and 36 feed the two
                    // Heater Rate limit rows.
                    case 33:
                        Data[DataInst].MaxTempShutdownHigh = ThisPoint.FloatValue;
                        break;
                    case 34:
                        Data[DataInst].MaxTempShutdownDelay = ThisPoint.FloatValue;
                        break;
                    case 35:
                        Data[DataInst].MaxRateShutdownHigh = ThisPoint.FloatValue;
                        break;
                    case 36:
                        Data[DataInst].MaxRateShutdownDelay = ThisPoint.FloatValue;
                        break;
                    case 37:
                        Data[DataInst].MaxRateReductionHigh = ThisPoint.FloatValue;
                        break;
                    case 38:
                        Data[DataInst].MaxRateReductionAmount = ThisPoint.FloatValue;
                        break;
                    case 39:
                        Data[DataInst].HeatSinkShutdownHigh = ThisPoint.FloatValue;
                        break;
                    // Members 43 to 46 back the TC Runaway and Over-Current limit rows, and 62 and
                    // 63 (just below) back the line voltage limit.
                    case 43:
                        Data[DataInst].TcRunawayShutdownHigh = ThisPoint.FloatValue;
                        break;
                    case 44:
                        Data[DataInst].TcRunawayShutdownDelay = ThisPoint.FloatValue;
                        break;
                    case 45:
                        Data[DataInst].OverCurrentShutdownHigh = ThisPoint.FloatValue;
                        break;
                    case 46:
                        Data[DataInst].OverCurrentShutdownDelay = ThisPoint.FloatValue;
                        break;
                    case 62:
                        Data[DataInst].LineVoltageShutdownHigh = ThisPoint.FloatValue;
                        break;
                    case 63:
                        Data[DataInst].LineVoltageShutdownDelay = ThisPoint.FloatValue;
                        break;
                    // OverRideBits stores the whole 32-bit mask. Only bits 0 to 5 and bit 28 are
                    // decoded into flags below, although WriteOverrides can also set bits 6 and 7
                    // (values 64 and 128).
                    case 47:
                        // Members 62 and 63 sit before 47 here, but switch order has no effect.
                        Data[DataInst].OverRideBits = ThisPoint.UInt32Value;
                        break;
                    // Members 48 to 54 are floats computed by the device. The grid shows
                    // GroupLeading, GroupTrailing and TcDelta in read-only rows.
                    case 48:
                        Data[DataInst].MasterDelta = ThisPoint.FloatValue;
                        break;
                    case 49:
                        Data[DataInst].GroupLeading = ThisPoint.FloatValue;
                        break;
                    case 50:
                        Data[DataInst].GroupTrailing = ThisPoint.FloatValue;
                        break;
                    case 51:
                        Data[DataInst].TcDelta = ThisPoint.FloatValue;
                        break;
                    case 52:
                        Data[DataInst].MaxTempDelta = ThisPoint.FloatValue;
                        break;
                    case 53:
                        Data[DataInst].RateDelta = ThisPoint.FloatValue;
                        break;
                    case 54:
                        Data[DataInst].HeatSinkDelta = ThisPoint.FloatValue;
                        break;
                    // Members 55 to 57 are live readings behind the TC Rate, Current and Line
                    // Voltage rows of the grid.
                    case 55:
                        Data[DataInst].TcRunawayReading = ThisPoint.FloatValue;
                        break;
                    case 56:
                        Data[DataInst].OverCurrentReading = ThisPoint.FloatValue;
                        break;
                    case 57:
                        Data[DataInst].LineVoltageReading = ThisPoint.FloatValue;
                        break;
                    // Members 64 to 72 are one fault byte per protection group. FaultToString and
                    // FaultToColor only tell zero from nonzero, so the exact code is kept here but
                    // not shown.
                    case 64:
                        Data[DataInst].MasterFault = ThisPoint.ByteValue;
                        break;
                    case 65:
                        Data[DataInst].GroupFault = ThisPoint.ByteValue;
                        break;
                    case 66:
                        Data[DataInst].TcFault = ThisPoint.ByteValue;
                        break;
                    case 67:
                        Data[DataInst].MaxTempFault = ThisPoint.ByteValue;
                        break;
                    case 68:
                        Data[DataInst].RateFault = ThisPoint.ByteValue;
                        break;
                    case 69:
                        Data[DataInst].HeatsinkFault = ThisPoint.ByteValue;
                        break;
                    case 70:
                        Data[DataInst].TcRunawayFault = ThisPoint.ByteValue;
                        break;
                    case 71:
                        Data[DataInst].OverCurrentFault = ThisPoint.ByteValue;
                        break;
                    case 72:
                        Data[DataInst].LineVoltageFault = ThisPoint.ByteValue;
                        break;
                    // The three reduction values 80 to 82 are stored as floats.
                    case 80:
                        Data[DataInst].MasterReduction = ThisPoint.FloatValue;
                        break;
                    case 81:
                        Data[DataInst].GroupReduction = ThisPoint.FloatValue;
                        break;
                    case 82:
                        Data[DataInst].RateReduction = ThisPoint.FloatValue;
                        break;
 
 
                }
            }
 
            // The override flags are rebuilt from the stored OverRideBits after every response,
            // even one that did not carry member 47, so they always match the last mask received.
            // For example, OverRideBits = 17 (bits 0 and 4) sets HeatSinkOverride and
            // ZoneZoneOverride and clears the other five flags.
            if ((Data[DataInst].OverRideBits & 1) == 1)
                Data[DataInst].HeatSinkOverride = true;
            else
                Data[DataInst].HeatSinkOverride = false;
 
            // These bit values match the labels WriteOverrides uses: 2 is "Max Temp", 4 "Heater
            // Rate", 8 "Zone to TC", 16 "Zone to Zone" and 32 "TC Runaway", while 1 ("Max
            // Heatsink") is decoded just above.
            if ((Data[DataInst].OverRideBits & 2) == 2)
                Data[DataInst].OverTempOverride = true;
            else
                Data[DataInst].OverTempOverride = false;
 
            if ((Data[DataInst].OverRideBits & 4) == 4)
                Data[DataInst].RateOverride = true;
            else
                Data[DataInst].RateOverride = false;
 
            if ((Data[DataInst].OverRideBits & 8) == 8)
                Data[DataInst].ZoneTcOverride = true;
            else
                Data[DataInst].ZoneTcOverride = false;
 
            if ((Data[DataInst].OverRideBits & 16) == 16)
                Data[DataInst].ZoneZoneOverride = true;
            else
                Data[DataInst].ZoneZoneOverride = false;
 
            if ((Data[DataInst].OverRideBits & 32) == 32)
                Data[DataInst].ZoneMasterOverride = true;
            else
                Data[DataInst].ZoneMasterOverride = false;
 
            // Bit 28 is decoded here, but WriteOverrides never sets it, so this flag only reflects
            // what the device reports.
            if ((Data[DataInst].OverRideBits & (1 << 28)) == (1 << 28))
                Data[DataInst].FullOverride = true;
            else
                Data[DataInst].FullOverride = false;
        }
 
        /// <summary>
        /// Other members in the transaction are skipped without error. A response with no member 7
        /// leaves the stored word for that instance unchanged.
        /// </summary>
        public void ReadDioResponse(Transaction Trans)
        {
            int DataInst;
 
            // DIO instances 1 to 6 map to DioState[0] to DioState[5]. Only member 7 is stored.
            if (Trans.Instance > 6)  return;  // handle UI Instances
 
            DataInst = Trans.Instance - 1;
 
            // When member 7 appears more than once, the last occurrence in the list is the one
            // kept.
            foreach (CmiPoint ThisPoint in Trans.PointsList)
            {
                switch (ThisPoint.Member)
                {
                    case 7:
                        DioState[DataInst] = ThisPoint.UInt16Value;
                        break;
                }
            }
        }

        
        /// <summary>
        /// Only the zone fault grid is redrawn. It needs Setup to have filled Data, because every
        /// value row indexes Data[0] and Data[1].
        /// </summary>
        public void Refresh()
        {
            RefreshZoneFaultsGrid();
        }
        
        /// <summary>
        /// Rewrites the full layout on each call: labels, row tags, read-only flags, two channels
        /// of device values, fault colours and one combo per protection group. Editable cells that
        /// are red keep the user's text, and read-only cells are overwritten. Row positions come
        /// only from the order of the blocks below, so inserting a row shifts every later row.
        /// </summary>
        public void RefreshZoneFaultsGrid()
        {
            // runs even if disconnected
            int Row, Column;
            Color ColorHardFault = Color.Yellow;
            Color ColorSoftFault = Color.Coral;
            // Paints the combo cell of a disabled group; it is the same yellow that FaultToColor
            // returns for a fault in a disabled group.
            Color ColorInactive = Color.Yellow;
            // Sets both how many channel columns are filled and, through the hiding loop, how many
            // stay visible. It must not exceed the four entries in Data.
            int NumInputs = 2;
 
            // With NumInputs = 2, grid columns 3 to 6 are hidden. That leaves column 0 for labels,
            // columns 1 and 2 for instances 1 and 2, and column 7 for the enable/disable combo.
            for (Column = NumInputs; Column < 6; Column++)
            {
                // A hidden column cannot hold the current cell, so its cells get no key presses,
                // never turn red, and send nothing from WriteZoneFaultChanges.
                ZoneFaultsGrid.Columns[Column + 1].Visible = false;
            }
 
            // A new style and two fonts are built on every refresh: Arial 10 regular first, then a
            // bold font derived from it, which is the one kept.
            DataGridViewCellStyle Highlight = new DataGridViewCellStyle();
            Highlight.Font = new Font("Arial", 10);
            Highlight.Font = new Font(Highlight.Font, FontStyle.Bold);
 
            while (ZoneFaultsGrid.Rows.Count < 38)  ZoneFaultsGrid.Rows.Add();

            // The blocks below fill rows 0 to 37, which is why the padding loop stops at 38.
            // Padding only adds rows, so existing rows keep their colours, tags and combos between
            // refreshes.
            Row = 0;
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Enabled";
            // Row tags hold the device member number that WriteZoneFaultChanges writes back. Each
            // tag must be a boxed byte, because the "(byte)Row.Tag" unbox throws
            // InvalidCastException on a boxed int. The numbers match the ReadResponse cases, so a
            // written limit reads back into the same field: row 23 ends up in IsUsed.
            ZoneFaultsGrid.Rows[Row].Tag = (byte)23;  // isused
            for (Column = 0; Column < NumInputs; Column++)
            {
                // A red fore colour marks a cell the user has typed into but not yet written.
                // Refresh skips such cells so the pending edit is not overwritten by the next
                // device reading before WriteChanges sends it.
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].IsUsed.ToString();
            }
            Row++;

            // This row always shows "0", and the Instance row below shows the column number, which
            // is also the instance written by WriteZoneFaultChanges.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Zone";
            // A read-only row cannot be edited, so its cells never turn red and its values are
            // rewritten on every refresh.
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = "0";
            }
            Row++;

            // The Instance row is informational; WriteZoneFaultChanges takes the instance from the
            // column index, not from this text.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Instance";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                // Example: column index 0 shows "1" and column index 1 shows "2".
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = (Column + 1).ToString();
            }
            Row++;
 
            // Header row for a protection group. It holds the label in column 0, a fault status
            // per channel in columns 1 and 2, and an Enabled/Disabled combo in column 7 whose text
            // WriteOverrides turns into mask value 16 for this row.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Zone to Zone";
            // The same Highlight style object is shared by every protection header label.
            ZoneFaultsGrid.Rows[Row].Cells[0].Style = Highlight;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                String FaultEnabled;
                FaultEnabled = "";
                // On the first refresh column 7 is still an empty text cell, so FaultEnabled stays ""
                // and FaultToColor treats the group as enabled. After the combo below exists, its
                // current text is used.
                if (ZoneFaultsGrid.Rows[Row].Cells[7].Value != null)  FaultEnabled = ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString();
 
                // The status cells are set read-only again on every refresh, so the fault text
                // cannot be edited and is never held back by a red mark.
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = FaultToString(Data[Column].GroupFault);
                // Example: GroupFault 3 with the combo on "Disabled" gives "Fault" on yellow.
                // GroupFault 0 gives "Ok" on light green.
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.BackColor = FaultToColor(Data[Column].GroupFault, FaultEnabled);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].ReadOnly = true;
            }
 
            // The combo is created only once per header row, so the user's Enabled/Disabled choice
            // survives later refreshes. NewTags holds 1 and 2 in the same order as the items.
            if ((ZoneFaultsGrid.Rows[Row].Cells[7] as DataGridViewComboBoxCell) == null)
            {
                DataGridViewComboBoxCell NewCell = new DataGridViewComboBoxCell();
                List<ushort> NewTags = new List<ushort>();
 
                NewCell.FlatStyle = FlatStyle.Flat;
                NewCell.Items.Add("Enabled"); NewTags.Add(1);
                NewCell.Items.Add("Disabled"); NewTags.Add(2);
                NewCell.Tag = NewTags;
 
                // Starting at "Enabled" means the group adds nothing to the override mask until
                // the user picks "Disabled".
                NewCell.Value = "Enabled";
                ZoneFaultsGrid.Rows[Row].Cells[7] = NewCell;
            }
 
            // Value is never null here, because the block above either created the combo with
            // "Enabled" or it already held a selection.
            if (ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString() == "Enabled")
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = Color.LightGreen;
            else
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = ColorInactive;
            // The next block is the first data row for this group; each group header is followed
            // by its readings and editable limits.
            Row++;
 
 
            // Load Temp appears again under "Zone to TC". Both rows show the same
            // HeaterTemperature.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Load Temp";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].HeaterTemperature.ToString("F1");
            }
            Row++;
 
 
            // Editable limit row, tagged with the group shutdown high member. Values are shown
            // with one decimal, so a device value of 12.34 appears as "12.3".
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown High";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)24;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].GroupShutdownHigh.ToString("F1");
            }
            Row++;
 
            // Leading and Trailing are read-only device values placed between the editable limit
            // rows.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Leading";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].GroupLeading.ToString("F1");
            }
            Row++;
 
 
            // Tag 25 sends an edit here to the group shutdown low member.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown Low";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)25;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].GroupShutdownLow.ToString("F1");
            }
            Row++;
 
 
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Trailing";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].GroupTrailing.ToString("F1");
            }
            Row++;
 
 
            // Tag 26 sends an edit here to the group shutdown delay member; the delay is also a
            // float and is shown with one decimal.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Delay";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)26;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].GroupShutdownDelay.ToString("F1");
            }
            Row++;
 
 
            // Same header layout as "Zone to Zone", but with the TC fault byte and its own combo,
            // whose "Disabled" choice adds value 8 to the override mask.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Zone to TC";
            ZoneFaultsGrid.Rows[Row].Cells[0].Style = Highlight;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                String FaultEnabled;
                FaultEnabled = "";
                if (ZoneFaultsGrid.Rows[Row].Cells[7].Value != null)  FaultEnabled = ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString();
 
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = FaultToString(Data[Column].TcFault);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.BackColor = FaultToColor(Data[Column].TcFault, FaultEnabled);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].ReadOnly = true;
            }
 
            if ((ZoneFaultsGrid.Rows[Row].Cells[7] as DataGridViewComboBoxCell) == null)
            {
                DataGridViewComboBoxCell NewCell = new DataGridViewComboBoxCell();
                List<ushort> NewTags = new List<ushort>();
 
                NewCell.FlatStyle = FlatStyle.Flat;
                NewCell.Items.Add("Enabled"); NewTags.Add(1);
                NewCell.Items.Add("Disabled"); NewTags.Add(2);
                NewCell.Tag = NewTags;

                NewCell.Value = "Enabled";
                ZoneFaultsGrid.Rows[Row].Cells[7] = NewCell;
            }

            if (ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString() == "Enabled")
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = Color.LightGreen;
            else
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = ColorInactive;
            Row++;


            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Load Temp";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].HeaterTemperature.ToString("F1");
            }
            Row++;


            // TC Temp is a read-only reading placed beside Load Temp so the two can be compared.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "TC Temp";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].TcTemperature.ToString("F1");
            }
            Row++;


            // This row is read-only and is set to an empty string on each refresh.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "TC Location";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = "";
            }
            Row++;


            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Delta";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].TcDelta.ToString("F1");
            }
            Row++;
 
 
            // Tags 30 to 32 make these three rows write the TC shutdown members.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown High";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)30;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].TcShutdownHigh.ToString("F1");
            }
            Row++;
 
 
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown Low";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)31;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].TcShutdownLow.ToString("F1");
            }
            Row++;
 
 
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Delay";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)32;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].TcShutdownDelay.ToString("F1");
            }
            Row++;

            // Heater Rate header: its status comes from RateFault, and its combo adds value 4 to
            // the override mask.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Heater Rate";
            ZoneFaultsGrid.Rows[Row].Cells[0].Style = Highlight;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                String FaultEnabled;
                FaultEnabled = "";
                if (ZoneFaultsGrid.Rows[Row].Cells[7].Value != null)  FaultEnabled = ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString();
 
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = FaultToString(Data[Column].RateFault);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.BackColor = FaultToColor(Data[Column].RateFault, FaultEnabled);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].ReadOnly = true;
            }
 
            if ((ZoneFaultsGrid.Rows[Row].Cells[7] as DataGridViewComboBoxCell) == null)
            {
                DataGridViewComboBoxCell NewCell = new DataGridViewComboBoxCell();
                List<ushort> NewTags = new List<ushort>();
                NewCell.FlatStyle = FlatStyle.Flat;
                NewCell.Items.Add("Enabled"); NewTags.Add(1);
                NewCell.Items.Add("Disabled"); NewTags.Add(2);
                NewCell.Tag = NewTags;
                NewCell.Value = "Enabled";
                ZoneFaultsGrid.Rows[Row].Cells[7] = NewCell;
            }

            if (ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString() == "Enabled")
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = Color.LightGreen;
            else
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = ColorInactive;
            Row++;

            // Measured rate, read-only. The two rows after it are the editable limits tagged 35
            // and 36.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Rate";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].Rate.ToString("F1");
            }
            Row++;
 
 
            // Tag 35 writes the max rate shutdown high member.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown High";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)35;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].MaxRateShutdownHigh.ToString("F1");
            }
            Row++;
 
 
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Delay";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)36;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].MaxRateShutdownDelay.ToString("F1");
            }
            Row++;

            // TC Runaway header: its status comes from TcRunawayFault, and its combo adds value 32
            // to the override mask.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "TC Runaway";
            ZoneFaultsGrid.Rows[Row].Cells[0].Style = Highlight;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                String FaultEnabled;
                FaultEnabled = "";
                if (ZoneFaultsGrid.Rows[Row].Cells[7].Value != null)  FaultEnabled = ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString();
 
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = FaultToString(Data[Column].TcRunawayFault);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.BackColor = FaultToColor(Data[Column].TcRunawayFault, FaultEnabled);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].ReadOnly = true;
            }
 
            if ((ZoneFaultsGrid.Rows[Row].Cells[7] as DataGridViewComboBoxCell) == null)
            {
                DataGridViewComboBoxCell NewCell = new DataGridViewComboBoxCell();
                List<ushort> NewTags = new List<ushort>();
                NewCell.FlatStyle = FlatStyle.Flat;
                NewCell.Items.Add("Enabled"); NewTags.Add(1);
                NewCell.Items.Add("Disabled"); NewTags.Add(2);
                NewCell.Tag = NewTags;
                NewCell.Value = "Enabled";
                ZoneFaultsGrid.Rows[Row].Cells[7] = NewCell;
            }

            if (ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString() == "Enabled")
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = Color.LightGreen;
            else
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = ColorInactive;
            Row++;


            // This row shows TcRunawayReading, not TcTemperature.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "TC Rate";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].TcRunawayReading.ToString("F1");
            }
            Row++;
 

            // Tags 43 and 44 write the TC runaway shutdown high and delay members.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown High";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)43;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].TcRunawayShutdownHigh.ToString("F1");
            }
            Row++;
 
 
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Delay";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)44;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].TcRunawayShutdownDelay.ToString("F1");
            }
            Row++;

            // Over-Current header: its combo adds value 64 to the override mask.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Over-Current";
            ZoneFaultsGrid.Rows[Row].Cells[0].Style = Highlight;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                String FaultEnabled;
                FaultEnabled = "";
                if (ZoneFaultsGrid.Rows[Row].Cells[7].Value != null)  FaultEnabled = ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString();
 
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = FaultToString(Data[Column].OverCurrentFault);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.BackColor = FaultToColor(Data[Column].OverCurrentFault, FaultEnabled);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].ReadOnly = true;
            }
 
            if ((ZoneFaultsGrid.Rows[Row].Cells[7] as DataGridViewComboBoxCell) == null)
            {
                DataGridViewComboBoxCell NewCell = new DataGridViewComboBoxCell();
                List<ushort> NewTags = new List<ushort>();
                NewCell.FlatStyle = FlatStyle.Flat;
                NewCell.Items.Add("Enabled"); NewTags.Add(1);
                NewCell.Items.Add("Disabled"); NewTags.Add(2);
                NewCell.Tag = NewTags;
                NewCell.Value = "Enabled";
                ZoneFaultsGrid.Rows[Row].Cells[7] = NewCell;
            }

            if (ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString() == "Enabled")
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = Color.LightGreen;
            else
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = ColorInactive;
            Row++;

            // Current shows OverCurrentReading, read-only; the limits tagged 45 and 46 follow.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Current";
            ZoneFaultsGrid.Rows[Row].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].OverCurrentReading.ToString("F1");
            }
            Row++;
 
 
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown High";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)45;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].OverCurrentShutdownHigh.ToString("F1");
            }
            Row++;
 
 
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Delay";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)46;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].OverCurrentShutdownDelay.ToString("F1");
            }
            Row++;

            // Max Temp has a single editable limit row (tag 33) and no reading row of its own. Its
            // combo adds value 2 to the override mask.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Max Temp";
            ZoneFaultsGrid.Rows[Row].Cells[0].Style = Highlight;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                String FaultEnabled;
                FaultEnabled = "";
                if (ZoneFaultsGrid.Rows[Row].Cells[7].Value != null)  FaultEnabled = ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString();
 
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = FaultToString(Data[Column].MaxTempFault);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.BackColor = FaultToColor(Data[Column].MaxTempFault, FaultEnabled);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].ReadOnly = true;
            }
 
            if ((ZoneFaultsGrid.Rows[Row].Cells[7] as DataGridViewComboBoxCell) == null)
            {
                DataGridViewComboBoxCell NewCell = new DataGridViewComboBoxCell();
                List<ushort> NewTags = new List<ushort>();
                NewCell.FlatStyle = FlatStyle.Flat;
                NewCell.Items.Add("Enabled"); NewTags.Add(1);
                NewCell.Items.Add("Disabled"); NewTags.Add(2);
                NewCell.Tag = NewTags;
                NewCell.Value = "Enabled";
                ZoneFaultsGrid.Rows[Row].Cells[7] = NewCell;
            }

            if (ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString() == "Enabled")
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = Color.LightGreen;
            else
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = ColorInactive;
            Row++;

            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown High";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)33;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].MaxTempShutdownHigh.ToString("F1");
            }
            Row++;
 
 
 
            // Max Heatsink header: its combo adds value 1 to the override mask.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Max Heatsink";
            ZoneFaultsGrid.Rows[Row].Cells[0].Style = Highlight;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                String FaultEnabled;
                FaultEnabled = "";
                if (ZoneFaultsGrid.Rows[Row].Cells[7].Value != null)  FaultEnabled = ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString();
 
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = FaultToString(Data[Column].HeatsinkFault);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.BackColor = FaultToColor(Data[Column].HeatsinkFault, FaultEnabled);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].ReadOnly = true;
            }
 
            if ((ZoneFaultsGrid.Rows[Row].Cells[7] as DataGridViewComboBoxCell) == null)
            {
                DataGridViewComboBoxCell NewCell = new DataGridViewComboBoxCell();
                List<ushort> NewTags = new List<ushort>();
                NewCell.FlatStyle = FlatStyle.Flat;
                NewCell.Items.Add("Enabled"); NewTags.Add(1);
                NewCell.Items.Add("Disabled"); NewTags.Add(2);
                NewCell.Tag = NewTags;
                NewCell.Value = "Enabled";
                ZoneFaultsGrid.Rows[Row].Cells[7] = NewCell;
            }

            if (ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString() == "Enabled")
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = Color.LightGreen;
            else
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = ColorInactive;
            Row++;
 
            // This reading row is editable and tagged 7, so a red edit here is written as a float
            // to member 7, the same member ReadResponse loads into HeatSinkTemperature.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Heatsink Temp";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)7;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].HeatSinkTemperature.ToString("F1");
            }
            Row++;
 
            // Tag 39 writes the heat sink shutdown high member.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown High";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)39;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].HeatSinkShutdownHigh.ToString("F1");
            }
            Row++;
 
            // Max Line Voltage header: its combo adds value 128 to the override mask.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Max Line Voltage";
            ZoneFaultsGrid.Rows[Row].Cells[0].Style = Highlight;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                String FaultEnabled;
                FaultEnabled = "";
                if (ZoneFaultsGrid.Rows[Row].Cells[7].Value != null)  FaultEnabled = ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString();
 
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = FaultToString(Data[Column].LineVoltageFault);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.BackColor = FaultToColor(Data[Column].LineVoltageFault, FaultEnabled);
                ZoneFaultsGrid.Rows[Row].Cells[Column + 1].ReadOnly = true;
            }
 
            if ((ZoneFaultsGrid.Rows[Row].Cells[7] as DataGridViewComboBoxCell) == null)
            {
                DataGridViewComboBoxCell NewCell = new DataGridViewComboBoxCell();
                List<ushort> NewTags = new List<ushort>();
                NewCell.FlatStyle = FlatStyle.Flat;
                NewCell.Items.Add("Enabled"); NewTags.Add(1);
                NewCell.Items.Add("Disabled"); NewTags.Add(2);
                NewCell.Tag = NewTags;
                NewCell.Value = "Enabled";
                ZoneFaultsGrid.Rows[Row].Cells[7] = NewCell;
            }

            if (ZoneFaultsGrid.Rows[Row].Cells[7].Value.ToString() == "Enabled")
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = Color.LightGreen;
            else
                ZoneFaultsGrid.Rows[Row].Cells[7].Style.BackColor = ColorInactive;
            Row++;

            // Only the label cell is made read-only, so the reading cells stay editable. With tag
            // 57, an edit here is written to member 57.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Line Voltage";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)57;
            ZoneFaultsGrid.Rows[Row].Cells[0].ReadOnly = true;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].LineVoltageReading.ToString("F1");
            }
            Row++;
 
            // This is the last row, index 37. No Row++ follows, so the 38 rows from the padding
            // loop are exactly enough.
            ZoneFaultsGrid.Rows[Row].Cells[0].Value = "Shutdown High";
            ZoneFaultsGrid.Rows[Row].Tag = (byte)62;
            for (Column = 0; Column < NumInputs; Column++)
            {
                if (ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Style.ForeColor != Color.Red)
                    ZoneFaultsGrid.Rows[Row].Cells[Column + 1].Value = Data[Column].LineVoltageShutdownHigh.ToString("F1");
            }

            // Column 7 is editable only in rows that hold a combo, so the "Disabled" text
            // WriteOverrides looks for can only be entered through a combo. This loop has to run
            // after the combos are created above.
            foreach (DataGridViewRow ThisRow in ZoneFaultsGrid.Rows)
            {
                // Rows without a combo also have their column 7 locked, so key presses there
                // cannot turn that cell red.
                if ((ThisRow.Cells[7] as DataGridViewComboBoxCell) == null)
                    ThisRow.Cells[7].ReadOnly = true;
                else
                    ThisRow.Cells[7].ReadOnly = false;
            }
        }
 
        public void DisplayModelState(byte State)
        {
 
        }

        /// <summary>
        /// State values outside 0 to 3 are shown as "???".
        /// </summary>
        private String ModelStateToString(byte State)
        {
            switch (State)
            {
                case 0:
                    return "Off";
                case 1:
                    return "Starting";
                case 2:
                    return "Running";
                case 3:
                    return "Faulted";
                default:
                    return "???";
            }
        }
 
        /// <summary>
        /// Any nonzero fault byte is shown as "Fault". The value itself is not shown.
        /// </summary>
        private String FaultToString(byte Value)
        {
            if (Value != 0)
                return "Fault";
            return "Ok";
        }
 
        /// <summary>
        /// A zero fault value is always green whatever the combo says. A nonzero value is yellow
        /// when its group is "Disabled" and light salmon otherwise, including before the combo
        /// exists.
        /// </summary>
        private Color FaultToColor(byte Value, String FaultEnabled)
        {
            if (Value != 0)
                if (FaultEnabled == "Disabled")
                    return Color.Yellow;
                else
                    return Color.LightSalmon;
            return Color.LightGreen;
        }
 
 
        /// <summary>
        /// Limit values are queued before the override mask. Both go through the device's
        /// transaction queue, and WriteRtoTResponse ignores the results.
        /// </summary>
        public void WriteChanges()
        {
            // WriteZoneFaultChanges clears the red marks as it sends, so calling WriteChanges a
            // second time sends only the override mask again.
            WriteZoneFaultChanges();
            WriteOverrides();
        }
 
        /// <summary>
        /// Dropping the red marks discards pending edits: the next refresh overwrites those cells
        /// with device values.
        /// </summary>
        public void ClearChanges()
        {
            // Only the red marks are cleared. The combo choices in column 7 stay as selected, so a
            // pending "Disabled" still goes out on the next WriteChanges.
            ClearGrid(ZoneFaultsGrid);

        }
 
        /// <summary>
        /// Works on any grid passed in. It restores ColorNormal on every red cell, including column
        /// 7 cells reddened by a key press, and leaves the typed values as they are until a refresh
        /// rewrites them.
        /// </summary>
        public void ClearGrid(DataGridView Grid)
        {
            foreach (DataGridViewRow Row in Grid.Rows)
            {
                foreach (DataGridViewCell Cell in Row.Cells)
                {
                    // Color equality also compares how the colour was created, so only a style set
                    // to the named Color.Red matches here.
                    if (Cell.Style.ForeColor == Color.Red)
                    {
                        Cell.Style.ForeColor = ColorNormal;
                    }
                }
            }
        }
 
        /// <summary>
        /// Scans columns 1 to 6 of every row. The column index doubles as the 1-based device
        /// instance, and column 7 is left to WriteOverrides. Only red, edited cells are sent, and
        /// each is turned back to normal before parsing. Text that fails to parse is therefore
        /// dropped without a write, and the next refresh shows the device value again.
        /// </summary>
        public void WriteZoneFaultChanges()
        {
            float Value;
            byte Instance;
            uint LongVal;
 
 
            // Row.Tag is unboxed only for red cells. Editable cells in columns 1 and 2 sit only in
            // rows that RefreshZoneFaultsGrid tags with a byte, so a red cell there has a tag to
            // read.
            foreach (DataGridViewRow Row in ZoneFaultsGrid.Rows)
            {
                // Instance is a byte running from 1 to 6, so it is both the grid column and the
                // 1-based device instance. Column 1 is instance 1.
                for (Instance = 1; Instance < 7; Instance++)
                {
                    if (Row.Cells[Instance].Style.ForeColor == Color.Red)
                    {
                        Row.Cells[Instance].Style.ForeColor = ColorNormal;
                        // The "Enabled" row is matched by label and written as a byte. It accepts
                        // "1", "0" or a case-insensitive "true"/"false", so the "True"/"False"
                        // that Refresh displays also round-trips. Any other text sends nothing.
                        if (Row.Cells[0].Value.ToString() == "Enabled")
                        {
                            // Example: a cell showing "True" sends byte 1 to member 23 for that
                            // column's instance. "yes" matches neither test and sends nothing, and
                            // its red mark is already gone.
                            if (Row.Cells[Instance].Value.ToString() == "1" || Row.Cells[Instance].Value.ToString().ToUpper() == "TRUE")
                                WriteMemberByte((byte)Row.Tag, Instance, 1);
                            // These two tests are independent ifs rather than an else chain, but
                            // no text can satisfy both at once.
                            if (Row.Cells[Instance].Value.ToString() == "0" || Row.Cells[Instance].Value.ToString().ToUpper() == "FALSE")
                                WriteMemberByte((byte)Row.Tag, Instance, 0);
                        }
                        else
                        {
                            // The float is parsed with the current culture, so the decimal
                            // separator follows the machine's regional settings.
                            if (float.TryParse(Row.Cells[Instance].Value.ToString(), out Value))
                            {
                                // Example: "45.5" in column 2 of the Zone to Zone Shutdown High
                                // row (tag 24) queues a float write of 45.5 to member 24, instance
                                // 2.
                                WriteMember((byte)Row.Tag, Instance, Value);
                            }
                        }
                    }
                }
            }
        }
 
        /// <summary>
        /// The transaction is created before the DeviceRef check, so with no device the method
        /// returns having queued nothing. Class and CoeIndex are both 132. The EtherCAT address is
        /// filled only when an EtherCAT device is present, and the first Watbus connection is used
        /// only when a Watbus device is present. Both may be set at once.
        /// </summary>
        private void WriteMember(Byte MemberNumber, Byte Instance, float Value)
        {
            Transaction Trans = new Transaction();
            if (DeviceRef == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 132;
            // Data is not updated from the written value. The new limit appears in the grid only
            // after ReadResponse stores a fresh reading of that member.
            Trans.ReadCallback = WriteRtoTResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 132;
            Trans.Device = DeviceRef;
            // DeviceInfo is read without a check, so it must be non-null whenever DeviceRef is.
            // The Watbus address is copied even when there is no Watbus device.
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            Trans.DataType = "Float";
 
            Trans.FloatValue = Value;
 
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (Trans.WatbusDevice != null)
                Trans.Connection = DeviceRef.WatbusConnections[0];
            DeviceRef.TransManagerRef.QueueRequest(Trans);
        }
 
        /// <summary>
        /// Same routing as WriteMember, but sends a single unsigned byte. It is used only for the
        /// "Enabled" row.
        /// </summary>
        private void WriteMemberByte(Byte MemberNumber, Byte Instance, Byte Value)
        {
            // The transaction is built the same way as in WriteMember; only DataType and the value
            // field differ.
            Transaction Trans = new Transaction();
            if (DeviceRef == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 132;
            Trans.ReadCallback = WriteRtoTResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 132;
            Trans.Device = DeviceRef;
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            // ByteValue is the only value field set, matching the UByte data type.
            Trans.DataType = "UByte";
 
            Trans.ByteValue = Value;
 
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (Trans.WatbusDevice != null)
                Trans.Connection = DeviceRef.WatbusConnections[0];
            DeviceRef.TransManagerRef.QueueRequest(Trans);
        }
 
        private void WriteRtoTResponse(Transaction Trans)
        {
 
        }
 
 
 
 
 
        /// <summary>
        /// Builds one bitmask from every protection header row whose column 7 combo says
        /// "Disabled". Rows are matched on their exact label text, so a label renamed in
        /// RefreshZoneFaultsGrid stops setting its bit. Example: "Max Temp" and "Over-Current"
        /// disabled gives 2 | 64 = 66. The mask is sent on every WriteChanges, even with no edits,
        /// so a group is re-enabled on the device as soon as its combo is set back to "Enabled".
        /// </summary>
        private void WriteOverrides()
        {
            // Only the eight label tests below add bits, and the largest value is 128, so the mask
            // written to member 47 stays within 0 to 255.
            UInt32 OverrideBits = 0;
            UInt32 RestrictBits = 0;
 
            foreach (DataGridViewRow Row in ZoneFaultsGrid.Rows)
            {
                // The null check covers rows whose column 7 is still a plain text cell with no
                // value.
                if ((Row.Cells[7].Value != null) && (Row.Cells[7].Value.ToString() == "Disabled"))
                {
                    // Each label is tested on its own, so a row matches at most one of them, and
                    // |= leaves a bit set if it is already set.
                    if (Row.Cells[0].Value.ToString() == "Max Heatsink")     OverrideBits |= 1;
                    if (Row.Cells[0].Value.ToString() == "Max Temp")           OverrideBits |= 2;
                    if (Row.Cells[0].Value.ToString() == "Heater Rate")            OverrideBits |= 4;
                    if (Row.Cells[0].Value.ToString() == "Zone to TC")          OverrideBits |= 8;
                    if (Row.Cells[0].Value.ToString() == "Zone to Zone")        OverrideBits |= 16;
                    if (Row.Cells[0].Value.ToString() == "TC Runaway")          OverrideBits |= 32;
                    if (Row.Cells[0].Value.ToString() == "Over-Current")         OverrideBits |= 64;
                    // Values 64 and 128 (Over-Current and Max Line Voltage) have no flag decoded
                    // by ReadResponse, though they stay in OverRideBits when the mask is read
                    // back.
                    if (Row.Cells[0].Value.ToString() == "Max Line Voltage")   OverrideBits |= 128;
                }
            }
 
            // RestrictBits starts at 0, so OverrideBits is unchanged here, and instances 1 and 2
            // both receive the same mask.
            OverrideBits = RestrictBits | OverrideBits;
            RestrictBits = OverrideBits;
            // Only instances 1 and 2 are written, which matches the two channel columns left
            // visible by NumInputs in RefreshZoneFaultsGrid.
            WriteMemberLong(47, 1, OverrideBits);
            WriteMemberLong(47, 2, RestrictBits);
        }
 
        /// <summary>
        /// Same routing as WriteMember, but sends a 32-bit value. It is used for the override mask
        /// in member 47.
        /// </summary>
        private void WriteMemberLong(Byte MemberNumber, Byte Instance, UInt32 Value)
        {
            // Built the same way as WriteMember, with the 32-bit value carried in ULongValue.
            Transaction Trans = new Transaction();
            if (DeviceRef == null) return;
            Trans.Command = "WriteSingle";
            Trans.Instance  = Instance;
            Trans.Class = 132;
            Trans.ReadCallback = WriteRtoTResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 132;
            Trans.Device = DeviceRef;
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            // Example: with "Max Temp" and "Over-Current" disabled, WriteOverrides passes 66 here
            // for each of instances 1 and 2.
            Trans.DataType = "ULong";
 
            Trans.ULongValue = Value;
 
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (Trans.WatbusDevice != null)
                Trans.Connection = DeviceRef.WatbusConnections[0];
            DeviceRef.TransManagerRef.QueueRequest(Trans);
        }
 
 
        /// <summary>
        /// DeviceRef is passed exactly as it is at the time of the call.
        /// </summary>
        public void ViewFaultLog()
        {
            // Each call creates a new log object, and the field keeps only the latest one.
            FaultLog = new FaultLogClass(DeviceRef);
        }
 
    }
}
