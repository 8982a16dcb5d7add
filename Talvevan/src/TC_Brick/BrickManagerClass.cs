/*
 * Fills a DataGridView with fixed rows; each row has a label in its first cell, a value in its
 * second and an empty third cell, is drawn in blue and is tagged with READ_ONLY. Grid must be
 * assigned before Setup is called.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan.TC_Brick
{
    class BrickManagerClass
    {
        public DataGridView Grid;
        /// <summary>
        /// Stored as each added row's Tag.
        /// </summary>
        byte READ_ONLY = 255;
        public void Setup()
        {
            if (Grid == null)
                return;
            Color MyGridColor = Color.Blue;

            DataGridViewRow MyRow = new DataGridViewRow();
            // CreateCells builds one cell per grid column, so the grid needs at least three
            // columns or the Cells[2] access throws.
            MyRow.CreateCells(Grid);
            MyRow.Cells[0].Value = "Temperature 1";
            MyRow.Cells[2].Value = "";
            MyRow.Cells[0].Tag = "Float";
            MyRow.DefaultCellStyle.ForeColor = MyGridColor;
            MyRow.Tag = READ_ONLY;
            MyRow.Cells[1].Value = "120";
            Grid.Rows.Add(MyRow);

            MyRow = new DataGridViewRow();
            MyRow.CreateCells(Grid);
            MyRow.Cells[0].Value = "Temperature 1";
            MyRow.Cells[2].Value = "";
            MyRow.Cells[0].Tag = "Float";
            MyRow.DefaultCellStyle.ForeColor = MyGridColor;
            MyRow.Tag = READ_ONLY;
            MyRow.Cells[1].Value = "120";
            Grid.Rows.Add(MyRow);
        }
        public void RefreshGrid()
        {
        }
        public void RefreshChart()
        {
        }

    }

}
