/*
 * Lists the parameters that match a chosen Class and Member in a DataGridView, lets the user type
 * replacement values, and writes them back into the parameter objects. BuildGrid adds one row per
 * matching parameter and keeps that ParameterClass in the row's Tag, which both the validation
 * handlers and WriteChangedValues read. The validation handlers mark a non-numeric entry in the
 * new-value column, unless the parameter is a STRING, and then clear it. Grid and ParameterSet
 * must be set before BuildGrid, and ActionMessages must be set before WriteChangedValues.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Talvevan
{
    class ParameterInspectorService
    {
#region Constants

        // These are column indexes in the table
        public const int COL_LOOP = 0;
        /// <summary>
        /// These index row.Cells by position, so they must match the column order the Grid was
        /// created with.
        /// </summary>
        public const int COL_ITEM = 1;
        public const int COL_VALUE = 2;
        public const int COL_NEW_VALUE = 3;
        public const int COL_ENUM = 4;
        public const int COL_COE_INDEX = 5;
        public const int COL_COE_SUBINDEX = 6;

#endregion

#region Local variables

        // Global variables      
		public DataGridView Grid = null;
		public ParameterSetClass ParameterSet =  null;

        // Current environment
        public ListBox listboxMessageOutput = null;
       
        public List<DeviceClass> DevicesRef = null;
        public Queue<string> ActionMessages = null;

        /// <summary>
        /// Only used to grey out rows, and BuildGrid replaces it with ParameterSet.ActiveLoopCount.
        /// </summary>
        public byte NumberOfLoops;
        public bool ShowExtraLoops = false;

        // Misc variables
        public bool BuildingGrid = false;

        /// <summary>
        /// Class and Member pick which parameters BuildGrid shows, so set them before calling it.
        /// </summary>
        public byte Class;
        public byte Member;
#endregion

        public ParameterInspectorService()
        {
            NumberOfLoops = 48;
        }

        public void BuildGrid()
        {
            DataGridViewRow row;
            int n = 0;

            // If either is missing, the grid is left exactly as it was.
            if (Grid == null || ParameterSet == null)
                return;

            BuildingGrid = true;

            // Clearing also drops any new values that were typed but not yet written.
            Grid.Rows.Clear();
            Grid.CellValueChanged += new DataGridViewCellEventHandler(Grid_CellValueChanged);
            Grid.CellValidating += new DataGridViewCellValidatingEventHandler(Grid_CellValidating);
            Grid.CellValidated += new DataGridViewCellEventHandler(Grid_CellValidated);
            if (listboxMessageOutput != null) 
                  listboxMessageOutput.Items.Clear();

            NumberOfLoops = ParameterSet.ActiveLoopCount;

            // Fill up the grid based on the class and member 
            foreach (ParameterClass param in ParameterSet.Parameters)
            {
                if (param.Class == Class && param.Member == Member)
                {
                    n++;

                    // Rows.Add() returns the new row's index, and that index is used to fetch the
                    // row so its cells can be filled.
                    row = Grid.Rows[Grid.Rows.Add()];

                    // This Tag is the only link from a row back to its parameter, for the
                    // validation handlers and for WriteChangedValues.
                    row.Tag = param;
                    row.Cells[ParameterInspectorService.COL_LOOP].Value = param.Instance.ToString();
                    row.Cells[ParameterInspectorService.COL_ITEM].Value = param.Name;
                    row.Cells[ParameterInspectorService.COL_VALUE].Value = param.Value.String;
                    row.Cells[ParameterInspectorService.COL_NEW_VALUE].Value = "";
                    row.Cells[ParameterInspectorService.COL_ENUM].Value = param.Value.EnumString;
                    // X4 pads to four hex digits, so 0x1A is shown as "0x001A", and X2 shows a
                    // subindex of 5 as "0x05".
                    row.Cells[ParameterInspectorService.COL_COE_INDEX].Value = "0x" + param.CoeIndex.ToString("X4");
                    row.Cells[ParameterInspectorService.COL_COE_SUBINDEX].Value = "0x" + param.CoeSubIndex.ToString("X2");

                    // Highlight loops beyond the active loop count
                    if (param.Instance > this.NumberOfLoops)
                    {
                        // With 4 active loops, a parameter with Instance 5 or more gets a grey
                        // row.
                        row.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                    }
                }
            }
        }


        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Edits are ignored while BuildingGrid is true.
            if (BuildingGrid)
                return;

            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.Black;
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            float f;
            ParameterClass param;
            // Only the new value column is checked.
            if(e.ColumnIndex != COL_NEW_VALUE)
               return;

            DataGridViewRow row = Grid.Rows[e.RowIndex];
            if(row.IsNewRow)
               return;

            // An empty entry means no change, so it is allowed.
            if(e.FormattedValue.ToString() == "")
                return;


            // TryParse uses the current culture, so the decimal separator follows the system
            // settings.
            if (!Single.TryParse(e.FormattedValue.ToString(), out f))
            {
                param = (ParameterClass)row.Tag;
                // A STRING parameter accepts any text.
                if (param.DataType == "STRING")
                    return;
                // e.Cancel is not set, so the edit is still committed, and the "INVALID" ErrorText
                // is the marker that Grid_CellValidated looks for.
                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.LightPink;
                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "INVALID";
                return;
            }
        }

        private void Grid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Clearing a marked cell makes WriteChangedValues skip it, because an empty new value
            // counts as no change.
            if(Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText == "INVALID")
            {
                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "";
                return;
            }
        }

        public void WriteChangedValues()
        {
            ParameterClass param = null;
            float NewValue;

            string DataType;

            foreach (DataGridViewRow row in Grid.Rows)
            {
                // If no change to this value entered, skip it
                if (Convert.ToString(row.Cells[COL_NEW_VALUE].Value) == "")
                    continue;

                param = (ParameterClass)row.Tag;
                // Every entry except a STRING one is parsed as a float before the type switch.
                NewValue = param.DataType == "STRING" ? 0 : float.Parse(row.Cells[COL_NEW_VALUE].Value.ToString());

                DataType = param.DataType;

                // Casting a float to an integer type drops the fraction, so "12.7" entered for a
                // UINT is stored as 12, and "1" for a BOOL is stored as 1.
                switch (DataType)
                {
                    case "STRING":
                        param.Value.String = row.Cells[COL_NEW_VALUE].Value.ToString();
                        break;
                    
                    case "REAL":
                        param.Value.Float = NewValue;
                        break;
                    case "FLOAT":
                        param.Value.Float = NewValue;
                        break;

                    case "BOOL":
                        param.Value.Byte = (byte)NewValue;
                        break;
                    case "BYTE":
                        param.Value.Byte = (byte)NewValue;
                        break;
                    case "USINT":
                        param.Value.Byte = (byte)NewValue;
                        break;

                    case "INT":
                        param.Value.UInt16 = (UInt16)NewValue;
                        break;    
                    case "UINT":
                        param.Value.UInt16 = (UInt16)NewValue;
                        break;

                    case "WORD":
                        param.Value.UInt32 = (UInt32)NewValue;
                        break;
                    case "LONG":
                        param.Value.UInt32 = (UInt32)NewValue;
                        break;

                    case "ENUM":
                        param.Value.Enum = (UInt16)NewValue;
                        break;
                    case "ENUM8":
                        param.Value.Enum = (UInt16)NewValue;
                        break;

                    // Any type not listed here is stored as a float.
                    default:
                        param.Value.Float = NewValue;
                        break;
                }
            }

            // The message is queued for whatever reads ActionMessages, and the rebuild then shows
            // the new values in the value column with empty new-value cells.
            ActionMessages.Enqueue("GridViewRefresh");
            BuildGrid();
        }
    }
}
