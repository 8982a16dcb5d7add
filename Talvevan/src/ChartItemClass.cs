/*
 * Plain data record for one item: device addressing bytes, type strings, two ComplexValue slots,
 * logging flag, and links to a grid row and a chart Series.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan
{
    public class ChartItemClass
    {
        public string Decription;
        public DeviceClass Device;
        public string DeviceType;
        public byte ClassId;
        public byte MemberId;
        public byte Instance;
        public string DataType;
        public ComplexValue Value;
        public ComplexValue WriteValue;
        public byte ZoneNumber;
        public int RowIndex;
        public bool Log;
        public string Connection;
        public DataGridViewRow Row;
        public Series ChartSeries;
        /// <summary>
        /// Value and WriteValue are created here so callers can use them without a null check;
        /// every other reference field, including Device, Row and ChartSeries, starts null.
        /// </summary>
        public ChartItemClass()
        {
            this.Value = new ComplexValue();
            this.WriteValue = new ComplexValue();
        }
    }
}
