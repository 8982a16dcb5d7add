using System;
using System.Windows.Forms;

namespace Talvevan
{
    static class Program
    {
        /// <summary>
        /// The arguments reach Form1 through its Tag; Form1_Load starts the command-line job they
        /// name (a parameter file and a device's model number).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form1 MainForm = new Form1();
            MainForm.Tag = args;
            Application.Run(MainForm);
            // Mono's Application.Exit raises FormClosing but not FormClosed, so the threads that
            // Form1_FormClosed stops would keep the process alive after the command-line job.
            Environment.Exit(Environment.ExitCode);
        }
    }

    /// <summary>
    /// The value fields are independent; nothing ties them to DataType.
    /// </summary>
    public class CmiPoint
    {
        public byte Class;
        public byte Member;
        public byte Instance;
        public byte DataType;
        public float FloatValue;
        public byte ByteValue;
        public int IntValue;
        public ushort UInt16Value;
        public short Int16Value;
        public uint UInt32Value;
        public int Int32Value;
        public string StringValue;
        public MelreNor.Watbus.Cmi CmiValue;

        public CmiPoint()
        {
        }

        public CmiPoint(byte c, byte m, byte i)
        {
            Class = c;
            Member = m;
            Instance = i;
        }

        /// <summary>
        /// Only FloatValue is filled here; DataType stays zero and must be set separately.
        /// </summary>
        public CmiPoint(byte c, byte m, byte i, float v)
        {
            Class = c;
            Member = m;
            Instance = i;
            FloatValue = v;
        }
    }
}
