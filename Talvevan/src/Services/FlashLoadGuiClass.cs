/*
 * Runs a firmware flash-load screen. The user picks a device from DevicesTree and an S19 file, and
 * their hardware ids are compared before DoFlashload passes the file to an SRecordProcessor. The
 * processor's event handlers only set State, Progress and ProgressMax. The half-second GuiUpdater
 * timer reads State and updates the list box and progress bar, so visible changes happen on its
 * ticks. TreeUpdater refreshes the tree once, three seconds after construction. The labels, boxes
 * and progress bar must be assigned before Setup or SelectFile is called.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Talvevan.FlashLoader;


namespace Talvevan.Services
{
	class FlashLoadGuiClass
	{
		public	DeviceTreeViewer DevicesTree;
		Timer TreeUpdater;
		Timer GuiUpdater;

		DeviceClass SelectedDevice;
		/// <summary>
		/// Zero means nothing has been read yet; DoFlashload refuses to start while either id is
		/// zero.
		/// </summary>
		int DeviceHardwareId = 0;
		int FileHardwareId = 0;
		
		public		Label DeviceLabel;
		public		Label FileLabel;

		public		TextBox FileNameBox;
		public		ListBox ListBoxStatus;
		public		ProgressBar ProgressBar;

		StreamReader  Reader;

		string FileVersion;
		string Model;
		int ProgressMax, Progress;
		string State;

		bool Incompatible = false;

		public FlashLoadGuiClass()
		{
			DevicesTree = new DeviceTreeViewer(true);

			// start a timer that updates the device tree
			TreeUpdater = new Timer();
			TreeUpdater.Interval = 3000;  // every three seconds
			TreeUpdater.Tick += new EventHandler(Updater_Tick);
			TreeUpdater.Enabled = true;

			GuiUpdater = new Timer();
			GuiUpdater.Interval = 500;  // every half second
			GuiUpdater.Tick += new System.EventHandler(GuiUpdater_Tick);
			GuiUpdater.Enabled = true;

			State = "Idle";
		}

		public void Setup()
		{
			DevicesTree.MyTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(MyTreeView_NodeMouseClick);
			DevicesTree.RefreshNeeded = true;
			DevicesTree.Refresh();

			DeviceLabel.Text = "Device:      \r\nRevision:   ";
			FileLabel.Text =   "Device:      \r\nRevision:   ";

		}
		
		public void SelectFile()
		{
			OpenFileDialog OpenDialog = new OpenFileDialog();

			OpenDialog.Filter = "S19|*.S19|All Files|*.*";
			OpenDialog.Multiselect = false;
			
			if (OpenDialog.ShowDialog() == DialogResult.OK)
			{
				FileNameBox.Text = OpenDialog.FileName;
				ExamineFile(FileNameBox.Text);
			}
			
		}

		/// <summary>
		/// Turns its own timer off, so this refresh happens only once.
		/// </summary>
		private void Updater_Tick(System.Object sender, System.EventArgs e)
		{
			DevicesTree.RefreshNeeded = true;
			DevicesTree.Refresh();
			TreeUpdater.Enabled = false;
		}

		public void RefreshTree()
		{
			DevicesTree.RefreshNeeded = true;
			DevicesTree.Refresh();
		}
		
		/// <summary>
		/// Ignores nodes with no Tag. Any other Tag is cast to DeviceClass, and the device's
		/// hardware id is read from its WatbusDevice.
		/// </summary>
		private void MyTreeView_NodeMouseClick(System.Object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if(e.Node.Tag == null) return;
			SelectedDevice = (DeviceClass)e.Node.Tag;
			if(SelectedDevice != null)
			{
				DeviceHardwareId = SelectedDevice.WatbusDevice.hardwareId;
				
				CheckCompatibility();
				RefreshLabels();
			}
		}

		/// <summary>
		/// Checks run in order, and each failure posts one message and stops. On success, fresh
		/// handlers are attached to a new processor before UpdateDevice is called. The outcome is
		/// reported only through those events and the State they set.
		/// </summary>
		public void DoFlashload()
		{
			
			if(DeviceHardwareId == 0)
			{
				ListBoxStatus.Items.Add("No Device Selected");
				return;
			}
			if(FileHardwareId == 0)
			{
				ListBoxStatus.Items.Add("No File Selected");
				return;
			}
			
			if(Incompatible == true)
			{
				ListBoxStatus.Items.Add("File incompatible with Device");
				return;
			}
		
			Progress = 0;
			State ="Starting";
			
			SRecordProcessor Processor = new SRecordProcessor();
			
			Processor.FileName= FileNameBox.Text;
			Processor.SelectDevice(SelectedDevice.WatbusDevice);
			Processor.SetConnection(SelectedDevice.WatbusConnections[0]);
			
			Processor.LoadComplete+=new SRecordProcessor.LoadCompleteEventHandler(Processor_LoadComplete);
			Processor.RecordSent+=new SRecordProcessor.RecordSentEventHandler(Processor_RecordSent);
			Processor.UpdateComplete+=new SRecordProcessor.UpdateCompleteEventHandler(Processor_UpdateComplete);
			Processor.UpdateFailed+=new SRecordProcessor.UpdateFailedEventHandler(Processor_UpdateFailed);
			

			Processor.UpdateDevice();
			
			return;
		}

		/// <summary>
		/// Marks the pair incompatible only when both ids are known and differ. For example, 0x12
		/// with 0x12 or with 0 is compatible, but 0x12 with 0x13 is not.
		/// </summary>
		private void CheckCompatibility()
		{
			if(FileHardwareId == DeviceHardwareId)
			{
				Incompatible = false;
			}
			else if((FileHardwareId == 0) || (DeviceHardwareId == 0))
			{
				Incompatible = false;
			}
			else
			{
				Incompatible = true;
			}
		}

		/// <summary>
		/// Reads fields from fixed character positions on the file's second line. Characters 24 and
		/// 25 hold the hardware id, and the next three hex pairs form the version, so "02", "0A",
		/// "05" becomes "2.10.5". A line that is too short makes Substring throw.
		/// </summary>
		private void ExamineFile(string FileName)
		{
			string Line;
			int DataLength;
			
			Reader = new StreamReader(FileName);

			Line = Reader.ReadLine();		// get the first line
			Line = Reader.ReadLine();		// get the second line
			FileHardwareId = byte.Parse(Line.Substring(24, 2), System.Globalization.NumberStyles.HexNumber);
			FileVersion =
				byte.Parse(Line.Substring(26, 2), System.Globalization.NumberStyles.HexNumber).ToString() +
				"." + byte.Parse(Line.Substring(28, 2), System.Globalization.NumberStyles.HexNumber).ToString() +
				"." + byte.Parse(Line.Substring(30, 2), System.Globalization.NumberStyles.HexNumber).ToString();
			
			// For a length byte N, the model is read from N*2-2 hex digits starting at character
			// 38, which is N-1 characters. For example, N = 5 gives 8 digits and 4 characters.
			DataLength = byte.Parse(Line.Substring(36, 2), System.Globalization.NumberStyles.HexNumber);
			Model = ConvertHex(Line.Substring(38, DataLength * 2 - 2));

			Reader.Close();

			CheckCompatibility();
			RefreshLabels();
		}

		private void RefreshLabels()
		{
			if(SelectedDevice != null)
			{
				DeviceLabel.Text =
					"Device:      " + SelectedDevice.DeviceInfo.ModelNumber +
					"\r\nRevision:   " + SelectedDevice.DeviceInfo.FirmwareVersion +
					"\r\nHW ID:      " + SelectedDevice.WatbusDevice.hardwareId;
			}

			FileLabel.Text =
				"Device:      " + Model +
				"\r\nRevision:   " + FileVersion + 
				"\r\nHW ID:      " + FileHardwareId;
			
			if(Incompatible == true)
			{
				FileLabel.Text += "\r\nIncompatible File";	
			}
		}

		/// <summary>
		/// Turns each pair of hex digits into one character, so "4142" becomes "AB". If any pair
		/// fails to convert, or the length is odd, it logs the message and returns an empty string.
		/// </summary>
		private string ConvertHex(string hexString)
		{
			string ascii = string.Empty;
			try
			{
				

				for (int i = 0; i < hexString.Length; i += 2)
				{
					String hs = hexString.Substring(i, 2);
					uint decval = System.Convert.ToUInt32(hs, 16);
					char character = System.Convert.ToChar(decval);
					ascii += character;

				}
			}
			catch (Exception ex)
			{ 
				Console.WriteLine(ex.Message);
				ascii = string.Empty;
			}
			return ascii;
		}

		private void Processor_LoadComplete(object sender, LoadCompleteEventArgs e)
		{
			ProgressMax = e.RecordCount;
			State = "LoadComplete";
		}

		/// <summary>
		/// Runs on the UI timer and advances State. "LoadComplete" posts two messages,
		/// "ProgramStarted" becomes "Programming", "Programming" redraws the bar, and the complete
		/// and failed states post a message and return to "Idle". Because handlers may change State
		/// several times between ticks, a short-lived state can pass without being seen.
		/// </summary>
		private void GuiUpdater_Tick(System.Object sender, System.EventArgs e)
		{
			if(State == "Idle")return;
			if(State == "LoadComplete")
			{
				ListBoxStatus.Items.Add("File Loaded");
				ListBoxStatus.Items.Add("Erasing Flash");
				State = "Erasing...";
				return;
			}
			if(State == "Erasing")return;
			if(State == "ProgramStarted")
			{
				ListBoxStatus.Items.Add("Programming...");
				State = "Programming";
				return;
			}
			if(State == "Programming")
			{
				ProgressBar.Maximum = ProgressMax;
				ProgressBar.Value = Progress;
				return;
			}
			if(State == "ProgramComplete")
			{
				ListBoxStatus.Items.Add("Program Complete");
				ListBoxStatus.Items.Add("Device is rebooting to new version...");
				State = "Idle";
				return;
			}
			if(State == "ProgramFailed")
			{
				ListBoxStatus.Items.Add("Programming FAILED");
				State = "Idle";
				return;
			}
		}
		
		/// <summary>
		/// Counts every record sent. The first record moves State to "ProgramStarted", and the next
		/// tick changes that to "Programming", after which this line leaves State unchanged. The
		/// bar's maximum comes from the record count reported at LoadComplete.
		/// </summary>
		private void Processor_RecordSent(object sender, RecordEventArgs e)
		{
			Progress ++;
			if(State != "Programming")State ="ProgramStarted";
		}

		private void Processor_UpdateComplete(object sender, EventArgs e)
		{
			State = "ProgramComplete";
		}

		private void Processor_UpdateFailed(object sender, UpdateFailedEventArgs e)
		{
			State = "ProgramFailed";
		}
	}
}
