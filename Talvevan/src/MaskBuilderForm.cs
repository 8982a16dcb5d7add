using System;
using System.Globalization;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// Shows a 16-bit enable mask ("0x" and four hex digits, as the line-heat grid shows it) as one
    /// check box per bit. OK writes the checked bits back into the grid cell in the same form,
    /// which marks the cell edited like a typed entry.
    /// </summary>
    public class MaskBuilderForm : Form
    {
        private readonly CheckedListBox Bits;
        private readonly DataGridViewCell Cell;

        public MaskBuilderForm(string Title, string ValueString, DataGridViewCell Cell)
        {
            this.Cell = Cell;
            Text = Title;
            Width = 300;
            Height = 420;

            ushort Mask = 0;
            if (ValueString != null && ValueString.StartsWith("0x"))
                ushort.TryParse(ValueString.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Mask);

            Bits = new CheckedListBox();
            Bits.Dock = DockStyle.Fill;
            Bits.CheckOnClick = true;
            for (int Bit = 0; Bit < 16; Bit++)
                Bits.Items.Add("Bit " + Bit + " (0x" + (1 << Bit).ToString("X4") + ")", (Mask & (1 << Bit)) != 0);
            Controls.Add(Bits);

            Button Ok = new Button();
            Ok.Text = "OK";
            Ok.Dock = DockStyle.Bottom;
            Ok.Click += Ok_Click;
            Controls.Add(Ok);
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            int Mask = 0;
            foreach (int Bit in Bits.CheckedIndices)
                Mask |= 1 << Bit;
            Cell.Value = "0x" + Mask.ToString("X4");
            Close();
        }
    }
}
