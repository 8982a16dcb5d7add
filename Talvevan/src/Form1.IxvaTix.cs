/*
 * Handlers for the IxvaTix pedestal page of the main form. Each click, key press or tab change
 * forwards to the shared Pedestal model and its parts (calibration, RtoT tables, print sets,
 * protection, metrology, ATS charts), or to FlashLoader, GatewayBuilder, AnalysisService or
 * RmgClass. The form keeps only a few rules itself. Calibration buttons are enabled in Start,
 * capture, Calculate order. Commit is offered only while the enable button's caption shows
 * calibration on. The chart boxes apply a rounded value on Enter, and the RtoT chart and grid tabs
 * follow each other by zone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Talvevan.Services;

namespace Talvevan
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each handler below only forwards to a service or model object; the rules they keep come
        /// from enabled states, button captions and which grid goes with which print number.
        /// </summary>
        private void buttonRefreshMappingData_Click(object sender, EventArgs e)
        {
            // The mapping data is read again through AnalysisService on every click.
            AnalysisService.RefreshData();
        }

        private void labelSensorInputDevice_Click(object sender, EventArgs e)
        {

        }

        private void label54_Click(object sender, EventArgs e)
        {

        }

        private void dataGridView2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void label57_Click(object sender, EventArgs e)
        {

        }

        private void listBoxDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so the model box keeps its last
            // value then.
            if (listBoxDevices.SelectedItem != null)
                textBoxModelNumber.Text = listBoxDevices.SelectedItem.ToString();
        }

        private void label64_Click(object sender, EventArgs e)
        {

        }

        private void buttonSelectFlashFile_Click(object sender, EventArgs e)
        {
            // This only picks the file; flashing starts separately in button7_Click_1.
            FlashLoader.SelectFile();
        }

        private void label64_Click_1(object sender, EventArgs e)
        {

        }

        private void panel17_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// The plus/minus buttons step the chart limit in Pedestal and show the returned limit, so
        /// the box always reflects the applied value.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            textBoxPGChartMin.Text = Pedestal.LiveChartMinPlus().ToString();
        }

 
        private void button29_Click(object sender, EventArgs e)
        {
            textBoxPGChartMin.Text = Pedestal.LiveChartMinMinus().ToString();
        }

        private void button26_Click(object sender, EventArgs e)
        {
            // The maximum pair works like the minimum pair above and shows its result in
            // textBoxPGChartMax.
            textBoxPGChartMax.Text = Pedestal.LiveChartMaxPlus().ToString();
        }

        private void button27_Click(object sender, EventArgs e)
        {
            textBoxPGChartMax.Text = Pedestal.LiveChartMaxMinus().ToString();
        }

        private void button32_Click(object sender, EventArgs e)
        {
            // The time origin steps show no value in a text box; button30_Click steps the other
            // way and button31_Click zeros it.
            Pedestal.LiveChartTimeOriginPlus();
        }

        private void buttonPedestalStart_Click(object sender, EventArgs e)
        {
            // Logging starts only after Pedestal.Start, and only if the data log box is ticked at
            // the moment of the click.
            Pedestal.Start();
            if (checkBoxDataLogIxvaTix.Checked)
                Pedestal.Logging.StartLogging();
        }

        private void buttonWriteNewPedestal_Click(object sender, EventArgs e)
        {
            // This writes the live grid; the calibration grid has its own writer in
            // button51_Click_1.
            Pedestal.WriteNewLiveGrid();
        }

        private void buttonWriteEffortLimit_Click(object sender, EventArgs e)
        {
            // Only this grid writer is handed Pedestal.Device explicitly; the other WriteGrid
            // calls here take no argument.
            Pedestal.PowerDelivery.WriteGrid(Pedestal.Device);
        }

        private void buttonWritePedSources_Click(object sender, EventArgs e)
        {
            // This writes the sources grid; buttonInvokeTest_Click reads it back with RefreshGrid.
            Pedestal.Sources.WriteGrid();
        }

        private void buttonPedAtsWrite_Click(object sender, EventArgs e)
        {

        }

        private void buttonWritePrint1_Click(object sender, EventArgs e)
        {
            // Prints for ModelPid[0] are numbered 1 to 8, matching the grid suffix.
            Pedestal.ModelPid[0].PrintSet.WritePrint(dataGridViewPrint1, 1);
        }

        private void buttonPrint2_Click(object sender, EventArgs e)
        {
            // Prints 2 to 5 follow the same pattern, each grid paired with its own number.
            Pedestal.ModelPid[0].PrintSet.WritePrint(dataGridViewPrint2, 2);
        }

        private void buttonPrint3_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[0].PrintSet.WritePrint(dataGridViewPrint3, 3);
        }

        private void buttonPrint4_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[0].PrintSet.WritePrint(dataGridViewPrint4, 4);
        }

        private void buttonPrint5_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[0].PrintSet.WritePrint(dataGridViewPrint5, 5);
        }

        private void button51_Click(object sender, EventArgs e)
        {
            
        }

        private void button51_Click_1(object sender, EventArgs e)
        {
            // This writes the calibration grid; the live grid goes out through
            // buttonWriteNewPedestal_Click.
            Pedestal.WriteNewCalGrid();
        }

        private void button52_Click(object sender, EventArgs e)
        {
            // Calculate is enabled only after a high capture; Start enables the capture buttons,
            // so the order is Start, capture, then Calculate.
            Pedestal.Cal.CaptureHigh();
            buttonCalculate.Enabled = true;
            buttonCalculate2.Enabled = true;
        }

        private void buttonStartSeqCal_Click(object sender, EventArgs e)
        {
            // This starts auto-learn of the RtoT table; buttonVerifyTable_Click ends it with
            // StopAutoLearn.
            Pedestal.RtoT.StartAutoLearn();
        }

        private void button52_Click_1(object sender, EventArgs e)
        {
            Pedestal.Cal.Start();
            // The capture buttons become usable only here. button53_Click stops calibration
            // without disabling them again.
            buttonCaptureHigh.Enabled = true;
            buttonCaptureLow.Enabled = true;
        }

        private void button53_Click(object sender, EventArgs e)
        {
            Pedestal.Cal.Stop();
        }

        private void buttonCaptureLow_Click(object sender, EventArgs e)
        {
            // A low capture does not enable Calculate; only the high capture in button52_Click
            // does.
            Pedestal.Cal.CaptureLow();
        }

        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            // Calculate takes 1 or 2 and pairs with CommitCal(0) or CommitCal(1).
            Pedestal.Cal.Calculate(1);
            // The caption "Disable Calibration" means calibration is enabled; Commit is offered
            // only then. Changing the caption text breaks this check.
            if (buttonEnableCalibration.Text == "Disable Calibration") buttonCommitCal.Enabled = true;
        }

        private void buttonCommitCal_Click(object sender, EventArgs e)
        {
            // This commits zone 0, the result that Calculate(1) produced.
            Pedestal.CommitCal(0);
        }

        private void buttonSaveRtoTToFile_Click(object sender, EventArgs e)
        {
            // The RtoT table is saved here and restored by buttonLoadRtoTfromFile_Click.
            Pedestal.RtoT.SaveToFile();
        }

        private void buttonLoadRtoTfromFile_Click(object sender, EventArgs e)
        {
            Pedestal.RtoT.LoadFromFile();
        }

        private void button52_Click_2(object sender, EventArgs e)
        {
            // This resets the zone 0 live chart, as buttonResetRtoT2_Click does.
            Pedestal.RtoT.Zone[0].LiveChartReset();
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {

        }

        private void button7_Click_1(object sender, EventArgs e)
        {
            // Flashing runs here, apart from the file choice made in buttonSelectFlashFile_Click.
            FlashLoader.DoFlashload();
        }

        private void button55_Click(object sender, EventArgs e)
        {

        }

        private void dataGridViewPrint6_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void buttonWritePrint6_Click(object sender, EventArgs e)
        {
            // Prints 6 to 8 continue the ModelPid[0] set after prints 1 to 5.
            Pedestal.ModelPid[0].PrintSet.WritePrint(dataGridViewPrint6, 6);
        }

        private void buttonWritePrint7_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[0].PrintSet.WritePrint(dataGridViewPrint7, 7);
        }

        private void buttonWritePrint8_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[0].PrintSet.WritePrint(dataGridViewPrint8, 8);
        }

        private void buttonLoadGatewayCSV_Click(object sender, EventArgs e)
        {
            // The gateway CSV is loaded through GatewayBuilder, apart from the Pedestal model.
            GatewayBuilder.LoadCsvFile();
        }

        private void button106_Click(object sender, EventArgs e)
        {
            // This starts Pedestal without the data log check that buttonPedestalStart_Click
            // applies.
            Pedestal.Start();
        }

        private void buttonAllZonesMaxPlus_Click(object sender, EventArgs e)
        {
            // The all-zones chart limits step without showing a value, unlike the single-chart
            // buttons that fill a text box.
            Pedestal.AllZonesGui.LiveChartMaxPlus();
        }

        private void buttonAllZonesMaxMinus_Click(object sender, EventArgs e)
        {
            Pedestal.AllZonesGui.LiveChartMaxMinus();
        }

        private void buttonAllZonesMinPlus_Click(object sender, EventArgs e)
        {
            Pedestal.AllZonesGui.LiveChartMinPlus();
        }

        private void buttonAllZonesMinMinus_Click(object sender, EventArgs e)
        {
            Pedestal.AllZonesGui.LiveChartMinMinus();
        }

        private void button31_Click(object sender, EventArgs e)
        {
            Pedestal.ZeroChartOrigin();
        }

        private void button30_Click(object sender, EventArgs e)
        {
            Pedestal.LiveChartTimeOriginMinus();
        }

        private void button114_Click(object sender, EventArgs e)
        {
            // This writes the setpoint scaling grid.
            Pedestal.SpScaling.WriteGrid();
        }

        private void button109_Click(object sender, EventArgs e)
        {
            // This switches control to two wire. ModelPidClass shows that sensor as Two Wire
            // through ControlSensorAsString.
            Pedestal.SetControlToTwoWire();
        }

        private void buttonVerifyTable_Click(object sender, EventArgs e)
        {
            Pedestal.RtoT.StopAutoLearn();
        }

        private void buttonSaveAllPrints_Click(object sender, EventArgs e)
        {
            // All prints of ModelPid[0] are saved at once; the load button below reads them back.
            Pedestal.ModelPid[0].PrintSet.SaveToFile();
        }

        private void buttonLoadAllPrints_Click(object sender, EventArgs e)
        {
            // The prints are sent to the device only when the load reports success.
            if (Pedestal.ModelPid[0].PrintSet.LoadFromFile())
            {
                // This sends the whole loaded set, not one print at a time as the numbered print
                // buttons do.
                Pedestal.ModelPid[0].PrintSet.WriteAllPrintsToDevice();

            }
        }

        private void buttonWriteNewProtection_Click(object sender, EventArgs e)
        {
            // This writes the Faults object; the Protection object has its own WriteChanges on
            // other buttons.
            Pedestal.Faults.WriteChanges();
        }

        private void buttonEnableCalibration_Click(object sender, EventArgs e)
        {
            // The caption is the toggle state that the Calculate handlers read, so it must flip
            // together with ToggleCalEnable on every click.
            if (buttonEnableCalibration.Text == "Enable Calibration")
                buttonEnableCalibration.Text = "Disable Calibration";
            else
                buttonEnableCalibration.Text = "Enable Calibration";
            Pedestal.ToggleCalEnable();
        }

        private void button107_Click(object sender, EventArgs e)
        {
            // This moves the legacy calibration through Pedestal.
            Pedestal.TransferLegacyCal();
        }

        private void button116_Click(object sender, EventArgs e)
        {
        }

        private void textBoxIxvaTixZone_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxPGChartMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            // (char)13 is Enter. An empty box leaves Enter unhandled; text that fails to parse
            // swallows Enter and changes nothing.
            if (e.KeyChar == (char)13)
            {
                if (textBoxPGChartMax.Text != "")
                {
                    double InputValue;
                    if (double.TryParse(textBoxPGChartMax.Text, out InputValue))
                    {
                        // The limit is rounded to one decimal, e.g. 12.34 becomes 12.3.
                        InputValue = Math.Round(InputValue, 1);
                        Pedestal.MonitorChartSetMaxValue(InputValue);
                    }
                    // Setting Handled also keeps the Enter press from reaching the box once it
                    // holds text.
                    e.Handled = true;
                }
            }
            // Letters are blocked, so only digits, sign, separators and control keys reach the
            // box.
            if (char.IsLetter(e.KeyChar)) e.Handled = true;
        }

        /// <summary>
        /// The minimum box follows the same Enter and letter rules as the maximum box and sets the
        /// chart minimum.
        /// </summary>
        private void textBoxPGChartMmin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                if (textBoxPGChartMin.Text != "")
                {
                    double InputValue;
                    // double.TryParse reads the text with the current culture's number separators.
                    if (double.TryParse(textBoxPGChartMin.Text, out InputValue))
                    {
                        InputValue = Math.Round(InputValue, 1);
                        Pedestal.MonitorChartSetMinValue(InputValue);
                    }
                    e.Handled = true;
                }
            }
            if (char.IsLetter(e.KeyChar)) e.Handled = true;
        }

        private void textBoxPGChartTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                // As in the number boxes, an empty box leaves Enter unhandled.
                if (textBoxPGChartTime.Text != "")
                {
                    DateTime InputValue;
                    // TryParse uses the current culture. Because letters are blocked, month names
                    // and AM/PM cannot be typed, so the time must be in a numeric form.
                    if (DateTime.TryParse(textBoxPGChartTime.Text, out InputValue))
                    {
                        // The parsed time becomes the chart's minimum time, the same origin that
                        // the time step buttons move.
                        Pedestal.MonitorChartSetMinTime(InputValue);
                    }
                    e.Handled = true;
                }
            }
            if (char.IsLetter(e.KeyChar)) e.Handled = true;
        }

        public void DrawIxvaTixConnections(object sender, PaintEventArgs e)
        {
        }

        public void UpdateIxvaTixSources()
        {
        }

        /// <summary>
        /// Draws from the left edge of the picture, at 80% of its height, to the top centre of the
        /// sensor. Example: Top 100, Height 50 gives y1 = 140; sensor Left 200, Width 40 gives x2 =
        /// 220.
        /// </summary>
        private void DrawIxvaTixConnection(Graphics Graphic, PictureBox IxvaTixPicture, PictureBox Heater, PictureBox RmSensor)
        {
            Pen arrowPen = new Pen(Color.Blue, 3);
            int x1 = IxvaTixPicture.Left;
            // The 80% offset is cast to int, which drops any fraction: height 47 gives 37.6, so
            // 37.
            int y1 = IxvaTixPicture.Top + (int)(IxvaTixPicture.Height * 0.8f);
            // Width / 2 is integer division, so an odd width rounds down: width 41 gives 20.
            int x2 = RmSensor.Left + RmSensor.Width / 2;
            int y2 = RmSensor.Top;
            Point Start = new Point(x1, y1);
            Point End = new Point(x2, y2);
            // Antialiasing has to be set before DrawLine to affect this line.
            Graphic.SmoothingMode = SmoothingMode.AntiAlias;
            Graphic.DrawLine(arrowPen, Start, End);
        }

        private void buttonAtsChartIncMax_Click(object sender, EventArgs e)
        {
            // The ATS chart steps show no value here; each Inc, Dec and Zero button calls the
            // matching Ats method.
            Pedestal.Ats.ChartIncMax();
        }

        private void buttonAtsChartDecMax_Click(object sender, EventArgs e)
        {
            Pedestal.Ats.ChartDecMax();
        }

        private void buttonAtsChartIncMin_Click(object sender, EventArgs e)
        {
            Pedestal.Ats.ChartIncMin();
        }

        private void buttonAtsChartDecMin_Click(object sender, EventArgs e)
        {
            Pedestal.Ats.ChartDecMin();
        }

        private void buttonAtsChartIncTime_Click(object sender, EventArgs e)
        {
            Pedestal.Ats.ChartIncTime();
        }

        private void buttonAtsChartDecTime_Click(object sender, EventArgs e)
        {
            Pedestal.Ats.ChartDecTime();
        }

        private void buttonAtsChartZeroTime_Click(object sender, EventArgs e)
        {
            Pedestal.Ats.ChartZeroTime();
        }

        private void buttonCalculate2_Click(object sender, EventArgs e)
        {
            // Calculate(2) enables buttonCommitCal2, which commits zone 1. The caption test
            // matches the one in buttonCalculate_Click.
            Pedestal.Cal.Calculate(2);
            if (buttonEnableCalibration.Text == "Disable Calibration") buttonCommitCal2.Enabled = true;
        }

        private void buttonRtoTWrite_Click(object sender, EventArgs e)
        {
            // button25_Click makes the same RtoT WriteGrid call.
            Pedestal.RtoT.WriteGrid();
        }

        private void button25_Click(object sender, EventArgs e)
        {
            Pedestal.RtoT.WriteGrid();
        }

        private void buttonWriteAutoCal_Click(object sender, EventArgs e)
        {
            // This writes the TCR metrics grid for zone 0 only; buttonWriteTcr_Click writes the
            // RtoT TCR grid.
            Pedestal.RtoT.Zone[0].WriteTcrMetricsGrid();
        }

        private void buttonNewCurveInner_Click(object sender, EventArgs e)
        {
            // The Inner button acts on Zone[0] and the Outer button on Zone[1], the same pairing
            // the tab sync uses for the inner and outer pages.
            Pedestal.RtoT.Zone[0].NewCurve();
        }

        private void buttonNewCurveOuter_Click(object sender, EventArgs e)
        {
            Pedestal.RtoT.Zone[1].NewCurve();
        }

        /// <summary>
        /// The chart tabs and the grid tabs are kept on the same zone. Each handler switches the
        /// other control only when it shows the opposite zone. The other handler then finds both in
        /// step and stops, so the two never bounce back and forth.
        /// </summary>
        private void tabControlRtoTCharts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pages are looked up by name. A renamed page returns null here, and the sync then
            // silently does nothing.
            if (tabControlRtoTCharts.SelectedTab == tabControlRtoTCharts.TabPages["tabPageLiveDataInner"])
            {
                if (tabControlRtoTGrid.SelectedTab == tabControlRtoTGrid.TabPages["tabOuterCurveGrid"])
                {
                    tabControlRtoTGrid.SelectedTab = tabControlRtoTGrid.TabPages["tabInnerCurveGrid"];
                }
            }
            else if (tabControlRtoTCharts.SelectedTab == tabControlRtoTCharts.TabPages["tabPageLiveDataOuter"])
            {
                if (tabControlRtoTGrid.SelectedTab == tabControlRtoTGrid.TabPages["tabInnerCurveGrid"])
                {
                    tabControlRtoTGrid.SelectedTab = tabControlRtoTGrid.TabPages["tabOuterCurveGrid"];
                }
            }
        }

        private void tabControlRtoTGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlRtoTGrid.SelectedTab == tabControlRtoTGrid.TabPages["tabOuterCurveGrid"])
            {
                if (tabControlRtoTCharts.SelectedTab == tabControlRtoTCharts.TabPages["tabPageLiveDataInner"])
                {
                    tabControlRtoTCharts.SelectedTab = tabControlRtoTCharts.TabPages["tabPageLiveDataOuter"];
                }
            }
            else if (tabControlRtoTGrid.SelectedTab == tabControlRtoTGrid.TabPages["tabInnerCurveGrid"])
            {
                if (tabControlRtoTCharts.SelectedTab == tabControlRtoTCharts.TabPages["tabPageLiveDataOuter"])
                {
                    tabControlRtoTCharts.SelectedTab = tabControlRtoTCharts.TabPages["tabPageLiveDataInner"];
                }
            }
        }

        private void button33_Click(object sender, EventArgs e)
        {
            // Prints for ModelPid[1] are numbered 9 to 16, that is 8 plus the grid suffix, e.g.
            // dataGridViewPrint2_3 writes print 11.
            Pedestal.ModelPid[1].PrintSet.WritePrint(dataGridViewPrint2_1, 9);
        }

        private void button44_Click(object sender, EventArgs e)
        {
            // Prints 10 to 16 continue the offset of 8 set in button33_Click.
            Pedestal.ModelPid[1].PrintSet.WritePrint(dataGridViewPrint2_2, 10);
        }

        private void button35_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[1].PrintSet.WritePrint(dataGridViewPrint2_3, 11);
        }

        private void button34_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[1].PrintSet.WritePrint(dataGridViewPrint2_4, 12);
        }

        private void button116_Click_1(object sender, EventArgs e)
        {
            Pedestal.ModelPid[1].PrintSet.WritePrint(dataGridViewPrint2_5, 13);
        }

        private void button117_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[1].PrintSet.WritePrint(dataGridViewPrint2_6, 14);
        }

        private void button118_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[1].PrintSet.WritePrint(dataGridViewPrint2_7, 15);
        }

        private void button119_Click(object sender, EventArgs e)
        {
            Pedestal.ModelPid[1].PrintSet.WritePrint(dataGridViewPrint2_8, 16);
        }

        private void tabProtection_Click(object sender, EventArgs e)
        {

        }

        private void buttonCalInstructions_Click(object sender, EventArgs e)
        {
            // A new modeless form opens on every click, so repeated clicks open several copies.
            CalInstructionForm CalInstructions = new CalInstructionForm();
            CalInstructions.Show();
            // Left is set after Show so the form's start position cannot move it back.
            CalInstructions.Left = 800;
        }

        private void buttonCommitCal2_Click(object sender, EventArgs e)
        {
            // Zone 1 here is the one computed by Calculate(2).
            Pedestal.CommitCal(1);
        }

        private void buttonWriteTcr_Click(object sender, EventArgs e)
        {
            // This writes the RtoT TCR grid; the per-zone TCR metrics grid is written by
            // buttonWriteAutoCal_Click.
            Pedestal.RtoT.WriteTcrGrid();
        }

        private void treeViewDevices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            
        }

        private void buttonResetRtoT2_Click(object sender, EventArgs e)
        {
            // This resets zone 0, and its _1 twin below resets zone 1.
            Pedestal.RtoT.Zone[0].LiveChartReset();
        }

        private void buttonResetRtoT2_Click_1(object sender, EventArgs e)
        {
            Pedestal.RtoT.Zone[1].LiveChartReset();
        }

        private void buttonWriteProtection_Click(object sender, EventArgs e)
        {
            // button130_Click makes the same Protection write. button131_Click and
            // button52_Click_3 clear the pending changes instead.
            Pedestal.Protection.WriteChanges();
        }

        private void button120_Click(object sender, EventArgs e)
        {
            // Pedestal faults are cleared from three buttons: button120, button129 and button133.
            Pedestal.ClearFaults();
        }

        private void button121_Click(object sender, EventArgs e)
        {
            // This saves the auto-cal grid through RtoT.
            Pedestal.RtoT.SaveAutoCalGrid();
        }

        private void buttonInvokeTest_Click(object sender, EventArgs e)
        {
            Pedestal.Sources.RefreshGrid();
        }

        private void button130_Click(object sender, EventArgs e)
        {
            Pedestal.Protection.WriteChanges();
        }

        private void button129_Click(object sender, EventArgs e)
        {
            Pedestal.ClearFaults();
        }

        private void button131_Click(object sender, EventArgs e)
        {
            Pedestal.Protection.ClearChanges();
        }

        private void button52_Click_3(object sender, EventArgs e)
        {
            Pedestal.Protection.ClearChanges();
        }

        private void button132_Click(object sender, EventArgs e)
        {
            // This opens the fault log view through Protection.
            Pedestal.Protection.ViewFaultLog();
        }

        private void buttonRefreshFlashTree_Click(object sender, EventArgs e)
        {
            // The flash tree is rebuilt through FlashLoader.
            FlashLoader.RefreshTree();
        }

        private void button133_Click(object sender, EventArgs e)
        {
            Pedestal.ClearFaults();
        }

        private void buttonWriteAutoCal_Click_1(object sender, EventArgs e)
        {
            // This writes the R_Ro grid for zone 0; buttonWriteAutoCalOuter_Click does the same
            // for zone 1.
            Pedestal.RtoT.Zone[0].WriteR_RoGrid();
        }

        private void buttonWriteAutoCalOuter_Click(object sender, EventArgs e)
        {
            Pedestal.RtoT.Zone[1].WriteR_RoGrid();
        }

        private void buttonMetrologyWriteChanges_Click(object sender, EventArgs e)
        {
            // This writes the Metrology changes. The buttons below step its chart as the ATS chart
            // buttons do.
            Pedestal.Metrology.WriteChanges();
        }

        private void button122_Click(object sender, EventArgs e)
        {
            Pedestal.Metrology.ChartIncMax();
        }

        private void button123_Click(object sender, EventArgs e)
        {
            Pedestal.Metrology.ChartDecMax();
        }

        private void button124_Click(object sender, EventArgs e)
        {
            Pedestal.Metrology.ChartIncMin();
        }

        private void button125_Click(object sender, EventArgs e)
        {
            Pedestal.Metrology.ChartDecMin();
        }

        private void button128_Click(object sender, EventArgs e)
        {
            Pedestal.Metrology.ChartIncTime();
        }

        private void button126_Click(object sender, EventArgs e)
        {
            Pedestal.Metrology.ChartDecTime();
        }

        private void button127_Click(object sender, EventArgs e)
        {
            Pedestal.Metrology.ChartZeroTime();
        }

        private void buttonClearRmgFaults_Click(object sender, EventArgs e)
        {
            // Rmg faults are cleared through RmgClass, apart from Pedestal.ClearFaults.
            RmgClass.ClearFaults();
        }
    }
}
