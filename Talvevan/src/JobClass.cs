using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Talvevan
{
    /// <summary>
    /// One parameter job: State starts at "Idle" and ActionSequence holds the step names still to
    /// run. Console must be set before any step writes to it.
    /// </summary>
    public class JobClass
    {
        public string State;
        public Queue<string> ActionSequence;
        public string LoadFromFileName;
        public string FullLoadFileName;
        public string UploadFromUnitName;
        public string DownloadToUnitName;
        public string SaveToFileName;
        public string FullSaveFileName;
        public bool FileSelectComplete;
        public ParameterTabControlClass MyTab;
        public DeviceClass MyDevice;
        public ParameterSetClass ParameterSet;
        public ListBox Console;

        public JobClass()
        {
            ActionSequence = new Queue<string>();
            State = "Idle";
        }

        public void DoSelectSaveFile()
        {
            FileSelectComplete = false;
            SaveFileDialog sdlg = new SaveFileDialog();
            sdlg.DefaultExt = "*.csv";
            sdlg.Filter = "Save as csv|*.csv";
            sdlg.CheckPathExists = true;
            sdlg.Title = "Enter a file name for parameters.";
            sdlg.InitialDirectory = Directory.GetCurrentDirectory() + @"\ConfigFiles";
            sdlg.AddExtension = true;

            // On cancel the queue is emptied and only "End" remains, so later steps are skipped.
            // FileSelectComplete then stays false.
            if (sdlg.ShowDialog() != DialogResult.OK)
            {
                Console.Items.Add("Cancelled");
                while (ActionSequence.Count > 0) ActionSequence.Dequeue();
                ActionSequence.Enqueue("End");
            }
            else
            {
                // The bare name is for console output; the full path is what is saved to.
                SaveToFileName = Path.GetFileName(sdlg.FileName);
                FullSaveFileName = sdlg.FileName;
                Console.Items.Add("      File: " + SaveToFileName);
                FileSelectComplete = true;
            }
        }

        public void DoFilterAndSort()
        {
            // This only raises a flag; filtering happens wherever MyTab checks FilterRequested.
            MyTab.FilterRequested = true;
            Console.Items.Add("      Applying Filters");
        }




    }
}
