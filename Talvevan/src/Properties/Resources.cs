using System.Drawing;

namespace Talvevan.Properties
{
    /// <summary>
    /// The pictures of the loop view: a plain labelled box for each kind of sensor module and for
    /// the RMZ, drawn in code. Each property returns a new bitmap.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap RM_Zone_1
        {
            get { return Module("RM Zone 1", Color.SteelBlue); }
        }

        internal static Bitmap RM_Zone_1_Gray
        {
            get { return Module("RM Zone 1", Color.Gray); }
        }

        internal static Bitmap RMZF
        {
            get { return Module("RMZF", Color.SeaGreen); }
        }

        internal static Bitmap RMZ
        {
            get { return Module("RMZ", Color.DarkSlateBlue); }
        }

        private static Bitmap Module(string Caption, Color Fill)
        {
            Bitmap Picture = new Bitmap(120, 80);
            using (Graphics g = Graphics.FromImage(Picture))
            using (Brush Back = new SolidBrush(Fill))
            using (Font Face = new Font(FontFamily.GenericSansSerif, 10f))
            {
                g.Clear(Color.White);
                g.FillRectangle(Back, 10, 10, 100, 60);
                g.DrawRectangle(Pens.Black, 10, 10, 100, 60);
                g.DrawString(Caption, Face, Brushes.White, 16, 32);
            }
            return Picture;
        }
    }
}
