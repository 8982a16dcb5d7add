/*
 * Fills three property grids (sensor, current sense, limit) with default rows for one loop and
 * paints coloured connection lines between device pictures on a panel. The constructor hooks
 * DrawLines to the panel's Paint event, so the lines are redrawn whenever the panel paints, and
 * Refresh runs the three grid builders in order. Each builder marks its grid busy through Tag,
 * writes a Bus combo box and default values, and sets the matching picture. It then clears the
 * flag so that later user edits to the Bus cell swap that picture. Every control field is public
 * and must be assigned by the owner before use.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Talvevan;
using Talvevan.Properties;

namespace Talvevan.Services
{
    class LoopViewClass
    {
        /// <summary>
        /// Panel whose Paint event draws the lines; it is set once in the constructor.
        /// </summary>
        public Panel GraphicsOwner;
        public DataGridView SensorGrid;
        public DataGridView CtGrid;
        public DataGridView LimitGrid;
        /// <summary>
        /// Shared end point of every line DrawLines paints; each line ends on its left edge.
        /// </summary>
        public PictureBox RmzPicture;
        public PictureBox SensorPicture;
        public PictureBox LimitPicture;
        public PictureBox CtPicture;
        public PictureBox DigHeatPicture;
        public PictureBox DigCoolPicture;
        public PictureBox HeatAnalogPicture;
        public PictureBox CoolAnalogPicture;
        public PictureBox DirectAinPicture;
        public PictureBox DirectDinPicture;
        public PictureBox DirectAoutPicture;
        public PictureBox DirectDoutPicture;
        public bool Editable;

        public LoopViewClass(Panel MyGraphicsOwner)
        {
            GraphicsOwner = MyGraphicsOwner;

            // Paint can fire as soon as the panel is shown. DrawLines dereferences SensorPicture,
            // LimitPicture, CtPicture, DigHeatPicture and RmzPicture and their parents, so all of
            // these must be assigned before the panel first paints.
            GraphicsOwner.Paint += new PaintEventHandler(DrawLines);
        }
        /// <summary>
        /// SensorGrid and SensorPicture have no null check and must be assigned before this call.
        /// CtGrid and LimitGrid may stay null, and their builds are then skipped; a build that runs
        /// sets CtPicture or LimitPicture, which must then be assigned too.
        /// </summary>
        public void Refresh()
        {
            BuildSensorGrid();
            BuildCurrentSenseGrid();
            BuildLimitGrid();
        }
        #region Sensor
        /// <summary>
        /// Row 0 holds a Bus combo box, and the rows below hold a label in column 0 and default
        /// text in column 1. Nothing here reads existing values, so every call overwrites what the
        /// user entered.
        /// </summary>
        private void BuildSensorGrid()
        {
            // While Tag is true, SensorGrid_ChangeImage returns at once, so the value writes below
            // do not swap the picture. Tag also becomes a bool before the handlers are attached,
            // so the unguarded cast in the handler has a value to read.
            SensorGrid.Tag = true;

            // Pads to nine rows because rows 0 through 8 are indexed directly below; a grid that
            // already has more rows keeps them.
            while (SensorGrid.Rows.Count < 9 )
            {
                SensorGrid.Rows.Add();
            }

            int y;
            Color color = Color.Purple;
            // A new combo box cell is created on each call, so a refresh resets the Bus selection
            // to its default.
            DataGridViewComboBoxCell cCell = new DataGridViewComboBoxCell();

            cCell.FlatStyle = FlatStyle.Flat;
            cCell.Items.Add("0 Not Used");
            cCell.Items.Add("1 RM");
            cCell.Items.Add("2 Legacy");
            cCell.Items.Add("3 Modbus");
            cCell.Items.Add("4 Optical");
            cCell.Items.Add("5 Network");
            // The default selection is index 1, "1 RM", which matches the picture set at the end
            // of this method.
            cCell.Value = cCell.Items[1];

            SensorGrid.CellValueChanged += SensorGrid_CellValueChanged;
            SensorGrid.CurrentCellDirtyStateChanged += SensorGrid_CurrentCellDirtyStateChanged;

            /* Slot */
            /* 333333 dRow */
            y = 0;
            SensorGrid.Rows[y].Cells[0].Style.ForeColor = color;
            SensorGrid.Rows[y].Cells[0].Value = "Bus";
            // Assigning the cell replaces the plain text cell in row 0 with the combo box. The
            // style is set afterwards because it belongs to the new cell.
            SensorGrid.Rows[y].Cells[1] = cCell;
            SensorGrid.Rows[y].Cells[1].Style.ForeColor = color;

            /* Module */
            /* 322222 dRow */
            y ++;
            SensorGrid.Rows[y].Cells[0].Style.ForeColor = color;
            SensorGrid.Rows[y].Cells[1].Style.ForeColor = color;
            SensorGrid.Rows[y].Cells[0].Value = "Module";
            SensorGrid.Rows[y].Cells[1].Value = "4";

            /* Pin */
            /*321111000
                0 003311
                    -   0
            0 Red|Org|Blu|Grn
            1  3   2   0 1
            * */
            y ++;
            SensorGrid.Rows[y].Cells[0].Style.ForeColor = color;
            SensorGrid.Rows[y].Cells[1].Style.ForeColor = color;
            SensorGrid.Rows[y].Cells[0].Value = "Input#";
            SensorGrid.Rows[y].Cells[1].Value = "2";

            // Sensor
            y ++;
            SensorGrid.Rows[y].Cells[0].Value = "Sensor Type";
            SensorGrid.Rows[y].Cells[1].Value = "TC";

            /* TCType */
            y ++;
            SensorGrid.Rows[y].Cells[0].Value = "TC Type";
            SensorGrid.Rows[y].Cells[1].Value = "K";

            /* Filter */
            y ++;
            SensorGrid.Rows[y].Cells[0].Value = "Filter Time";
            SensorGrid.Rows[y].Cells[1].Value = "2.0";

            /* Range High */
            y ++;
            SensorGrid.Rows[y].Cells[0].Value = "Range High";
            SensorGrid.Rows[y].Cells[1].Value = "1234";

            /* Range Low */
            y ++;
            SensorGrid.Rows[y].Cells[0].Value = "Range Low";
            SensorGrid.Rows[y].Cells[1].Value = "11";

            /* RTD Leads */
            y++;
            SensorGrid.Rows[y].Cells[0].Value = "RTD Wires";
            SensorGrid.Rows[y].Cells[1].Value = "2";

             // Set the Sensor Image
            SensorPicture.Image = Resources.RM_Zone_1;

            // From here on, user edits to row 0 reach SensorGrid_ChangeImage.
            SensorGrid.Tag = false;

        }

        /// <summary>
        /// A combo box edit raises CellValueChanged only once committed, which by default happens
        /// when the cell loses focus. Committing on the dirty notification makes the picture change
        /// as soon as an item is picked.
        /// </summary>
        void SensorGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (SensorGrid.IsCurrentCellDirty)
            {
                SensorGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void SensorGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.SensorGrid_ChangeImage(e.RowIndex);
        }
        /// <summary>
        /// Only row 0, the Bus selection, changes the picture; edits to any other row fall through
        /// the switch with no effect.
        /// </summary>
        private void SensorGrid_ChangeImage(int RowIndex)
        {
            if ((bool)SensorGrid.Tag )      return;
            if (RowIndex > SensorGrid.Rows.Count) return;

            switch (RowIndex)
            {
                case 0:
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this.SensorGrid.Rows[0].Cells[1];
                    // Matches by position in the item list: picking "4 Optical" gives index 4 and
                    // shows RMZF, and "0 Not Used" gives index 0 and shows the grey picture. A
                    // value not in the list gives -1 and falls to default, leaving the picture as
                    // it was.
                    switch (cell.Items.IndexOf(cell.EditedFormattedValue))
                    {
                        case 0:   // No
                            SensorPicture.Image = Talvevan.Properties.Resources.RM_Zone_1_Gray;
                            break;
                        case 1:   // RM TM
                            SensorPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case 2:  // Legacy RM TM
                            SensorPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case 3:   // Modbus Comm
                            SensorPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case 4:   // RMZF
                            SensorPicture.Image = Talvevan.Properties.Resources.RMZF;
                            break;
                        case 5:   // RMZF
                            SensorPicture.Image = Talvevan.Properties.Resources.RMZF;
                            break;
                        default:
                            break;
                    }

                    break;

                default:
                    break;
            }
        }

        #endregion
        #region Current Sense
        /// <summary>
        /// Follows the same pattern as BuildSensorGrid, but returns at once when CtGrid is
        /// unassigned. Only rows 0 to 3 get labels and values, and the other padded rows stay as
        /// they were.
        /// </summary>
        private void BuildCurrentSenseGrid()
        {
            if (CtGrid == null) return;

            CtGrid.Tag = true;

            while (CtGrid.Rows.Count < 9)
            {
                CtGrid.Rows.Add();
            }

            int y;
            Color color = Color.Purple;
            DataGridViewComboBoxCell cCell = new DataGridViewComboBoxCell();

            cCell.FlatStyle = FlatStyle.Flat;
            cCell.Items.Add("0 Not Used");
            cCell.Items.Add("1 RM");
            cCell.Items.Add("2 Legacy");
            cCell.Items.Add("3 Modbus");
            // This list has four entries and ends at "3 Modbus".
            cCell.Value = cCell.Items[1];

            CtGrid.CellValueChanged += CtGrid_CellValueChanged;
            CtGrid.CurrentCellDirtyStateChanged += CtGrid_CurrentCellDirtyStateChanged;

            /* Slot */
            /* 333333 dRow */
            y = 0;
            CtGrid.Rows[y].Cells[0].Style.ForeColor = color;
            CtGrid.Rows[y].Cells[0].Value = "Bus";
            CtGrid.Rows[y].Cells[1] = cCell;
            CtGrid.Rows[y].Cells[1].Style.ForeColor = color;

            /* Module */
            /* 322222 dRow */
            y++;
            CtGrid.Rows[y].Cells[0].Style.ForeColor = color;
            CtGrid.Rows[y].Cells[1].Style.ForeColor = color;
            CtGrid.Rows[y].Cells[0].Value = "Module";
            CtGrid.Rows[y].Cells[1].Value = "4";

            /* Pin */
            /*321111000
                0 003311
                    -   0
            0 Red|Org|Blu|Grn
            1  3   2   0 1
            * */
            y++;
            CtGrid.Rows[y].Cells[0].Style.ForeColor = color;
            CtGrid.Rows[y].Cells[1].Style.ForeColor = color;
            CtGrid.Rows[y].Cells[0].Value = "Input#";
            CtGrid.Rows[y].Cells[1].Value = "2";

            // Scaling
            y++;
            CtGrid.Rows[y].Cells[0].Value = "High Scaling";
            CtGrid.Rows[y].Cells[1].Value = "12.4";


            // Set the Current Sense Image
            CtPicture.Image = Resources.RM_Zone_1;
            CtGrid.Tag = false;

        }
        void CtGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (CtGrid.IsCurrentCellDirty)
            {
                CtGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void CtGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.CtGrid_ChangeImage(e.RowIndex);
        }
        private void CtGrid_ChangeImage(int RowIndex)
        {
            if ((bool)CtGrid.Tag) return;
            if (RowIndex > CtGrid.Rows.Count) return;

            switch (RowIndex)
            {
                case 0:
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this.CtGrid.Rows[0].Cells[1];
                    // Matches by displayed text rather than by index, so the case labels must
                    // equal the item strings exactly; text that matches no case leaves the picture
                    // unchanged.
                    switch (cell.EditedFormattedValue.ToString())
                    {
                        case "0 Not Used":   // No
                            CtPicture.Image = Talvevan.Properties.Resources.RM_Zone_1_Gray;
                            break;
                        case "1 RM":   // RM TM
                            CtPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case "2 Legacy":  // Legacy RMZ
                            CtPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case "3 Modbus":   // Modbus
                            CtPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case "4 Optical":   // RMZF
                            CtPicture.Image = Talvevan.Properties.Resources.RMZF;
                            break;
                        case "5 Network":   // RMZF
                            CtPicture.Image = Talvevan.Properties.Resources.RMZF;
                            break;
                        default:
                            break;
                    }

                    break;

                default:
                    break;
            }
        }
        #endregion
        #region Feedback Limit

        /// <summary>
        /// Follows the same pattern again: it returns when LimitGrid is unassigned and fills rows 0
        /// to 7, with limit labels in place of the range rows.
        /// </summary>
        private void BuildLimitGrid()
        {
            if (LimitGrid == null) return;

            LimitGrid.Tag = true;

            while (LimitGrid.Rows.Count < 9)
            {
                LimitGrid.Rows.Add();
            }

            int y;
            DataGridViewComboBoxCell cCell = new DataGridViewComboBoxCell();
            cCell.FlatStyle = FlatStyle.Flat;
            cCell.Items.Add("0 Not Used");
            cCell.Items.Add("1 RM");
            cCell.Items.Add("2 Legacy");
            // Index 3 holds "4 Optical" in this list. LimitGrid_ChangeImage matches by text, so
            // picking it shows RMZF.
            cCell.Items.Add("4 Optical");
            cCell.Value = cCell.Items[1];
            Color color = Color.Purple;

            LimitGrid.CellValueChanged += LimitGrid_CellValueChanged;
            LimitGrid.CurrentCellDirtyStateChanged += LimitGrid_CurrentCellDirtyStateChanged;

            /* Slot */
            /* 333333 dRow */
            y = 0;
            LimitGrid.Rows[y].Cells[0].Style.ForeColor = color;
            LimitGrid.Rows[y].Cells[0].Value = "Bus";
            LimitGrid.Rows[y].Cells[1] = cCell;
            LimitGrid.Rows[y].Cells[1].Style.ForeColor = color;

            /* Module */
            /* 322222 dRow */
            y ++;
            LimitGrid.Rows[y].Cells[0].Style.ForeColor = color;
            LimitGrid.Rows[y].Cells[1].Style.ForeColor = color;
            LimitGrid.Rows[y].Cells[0].Value = "Module";
            LimitGrid.Rows[y].Cells[1].Value = "4";

            /* Pin */
            /*321111000
                0 003311
                    -   0
            0 Red|Org|Blu|Grn
            1  3   2   0 1
            * */
            y ++;
            LimitGrid.Rows[y].Cells[0].Style.ForeColor = color;
            LimitGrid.Rows[y].Cells[1].Style.ForeColor = color;
            LimitGrid.Rows[y].Cells[0].Value = "Input#";
            LimitGrid.Rows[y].Cells[1].Value = "2";

            // Sensor
            y ++;
            LimitGrid.Rows[y].Cells[0].Value = "Sensor Type";
            LimitGrid.Rows[y].Cells[1].Value = "TC";

            /* TCType */
            y ++;
            LimitGrid.Rows[y].Cells[0].Value = "TC Type";
            LimitGrid.Rows[y].Cells[1].Value = "K";

            /* Filter */
            y ++;
            LimitGrid.Rows[y].Cells[0].Value = "Filter Time";
            LimitGrid.Rows[y].Cells[1].Value = "1.2";

            /* Range High */
            y ++;
            LimitGrid.Rows[y].Cells[0].Value = "Limit High";
            LimitGrid.Rows[y].Cells[1].Value = "1234";

            /* Range Low */
            y ++;
            LimitGrid.Rows[y].Cells[0].Value = "Limit Low";
            LimitGrid.Rows[y].Cells[1].Value = "11";

            // Set the Limit Image
            LimitPicture.Image = Resources.RM_Zone_1;
            LimitGrid.Tag = false;

        }
        void LimitGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (LimitGrid.IsCurrentCellDirty)
            {
                LimitGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void LimitGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.LimitGrid_ChangeImage(e.RowIndex);
        }
        private void LimitGrid_ChangeImage(int RowIndex)
        {
            if ((bool)LimitGrid.Tag) return;
            if (RowIndex > LimitGrid.Rows.Count) return;

            switch (RowIndex)
            {
                case 0:
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this.LimitGrid.Rows[0].Cells[1];
                    switch (cell.EditedFormattedValue.ToString())
                    {
                        case "0 Not Used":   // No
                            LimitPicture.Image = Talvevan.Properties.Resources.RM_Zone_1_Gray;
                            break;
                        case "1 RM":   // RM TM
                            LimitPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case "2 Legacy":  // Legacy RM TM
                            LimitPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case "3 Modbus":   // Modbus
                            LimitPicture.Image = Talvevan.Properties.Resources.RM_Zone_1;
                            break;
                        case "4 Optical":   // RMZF
                            LimitPicture.Image = Talvevan.Properties.Resources.RMZF;
                            break;
                        default:
                            break;
                    }

                    break;

                default:
                    break;
            }
        }
        #endregion
        #region Lines
        /// <summary>
        /// Draws the four connections in this order on every paint of GraphicsOwner; where lines
        /// cross, later ones paint over earlier ones.
        /// </summary>
        public void DrawLines(object sender, PaintEventArgs e)
        {
            DrawSensorConnection(e.Graphics);
            DrawLimitConnection(e.Graphics);
            DrawCtConnection(e.Graphics);
            DrawDigHeatConnection(e.Graphics);
        }
        /// <summary>
        /// The start point is a fixed slot and pin offset on SensorPicture, and the end point is on
        /// RmzPicture's left edge. Each coordinate adds the picture's own offset to its parent's
        /// offset, giving a position relative to the parent's container.
        /// </summary>
        private void DrawSensorConnection(Graphics Graphic)
        {
            Pen pen = new Pen(Color.Blue, 4);

            int slot = 3;
            int pin = 3;
            // Slot 3 takes the left column and the 10-pixel base, so pin 3 gives the offset (20,
            // 10 + 3 × 10) = (20, 40).
            Point point = SlotPinToXY(slot, pin);
            int x1 = SensorPicture.Parent.Left + SensorPicture.Left + point.X;
            int y1 = SensorPicture.Parent.Top + SensorPicture.Top + point.Y;
            int x2 = RmzPicture.Parent.Left + RmzPicture.Left;
            // The end offsets from RmzPicture's vertical middle are -15 for the sensor line, -5
            // for CT, 0 for digital heat and +10 for limit, so the four lines meet its edge at
            // separate heights.
            int y2 = RmzPicture.Parent.Top + RmzPicture.Top + RmzPicture.Height/2 -15;

            Point P1 = new Point(x1, y1);
            Point P2 = new Point(x2, y2);

            Graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Graphic.DrawLine(pen, P1, P2);
        }

        private void DrawLimitConnection(Graphics Graphic)
        {
            Pen pen = new Pen(Color.Orange, 4);

            int slot = 2;
            int pin = 3;
            // Slot 2 takes the right column and the 100-pixel base, so pin 3 gives (80, 100 + 30)
            // = (80, 130).
            Point point = SlotPinToXY(slot, pin);
            int x1 = LimitPicture.Parent.Left + LimitPicture.Left + point.X;
            int y1 = LimitPicture.Parent.Top + LimitPicture.Top + point.Y;
            int x2 = RmzPicture.Parent.Left + RmzPicture.Left;
            int y2 = RmzPicture.Parent.Top + RmzPicture.Top + RmzPicture.Height / 2 + 10 ;

            Point P1 = new Point(x1, y1);
            Point P2 = new Point(x2, y2);

            Graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Graphic.DrawLine(pen, P1, P2);
        }

        private void DrawCtConnection(Graphics Graphic)
        {
            Pen pen = new Pen(Color.Green, 4);

            int slot = 4;
            int pin = 8;
            // Slot 4 takes the right column and the 10-pixel base, so pin 8 gives (80, 10 + 80) =
            // (80, 90).
            Point point = SlotPinToXY(slot, pin);
            int x1 = CtPicture.Parent.Left + CtPicture.Left + point.X;
            int y1 = CtPicture.Parent.Top + CtPicture.Top + point.Y;
            int x2 = RmzPicture.Parent.Left + RmzPicture.Left;
            int y2 = RmzPicture.Parent.Top + RmzPicture.Top + RmzPicture.Height / 2 - 5;

            Point P1 = new Point(x1, y1);
            Point P2 = new Point(x2, y2);

            Graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Graphic.DrawLine(pen, P1, P2);
        }

        private void DrawDigHeatConnection(Graphics Graphic)
        {
            Pen pen = new Pen(Color.Red, 4);

            int slot = 4;
            int pin = 8;
            // Uses the same slot and pin as the CT line, so it starts at the same (80, 90) offset,
            // but measured on DigHeatPicture. It ends at RmzPicture's exact vertical middle.
            Point point = SlotPinToXY(slot, pin);
            int x1 = DigHeatPicture.Parent.Left + DigHeatPicture.Left + point.X;
            int y1 = DigHeatPicture.Parent.Top + DigHeatPicture.Top + point.Y;
            int x2 = RmzPicture.Parent.Left + RmzPicture.Left;
            int y2 = RmzPicture.Parent.Top + RmzPicture.Top + RmzPicture.Height/2;

            Point P1 = new Point(x1, y1);
            Point P2 = new Point(x2, y2);

            Graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Graphic.DrawLine(pen, P1, P2);
        }        
        
        /// <summary>
        /// Maps a slot and pin to a pixel offset within a picture. Slots 1 and 3 give x 20 and any
        /// other slot gives x 80; slots below 3 start 100 pixels down and the rest start 10 down,
        /// and each pin adds 10 pixels. No range is checked, so slot 0 or a large pin still yields
        /// a point.
        /// </summary>
        private Point SlotPinToXY(int Slot, int Pin)
        {
            int x;
            int y;

            if (Slot == 1 || Slot == 3) x = 20; else x = 80;

            if (Slot < 3) y = 100 + Pin * 10; else y = 10 + Pin * 10;

            Point point = new Point(x, y);

            return point;
        }

        #endregion
    }
}
