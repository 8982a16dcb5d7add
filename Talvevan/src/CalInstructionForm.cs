/*
 * Form that shows a fixed instruction text loaded from its resources.
 */
using System.Windows.Forms;

namespace Talvevan
{
    public partial class CalInstructionForm : Form
    {
        public CalInstructionForm()
        {
            InitializeComponent();
        }
    }
}
