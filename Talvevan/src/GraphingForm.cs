using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan
{
    /// <summary>
    /// A window holding one empty chart, titled with the text it is given.
    /// </summary>
    public class GraphingForm : Form
    {
        public GraphingForm(string Title)
        {
            Text = Title;
            Width = 600;
            Height = 400;
            Chart Graph = new Chart();
            Graph.Dock = DockStyle.Fill;
            Graph.ChartAreas.Add(new ChartArea());
            Controls.Add(Graph);
        }
    }
}
