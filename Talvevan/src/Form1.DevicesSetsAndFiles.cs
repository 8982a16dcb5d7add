/*
 * Handles the main form's events for device discovery, parameter-set tabs, the file tree, charts
 * and the debug grid. When a device joins the Ethernet, USB or Serial bus, it is added to Devices
 * and "DeviceTreeRefresh" is queued on ActionMessageQueue, which HandleActionMessages drains one
 * message per call. Drags between treeViewDevices, treeViewFiles and tabControlParameterSets
 * become JobService calls: device to tab uploads, file to tab loads, file or tab to device
 * downloads, and device or tab to the file tree saves. Every MouseDown that can start a drag
 * increments JobId, and the tab drop compares it with LastJobId. Edits in grid column 3 become
 * pending parameter writes, and cells passed to MarkValueAsWritten are blanked in batches by
 * CellClearTimer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms.DataVisualization.Charting;
using Talvevan.MelreNor.Watbus;
using Talvevan.MelreNor.Watbus.Connection;

namespace Talvevan
{
  ///======================================================================
  /// <summary>
  /// This class is the main implementaion class for this WinForm
  /// project. Additional code can be written in the Form1.cs to 
  /// customize its behavior.
  /// </summary>
  ///======================================================================

  public partial class Form1 : System.Windows.Forms.Form
  {
      /// <summary>
      /// Tests the fault bits from the lowest up, so only the first set bit names the button. For
      /// example, 0x0006 has both 0x0002 and 0x0004 set and shows "Shift Low". Only the four lowest
      /// bits are tested, so flags such as 0x0010 with none of them set show "OK" in light green.
      /// </summary>
      private void SignalAlarm(uint FaultFlags, Button Btn)
      {
          if ((FaultFlags & 0x0001) > 0)
          {
              Btn.Text = "Shift High";
              Btn.BackColor = Color.Red;
          }
          else if ((FaultFlags & 0x0002) > 0)
          {
              Btn.Text = "Shift Low";
              Btn.BackColor = Color.Red;
          }
          else if ((FaultFlags & 0x0004) > 0)
          {
              Btn.Text = "Spec High";
              Btn.BackColor = Color.Red;
          }
          else if ((FaultFlags & 0x0008) > 0)
          {
              Btn.Text = "Spec Low";
              Btn.BackColor = Color.Red;
          }
          else
          {
              Btn.Text = "OK";
              Btn.BackColor = Color.LightGreen;
          }
      }

      /// <summary>
      /// Does nothing with fewer than two devices. Otherwise it appends the first four LineHeaters
      /// entries to LineHeatSetup.Heaters on every call, so LineHeaters.Heaters must hold at least
      /// four heaters. A later call appends the same four again.
      /// </summary>
      private void DeviceScanComplete()
      {
          if (Devices.Count < 2)
              return;
          
          LineHeatSetup.Heaters.Add(LineHeaters.Heaters[0]);
          LineHeatSetup.Heaters.Add(LineHeaters.Heaters[1]);
          LineHeatSetup.Heaters.Add(LineHeaters.Heaters[2]);
          LineHeatSetup.Heaters.Add(LineHeaters.Heaters[3]);         
          DeviceClass RMG = null;
          DeviceClass device;
          // Takes the first device whose Type is "RMG". RMG stays null when no device has that
          // type, and null then reaches SelectHeater below.
          if (Devices.Count >= 2 && Devices[0] != null)
          {
              foreach (object DevObj in Devices)
              {
                  device = (DeviceClass)DevObj;
                  if (device.Type == "RMG")
                  {
                      RMG = device;
                      break;
                  }
              }
          }
          LineHeatSetup.Setup(1);
          LineHeatSetup.SelectHeater(1, RMG);
          // All four heaters share the one RMG device and its zone. When no RMG was found, the
          // heaters keep whatever MyDevice and ZoneAddress they already had, and the start button
          // below is still enabled.
          if (Devices.Count >= 2 && RMG != null)
          {          
              LineHeaters.Heaters[0].MyDevice = RMG;
              LineHeaters.Heaters[0].ZoneAddress = RMG.DeviceInfo.Zone;
              LineHeaters.Heaters[1].MyDevice = RMG;
              LineHeaters.Heaters[1].ZoneAddress = RMG.DeviceInfo.Zone;
              LineHeaters.Heaters[2].MyDevice = RMG;
              LineHeaters.Heaters[2].ZoneAddress = RMG.DeviceInfo.Zone;
              LineHeaters.Heaters[3].MyDevice = RMG;
              LineHeaters.Heaters[3].ZoneAddress = RMG.DeviceInfo.Zone;
          }
          buttonLineHeatStart.BackColor = System.Drawing.Color.LightGreen;
          buttonLineHeatStart.Enabled = true;


          // The list is rebuilt from scratch and skips devices whose ModelNumber is null, so a
          // list index need not equal the index of the same device in Devices.
          listBoxDevices.Items.Clear();
          foreach (object DevObj in Devices)
          {
              device = (DeviceClass)DevObj;
              if(device.DeviceInfo.ModelNumber != null)
                  listBoxDevices.Items.Add(device.DeviceInfo.ModelNumber);
          }
      }

      /// <summary>
      /// Handles at most one message per call, so several queued messages take several calls to
      /// clear. Strings that match no case are dequeued and dropped. The two grid messages act on
      /// whichever tab is selected when the message is handled, not when it was queued.
      /// </summary>
      private void HandleActionMessages()
      {
          if (ActionMessageQueue.Count > 0)
          {
              string strMessage = ActionMessageQueue.Dequeue();
              switch (strMessage)
              {
                  case "DeviceTreeRefresh":
                      DeviceTreeView.RequestRefresh();
                      DeviceTreeView.Refresh();
                      break;
                  case "GridViewRefresh":
                      ParameterTabs.RefreshTab(tabControlParameterSets.SelectedTab.Text);
                      break;
                  case "GridViewBuild":
                      ParameterTabs.BuildPage(tabControlParameterSets.SelectedTab.Text);
                      break;
                  default:
                      break;
              }
          }
      }

      /// <summary>
      /// Turning Enabled off and back on restarts the timer's countdown. Each new written cell
      /// therefore postpones the clearing until a full interval has passed since the last one, and
      /// then every queued cell is blanked in one tick.
      /// </summary>
      public void MarkValueAsWritten(DataGridViewCell Cell)
      {
          
          CellClearQueue.Enqueue(Cell);	  
		  CellClearTimer.Enabled = false;
		  CellClearTimer.Enabled = true;	  
      }

	 /// <summary>
	 /// Empties the whole queue, not just one cell, then stops the timer, so it fires once per
	 /// burst of MarkValueAsWritten calls until the next call restarts it.
	 /// </summary>
	 public void CellClearTimer_Tick(object sender, EventArgs e)
     {
		 while(CellClearQueue.Count > 0)
		 {
			 DataGridViewCell tempCell = CellClearQueue.Dequeue();
			 tempCell.Value = "";
		 }	 

	      CellClearTimer.Enabled = false;    
     }
    
      private void Form1_Resize(object sender, EventArgs e)
      {
      }

      private void ButtonStart_Click(object sender, EventArgs e)
      {
      }

      private void ButtonPause_Click(object sender, EventArgs e)
      {
      }

      private void ButtonStop_Click(object sender, EventArgs e)
      {
      }

      private void ButtonClosedLoop_Click(object sender, EventArgs e)
      {
      }

      private void buttonLogging_Click(object sender, EventArgs e)
      {
          StartStopLogging();
      }

      private void StartStopLogging()
      {
      }

      private void Form1_FormClosing(object sender, FormClosingEventArgs e)
      {
      }

      private void button1_Click(object sender, EventArgs e)
      {
      }

      private void flashloadToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // Clearing FileName opens the dialog with no file preselected from an earlier pick; the
          // filter limits the list to .s19 files.
          openFileDialog1.FileName = string.Empty;
          openFileDialog1.Filter = "SREC Files (*.s19)|*.s19";
          openFileDialog1.ShowDialog();
      }

      /// <summary>
      /// Widens the rate chart's Y range by 1 at each end, for example -5..5 becomes -6..6.
      /// </summary>
      private void buttonIncRate_Click(object sender, EventArgs e)
      {
          chartRate.ChartAreas[0].AxisY.Maximum = chartRate.ChartAreas[0].AxisY.Maximum + 1.0;
          chartRate.ChartAreas[0].AxisY.Minimum = chartRate.ChartAreas[0].AxisY.Minimum - 1.0;
      }

      /// <summary>
      /// Narrows the range by 1 at each end only while Maximum is above 1. For example, -2..2
      /// becomes -1..1, and after that the button does nothing.
      /// </summary>
      private void buttonRateDec_Click(object sender, EventArgs e)
      {
          if (chartRate.ChartAreas[0].AxisY.Maximum > 1)
          {
              chartRate.ChartAreas[0].AxisY.Maximum = chartRate.ChartAreas[0].AxisY.Maximum - 1.0;
              chartRate.ChartAreas[0].AxisY.Minimum = chartRate.ChartAreas[0].AxisY.Minimum + 1.0;
          }
      }

      private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
      {
      }

      /// <summary>
      /// Only column 3 cells whose Tag is a ParameterClass are handled. The edited text is parsed
      /// as a float. On failure the cell is blanked and WritePending is cleared. On success the
      /// value goes into WriteValue according to DataType and the parameter is marked pending. A
      /// DataType other than "Float" or "ULong" parses but leaves WritePending unchanged. e.Cancel
      /// is never set, so the edit is always accepted.
      /// </summary>
      private void ValidateCell(DataGridView Grid, DataGridViewCellValidatingEventArgs e)
      {
          if (e.ColumnIndex == 3)
          {
              if (Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag is ParameterClass)
              {
                  float FloatValue;
                  bool Result;
                  ParameterClass Param;
                  Param = (ParameterClass)Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
                  // FormattedValue holds the text being committed; during validation the cell's
                  // Value still holds the previous value.
                  Result = float.TryParse(e.FormattedValue.ToString(), out FloatValue);
                  if (!Result)
                  {
                      Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                      // RefreshEdit pushes the blanked Value into the open editing control, so the
                      // rejected text disappears from view as well as from the cell.
                      Grid.RefreshEdit();
                      Param.WritePending = false;
                  }
                  else
                  {
                      switch (Param.DataType)
                      {
                          case "Float":
                              {
                                  Param.WriteValue.Float = FloatValue;
                                  Param.WritePending = true;
                              }
                              break;
                          case "ULong":
                              {
                                  // The cast drops the fraction, so "12.7" is stored as 12.
                                  Param.WriteValue.UInt32 = (uint)FloatValue;
                                  Param.WritePending = true;
                              }
                              break;
                      }
                  }
              }
          }
      }

      /// <summary>
      /// Ignores sender and always validates against dataGridViewLiveWatch.
      /// </summary>
      private void dataGridViewInner_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
      {
          ValidateCell(dataGridViewLiveWatch, e);
      }

      private void dataGridViewOuter_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
      {
      }

      /// <summary>
      /// Walks only the parameters of Devices[0], so at least one device must exist. For each
      /// pending parameter it blanks column 3 in every grid row listed in MyGridRows, so all grids
      /// showing that parameter clear together, and then it clears WritePending.
      /// </summary>
      private void writeValuesToolStripMenuItem_Click(object sender, EventArgs e)
      {
          foreach (ParameterClass Param in Devices[0].ParameterSet.Parameters)
          {
              if (Param.WritePending)
              {
                  ushort Int16Value;
                  if (Param.DataType == "Float")
                  {
                  }
                  else if (Param.DataType == "ULong")
                  {
                      Int16Value = (ushort)Param.WriteValue.UInt32;
                  }
                  foreach (DataGridViewRow Row in Param.MyGridRows)
                  {
                      Row.Cells[3].Value = "";
                  }
                  Param.WritePending = false;
              }
          }
      }

      private void buttonOverInMax_Click(object sender, EventArgs e)
      {
          // Each LiveChart adjuster returns the new bound, and the text box is set from it so it
          // shows the axis's current value.
          double num = LiveChart.IncreaseMaxY();
          textBoxMaxChart.Text = num.ToString();
      }

      private void buttonOverDecMax_Click(object sender, EventArgs e)
      {
          double num = LiveChart.DecreaseMaxY();
          textBoxMaxChart.Text = num.ToString();
      }

      private void buttonOverIncMin_Click(object sender, EventArgs e)
      {
          double num = LiveChart.IncreaseMinY();
          textBoxMinChart.Text = num.ToString();
      }

      private void buttonOverDecMin_Click(object sender, EventArgs e)
      {
          double num = LiveChart.DecreaseMinY();
          textBoxMinChart.Text = num.ToString();
      }

      private void buttonIncMinTime_Click(object sender, EventArgs e)
      {
          // IncreaseXOrigin returns the new X origin, which is echoed into textBoxXOrigin.
          double num = LiveChart.IncreaseXOrigin();
          textBoxXOrigin.Text = num.ToString();
      }

      private void button5_Click(object sender, EventArgs e)
      {
          LiveChart.ResetXOrgin();
      }

      private void textBox1_TextChanged(object sender, EventArgs e)
      {
      }

      private void textBox1_TextChanged_1(object sender, EventArgs e)
      {
      }

      private void buttonCustMaxInc_Click(object sender, EventArgs e)
      {
      }

      private void buttonCustMaxDec_Click(object sender, EventArgs e)
      {
      }

      private void buttonCustMinInc_Click(object sender, EventArgs e)
      {
      }

      private void buttonCustMinDec_Click(object sender, EventArgs e)
      {
      }

      private void buttonCustTimeInc_Click(object sender, EventArgs e)
      {
      }

      private void buttonCustZeroTime_Click(object sender, EventArgs e)
      {
      }

      private void dataGridViewInnerCustomer_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
      {
      }

      private void dataGridViewOuterCustomer_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
      {
      }


      /// <summary>
      /// These four buttons move the line-heater chart's bounds through LineHeaters rather than
      /// through a chart on this form.
      /// </summary>
      private void buttonIncATS_Click(object sender, EventArgs e)
      {
          LineHeaters.ChartMaxInc();
      }

      private void buttonDecATS_Click(object sender, EventArgs e)
      {
          LineHeaters.ChartMaxDec();
      }

      private void button2_Click_1(object sender, EventArgs e)
      {
          LineHeaters.ChartMinInc();
      }

      private void button1_Click_2(object sender, EventArgs e)
      {
          LineHeaters.ChartMinDec();
      }

      private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
      {
      }

      private void dataGridViewCalibration_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
      {
          // Validates against dataGridViewCalibration1 whatever the sender is.
          ValidateCell(dataGridViewCalibration1, e);
      }

      /// <summary>
      /// On Enter, a non-empty box is parsed, rounded to one decimal and applied only if it stays
      /// above the current Y minimum. For example, with a minimum of 10, typing 9.96 rounds to 10.0
      /// and is rejected. Enter is marked handled even when parsing fails. Letters are swallowed on
      /// every key, while digits, signs and the decimal point pass through.
      /// </summary>
      private void textBoxMaxChart_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (e.KeyChar == '\r')
          {
              if (textBoxMaxChart.Text != "")
              {
                  double result;
                  if (double.TryParse(textBoxMaxChart.Text, out result))
                  {
                      result = Math.Round(result, 1);
                      if (result > chartLiveWatch.ChartAreas[0].AxisY.Minimum)
                          chartLiveWatch.ChartAreas[0].AxisY.Maximum = result;
                  }
                  e.Handled = true;
              }
          }
          if(char.IsLetter(e.KeyChar))
              e.Handled = true;
      }

      /// <summary>
      /// Mirrors the maximum box: the rounded value is applied only if it is below the current Y
      /// maximum. For example, with a maximum of 100, typing 100.04 rounds to 100.0 and is
      /// rejected.
      /// </summary>
      private void textBoxMinChart_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (e.KeyChar == '\r')
          {
              if (textBoxMinChart.Text != "")
              {
                  double result;
                  if (double.TryParse(textBoxMinChart.Text, out result))
                  {
                      result = Math.Round(result, 1);
                      if (result < chartLiveWatch.ChartAreas[0].AxisY.Maximum)
                          chartLiveWatch.ChartAreas[0].AxisY.Minimum = result;
                  }
                  e.Handled = true;
              }
          }
          if (char.IsLetter(e.KeyChar))
              e.Handled = true;
      }

      private void portToolStripMenuItem_Click(object sender, EventArgs e)
      {
      }
      //============================================================================================
      //
      // We add stuff only to the queue
      //============================================================================================
      public void UpdateParamterSetGrid(DataGridViewRow RowToUpdate)
      {
          ParameterSetQueue.Enqueue(RowToUpdate);
      }

      private void uploadToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // Without a selected node there is nothing to upload.
          if (treeViewDevices.SelectedNode == null)
              return;
          string Title;
          DeviceClass MyDevice;
          
          Title = treeViewDevices.SelectedNode.Text;
          // The selected node's Tag must be a DeviceClass or null, or the cast throws. The new tab
          // is added before the upload starts.
          MyDevice = (DeviceClass)treeViewDevices.SelectedNode.Tag;
          ParameterTabControlClass NewTab = ParameterTabs.AddTab(Title);
          UploadService.StartUpload(MyDevice);
      }

      private void rescanToolStripMenuItem_Click(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Bumps JobId and starts a drag whose data is the whole TabControl. Drop targets read its
      /// SelectedTab when the drop happens to find the parameter set being dragged.
      /// </summary>
      private void tabControlParameterSets_MouseDown(object sender, MouseEventArgs e)
      {
          JobId++;
          tabControlParameterSets.DoDragDrop(tabControlParameterSets,DragDropEffects.Copy);
      }

      /// <summary>
      /// Accepts only TreeNode data. Level-1 nodes from the device tree upload into a new tab, and
      /// nodes from the file tree load a file into a tab. Both branches read the source tree's
      /// SelectedNode, which that tree's MouseDown set to the dragged node.
      /// </summary>
      private void tabControlParameterSets_DragDrop(object sender, DragEventArgs e)
      {
          if (e.Data.GetDataPresent(typeof(TreeNode)))
          {
              TreeNode TempNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
              DeviceClass MyDevice;
              string Title;
              if (TempNode.TreeView.Name == "treeViewDevices" && TempNode.Level == 1)
              {
                  // Each mouse-down in the device tree carries a new JobId, so a drag starts one
                  // upload at most.
                  if (JobId != LastJobId)
                  {
                      LastJobId = JobId;
                      Title = treeViewDevices.SelectedNode.Text;
                      MyDevice = (DeviceClass)treeViewDevices.SelectedNode.Tag;
                      JobService.UploadDeviceToTab(Title, MyDevice);
                  }
              }
              // File nodes are accepted at any level here. The tab title comes from the node's
              // text and the file path from its ToolTipText.
              if (TempNode.TreeView.Name == "treeViewFiles")
              {
                  Title = treeViewFiles.SelectedNode.Text;
                  string FileName = treeViewFiles.SelectedNode.ToolTipText;
                  MyDevice = null;
                  JobService.LoadFileToTab(Title, FileName);
              }
          }                 
      }

      private void tabControlParameterSets_DragEnter(object sender, DragEventArgs e)
      {
          // Always allows Copy whatever the data is; the filtering happens only in DragDrop.
          e.Effect = DragDropEffects.Copy;
      }

      private void tabControlParameterSets_DragOver(object sender, DragEventArgs e)
      {
          e.Effect = DragDropEffects.Copy;
      }

      private void tabControlParameterSets_DragLeave(object sender, EventArgs e)
      {
      }

      ///============================================================================================
      /// <summary>
      /// Devices are dragged from the device tree onto the parameter tabs
      /// The call will be Upload **To** Tab
      /// </summary>
      ///============================================================================================
      private void treeViewDevices_MouseDown(object sender, MouseEventArgs e)
      {
          // The node under the cursor is selected for any mouse button before the drag check
          // below, and JobId advances on every press.
          TreeNode theSelectedNode;

          JobId++;
          theSelectedNode = treeViewDevices.GetNodeAt(e.X, e.Y);
          treeViewDevices.SelectedNode = theSelectedNode;

          // Only the left button drags; the right button leaves the node to its menu.
          if (treeViewDevices.SelectedNode != null && e.Button == MouseButtons.Left)
          {
              if (treeViewDevices.SelectedNode.Level == 1) //device
              {
                  treeViewDevices.DoDragDrop(treeViewDevices.SelectedNode, DragDropEffects.Copy);
              }
          }

          base.OnMouseDown(e);
      }

      private void treeViewDevices_DragEnter(object sender, DragEventArgs e)
      {
          e.Effect = DragDropEffects.Copy;
      }

      private void treeViewDevices_DragOver(object sender, DragEventArgs e)
      {
        // Accepts two kinds of data: file-tree nodes at level 1 or deeper, and the dragged
        // TabControl. Each is accepted only while the cursor is over a level-1 device node. e.X
        // and e.Y are screen coordinates, so they are converted to the tree's client coordinates
        // before the hit test.
        if (e.Data.GetDataPresent(typeof(TreeNode)))
          {
              TreeNode TempNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
              if (TempNode.TreeView.Name == "treeViewFiles" && TempNode.Level >= 1)
              {
                  System.Drawing.Point Location;
                  Location = treeViewDevices.PointToClient(new System.Drawing.Point(e.X, e.Y));
                  TreeNode TheSelectedNode;
                  TheSelectedNode = treeViewDevices.GetNodeAt(Location.X, Location.Y);
                  if (TheSelectedNode != null && TheSelectedNode.Level == 1)
                  {
                      e.Effect = DragDropEffects.Copy;
                      // Resets only the rows directly above and below the hovered node, so the
                      // light-blue highlight follows the cursor one row at a time.
                      if (TheSelectedNode.PrevVisibleNode != null)
                      {
                          TheSelectedNode.PrevVisibleNode.BackColor = Color.White;
                      }

                      if (TheSelectedNode.NextVisibleNode != null)
                      {
                          TheSelectedNode.NextVisibleNode.BackColor = Color.White;
                      }

                      TheSelectedNode.BackColor = Color.LightBlue;
                  }
                  else
                  {
                      e.Effect = DragDropEffects.None;
                      // Off a device node, every root node and its direct children, two levels
                      // deep, are reset to white.
                      foreach (TreeNode Root in treeViewDevices.Nodes)
                      {
                          Root.BackColor = Color.White;
                          foreach (TreeNode Dev in Root.Nodes)
                          {
                              Dev.BackColor = Color.White;
                          }
                      }
                  }

              }
              else
              {
                  e.Effect = DragDropEffects.None;
              }
          }
              else if (e.Data.GetDataPresent(typeof(TabControl)))
              {
                  TabControl TempControl = (TabControl)e.Data.GetData(typeof(TabControl));
                  ParameterTabControlClass TempTab;
                  TempTab = (ParameterTabControlClass)TempControl.SelectedTab;

                  System.Drawing.Point Location;
                  Location = treeViewDevices.PointToClient(new System.Drawing.Point(e.X, e.Y));
                  TreeNode TheSelectedNode;
                  TheSelectedNode = treeViewDevices.GetNodeAt(Location.X, Location.Y);
                  // Same hit test and highlighting as for file nodes, applied when a parameter tab
                  // is being dragged.
                  if (TheSelectedNode != null && TheSelectedNode.Level == 1) //Device Level
                  {
                      e.Effect = DragDropEffects.Copy;
                      if (TheSelectedNode.PrevVisibleNode != null)
                      {
                          TheSelectedNode.PrevVisibleNode.BackColor = Color.White;
                      }

                      if (TheSelectedNode.NextVisibleNode != null)
                      {
                          TheSelectedNode.NextVisibleNode.BackColor = Color.White;
                      }
                      
                      TheSelectedNode.BackColor = Color.LightBlue;
                  }
                  else
                  {
                      e.Effect = DragDropEffects.None;
                      foreach (TreeNode Root in treeViewDevices.Nodes)
                      {
                          Root.BackColor = Color.White;
                          foreach (TreeNode Dev in Root.Nodes)
                          {
                              Dev.BackColor = Color.White;
                          }
                      }
                  }
              }
              else
              {
                  e.Effect = DragDropEffects.None;
              }
      }

      private void treeViewDevices_DragDrop(object sender, DragEventArgs e)
      {
        // Only file nodes at exactly level 1 are acted on here; deeper file nodes that DragOver
        // accepted are ignored at the drop. The device under the cursor becomes the selected node,
        // and its Tag is the download target.
        if (e.Data.GetDataPresent(typeof(TreeNode)))
          {
              TreeNode TempNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
              if (TempNode.TreeView.Name == "treeViewFiles" && TempNode.Level == 1)
              {
                  System.Drawing.Point Location;
                  Location = treeViewDevices.PointToClient(new System.Drawing.Point(e.X, e.Y));

                  TreeNode TheSelectedNode;
                  TheSelectedNode = treeViewDevices.GetNodeAt(Location.X, Location.Y);
                  treeViewDevices.SelectedNode = TheSelectedNode;
                  if (treeViewDevices.SelectedNode != null)
                  {
                      DeviceClass MyDevice;
                      MyDevice = (DeviceClass)treeViewDevices.SelectedNode.Tag;
                      // The node's text is passed as the title and its ToolTipText as the file
                      // path.
                      JobService.LoadFileAndDownloadToDevice(TempNode.Text, TempNode.ToolTipText, MyDevice);
                  }
              }
          }
              else if (e.Data.GetDataPresent(typeof(TabControl)))
              {
                  TabControl TempControl = (TabControl)e.Data.GetData(typeof(TabControl));
                  ParameterTabControlClass TempTab;
                  TempTab = (ParameterTabControlClass)TempControl.SelectedTab;

                  System.Drawing.Point Location;
                  Location = treeViewDevices.PointToClient(new System.Drawing.Point(e.X, e.Y));
                  TreeNode TheSelectedNode;
                  TheSelectedNode = treeViewDevices.GetNodeAt(Location.X, Location.Y);
                  treeViewDevices.SelectedNode = TheSelectedNode;
                  if (treeViewDevices.SelectedNode != null)
                  {
                      DeviceClass MyDevice;
                      MyDevice = (DeviceClass)treeViewDevices.SelectedNode.Tag;
                      // Downloads the parameter set of the tab that was selected in the dragged
                      // TabControl.
                      JobService.DownloadToDevice(MyDevice, TempTab.MyParameterSet); 
                  }
              }
    }

      /// <summary>
      /// Selects the node under the cursor for any button. A drag starts only for a node below the
      /// root that has no children, so folder nodes cannot be dragged.
      /// </summary>
      private void treeViewFiles_MouseDown(object sender, MouseEventArgs e)
      {
          TreeNode theSelectedNode;
          JobId++;
          theSelectedNode = treeViewFiles.GetNodeAt(e.X, e.Y);
          treeViewFiles.SelectedNode = theSelectedNode;
          
          if (treeViewFiles.SelectedNode != null)
          {
              if (treeViewFiles.SelectedNode.Level >= 1 && treeViewFiles.SelectedNode.Nodes.Count == 0)
              {
                  treeViewFiles.DoDragDrop(treeViewFiles.SelectedNode, DragDropEffects.Copy);
              }
          }
          base.OnMouseDown(e);
          
      }

      private void treeViewFiles_DragEnter(object sender, DragEventArgs e)
      {
      }

      private void treeViewFiles_DragOver(object sender, DragEventArgs e)
      {
          // Device-tree nodes at level 1 or deeper and the dragged TabControl are accepted
          // anywhere over the tree, with no per-node hit test; anything else is refused.
          if (e.Data.GetDataPresent(typeof(TreeNode)))
          {
              TreeNode TempNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
              if (TempNode.TreeView.Name == "treeViewDevices" && TempNode.Level >= 1)
              {
                  e.Effect = DragDropEffects.Copy;
              }
              else
              {
                  e.Effect = DragDropEffects.None;
              }
          }

          else if (e.Data.GetDataPresent(typeof(TabControl)))
          {
              TabControl TempControl = (TabControl)e.Data.GetData(typeof(TabControl));
              TabPage TempTab;
              TempTab = TempControl.SelectedTab;
              e.Effect = DragDropEffects.Copy;
          }
          else
          {
              e.Effect = DragDropEffects.None;
          }
      }

      private void treeViewFiles_DragLeave(object sender, EventArgs e)
      {
      }

      private void treeViewFiles_DragDrop(object sender, DragEventArgs e)
      {
          // A level-1 device node is uploaded and saved under the default name "NewFile", using
          // the device from treeViewDevices.SelectedNode, which that tree's MouseDown set when the
          // drag began. A dragged tab saves its parameter set under the tab's title and the same
          // default name.
          if (e.Data.GetDataPresent(typeof(TreeNode)))
          {
              TreeNode TempNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
              if (TempNode.TreeView.Name == "treeViewDevices" && TempNode.Level == 1)
              {

                  DeviceClass MyDevice;
                  MyDevice = (DeviceClass)treeViewDevices.SelectedNode.Tag;
                  JobService.UploadAndSave(TempNode.Text, "NewFile", MyDevice);
              }
          }
          else if (e.Data.GetDataPresent(typeof(TabControl)))
          {
              TabControl TempControl = (TabControl)e.Data.GetData(typeof(TabControl));
              TabPage TempTab;
              TempTab = TempControl.SelectedTab;
              ParameterTabControlClass MyTab = (ParameterTabControlClass)TempTab;
              DeviceClass MyDevice;
              if (treeViewDevices.SelectedNode != null)
                  MyDevice = (DeviceClass)treeViewDevices.SelectedNode.Tag;
              ParameterSetClass Set = MyTab.MyParameterSet;
              JobService.Save(TempTab.Text, "NewFile", Set);
          }

      }

      private void buttonClearActivityConsole_Click(object sender, EventArgs e)
      {
          listBoxConsole.Items.Clear();
      }

      private void buttonReScan_Click(object sender, EventArgs e)
      {
      }

      private void cbxEthernetPort_MouseEnter(object sender, EventArgs e)
      {
      }

      private void cbxEthernetPort_SelectedIndexChanged(object sender, EventArgs e)
      {
      }

      private void Ethernet_DeviceJoinedBus(Object o, WatbusEventArgs e)
      {
          // The device is added even when ActionMessageQueue is null; in that case no tree refresh
          // is requested. Otherwise the tree refreshes later, when HandleActionMessages dequeues
          // the message.
          Devices.Add(new DeviceClass(e));
          if (ActionMessageQueue != null)
              ActionMessageQueue.Enqueue("DeviceTreeRefresh");
          // Queues a DiscoverInstances request for the Loop class on the Ethernet connection for
          // the new device, and the reply goes to NumberOfLoopsCallback.
          Transaction Trans = new Transaction
          {
              Connection = EthernetConnection as IWatbusComplete,
              WatbusDevice = e,
              Command = "DiscoverInstances",
              Class = Protocol.Classes.Loop,
              ReadCallback  = NumberOfLoopsCallback
          };
          WatbusPolling.Client.AddToTxQueue(Trans);
      }

      private void Ethernet_DeviceLeftBus(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("Ethernet: Device left bus");
      }

      private void Ethernet_DeviceNotOnBus(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("Ethernet: Device not on bus");
      }

      private void Ethernet_BusClosed(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("Ethernet: Bus closed");
      }

      private void cbxUsbPort_MouseEnter(object sender, EventArgs e)
      {
      }

      private void cbxUsbPort_SelectedIndexChanged(object sender, EventArgs e)
      {
          
      }

      /// <summary>
      /// Adds the device and requests a tree refresh, but unlike the Ethernet and Serial handlers
      /// it queues no DiscoverInstances transaction.
      /// </summary>
      private void Usb_DeviceJoinedBus(Object o, WatbusEventArgs e)
      {
          Devices.Add(new DeviceClass(e));
          if (ActionMessageQueue != null)
              ActionMessageQueue.Enqueue("DeviceTreeRefresh");
      }

      private void Usb_DeviceLeftBus(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("USB: Device left bus");
      }

      private void Usb_DeviceNotOnBus(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("USB: Device not on bus");
      }

      private void Usb_BusClosed(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("USB: Bus closed");
      }

      private void cbxSerialPort_MouseEnter(object sender, EventArgs e)
      {
      }

      private void cbxSerialPort_SelectedIndexChanged(object sender, EventArgs e)
      {
        
      }

      private void Serial_DeviceJoinedBus(Object o, WatbusEventArgs e)
      {
          Devices.Add(new DeviceClass(e));
          if (ActionMessageQueue != null)
              ActionMessageQueue.Enqueue("DeviceTreeRefresh");
          
          // Same discovery request as for Ethernet, sent over SerialConnection.
          Transaction Trans = new Transaction
          {
              Connection = SerialConnection as IWatbusComplete,
              WatbusDevice = e,
              Command = "DiscoverInstances",
              Class = Protocol.Classes.Loop,
              ReadCallback = NumberOfLoopsCallback
          };
          WatbusPolling.Client.AddToTxQueue(Trans);
      }

      private void Serial_DeviceLeftBus(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("Serial: Device left bus");
      }

      private void Serial_DeviceNotOnBus(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("Serial: Device not on bus");
      }

      private void Serial_BusClosed(Object o, WatbusEventArgs e)
      {
          Console.WriteLine("Serial: Bus closed");
      }

      private void NumberOfLoopsCallback(Transaction T)
      {
          foreach (DeviceClass M in Devices)
          {

          }
      }

      /// <summary>
      /// Names the connection by comparing references against the three connection fields, then
      /// prints the first point's string value, so PointsList must hold at least one entry.
      /// </summary>
      private void TestReadCallback(Transaction Trans)
      {
          if (Trans.Connection == EthernetConnection)
              Console.WriteLine("Ethernet Response");
          else if (Trans.Connection == UsbConnection)
              Console.WriteLine("USB Response");
          else if (Trans.Connection == SerialConnection)
              Console.WriteLine("Serial Response");
          Console.WriteLine(Trans.PointsList[0].StringValue);
      }

      private void buttonSaveSettings_Click(object sender, EventArgs e)
      {
          SetupPage.SaveSettings();
      }

      private void timerDebugWatch_Tick(object sender, EventArgs e)
      {
          // The grid is padded to eight rows before the fixed indices 0 to 7 are written; rows
          // beyond eight are left untouched. Each tick rewrites both the labels and the counts.
          const int RowCount = 8;
          while (dataGridViewDebugItems.RowCount < RowCount)
          {
              dataGridViewDebugItems.Rows.Add();
          }

          dataGridViewDebugItems.Rows[0].Cells[0].Value = "Transaction Tx Queue";
          dataGridViewDebugItems.Rows[0].Cells[1].Value = TransactionManager.WatbusRequestQueue.Count;

          dataGridViewDebugItems.Rows[1].Cells[0].Value = "Client Tx Queue";
          dataGridViewDebugItems.Rows[1].Cells[1].Value = TransactionManager.WatbusClient.TxQueue.Count;

          dataGridViewDebugItems.Rows[2].Cells[0].Value = "Client Sent Queue";
          dataGridViewDebugItems.Rows[2].Cells[1].Value = WatbusPolling.SentQueue.Count;

          dataGridViewDebugItems.Rows[3].Cells[0].Value = "Tx Sent";
          dataGridViewDebugItems.Rows[3].Cells[1].Value = WatbusPolling.SentMetric;

          dataGridViewDebugItems.Rows[4].Cells[0].Value = "Rx Received";
          dataGridViewDebugItems.Rows[4].Cells[1].Value = WatbusPolling.Responses;

          dataGridViewDebugItems.Rows[5].Cells[0].Value = "Bad Rx";
          dataGridViewDebugItems.Rows[5].Cells[1].Value = WatbusPolling.BadResponses;

          dataGridViewDebugItems.Rows[6].Cells[0].Value = "Busy Holds";
          dataGridViewDebugItems.Rows[6].Cells[1].Value = WatbusPolling.NoRoomMetric;

          dataGridViewDebugItems.Rows[7].Cells[0].Value = "Idle";
          dataGridViewDebugItems.Rows[7].Cells[1].Value = WatbusPolling.IdleMetric;
      }

      private void buttonRefreshFiles_Click(object sender, EventArgs e)
      {
          // Nodes[0] must exist after the refresh for the root to be expanded.
          FileViewer.RefreshTreeView();
          treeViewFiles.Nodes[0].Expand();
      }

      /// <summary>
      /// Skipped when AnalysisService is null, while BuildingGrid is true (so values written during
      /// a grid build are not marked), and for the header row, whose RowIndex is -1. Otherwise the
      /// edited cell turns salmon and both write buttons turn light green.
      /// </summary>
      private void dataGridViewAnalysis_CellValueChanged(object sender, DataGridViewCellEventArgs e)
      {
          if (AnalysisService == null)
              return;
          if (AnalysisService.BuildingGrid)
              return;
          if (e.RowIndex < 0)
              return;
          dataGridViewAnalysis.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Salmon;
          buttonWriteIoMap.BackColor = Color.LightGreen;
          buttonIoMapNvCommit.BackColor = Color.LightGreen;
      }

      private void buttonWriteAnalysisChanges_Click(object sender, EventArgs e)
      {
          // GridType "ZCMI" writes through WriteWatchChanges, and any other type through
          // WriteChangedValues.
          if (AnalysisService.GridType == "ZCMI")
              AnalysisService.WriteWatchChanges();
          else
              AnalysisService.WriteChangedValues();
          buttonWriteAnalysisChanges.BackColor = Color.LightGreen;
      }

      private void buttonRestartAverage_Click(object sender, EventArgs e)
      {
         ProbeCalibration.RestartAverage();
      }

  }
}
