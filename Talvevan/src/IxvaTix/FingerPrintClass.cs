/*
 * Holds the settings of one print as public fields and lays them out in a WinForms DataGridView
 * with four columns: the name goes in cell 0, the formatted value in cell 1, the units in cell 2,
 * and a tooltip or lock state in cell 3. RefreshPrintGrid turns PrintType into a label and passes
 * the grid to one layout method per type. Each layout writes its fixed rows from the top, then
 * calls AddPidConstants, AddStartAction and AddExitConditions in that order, each one continuing
 * at the next free row. Rows are reused rather than cleared: a layout pads the grid to a minimum,
 * overwrites rows by index, and then removes any rows past the count it wrote. Each row's Tag
 * holds a byte that pairs with one field, and cell 0's Tag says whether the value is a "Byte" or a
 * "Float".
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Talvevan.IxvaTix
{
    public class FingerPrintClass
    {
        public ModelPidClass Model;

        /// <summary>
        /// Row tag that the last loop of AddExitConditions looks for; rows carrying it get their
        /// fourth cell greyed and locked. The row tags this class writes run from 0x11 to 0x23, so
        /// none of them equals it.
        /// </summary>
        private const byte READ_ONLY = 255;

        /// <summary>
        /// Tooltip for the fourth cell of every Type row. It lists codes 0 to 7, while
        /// PrintTypeAsString also names codes 8 to 10 and labels code 0 "Off" rather than "None".
        /// </summary>
        private const string PopupTypes =   "0=None\r\n" +
                                            "1=SoftStart\r\n" +
                                            "2=Rate\r\n" +
                                            "3=PID\r\n" +
                                            "4=Manual\r\n" +
                                            "5=Remote Power\r\n" +
                                            "6=PowerUp\r\n" +
                                            "7=Ramp\r\n";

        /// <summary>
        /// Type code that picks the grid layout, through the label that PrintTypeAsString gives it.
        /// </summary>
        public byte PrintType;



        /// <summary>
        /// Code read by StartActionAsString. Any non-zero code makes AddStartAction show the Scale,
        /// Offset and Constant rows, including codes above 3, whose label is "???".
        /// </summary>
        public byte StartAction;
        public float Scale;
        /// <summary>
        /// Shown as "Start %" with one decimal by the SoftStart layout, and as "Offset" with two
        /// decimals among the start-action rows; both rows carry tag 0x14.
        /// </summary>
        public float Offset;
        /// <summary>
        /// Shown under a different name in each layout: "Max Volts" for PowerUp, "Final %" for
        /// SoftStart, "% SP Drop" for Recovery, and "Constant" among the start-action rows. Every
        /// one of these rows carries tag 0x15.
        /// </summary>
        public float Constant;
        public float Timer;
        public float ManualRampMax;
        /// <summary>
        /// PID constants that AddPidConstants writes as PB, Ti and Td, with tags 0x16, 0x17 and
        /// 0x18.
        /// </summary>
        public float Pb;
        public float Ti;
        public float Td;
        /// <summary>
        /// Shown on the second row of the SoftStart, Rate, Ramp, Recovery, Shutdown and PowerUp
        /// layouts, always with tag 0x19. The format differs by layout: F2 in %/min for SoftStart,
        /// F1 in V/min for PowerUp, and F1 in ⁰C/min for the others.
        /// </summary>
        public float RateSp;
        /// <summary>
        /// First exit. The condition code decides which of the Abs and Rel parameter rows
        /// AddExitConditions shows, and NextPrint1 is shown for any code other than 0. The PowerUp
        /// layout shows NextPrint1 on its own, without an exit condition.
        /// </summary>
        public byte ExitCondition1;                
        public float ExitAbsParameter1;    
        public float ExitRelParameter1;    
        public byte NextPrint1;            
        /// <summary>
        /// Second exit. Its fields play the same roles as the first exit's, with tags 0x1E to 0x21
        /// in place of 0x1A to 0x1D.
        /// </summary>
        public byte ExitCondition2;        
        public float ExitAbsParameter2;         
        public float ExitRelParameter2;        
        public byte NextPrint2;             
        /// <summary>
        /// Shown only by the SoftStart layout, in green, with tags 0x23 for MaxRate and 0x22 for
        /// MaxDelta.
        /// </summary>
        public float MaxRate;
        public float MaxDelta;
                                                                     
        /// <summary>
        /// Maps PrintType to the label that RefreshPrintGrid dispatches on and that the Type row
        /// shows. Codes above 10 give "???", which matches no layout in RefreshPrintGrid.
        /// </summary>
        public string PrintTypeAsString()
        {
            switch (PrintType)
            {
                case 0: return "Off";
                case 1: return "SoftStart";
                case 2: return "Rate";
                case 3: return "PID";
                case 4: return "Manual";
                case 5: return "Remote%";
                case 6: return "PowerUp";
                case 7: return "Ramp";
                case 8: return "Sync";
                case 9: return "Shutdown";
                case 10: return "Recovery";
                default: return "???";
            }
        }

        /// <summary>
        /// Label for the Start Action row. AddStartAction compares this label with "None", so only
        /// code 0 hides the three extra rows.
        /// </summary>
        public string StartActionAsString()
        {
            switch (StartAction)
            {
                case 0: return "None";
                case 1: return "Set";    
                case 2: return "Shift";    
                case 3: return "Scale";
                default: return "???" ;
            }
        }

        /// <summary>
        /// Tooltip for both Exit Method rows. It lists codes up to 13, while ExitConditionAsString
        /// names only codes 0 to 11.
        /// </summary>
        private const string StringExitTip = "0=None\r\n"+
                                       "1=Above PV of AbsParam\r\n" +
                                       "2=Below PV of AbsParam\r\n" +
                                       "3=Close to SP by RelParam\r\n" +
                                       "4=Far From SP by RelParam\r\n" +
                                       "5=SP Changed up more than RelParam\r\n" +
                                       "6=SP Changed down more than RelParam\r\n" +
                                       "7=Digital Trigger\r\n" +
                                       "8=Timer of AbsParam seconds\r\n" +
                                       "9=Ramp End\r\n" +
                                       "10=All Above AbsParam\r\n" +
                                       "11=All Below to AbsParam\r\n" +
                                       "12=All Crossed AbsParam\r\n" +
                                       "13=All Close to AbsParam +- RelParam";

        /// <summary>
        /// Any ConditionNumber other than 2 reads ExitCondition1, so passing 0 or 3 behaves like
        /// passing 1. Codes 12 and 13 return "???". Since "???" is in neither skip list in
        /// AddExitConditions, those codes make it show both the Abs and Rel parameter rows.
        /// </summary>
        public string ExitConditionAsString(byte ConditionNumber)
        {
            byte Condition;
            if (ConditionNumber == 2)
                Condition = ExitCondition2;
            else
                Condition = ExitCondition1;

            // These labels must match the strings that AddExitConditions compares against, so
            // changing one here changes which parameter rows are shown for that code.
            switch (Condition)
            {
                case 0: return "None";
                case 1: return "Above PV";
                case 2: return "Below PV";
                case 3: return "Close To SP";
                case 4: return "Far From SP";
                case 5: return "SP Up";
                case 6: return "SP Down";
                case 7: return "Trigger";
                case 8: return "Time";
                case 9: return "RampEnd";
                case 10: return "All Above";
                case 11: return "All Below";
                default: return "???";
            }


        }



/// <summary>
/// Dispatches on the label text. "Sync" shows the Type and exit rows, as "Remote%" does. "???"
/// matches no case, so the grid keeps whatever the previous refresh left in it.
/// </summary>
public void RefreshPrintGrid(DataGridView PrintGrid)
        {



            // The switch compares labels, not codes. Renaming a label in PrintTypeAsString without
            // also changing its case here leaves that type with no refresh.
            switch(PrintTypeAsString())
            {
                case "Off": RefreshPrintGridOff(PrintGrid); break; 
                case "SoftStart": RefreshPrintGridSoftStart(PrintGrid); break;
                case "Rate": RefreshPrintGridRate(PrintGrid); break;
                case "PID": RefreshPrintGridPID(PrintGrid); break; 
                case "Manual": RefreshPrintGridManual(PrintGrid); break;
                case "Remote%": RefreshPrintGridRemotePower(PrintGrid); break;
                case "PowerUp": RefreshPrintGridPoweringUp(PrintGrid); break;
                case "Ramp": RefreshPrintGridRamp(PrintGrid); break;
                case "Sync": RefreshPrintGridRemotePower(PrintGrid); break;
                case "Recovery": RefreshPrintGridRecovery(PrintGrid); break;   
                case "Shutdown": RefreshPrintGridShutdown(PrintGrid); break;    
            }


        }

        /// <summary>
        /// Leaves exactly one row in the grid, the Type row, with no helper rows after it.
        /// </summary>
        void RefreshPrintGridOff(DataGridView PrintGrid)
        {
            int Row = 0;

           // Makes sure row 0 exists before it is written below.
           while (PrintGrid.Rows.Count < 1)
                PrintGrid.Rows.Add();

            // Rows are removed from the last displayed row rather than by count, and CurRow is
            // re-read after each removal. If no row is displayed, GetLastRow returns -1 and
            // RemoveAt throws. The empty catch then ends the loop and leaves the extra rows in
            // place.
            try
            {
                int CurRow = PrintGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                while (PrintGrid.Rows.Count > 1)
                {
                    PrintGrid.Rows.RemoveAt(CurRow);
                    CurRow = PrintGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                }
            }
            catch { }

            Color TextColor = Color.Black;        



            DataGridViewRow PrintGridRow;
         
            TextColor = Color.Black;
            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            // Cell 0's Tag names the value type. "Byte" marks code rows such as Type, Start
            // Action, the exit methods and the next prints; "Float" marks numeric rows.
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            // Tag 0x11 marks the Type row in every layout.
            PrintGridRow.Tag = (byte)0x11;

            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;
    }


        /// <summary>
        /// Fixed four-row layout with no helper calls. The rows are Type, Rate in V/min, Max Volts
        /// from Constant, and Next Print from NextPrint1; Next Print uses tag 0x1D, the same tag as
        /// Next Print 1 in the exit rows. Unlike the other layouts, this one trims to size before
        /// writing, because its row count is known in advance.
        /// </summary>
        void RefreshPrintGridPoweringUp(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            while (PrintGrid.Rows.Count < 4)
                PrintGrid.Rows.Add();

            // Removes rows from the end. For example, 9 rows shrink to 4 by removing indices 8, 7,
            // 6 and 5.
            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > 4)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }



            TextColor = Color.Black;

            DataGridViewRow PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;
            // Locks and greys the fourth cell of the Type row. The same is done on the Max Volts
            // and Next Print rows below.
            PrintGridRow.Cells[3].ReadOnly = true;
            PrintGridRow.Cells[3].Style.BackColor = Color.LightGray;

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Rate";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "V/min";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x19;
            PrintGridRow.Cells[1].Value = RateSp.ToString("F1");


            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Max Volts";
            PrintGridRow.Cells[1].Value = Constant.ToString("F1");
            PrintGridRow.Cells[2].Value = "V";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x15;
            PrintGridRow.Cells[3].ReadOnly = true;
            PrintGridRow.Cells[3].Style.BackColor = Color.LightGray;
            // Replaces the black set a few lines up, so this row shows purple.
            PrintGridRow.DefaultCellStyle.ForeColor = Color.Purple;

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Next Print";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x1D;
            PrintGridRow.Cells[1].Value = NextPrint1.ToString();
            PrintGridRow.Cells[3].ReadOnly = true;
            PrintGridRow.Cells[3].Style.BackColor = Color.LightGray;
        }

        /// <summary>
        /// Writes six fixed rows, then the exit rows, with no PID or start-action rows. The fixed
        /// rows are Type, Rate in %/min, Start % from Offset, Final % from Constant, and Max Rate
        /// and Max Delta in green.
        /// </summary>
        void RefreshPrintGridSoftStart(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            DataGridViewRow PrintGridRow;
            // Counts the six fixed rows. The count returned by AddExitConditions is added before
            // the trim.
            int NumRows = 6;


            // Pads to seven rows, one more than the fixed rows written below, so the first exit
            // row already exists when AddExitConditions starts.
            while (PrintGrid.Rows.Count < 7)
                PrintGrid.Rows.Add();

            TextColor = Color.Black;
            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Rate";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "%/min";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x19;
            PrintGridRow.Cells[1].Value = RateSp.ToString("F2");


            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Start %";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "%";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x14;
            PrintGridRow.Cells[1].Value = Offset.ToString("F1");

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Final %";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "%";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x15;
            PrintGridRow.Cells[1].Value = Constant.ToString("F1");



            TextColor = Color.Green;
            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Max Rate";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "⁰C/min";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor; ;
            PrintGridRow.Tag = (byte)0x23;
            PrintGridRow.Cells[1].Value = MaxRate.ToString("F1");

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Max Delta";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "⁰C";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor; ;
            PrintGridRow.Tag = (byte)0x22;
            PrintGridRow.Cells[1].Value = MaxDelta.ToString("F1");

            //Exit Methods
            int NumRowsAdded = AddExitConditions(PrintGrid, Row);
            NumRows += NumRowsAdded;



            // Drops rows left over from a longer previous layout. For example, with both exit
            // codes 0, NumRows is 6 + 2 = 8, so a 12-row grid loses indices 11 down to 8.
            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > NumRows)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }
        }





        /// <summary>
        /// Layout order is Type, Rate SP, the three PID rows, the start-action rows and then the
        /// exit rows. Row is passed by ref to the first two helpers, so each one starts where the
        /// previous one stopped.
        /// </summary>
        void RefreshPrintGridRate(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            DataGridViewRow PrintGridRow;
            int NumRows = 2;


            while (PrintGrid.Rows.Count < 2)
                PrintGrid.Rows.Add();

            TextColor = Color.Black;



            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;

         
            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Rate SP";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "⁰C/min";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x19;
            PrintGridRow.Cells[1].Value = RateSp.ToString("F1");

            // AddPidConstants moves Row forward by 3 and returns 3, so NumRows and Row stay equal
            // after this call.
            int NumRowsAdded = AddPidConstants(PrintGrid, ref Row);
            NumRows += NumRowsAdded;

            NumRowsAdded = AddStartAction(PrintGrid, ref Row);
            NumRows += NumRowsAdded;

            // AddExitConditions takes Row by value, so it must be the last writer; nothing after
            // it uses Row.
            NumRowsAdded = AddExitConditions(PrintGrid, Row);
            NumRows += NumRowsAdded;

            // Worked count: StartAction 1 adds 4 rows, ExitCondition1 8 ("Time") adds Exit Method,
            // Abs Param and Next Print (3 rows), and ExitCondition2 0 adds 1 row. That gives
            // NumRows = 2 + 3 + 4 + 3 + 1 = 13.
            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > NumRows)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }
        }


        /// <summary>
        /// Writes the same rows, labels and tags as RefreshPrintGridRate; only the Type label shown
        /// on row 0 differs.
        /// </summary>
        void RefreshPrintGridRamp(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            DataGridViewRow PrintGridRow;
            int NumRows = 2;


            while (PrintGrid.Rows.Count < 2)
                PrintGrid.Rows.Add();

            TextColor = Color.Black;



            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;
                     

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Rate SP";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "⁰C/min";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x19;
            PrintGridRow.Cells[1].Value = RateSp.ToString("F1");

            int NumRowsAdded = AddPidConstants(PrintGrid, ref Row);
            NumRows += NumRowsAdded;

            NumRowsAdded = AddStartAction(PrintGrid, ref Row);
            NumRows += NumRowsAdded;

            NumRowsAdded = AddExitConditions(PrintGrid, Row);
            NumRows += NumRowsAdded;

            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > NumRows)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }
        }


        /// <summary>
        /// Layout order is Type, Rate SP, % SP Drop from Constant with unit "% of PV", the PID rows
        /// and the exit rows. There are no start-action rows.
        /// </summary>
        void RefreshPrintGridRecovery(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            DataGridViewRow PrintGridRow;
            // Three fixed rows come before the helpers, and the padding below matches that count.
            int NumRows = 3;


            while (PrintGrid.Rows.Count < 3)
                PrintGrid.Rows.Add();

            TextColor = Color.Black;

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;
                     

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Rate SP";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "⁰C/min";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x19;
            PrintGridRow.Cells[1].Value = RateSp.ToString("F1");


            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "% SP Drop";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "% of PV";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x15;
            PrintGridRow.Cells[1].Value = Constant.ToString("F1");

            int NumRowsAdded = AddPidConstants(PrintGrid, ref Row);
            NumRows += NumRowsAdded;

            NumRowsAdded = AddExitConditions(PrintGrid, Row);
            NumRows += NumRowsAdded;

            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > NumRows)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }
        }

        /// <summary>
        /// Same as the Recovery layout without the % SP Drop row: Type, Rate SP, the PID rows and
        /// the exit rows.
        /// </summary>
        void RefreshPrintGridShutdown(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            DataGridViewRow PrintGridRow;
            int NumRows = 2;


            while (PrintGrid.Rows.Count < 2)
                PrintGrid.Rows.Add();

            TextColor = Color.Black;

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;

                  
            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Rate SP";
            PrintGridRow.Cells[0].Tag = "Float";
            PrintGridRow.Cells[2].Value = "⁰C/min";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x19;
            PrintGridRow.Cells[1].Value = RateSp.ToString("F1");

            int NumRowsAdded = AddPidConstants(PrintGrid, ref Row);
            NumRows += NumRowsAdded;

            NumRowsAdded = AddExitConditions(PrintGrid, Row);
            NumRows += NumRowsAdded;

            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > NumRows)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }
        }


  

        /// <summary>
        /// Layout order is the Type row, the PID rows, the start-action rows and the exit rows. Row
        /// is 1 when it enters AddPidConstants.
        /// </summary>
        void RefreshPrintGridPID(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            DataGridViewRow PrintGridRow;
            int NumRows = 1;


            while (PrintGrid.Rows.Count < 1)
                PrintGrid.Rows.Add();

            TextColor = Color.Black;

            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;

            // For example, with StartAction 0 and both exit codes 0, the grid ends with 1 + 3 + 1
            // + 2 = 7 rows.
            int NumRowsAdded = AddPidConstants(PrintGrid, ref Row);

            NumRows += NumRowsAdded;

            NumRowsAdded = AddStartAction(PrintGrid, ref Row);
            NumRows += NumRowsAdded;

            NumRowsAdded = AddExitConditions(PrintGrid, Row);
            NumRows += NumRowsAdded;

            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > NumRows)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }
        }

        /// <summary>
        /// Layout order is the Type row, the start-action rows and the exit rows, with no PID rows.
        /// </summary>
        void RefreshPrintGridManual(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            DataGridViewRow PrintGridRow;
            int NumRows = 1;


            while (PrintGrid.Rows.Count < 1)
                PrintGrid.Rows.Add();

            TextColor = Color.Black;



            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;

            int NumRowsAdded = AddStartAction(PrintGrid, ref Row);
            NumRows += NumRowsAdded;

            NumRowsAdded = AddExitConditions(PrintGrid, Row);
            NumRows += NumRowsAdded;

            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > NumRows)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }

        }

           /// <summary>
           /// Type row followed directly by the exit rows. The layout has between 3 and 9 rows,
           /// since AddExitConditions adds 2 to 8.
           /// </summary>
           void RefreshPrintGridRemotePower(DataGridView PrintGrid)
        {
            int Row = 0;
            Color TextColor = Color.Black;
            DataGridViewRow PrintGridRow;
            int NumRows = 1;


            while (PrintGrid.Rows.Count < 1)
                PrintGrid.Rows.Add();

            TextColor = Color.Black;



            PrintGridRow = PrintGrid.Rows[Row++];
            PrintGridRow.Cells[0].Value = "Type";
            PrintGridRow.Cells[0].Tag = "Byte";
            PrintGridRow.Cells[2].Value = "";
            PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
            PrintGridRow.Tag = (byte)0x11;
            PrintGridRow.Cells[1].Value = PrintTypeAsString();
            PrintGridRow.Cells[3].ToolTipText = PopupTypes;

            int NumRowsAdded = AddExitConditions(PrintGrid, Row);
            NumRows += NumRowsAdded;

            int CurRow = PrintGrid.Rows.Count - 1;
            while (PrintGrid.Rows.Count > NumRows)
            {
                PrintGrid.Rows.RemoveAt(CurRow);
                CurRow--;
            }

        }

           /// <summary>
           /// Writes PB, Ti and Td in brown from RowIndex onward and moves RowIndex past them.
           /// Before each write it adds one row if the grid ends at RowIndex. This relies on
           /// RowIndex never exceeding RowCount, which callers keep by padding the grid and
           /// advancing one row per write. Always returns 3.
           /// </summary>
           int AddPidConstants(DataGridView PrintGrid, ref int RowIndex)
           {
               Color TextColor = Color.Brown;

               if (PrintGrid.RowCount <= RowIndex)
                   PrintGrid.Rows.Add();

               DataGridViewRow PrintGridRow = PrintGrid.Rows[RowIndex++];
               PrintGridRow.Cells[0].Value = "PB";
               PrintGridRow.Cells[0].Tag = "Float";
               PrintGridRow.Cells[2].Value = "⁰C";
               PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
               PrintGridRow.Tag = (byte)0x16;
               PrintGridRow.Cells[1].Value = Pb.ToString("F1");

               if (PrintGrid.RowCount <= RowIndex)
                   PrintGrid.Rows.Add();

               PrintGridRow = PrintGrid.Rows[RowIndex++];
               PrintGridRow.Cells[0].Value = "Ti";
               PrintGridRow.Cells[0].Tag = "Float";
               PrintGridRow.Cells[2].Value = "sec";
               PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
               PrintGridRow.Tag = (byte)0x17;
               PrintGridRow.Cells[1].Value = Ti.ToString("F1");

               if (PrintGrid.RowCount <= RowIndex)
                   PrintGrid.Rows.Add();

               PrintGridRow = PrintGrid.Rows[RowIndex++];
               PrintGridRow.Cells[0].Value = "Td";
               PrintGridRow.Cells[0].Tag = "Float";
               PrintGridRow.Cells[2].Value = "sec";
               PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
               PrintGridRow.Tag = (byte)0x18;
               PrintGridRow.Cells[1].Value = Td.ToString("F1");

               return 3;

           }

           /// <summary>
           /// Writes the Start Action row, plus the Scale, Offset and Constant rows for any code
           /// whose label is not "None", all in dark green. Moves RowIndex past what it wrote and
           /// returns 1 or 4.
           /// </summary>
           int AddStartAction(DataGridView PrintGrid, ref int RowIndex)
           {
               Color TextColor = Color.DarkGreen;
               DataGridViewRow PrintGridRow;
               int NumRowsAdded = 1;



               if (PrintGrid.RowCount <= RowIndex)
                   PrintGrid.Rows.Add();

               PrintGridRow = PrintGrid.Rows[RowIndex++];
               PrintGridRow.Cells[0].Value = "Start Action";
               PrintGridRow.Cells[0].Tag = "Byte";
               PrintGridRow.Cells[2].Value = "sec";
               PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
               PrintGridRow.Tag = (byte)0x12;
               PrintGridRow.Cells[1].Value = StartActionAsString();
               // The tooltip gives the formula each code applies to the integral term: PV is
               // scaled, the offset is added, and then Constant is added.
               PrintGridRow.Cells[3].ToolTipText = "0=None\r\n1 = Set:   ITerm = (PV*Scale + Offset) + Constant" +
                 "\r\n2 = Shift: ITerm = Iterm + (PV*Scale + Offset) + Constant" +
                 "\r\n3 = Scale: ITerm = Iterm * (PV*Scale + Offset) + Constant";

               // Compares the label rather than the code, so codes above 3 ("???") also show the
               // three rows.
               if (StartActionAsString() != "None")
               {
                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Scale";
                   PrintGridRow.Cells[0].Tag = "Float";
                   PrintGridRow.Cells[2].Value = "% / ⁰C";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x13;
                   // Scale is shown with three decimals, and Offset and Constant with two here.
                   // Elsewhere the same Offset and Constant fields are shown with one decimal.
                   PrintGridRow.Cells[1].Value = Scale.ToString("F3");

                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Offset";
                   PrintGridRow.Cells[0].Tag = "Float";
                   PrintGridRow.Cells[2].Value = "%";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x14;
                   PrintGridRow.Cells[1].Value = Offset.ToString("F2");

                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Constant";
                   PrintGridRow.Cells[0].Tag = "Float";
                   PrintGridRow.Cells[2].Value = "%";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x15;
                   PrintGridRow.Cells[1].Value = Constant.ToString("F2");
               }

               return NumRowsAdded;
           }
    
    
           /// <summary>
           /// Writes the rows for both exits from RowIndex onward, blue for the first exit and
           /// purple for the second, and returns how many rows it wrote, from 2 to 8. RowIndex is a
           /// copy, so the caller's counter does not move; callers use the return value instead.
           /// Each exit always gets its Exit Method row, followed by an Abs Param, Rel Param and
           /// Next Print row as its code requires.
           /// </summary>
           int AddExitConditions(DataGridView PrintGrid, int RowIndex)
           {
               Color TextColor = Color.Blue;
               DataGridViewRow PrintGridRow;
               int NumRowsAdded = 0;

               // Same pad-by-one rule as in the other helpers: only one row is added, so RowIndex
               // must not exceed RowCount.
               if (PrintGrid.RowCount <= RowIndex)
                   PrintGrid.Rows.Add();



               TextColor = Color.Blue;
               NumRowsAdded++;
               PrintGridRow = PrintGrid.Rows[RowIndex++];
               PrintGridRow.Cells[0].Value = "Exit Method 1";
               PrintGridRow.Cells[0].Tag = "Byte";
               PrintGridRow.Cells[2].Value = "";
               PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
               PrintGridRow.Tag = (byte)0x1A;
               PrintGridRow.Cells[1].Value = ExitConditionAsString(1);
               PrintGridRow.Cells[3].ToolTipText = StringExitTip;


               // Abs Param 1 is shown only for Above PV, Below PV, Time, All Above, All Below and
               // "???", because every other named code is in this skip list. For example,
               // ExitCondition1 8 ("Time") shows it with unit Sec, and 10 ("All Above") shows it
               // with ⁰C.
               if ((ExitConditionAsString(1) == "None") ||
                   (ExitConditionAsString(1) == "Trigger") ||
                   (ExitConditionAsString(1) == "SP Up") ||
                   (ExitConditionAsString(1) == "SP Down") ||
                   (ExitConditionAsString(1) == "RampEnd") ||
                   (ExitConditionAsString(1) == "Close To SP") ||
                   (ExitConditionAsString(1) == "Far From SP"))
               {
               }
               else
               {
                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Abs Param 1";
                   PrintGridRow.Cells[0].Tag = "Float";

                   if (ExitConditionAsString(1) == "Time")
                       PrintGridRow.Cells[2].Value = "Sec";
                   else
                       PrintGridRow.Cells[2].Value = "⁰C";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x1B;
                   PrintGridRow.Cells[1].Value = ExitAbsParameter1.ToString("F1");
               }



               // Rel Param 1 is shown only for Close To SP, Far From SP, SP Up, SP Down and "???".
               // So no named code shows both parameter rows, while codes 12 and above show both.
               if ((ExitConditionAsString(1) == "None") ||
                   (ExitConditionAsString(1) == "Time") ||
                   (ExitConditionAsString(1) == "Trigger") ||
                   (ExitConditionAsString(1) == "Above PV") ||
                   (ExitConditionAsString(1) == "Below PV") ||
                   (ExitConditionAsString(1) == "RampEnd") ||
                   (ExitConditionAsString(1) == "All Above") ||
                   (ExitConditionAsString(1) == "All Below"))
               {
               }
               else
               {
                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Rel Param 1";
                   PrintGridRow.Cells[0].Tag = "Float";
                   PrintGridRow.Cells[2].Value = "⁰C";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x1C;
                   PrintGridRow.Cells[1].Value = ExitRelParameter1.ToString("F1");
               }

               // Next Print 1 follows for every code except 0. This includes Trigger and RampEnd,
               // which show no parameter row, so code 7 writes two rows in all for exit 1.
               if (ExitConditionAsString(1) != "None")
               {
                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Next Print 1";
                   PrintGridRow.Cells[0].Tag = "Byte";
                   PrintGridRow.Cells[2].Value = "";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x1D;
                   PrintGridRow.Cells[1].Value = NextPrint1.ToString();
               }


               // The second exit block repeats the first using ExitCondition2, its parameters and
               // NextPrint2, in purple.
               TextColor = Color.Purple;
               if (PrintGrid.RowCount <= RowIndex)
                   PrintGrid.Rows.Add();

               NumRowsAdded++;
               PrintGridRow = PrintGrid.Rows[RowIndex++];
               PrintGridRow.Cells[0].Value = "Exit Method 2";
               PrintGridRow.Cells[0].Tag = "Byte";
               PrintGridRow.Cells[2].Value = "";
               PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
               PrintGridRow.Tag = (byte)0x1E;
               PrintGridRow.Cells[1].Value = ExitConditionAsString(2);
               PrintGridRow.Cells[3].ToolTipText = StringExitTip;

               // Same skip lists as for the first exit, so the same codes show Abs Param 2 and Rel
               // Param 2.
               if ((ExitConditionAsString(2) == "None") ||
                   (ExitConditionAsString(2) == "Trigger") ||
                (ExitConditionAsString(2) == "SP Up") ||
                   (ExitConditionAsString(2) == "SP Down") ||
                (ExitConditionAsString(2) == "RampEnd") ||
                   (ExitConditionAsString(2) == "Close To SP") ||
                   (ExitConditionAsString(2) == "Far From SP"))
               {
               }
               else
               {
                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Abs Param 2";
                   PrintGridRow.Cells[0].Tag = "Float";

                   if (ExitConditionAsString(2) == "Time")
                       PrintGridRow.Cells[2].Value = "Sec";
                   else
                       PrintGridRow.Cells[2].Value = "⁰C";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x1F;
                   PrintGridRow.Cells[1].Value = ExitAbsParameter2.ToString("F1");
               }



               if ((ExitConditionAsString(2) == "None") ||
                   (ExitConditionAsString(2) == "Time") ||
                   (ExitConditionAsString(2) == "Trigger") ||
                   (ExitConditionAsString(2) == "Above PV") ||
                   (ExitConditionAsString(2) == "Below PV") ||
                   (ExitConditionAsString(2) == "RampEnd") ||
                   (ExitConditionAsString(2) == "All Above") ||
                   (ExitConditionAsString(2) == "All Below"))
               {
               }
               else
               {
                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Rel Param 2";
                   PrintGridRow.Cells[0].Tag = "Float";
                   PrintGridRow.Cells[2].Value = "⁰C";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x20;
                   PrintGridRow.Cells[1].Value = ExitRelParameter2.ToString("F1");
               }

               // For example, ExitCondition2 3 ("Close To SP") writes Exit Method 2, Rel Param 2
               // and Next Print 2, three rows in all.
               if (ExitConditionAsString(2) != "None")
               {
                   if (PrintGrid.RowCount <= RowIndex)
                       PrintGrid.Rows.Add();

                   NumRowsAdded++;
                   PrintGridRow = PrintGrid.Rows[RowIndex++];
                   PrintGridRow.Cells[0].Value = "Next Print 2";
                   PrintGridRow.Cells[0].Tag = "Byte";
                   PrintGridRow.Cells[2].Value = "";
                   PrintGridRow.DefaultCellStyle.ForeColor = TextColor;
                   PrintGridRow.Tag = (byte)0x21;
                   PrintGridRow.Cells[1].Value = NextPrint2.ToString();
               }



               // Scans the whole grid, not only the rows written here, and locks the fourth cell
               // of rows tagged READ_ONLY. Rows added by Rows.Add have no Tag yet and are skipped.
               // Row.Tag is unboxed straight to byte, so a row whose Tag holds any other boxed
               // type throws InvalidCastException here.
               foreach (DataGridViewRow Row in PrintGrid.Rows)
               {
                   if (Row.Tag == null)
                       continue;
                   if ((byte)Row.Tag == READ_ONLY)
                   {
                       Row.Cells[3].Style.BackColor = Color.LightGray;//set Color first
                       Row.Cells[3].ReadOnly = true;
                   }

               }



               // Callers add this count to their NumRows to get the final row count used for the
               // trim.
               return NumRowsAdded;

           }
    }
}
