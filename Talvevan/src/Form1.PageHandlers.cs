/*
 * Handles the main form's page changes, button clicks, grid validation and key presses, and most
 * handlers forward to a helper object held on the form, such as LiveChart, LineHeaters,
 * LineHeatSetup, AssemblyBuilder, OnLineEditor, AnalysisService or ProbeCalibration. Switching
 * tabs is the main entry point: the selected index is matched against page keys, and the matching
 * page's helper is loaded with devices from Devices, filtered to those that report a model number
 * and picked by Type. Devices are also found by zone and bus name through DiscoveryService,
 * through the Tag of the selected devices-tree node, or by model number text. Reads and writes
 * built here are queued on TransactionManager as Transaction objects, and replies come back
 * through the callback set on each transaction. The on-line edit grid's Tag carries the
 * ParameterInspectorService from the parameter selection that creates it to the write button that
 * uses it.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading; 
using System.Windows.Forms;
using System.IO.Ports;
using System.Drawing;
using System.Drawing.Drawing2D;

using EcMasterDotNet;

using Talvevan.MelreNor.Watbus.Connection;

using System.Resources;
using System.Net.NetworkInformation;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan
{
  public partial class Form1 : Form
  {

		/// <summary>
		/// Runs on every page change. Each block compares the new index with one page found by key,
		/// so only that page's loading work runs. The exception is the probe-calibration block at
		/// the end, whose else branch stops calibration on every other page. Leaving the
		/// calibration page therefore stops it, and returning looks up the zone 16 device again
		/// before restarting.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{

			int selectedMenu = tabControl1.TabPages.IndexOfKey("tabPageSettings");

			if (tabControl1.SelectedIndex == selectedMenu)
			{
								
			}

			selectedMenu = tabControl1.TabPages.IndexOfKey("tabPageLiveWatch");

			if (tabControl1.SelectedIndex == selectedMenu)
			{
				
			}

			selectedMenu = tabControl1.TabPages.IndexOfKey("tabPageOffLineEdit");

			if (tabControl1.SelectedIndex == selectedMenu)
			{
				// The parameter tree is reloaded on each visit to the off-line edit page.
				ParamChooser.LoadThisTreeView(treeViewParameters); 
			}

			selectedMenu = tabControl1.TabPages.IndexOfKey("tabPageAssemblies");

			if (tabControl1.SelectedIndex == selectedMenu)
			{
				AssemblyBuilder.BuildDeviceChooser();
			}
			

			selectedMenu = tabControl1.TabPages.IndexOfKey("tabPageIoMap");

			if (tabControl1.SelectedIndex == selectedMenu)
			{
				// Only devices with both DeviceInfo and a model number are considered. Each RMZ
				// found reconfigures AnalysisService and reloads its parameter set, so with
				// several RMZ devices the last one in Devices is the one left configured.
				foreach( DeviceClass d in Devices)
				{
					DeviceClass device = d;

					if (device.DeviceInfo == null) continue;
					if (device.DeviceInfo.ModelNumber == null ) continue;

					// Configure for the RMZ as a source
					if ( device.Type == "RMZ" )
					{
						textBoxRMZFound.Text = device.DeviceInfo.ModelNumber;

						// The name shown in the text box, the device and the transaction manager
						// are all assigned before LoadOnLineParameterSet is called.
						AnalysisService.DeviceName = textBoxRMZFound.Text;
						AnalysisService.RmzDevice = device;
						AnalysisService.TransManagerRef = TransactionManager;
						AnalysisService.LoadOnLineParameterSet();

					}
						
				}
			}


			selectedMenu = tabControl1.TabPages.IndexOfKey("tabPageLineHeatConfig");

			if (tabControl1.SelectedIndex == selectedMenu)
			{
				// Loading stays true while the device list and the selection are filled in, and is
				// cleared at the end of this block.
				LineHeatConfig.Loading = true; 

				DeviceClass rmzDevice = null;
				DeviceClass rmgDevice = null; 

				// Every RMZ and RMG device with a model number is added to both AvailableDevices
				// and the combo box on each visit. rmzDevice and rmgDevice keep the last device of
				// each type.
				foreach (DeviceClass d in Devices)
				{
					DeviceClass device = d;

					if (device.DeviceInfo == null) continue;
					if (device.DeviceInfo.ModelNumber == null) continue;

					if ( device.Type == "RMZ" )
					{
						LineHeatConfig.AvailableDevices.Add(device);
						LineHeatConfig.DeviceComboBox.Items.Add(device.DeviceInfo.ModelNumber );

						rmzDevice = device;
					}
						
					if ( device.Type == "RMG" )
					{
						LineHeatConfig.AvailableDevices.Add(device);
						LineHeatConfig.DeviceComboBox.Items.Add(device.DeviceInfo.ModelNumber);

						rmgDevice = device;
					}

				}

				// A device is chosen only when none is set yet, and an RMZ is preferred over an
				// RMG. An RMZ loads with 40 and an RMG with 4, and the combo text is filled in
				// only when it is empty. Example: one RMG and no RMZ gives Device set to that RMG
				// and Load(4).
				if (LineHeatConfig.Device == null)
				{
					if (rmzDevice != null)
					{
						LineHeatConfig.Device = rmzDevice;
						LineHeatConfig.Load(40);

						if (LineHeatConfig.DeviceComboBox.Text == "")
							LineHeatConfig.DeviceComboBox.Text = rmzDevice.DeviceInfo.ModelNumber;
					}
					else if (rmgDevice != null)
					{
						LineHeatConfig.Device = rmgDevice;
						LineHeatConfig.Load(4);


						if (LineHeatConfig.DeviceComboBox.Text == "")
							LineHeatConfig.DeviceComboBox.Text = rmgDevice.DeviceInfo.ModelNumber;
					}
				}




				LineHeatConfig.Loading = false; 
			}


			selectedMenu = tabControl1.TabPages.IndexOfKey("tabPageOnLineEdit");

			if (tabControl1.SelectedIndex == selectedMenu)
			{
				OnLineEditor.LoadThisTreeView();
			}

			selectedMenu = tabControl1.TabPages.IndexOfKey("tabPageProbeCalibration");

			if (tabControl1.SelectedIndex == selectedMenu)
			{
				// Calibration uses the device registered at zone 16 on the WatbusUSB bus, looked
				// up again on each visit so a device found after a rescan is picked up.
				ProbeCalibration.MyDevice = DiscoveryService.FindDeviceByZone(16, "WatbusUSB");
				ProbeCalibration.Start();
			}
			else
			{
				ProbeCalibration.Stop();
			}

		}

		private void dataGridView1_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
		{

		}

		private void chartOpticalDecayTime_Click(object sender, EventArgs e)
		{

		}

		private void buttonStoreCalTable_Click(object sender, EventArgs e)
		{
			ProbeCalibration.WriteTablesToDevice();
		}

		private void buttonRestoreModel_Click(object sender, EventArgs e)
		{
			if (treeViewDevices.SelectedNode == null) return;
			// The selected devices-tree node's Tag must hold a DeviceClass, and the fixed model
			// string is written to that device as is.
			DeviceClass device = (DeviceClass)treeViewDevices.SelectedNode.Tag; 

			device.SetModelNumber("RMZ4-1604-AABH"); 

		}

		private void dataGridViewAnalysis_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void buttonSelectParam_Click(object sender, EventArgs e)
		{
			// Opens a non-modal selector. When a parameter is picked, the form calls back into
			// BuildParameterSelector with the chosen parameter, device type and device.
			new ParamSelectorForm(Devices)
			{
				ParameterWasSelected = BuildParameterSelector
			}
			.Show(); 
		}

		private void buttonWriteToParamSet_Click(object sender, EventArgs e)
		{
			// A parameter must have been selected first, or there is nothing to write with.
			ParameterInspectorService service = (ParameterInspectorService)dataGridOnLineEdit.Tag;
			// The Tag is set only by BuildParameterSelector, so writes go through the service that
			// last built the grid.
			if (service == null) return;

			service.WriteChangedValues();
		}

		private void buttonSelectParam_Click_1(object sender, EventArgs e)
		{

		}

		private void buttonSpecialPID_Click(object sender, EventArgs e)
		{

		}

		private void buttonReadAssembly_Click(object sender, EventArgs e)
		{
			AssemblyBuilder.ReadAllFromDevice();
		}

		private void buttonRefreshAssemblyValues_Click(object sender, EventArgs e)
		{
			// Values are refreshed for assembly 1 and then assembly 2, the same pair the accept,
			// write and write-value buttons below use in that order.
			AssemblyBuilder.ReadValuesFromDevice(1);
			AssemblyBuilder.ReadValuesFromDevice(2);
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (ParamChooser.Tree.SelectedNode == null) return;

			ParameterClass param = (ParameterClass)ParamChooser.Tree.SelectedNode.Tag;

			// Only nodes two levels below the top of the tree are treated as parameters: the
			// grandparent's Text gives the device type and its Tag the device. Selecting a higher
			// node does nothing here, and a node with a null Tag reaches BuildParameterSelector as
			// null and is dropped there.
			if ( ParamChooser.Tree.SelectedNode.Parent != null && ParamChooser.Tree.SelectedNode.Parent.Parent != null ) 
			{
				string deviceType = ParamChooser.Tree.SelectedNode.Parent.Parent.Text;
				DeviceClass device = (DeviceClass)ParamChooser.Tree.SelectedNode.Parent.Parent.Tag;

				BuildParameterSelector(null, param, deviceType, device); 
			}
		}

		/// <summary>
		/// Shared by the tree selection above and the parameter selector form, and only Param is
		/// read. It needs at least two parameter tabs because it takes the parameter set from the
		/// second tab, TabPages[1]. A new ParameterInspectorService is built on every call and
		/// stored in the grid's Tag, replacing any earlier one, so the write button acts on the
		/// most recently chosen class and member.
		/// </summary>
		private void BuildParameterSelector(  ParamSelectorForm SelectForm, ParameterClass Param, string DeviceType, DeviceClass Device)
		{
			if ( ParameterTabs.MyTabs.TabCount < 2) return;
			if ( Param == null ) return;

			ParameterInspectorService service = new ParameterInspectorService();

			// Retreive the selected parameterSet for this device
			ParameterTabControlClass tabControl = (ParameterTabControlClass)ParameterTabs.MyTabs.TabPages[1];

			service.Class = Param.Class;
			service.Member = Param.Member;
			service.Grid = dataGridOnLineEdit;					
			service.ParameterSet = tabControl.MyParameterSet; 
					
			dataGridOnLineEdit.Tag = service; 
				
			// Messages from the service go to the shared action queue and to the message console
			// list box.
			service.ActionMessages = ActionMessageQueue;
			service.listboxMessageOutput = listBoxMessageConsole;

			service.BuildGrid(); 
		}

		private void buttonSelectLiveWatch_Click(object sender, EventArgs e)
		{
			new ParamSelectorForm(Devices)
			{
				// Left and Top place the window, and each chosen parameter is added to the live
				// chart as a new point through AddToLiveWatch.
				ParameterWasSelected = AddToLiveWatch,
				Left = 330,
				Top = 180
			}
			.Show();
		}

		private void AddToLiveWatch(ParamSelectorForm Sender, ParameterClass Param, string DeviceType, DeviceClass Device)
		{
			LiveChart.AddNewPoint(Param, DeviceType, Device); 
		}

		private void dataGridViewLiveWatch_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Column 3 holds the instance number and accepts only whole numbers from 0 to 48;
			// anything else cancels the edit and keeps the cell in edit mode. Example: "48"
			// passes, "49" fails the range test, and "-1", "300" or "abc" fail byte.TryParse.
			int colInstance = 3;

			if ((e.ColumnIndex == colInstance))
			{
				byte val;
				if ( byte.TryParse(e.FormattedValue.ToString(), out val))
				{
					if ( val > 48)
					e.Cancel = true; 

				}
				else
					e.Cancel = true;
				
			}

		}


		private void buttonRemove_Click(object sender, EventArgs e)
		{
			LiveChart.RemoveSelected(); 
		}

		private void button6_Click_1(object sender, EventArgs e)
		{
			// The button's own text holds the run state, and "Start" means stopped. Starting runs
			// the chart before logging, stopping ends the chart and then the log, and the colour
			// and text are swapped to show the next action.
			if (button6.Text == "Start")
			{
				// Start up the chart and start a log
				LiveChart.Start();
				LoggingService.StartLogging();
				button6.BackColor = Color.Red;
				button6.Text = "Stop";

			}
			else
			{
				LiveChart.Stop();
				
				LoggingService.StopLogging();
				button6.BackColor = Color.LightGreen;
				button6.Text = "Start";
			}
		}

		private void buttonChangeModelNumber_Click(object sender, EventArgs e)
		{
			// The list box shows model numbers, so the device is found by comparing each
			// DeviceInfo.ModelNumber with the selected text. The first match gets the trimmed new
			// model number, and the method returns.
			if (listBoxDevices.SelectedIndex == -1) return;

			foreach (DeviceClass d in Devices)
			{
				if (d.DeviceInfo.ModelNumber == listBoxDevices.SelectedItem.ToString())
				{
					// Found it!
					string val = textBoxModelNumber.Text.Trim();

					d.SetModelNumber(val);

					return;
				}
			}

			textBoxModelNumber.Text = "Device Mismatch"; // Couldn't find it.
		}

		private void buttonFullDefaults_Click(object sender, EventArgs e)
		{
			if (treeViewDevices.SelectedNode == null) return;

			// FullDefaults acts only on the device behind the selected devices-tree node, unlike
			// the menu item further down that defaults every device.
			DeviceClass d = (DeviceClass)treeViewDevices.SelectedNode.Tag;
			d.FullDefaults(); 
		}

		private void toolStripMenuItemWriteSetParameter_Click(object sender, EventArgs e)
		{
				
		}

		private void buttonRunCompare_Click(object sender, EventArgs e)
		{
			// The check box decides whether read-only parameters are included in the comparison.
			bool roParams = checkBoxCompareReadOnly.Checked;
			CompareService.Compare(roParams); 
			
		}

		private void button10_Click(object sender, EventArgs e)
		{
			CompareService.CreateDocumention();
		}

		private void tabControlSetup_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void comboBoxParamDevice_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void contextMeuStripWriteGrid_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}


		private void btnWriteNewLiveValue_Click(object sender, EventArgs e)
		{
			LiveChart.WriteNewColumnValues(); 
		}


		private void buttonCommitTables_Click(object sender, EventArgs e)
		{
			ProbeCalibration.SaveTables(); 
		}

		private void buttonSetThermistor_Click(object sender, EventArgs e)
		{
					// Builds a ReadClass request for address 1, instance 1, class 4, member 1. The
					// answer arrives later through ThermistorResponse rather than being returned
					// here.
					Transaction trans = new Transaction();

					trans.Command = "ReadClass";
					trans.Address = 1;
					trans.Instance = 1;
					trans.Class = 4;
					trans.Member = 1;

					trans.ReadCallback = ThermistorResponse;

					// Nothing is sent when no device is registered at zone 1 on WatbusUSB.
					DeviceClass d = DiscoveryService.FindDeviceByZone(1, "WatbusUSB"); 
					if (d == null) return;

					// The EtherCAT device and its fixed address are filled in only when the device
					// has one, and the first Watbus connection is used when any exist. The
					// transaction therefore carries whichever routes the device has before it is
					// queued.
					trans.EcatDevice = d.EtherCATDevice;
					if (trans.EcatDevice != null)
						trans.EcatAddress = d.EtherCATDevice.FixedAddress;

					trans.WatbusDevice = d.WatbusDevice;
					if (d.WatbusConnections.Count > 0)
						trans.Connection = d.WatbusConnections[0];

					TransactionManager.QueueRequest(trans); 
		}

		private void ThermistorResponse(Transaction Trans)
		{
			// Reads the float values at points 36, 37 and 38 of the returned class into strings.
			// PointsList must hold at least 39 entries, or the indexing throws.
			string A = Trans.PointsList[36].FloatValue.ToString(); 
			string B = Trans.PointsList[37].FloatValue.ToString();
			string C = Trans.PointsList[38].FloatValue.ToString(); 


		}
		private void buttonWriteABC_Click(object sender, EventArgs e)
		{
					Transaction trans = new Transaction();

					// Writes one float to member 41 of class 4, instance 1, on address 3, using a
					// fixed constant as the value.
					trans.Command = "WriteSingle";
					trans.Address = 3;
					trans.Instance = 1;
					trans.Class = 4;
					trans.Member = 41;

					// The write reply goes to ThermistorWriteResponse through ReadCallback, the
					// same callback field the read above uses.
					trans.ReadCallback = ThermistorWriteResponse;

					trans.DataType = "Float";
					trans.FloatValue = (float)1.0032317E-7; 

					// As with zone 1 above, nothing is sent without a device at zone 3 on WatbusUSB.
					DeviceClass d = DiscoveryService.FindDeviceByZone(3, "WatbusUSB");
					if (d == null) return;

					trans.EcatDevice = d.EtherCATDevice;
					if (trans.EcatDevice != null)
						trans.EcatAddress = d.EtherCATDevice.FixedAddress;

					trans.WatbusDevice = d.WatbusDevice;
					if (d.WatbusConnections.Count > 0)
						trans.Connection = d.WatbusConnections[0];

					TransactionManager.QueueRequest(trans);
		}



		private void ThermistorWriteResponse(Transaction Trans)
		{

		}


		private void buttonLineHeatStart_Click(object sender, EventArgs e)
		{
			// LineHeaters is started before LineHeatSetup.
			LineHeaters.Start();
			LineHeatSetup.Start(); 
		}

		private void buttonChartZeroTime_Click(object sender, EventArgs e)
		{
			LineHeaters.ChartTimeZero(); 
		}

		private void buttonTrimPast_Click(object sender, EventArgs e)
		{
			LineHeaters.ChartTimeShiftUp(); 
		}

		

		private void textBoxLineHeatChartMax_TextChanged(object sender, EventArgs e)
		{

		}

		private void textBoxLineHeatChartMin_TextChanged(object sender, EventArgs e)
		{

		}

		private void buttonWriteLineHeat_Click(object sender, EventArgs e)
		{
			LineHeaters.WriteAnyPending(); 
		}

		private void buttonBaseLine_Click(object sender, EventArgs e)
		{
			LineHeaters.BaseLine(); 
		}

		private void textBoxLineHeatChartMax_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				double val;
				// Only Return applies the value. Text that does not parse as a number is ignored,
				// and the chart keeps its current maximum.
				if (double.TryParse(textBoxLineHeatChartMax.Text, out val))
					LineHeaters.ChartSetMaxY(val);

			}

		}

		private void textBoxLineHeatChartMin_KeyDown(object sender, KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Return )
			{
				double val;
				// Same rule as the maximum box: Return applies the value, and text that does not
				// parse leaves the minimum unchanged.
				if ( double.TryParse ( textBoxLineHeatChartMin.Text, out val))
					LineHeaters.ChartSetMinY(val);

			}
		}

		private void buttonLineGeneralAutoscale_Click(object sender, EventArgs e)
		{
			LineHeaters.AutoScale(); 
		}

		private void buttonStartLineHeaterSetup_Click(object sender, EventArgs e)
		{
			LineHeatSetup.Start(); 
		}

		private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e)
		{
			// byte.Parse throws if the combo text is not a whole number from 0 to 255. The heater
			// is set up first and then selected on Devices[1], the second entry, so Devices must
			// hold at least two devices.
			byte heaterNum = byte.Parse(comboBox1.Text);

			LineHeatSetup.Setup(heaterNum);

			LineHeatSetup.SelectHeater(heaterNum, Devices[1]);

		}

		private void buttonLineHeatRChartSet_Click(object sender, EventArgs e)
		{
			// Each of the three setup charts is rescaled on its own.
			LineHeatSetup.AutoScale(chartLineHeatSetupR);
			LineHeatSetup.AutoScale(chartLineHeatSetupDriftR);
			LineHeatSetup.AutoScale(chartLineHeatSetupI);
		}

		private void buttonLineHeatSetupBaseline_Click(object sender, EventArgs e)
		{
			LineHeatSetup.BaseLine(); 
		}

		private void buttonWriteLineHeatSetup_Click(object sender, EventArgs e)
		{
			LineHeatSetup.WriteAnyPending(); 
		}

		private void button11_Click(object sender, EventArgs e)
		{
			LineHeatSetup.SaveSettingsToDisk(); 
		}

		private void button12_Click(object sender, EventArgs e)
		{
			LineHeatSetup.ReadFromDisk(); 
		}

		private void button13_Click(object sender, EventArgs e)
		{
			DeviceClass device = null;

			// Only the second level of the devices tree is searched. The loop keeps going after a
			// match, so the last node whose text contains "RMZ" is the one used.
			foreach (TreeNode t in treeViewDevices.Nodes)
			{

				foreach (TreeNode node in t.Nodes)
				{
					if (node.Text.Contains("RMZ")) device = (DeviceClass)node.Tag;
				}
			}

			if (device == null) return;

			device.ReadRmzMode(); 
			
		}

		private void button14_Click(object sender, EventArgs e)
		{
			DeviceClass device = null;

			// Finds the RMZ node the same way as the read button above, with the last match
			// winning.
			foreach (TreeNode t in treeViewDevices.Nodes)
			{

				foreach (TreeNode node in t.Nodes)
				{
					if (node.Text.Contains("RMZ")) device = (DeviceClass)node.Tag;
				}
			}

			if (device == null) return;

			// The mode held in RmzMode is swapped between 10087 and 10085, and any other value
			// leaves the mode unchanged. The mode is still read back and the save to non-volatile
			// memory is still sent in every case.
			if (device.RmzMode == 10087) device.SetRmzMode(10085);
			else if (device.RmzMode == 10085) device.SetRmzMode(10087);

			device.ReadRmzMode();

			device.SendSaveNonVolatile();
		}

		private void buttonStartupLineHeat_Click(object sender, EventArgs e)
		{
			LineHeaters.ChangeState("Startup"); 
		}

		private void buttonRunHeaters_Click(object sender, EventArgs e)
		{
			LineHeaters.ChangeState("Run"); 
		}

		private void buttonIdle_Click(object sender, EventArgs e)
		{
			LineHeaters.ChangeState("Idle"); 
		}

		private void buttonStopLine_Click(object sender, EventArgs e)
		{
			LineHeaters.Stop(); 
		}

		private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo text is passed straight to ChangeState, the same call the Startup, Run and
			// Idle buttons make with fixed names.
			LineHeaters.ChangeState(comboBox3.Text); 
		}

		private void buttonResetFaults_Click(object sender, EventArgs e)
		{
			LineHeaters.ResetFaults(); 
		}

		private void dataGridViewLineHeatSetupR_MouseDown(object sender, MouseEventArgs e)
		{
			// Pressing the mouse on a setup grid brings up its matching page in tabControl2.
			tabControl2.SelectTab("tabPageResistanceSpec"); 
		}

		private void dataGridViewLineSetupRDrift_MouseDown(object sender, MouseEventArgs e)
		{
			tabControl2.SelectTab("tabPageResistanceDrift"); 
		}

		private void dataGridViewLineHeatSetupI_MouseDown(object sender, MouseEventArgs e)
		{
			tabControl2.SelectTab("tabPageCurrent"); 
		}

		private void button15_Click(object sender, EventArgs e)
		{
			LineHeaters.ResetFaults(); 
		}

		private void buttonCalculateCurrent_Click(object sender, EventArgs e)
		{
			DataGridViewRow r;
			int i;

			double currentSum = 0.0;
			double poSum = 0.0;

			dataGridViewCurrentCalculator.Rows.Clear();

			// Adds one row per heater 0 to 3, so Heaters must hold at least four entries. The
			// scaled current is the load current times OutputPowerScaleHigh as a percentage: 5.0 A
			// at a scale of 80 gives 5.0 × 80 / 100 = 4.000 A. The Total row sums the scaled
			// currents and wattages, shown with two decimals.
			for (int h = 0; h < 4; h++)
			{

				i = dataGridViewCurrentCalculator.Rows.Add();
				r = dataGridViewCurrentCalculator.Rows[i];

				r.Cells[0].Value = h.ToString();
				r.Cells[1].Value = LineHeaters.Heaters[h].LoadCurrent.ToString("F3");
				r.Cells[2].Value = LineHeaters.Heaters[h].OutputPowerScaleHigh.ToString();

				double scaled = (LineHeaters.Heaters[h].LoadCurrent * (double)LineHeaters.Heaters[h].OutputPowerScaleHigh) / 100.00;
				r.Cells[3].Value = scaled.ToString("F3");
				r.Cells[4].Value = (LineHeaters.Heaters[h].LoadWattage).ToString("F2");

				currentSum += scaled;
				poSum += LineHeaters.Heaters[h].LoadWattage;
			}

			i = dataGridViewCurrentCalculator.Rows.Add();
			r = dataGridViewCurrentCalculator.Rows[i];
			r.Cells[0].Value = "Total";
			r.Cells[3].Value = currentSum.ToString("F2");
			r.Cells[4].Value = poSum.ToString("F2");


		}

		private void buttonRunParallelAnalysis_Click(object sender, EventArgs e)
		{
			DataGridViewRow r;
			int i;

			double currentSum = 0.0;
			double poSum = 0.0;

			// The grid is filled with fixed figures, not values read from devices. Columns 1 to 3
			// add up to column 4, for example 800 + 100 + 0 = 900 in row 3. Each heater row leaves
			// blank the column at 4 plus its row number, the column that describes the system
			// without that heater.
			dataGridViewParallelAnalysis.Rows.Clear();




			i = dataGridViewParallelAnalysis.Rows.Add();
			r = dataGridViewParallelAnalysis.Rows[i];
			r.Cells[0].Value = 1;
			r.Cells[1].Value = 1100;
			r.Cells[2].Value = 0;
			r.Cells[3].Value = 0;
			r.Cells[4].Value = 1100;
			r.Cells[5].Value = "";
			r.Cells[6].Value = 1100;
			r.Cells[7].Value = 1100;
			r.Cells[8].Value = 1100;


			i = dataGridViewParallelAnalysis.Rows.Add();
			r = dataGridViewParallelAnalysis.Rows[i];
			r.Cells[0].Value = 2;
			r.Cells[1].Value = 1000;
			r.Cells[2].Value = 0;
			r.Cells[3].Value = 0;
			r.Cells[4].Value = 1000;
			r.Cells[5].Value = 1000;
			r.Cells[6].Value = "";
			r.Cells[6].Style.BackColor = System.Drawing.Color.Red;
			r.Cells[7].Value = 1000;
			r.Cells[8].Value = 1000;

			i = dataGridViewParallelAnalysis.Rows.Add();
			r = dataGridViewParallelAnalysis.Rows[i];
			r.Cells[0].Value = 3;
			r.Cells[1].Value = 800;
			r.Cells[2].Value = 100;
			r.Cells[3].Value = 0;
			r.Cells[4].Value = 900;
			r.Cells[5].Value = 900;
			r.Cells[6].Value = 900;
			r.Cells[7].Value = "";
			r.Cells[8].Value = 900;


			i = dataGridViewParallelAnalysis.Rows.Add();
			r = dataGridViewParallelAnalysis.Rows[i];
			r.Cells[0].Value = 4;
			r.Cells[1].Value = 800;
			r.Cells[2].Value = 0;
			r.Cells[3].Value = 0;
			r.Cells[4].Value = 800;
			r.Cells[5].Value = 800;
			r.Cells[6].Value = 800;
			r.Cells[7].Value = 800;
			r.Cells[8].Value = "";

			// An empty row separates the heater rows from the summary rows.
			i = dataGridViewParallelAnalysis.Rows.Add();
			r = dataGridViewParallelAnalysis.Rows[i];

			i = dataGridViewParallelAnalysis.Rows.Add();
			r = dataGridViewParallelAnalysis.Rows[i];
			// The system figures match the parallel combination 1/(1/R1 + 1/R2 + ...) of the
			// column 4 values. For example, without the 1100 row, 1/(1/1000 + 1/900 + 1/800) ≈
			// 297.5, which is r5.
			r.Cells[0].Value = "System";

			// All four heaters in parallel
			double r4 = 234.18095801301004;

			r.Cells[4].Value = r4.ToString("F1");

			// Without the 1100 heater
			double r5 = 297.52066115702473;

			r.Cells[5].Value = r5.ToString("F1");

			// Without the 1000 heater
			double r6 = 305.79150579150576;

			r.Cells[6].Value = r6.ToString("F1");

			// Without the 900 heater
			double r7 = 316.54676258992805;

			r.Cells[7].Value = r7.ToString("F1");

			// Without the 800 heater
			double r8 = 331.10367892976586;

			r.Cells[8].Value = r8.ToString("F1");


			// The X axis is fixed from 220 to 340 so that all five possibilities, 234.2 to 331.1,
			// and the actual value fit. Every point is plotted at Y = 1, so they line up on one
			// row.
			chart3.ChartAreas[0].AxisX.Minimum = 220.0; 
			chart3.ChartAreas[0].AxisX.Maximum = 340.0;

			chart3.Series[0].Points.AddXY((float)r4, 1.0);
			chart3.Series[0].Points.AddXY((float)r5, 1.0);
			chart3.Series[0].Points.AddXY((float)r6, 1.0);
			chart3.Series[0].Points.AddXY((float)r7, 1.0);
			chart3.Series[0].Points.AddXY((float)r8, 1.0);

			i = dataGridViewParallelAnalysis.Rows.Add();
			r = dataGridViewParallelAnalysis.Rows[i];
			r.Cells[0].Value = "Delta";
			// Each delta is the step between neighbouring cases, for example r5 − r4 = 297.5 −
			// 234.2 ≈ 63.3.
			r.Cells[5].Value = (r5 - r4).ToString("F1");
			r.Cells[6].Value = (r6 - r5).ToString("F1");
			r.Cells[7].Value = (r7 - r6).ToString("F1");
			r.Cells[8].Value = (r8 - r7).ToString("F1");

			// The fixed actual value is drawn as its own series for comparison with the
			// possibilities. At 303.2 it falls between r5 (297.5) and r6 (305.8).
			double actual = 303.2;

			i = dataGridViewParallelAnalysis.Rows.Add();
			r = dataGridViewParallelAnalysis.Rows[i];
			r.Cells[0].Value = "Actual";
			r.Cells[1].Value = actual.ToString("F1");

			chart3.Series[0].Name = "Possibilities"; 
			chart3.Series[1].Points.AddXY((float)actual, 1.0);
			chart3.Series[1].Name = "Actual";
		}

		private void buttonWriteOnLineValues_Click(object sender, EventArgs e)
		{
			OnLineEditor.WritePending(); 
		}

		private void buttonDuplicate_Click(object sender, EventArgs e)
		{
			OnLineEditor.DuplicateWrites(); 
		}

		private void buttonWriteIoMap_Click(object sender, EventArgs e)
		{
			// A grid type of "ZCMI" writes through WriteWatchChanges, and any other type uses
			// WriteChangedValues. Afterwards the button returns to light grey with visual-style
			// drawing.
			if ( AnalysisService.GridType == "ZCMI" )
				AnalysisService.WriteWatchChanges();
			else
				AnalysisService.WriteChangedValues();

			buttonWriteIoMap.BackColor = Color.LightGray;
			buttonWriteIoMap.UseVisualStyleBackColor = true; 
		}

		private void buttonIoMapNvCommit_Click(object sender, EventArgs e)
		{
			// After committing, the commit button is given the same plain look as the write
			// button.
			AnalysisService.CommitToNv();

			buttonIoMapNvCommit.BackColor = Color.LightGray;
			buttonIoMapNvCommit.UseVisualStyleBackColor = true;
		}

		private void version020ToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		private void label30_Click(object sender, EventArgs e)
		{

		}

		private void buttonFile1Refresh_Click(object sender, EventArgs e)
		{
			CompareService.RefreshFile1Tree();
		}

		private void buttonFile2Refresh_Click(object sender, EventArgs e)
		{
			CompareService.RefreshFile2Tree();
		}

		private void cbxTargetAddress_Click(object sender, EventArgs e)
		{

		}

		private void defaultAllDevicesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Nothing is reset unless the user answers Yes. FullDefaults then runs on every device
			// in Devices, one after another.
			DialogResult dr = MessageBox.Show("This will reset all parameters, in all devices on the bus, to factory values.\r\n" +
			  "This may including user settable zone addresses.\r\rDo you wish to proceed?",
			  "Reset to Factory Default Values",
			  MessageBoxButtons.YesNo);

			if (dr != DialogResult.Yes) return;

			// Loop through all the devices
			foreach (DeviceClass d in Devices)
			{
				d.FullDefaults();
			}

		}

		private void clearDataConnectionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only a Yes answer continues, and RemoveConnection is then called with false for each
			// device in Devices.
			DialogResult dr = MessageBox.Show("This will disconnect all mapped data sources through out the system.\r\rDo you wish to proceed?",
				"Mapping Disconnect",
				MessageBoxButtons.YesNo);

			if (dr != DialogResult.Yes) return;

			// Loop through all the devices
			foreach (DeviceClass d in Devices)
			{
				DisconnectService.RemoveConnection(d, false); 
			}
		}

		private void button7_Click(object sender, EventArgs e)
		{
			if (treeViewDevices.SelectedNode == null) return;
			DeviceClass device = (DeviceClass)treeViewDevices.SelectedNode.Tag;

			// As with the restore button above, a fixed model string is written to the device
			// behind the selected tree node, but the two strings differ.
			string Mn = "RMZ4-1604-AAHB"; 

			device.SetModelNumber(Mn); 
		}

		private void dataGridViewUploadedSet_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}

		private void buttonWriteLineHeatChanges_Click(object sender, EventArgs e)
		{

		}

		private void chartLineHeat_Click(object sender, EventArgs e)
		{

		}


		private void button9_Click(object sender, EventArgs e)
		{
			LineHeatConfig.ResetFaults();
		}

		private void buttonBaselineLineHeat_Click(object sender, EventArgs e)
		{
			LineHeatConfig.BaselineAll(); 
		}


    private void buttonRescan_Click_1(object sender, EventArgs e)
    {
      // The factory is reinitialised, then the UI thread sleeps for two seconds before discovery
      // starts with the setup page's port settings. The form does not respond during that pause.
      WatbusFactory.Init();
      Thread.Sleep(2000);
      DiscoveryService.StartDeviceDiscovery(SetupPage.PortSettings);
    }

    private void button22_Click(object sender, EventArgs e)
    {
      // Production testing uses the device at zone 8 on WatbusUSB, looked up on each click before
      // ProbeProduction starts.
      ProbeProduction.MyDevice = DiscoveryService.FindDeviceByZone(8, "WatbusUSB");
      ProbeProduction.Start(); 
    }

    private void buttonCaptureTemp_Click(object sender, EventArgs e)
    {
      // The capture happens first, then the live temperature text is copied into the captured
      // field so the screen shows the value taken.
      ProbeProduction.CaptureTemp();

      // Update the test display 
      textBoxCapturedProbeTemp.Text = textBoxLiveProbeTemp.Text; 
    }

    private void button17_Click(object sender, EventArgs e)
    {
      ProbeProduction.CaptureCurrent();
      textBoxCapturedProbeCurrent.Text = textBoxLiveLedCurrent.Text; 
    }

    private void button21_Click(object sender, EventArgs e)
    {
      // The three fixed strings are passed to CaptureAndLog as given.
      ProbeProduction.CaptureAndLog("123","456","111111" ); 
    }

    private void buttonStartLoop_Click(object sender, EventArgs e)
    {
      // Loop tuning starts only when discovery holds more than one device, and it then runs on the
      // device found by type RMZ.
      if ( DiscoveryService.DevicesRef.Count > 1 )
        LoopTuning.Start(DiscoveryService.FindDeviceByType("RMZ")); 
    }

    private void buttonAcceptChanges_Click(object sender, EventArgs e)
    {
      AssemblyBuilder.AcceptChanges(1);
      AssemblyBuilder.AcceptChanges(2); 
    }

    private void buttonWriteAssembly_Click(object sender, EventArgs e)
    {
      AssemblyBuilder.WriteToDevice(1);
      AssemblyBuilder.WriteToDevice(2); 
    }

    private void buttonOnLineSaveToNV_Click(object sender, EventArgs e)
    {
      OnLineEditor.SaveToNv(); 
    }

    private void buttonWriteValuetoAssembly_Click(object sender, EventArgs e)
    {
      AssemblyBuilder.WriteValueToDevice(1);
      AssemblyBuilder.WriteValueToDevice(2); 
    }

    private void button23_Click(object sender, EventArgs e)
    {
      // The relative file name resolves against the process's current working directory.
      AssemblyBuilder.SaveToFile("AssemblyFile.csv"); 
    }

    private void buttonSetGlobalSafeMode_Click(object sender, EventArgs e)
    {
      foreach ( DeviceClass d in Devices)
				{
					// Only RMZ devices with a model number are changed, and the combo text is
					// matched by substring in the order EtherCAT, DNET, Local. EtherCAT and DNET
					// both put all loops in safe mode 0 but set the RMZ mode to 10085 and 10087
					// respectively. Local uses safe mode 4 and leaves the RMZ mode alone, and text
					// containing none of the three changes nothing.
					if (d.DeviceInfo.ModelNumber == null) continue;

					if ((d.Type == "RMZ"))
					{
						if (comboBoxGlobalSafeMode.Text.Contains("EtherCAT"))
						{
							d.PutAllLoopsInSafeMode(0);
							d.SetRmzMode(10085);
						}
						else if (comboBoxGlobalSafeMode.Text.Contains("DNET"))
						{
							d.PutAllLoopsInSafeMode(0);
							d.SetRmzMode(10087);
						}
						else if (comboBoxGlobalSafeMode.Text.Contains("Local"))
						{
							d.PutAllLoopsInSafeMode(4);
						}
					}
				}
    }

    private void buttonWriteLoopTuner_Click(object sender, EventArgs e)
    {
      LoopTuning.WriteChanges(); 
    }

    private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
    {
      ChangeLoop(); 
    }

    private void comboBox6_KeyDown(object sender, KeyEventArgs e)
    {
      if ( e.KeyCode == Keys.Return )
      {
        ChangeLoop(); 
      }
    }

    /// <summary>
    /// Shared by the selection-change and Return handlers. The loop number changes only when the
    /// text parses as a whole number from 0 to 255; otherwise nothing happens.
    /// </summary>
    private void ChangeLoop()
    {
      byte v;

      if ( byte.TryParse ( comboBox6.Text, out v ))
        LoopTuning.SetLoopNumber(v); 
    }

    private void textBoxXOrigin_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Return with non-empty text sends the parsed origin to LiveChart and replaces what was
      // typed with the value ChangeXOrigin returns. Text that does not parse is left as typed, and
      // Return is marked handled whenever text is present. Letters are swallowed at all times, so
      // a form such as 1e3 cannot be typed, while digits, signs and separators pass through.
      if ( e.KeyChar == '\r')
      {
        // Refresh the time, 

        if ( textBoxXOrigin.Text != "" )
        {
          double dVal;
          if (double.TryParse(textBoxXOrigin.Text, out dVal))
            textBoxXOrigin.Text = LiveChart.ChangeXOrigin(dVal).ToString();

          e.Handled = true; 
        }
      }

      // Eat letters
      if ( char.IsLetter(e.KeyChar) ) e.Handled = true; 

    }

    private void buttonDecMinTime_Click(object sender, EventArgs e)
    {
      // DecreaseXOrigin returns the new origin, which is written back so the text box stays in
      // step with the chart.
      double t = LiveChart.DecreaseXOrigin();
      textBoxXOrigin.Text = t.ToString(); 
    }
	}

	
}
