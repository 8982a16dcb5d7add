using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Asks for a heater's resistance at 25 C, its TCR in ppm and a temperature step, and builds a
    /// new 16-row R-to-T curve from them: row n is at 25 + n x step degrees, its CalSp is the
    /// resistance there (R25 x (1 + ppm x (T - 25) / 1e6)) and its offset is 0. Build hands the
    /// table to ResultCallback and closes the window.
    /// </summary>
    public class NewCurveForm : Form
    {
        public delegate void ResultsFunction(float R25, float DefinedPPM, float TempStep, List<RotTCurveClass> Table);

        public ResultsFunction ResultCallback;

        private readonly TextBox R25Box;
        private readonly TextBox PpmBox;
        private readonly TextBox StepBox;

        public NewCurveForm()
        {
            Text = "New Curve";
            Width = 260;
            Height = 190;

            TableLayoutPanel Layout = new TableLayoutPanel();
            Layout.Dock = DockStyle.Fill;
            Layout.ColumnCount = 2;
            Controls.Add(Layout);

            R25Box = AddField(Layout, "R25 (ohms)");
            PpmBox = AddField(Layout, "TCR (ppm)");
            StepBox = AddField(Layout, "Step (C)");

            Button Build = new Button();
            Build.Text = "Build";
            Build.Click += Build_Click;
            Layout.Controls.Add(Build);
        }

        private static TextBox AddField(TableLayoutPanel Layout, string Caption)
        {
            Label Name = new Label();
            Name.Text = Caption;
            Name.AutoSize = true;
            Layout.Controls.Add(Name);
            TextBox Box = new TextBox();
            Layout.Controls.Add(Box);
            return Box;
        }

        private void Build_Click(object sender, EventArgs e)
        {
            float R25, Ppm, Step;
            if (!float.TryParse(R25Box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out R25) ||
                !float.TryParse(PpmBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out Ppm) ||
                !float.TryParse(StepBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out Step))
            {
                MessageBox.Show("Enter a number in each box.");
                return;
            }

            List<RotTCurveClass> Table = new List<RotTCurveClass>();
            for (int Row = 0; Row < 16; Row++)
            {
                RotTCurveClass Point = new RotTCurveClass();
                Point.Filament = 25.0f + Row * Step;
                Point.CalSp = R25 * (1.0f + Ppm * (Point.Filament - 25.0f) / 1000000.0f);
                Point.Offset = 0.0f;
                Table.Add(Point);
            }
            if (ResultCallback != null)
                ResultCallback(R25, Ppm, Step, Table);
            Close();
        }
    }
}
