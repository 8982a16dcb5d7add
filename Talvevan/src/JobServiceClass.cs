/*
 * Runs queued multi-step jobs on a timer so that loading, uploading, downloading, verifying and
 * saving parameter sets happen one step at a time on the UI thread. Each public builder fills a
 * JobClass's ActionSequence with step names, sets State to "Start" and adds the job to Jobs. Every
 * 200 ms ProcessActions walks Jobs and performs the step named by each job's State, normally
 * dequeuing the next name into State. Wait steps leave State unchanged until a flag on
 * UploadService, the job or its tab turns, so long operations are polled and never blocked on.
 * Console must be assigned before any builder is called, and ParameterTabs, UploadService and
 * DiscoveryService before a tick reaches a step that uses them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;


namespace Talvevan
{
    public class JobServiceClass
    {
        /// <summary>
        /// Jobs live here from their builder until their "End" step, or until an unrecognised state
        /// drops them.
        /// </summary>
        public List<JobClass> Jobs;

        /// <summary>
        /// The Windows Forms timer raises Tick on the UI thread, so steps can touch the ListBox and
        /// tabs directly.
        /// </summary>
        Timer ActionTimer;
        public ParameterTabsClass ParameterTabs;
        public UploadServiceClass UploadService;

        /// <summary>
        /// Shared log list box; inside this class the name hides System.Console.
        /// </summary>
        public ListBox Console;

        public DiscoveryServiceClass DiscoveryService;

        public JobServiceClass()
        {
            Jobs = new List<JobClass>();

            ActionTimer = new Timer();
            // A job advances at most one step per tick: UploadDeviceToTab, with Start, eight
            // queued steps and at least one poll, needs nine ticks, about 1.8 seconds, even when
            // the upload finishes at once.
            ActionTimer.Interval = 200;
            ActionTimer.Tick += new EventHandler(ProcessActions);
            // Enabled here, so ticks start once the message loop runs, with no separate start
            // call.
            ActionTimer.Enabled = true;
        }

        public void Stop()
        {
            // Jobs are kept and simply freeze at their current step until the timer is enabled
            // again.
            ActionTimer.Enabled = false;
        }

        /// <summary>
        /// One pass of the scheduler: every case either does nothing, performs work and dequeues
        /// the next step into State, or polls a flag and dequeues only once it is set; "End" and
        /// "ExitProgram" dequeue nothing and every builder finishes with one of them.
        /// </summary>
        public void ProcessActions(object sender, EventArgs e)
        {
            for (int i = 0; i < Jobs.Count; i++)
            {
                JobClass Job = Jobs[i];

                // Hands each job the shared log on every tick, because no builder sets
                // Job.Console.
                Job.Console = Console;

                switch (Job.State)
                {
                    // Idle jobs are left in the list and visited each tick without doing anything.
                    case "Idle":
                        break;
                    case "Start":
                        // Start does no work, so a job's first real step runs on the tick after it
                        // is added.
                        Job.State = Job.ActionSequence.Dequeue();
                        break;
                    case "WaitingForFileSelect":
                        // This class never sets FileSelectComplete; the step polls it each tick
                        // until the job's own file selection marks it true.
                        if (Job.FileSelectComplete == true)
                        {
                            Job.State = Job.ActionSequence.Dequeue();
                        }
                        break;

                    case "CreateParameterSet":
                        Job.State = Job.ActionSequence.Dequeue();
                        // Replaces any ParameterSet already on the job with a new empty one.
                        Job.ParameterSet = new ParameterSetClass();
                        Console.Items.Add("      Parameter Set Created");
                        break;
                    case "LoadParameterSetFromFile":
                        Job.State = Job.ActionSequence.Dequeue();
                        // The set is cleared before loading from FullLoadFileName.
                        Job.ParameterSet.Parameters.Clear();
                        Job.ParameterSet.LoadFromFile(Job.FullLoadFileName, false);
                        break;
                    case "LoadParameterSetFromTemplate":
                        Job.State = Job.ActionSequence.Dequeue();
                        // The template is chosen by the first three characters of the upload name,
                        // so "ABC-7" gives "ABC"; a name shorter than three characters makes
                        // Substring throw.
                        Job.ParameterSet.LoadParameterTemplateFromFile(Job.UploadFromUnitName.Substring(0, 3));
                        break;
                    case "CreateTab":
                        Job.State = Job.ActionSequence.Dequeue();
                        DoCreateTab(Job);
                        Console.Items.Add("      Tab Created");
                        break;
                    case "PutParameterSetOnTab":
                        Job.State = Job.ActionSequence.Dequeue();
                        Job.MyTab.MyParameterSet = Job.ParameterSet;
                        Console.Items.Add("      Parameters added to tab");
                        break;
                    case "RefreshTab":
                        Job.State = Job.ActionSequence.Dequeue();
                        DoRefreshTab(Job);
                        break;
                    case "UpLoadFromDevice":
                        // Unlike most steps, the work runs before the next state is dequeued.
                        DoUploadFromDevice(Job);
                        Job.State = Job.ActionSequence.Dequeue();
                        break;
                    // Only advances; no builder here queues this step.
                    case "DiscoverClasses":
                        Job.State = Job.ActionSequence.Dequeue();
                        break;
                    case "WaitForUploadCompletion":
                        // UploadComplete belongs to the shared UploadService, not to this job, so
                        // it reflects whatever transfer that service last ran.
                        if (UploadService.UploadComplete == true)
                        {
                            Console.Items.Add("      Upload Complete");
                            Job.State = Job.ActionSequence.Dequeue();
                        }
                        break;
                    case "SelectSaveFile":
                        // In both builders that queue it, the next state is
                        // "WaitingForFileSelect", which holds the job until the choice is made.
                        Job.State = Job.ActionSequence.Dequeue();
                        Job.DoSelectSaveFile();
                        break;
                    case "SaveToFile":
                        // FullSaveFileName is never set by this class; it must be filled on the
                        // job before this step runs.
                        Job.ParameterSet.SaveToFile(Job.FullSaveFileName);
                        Job.State = Job.ActionSequence.Dequeue();
                        break;

                    case "DownloadToDevice":
                        ProcessDownloadToDevice(Job);
                        Job.State = Job.ActionSequence.Dequeue();
                        break;
                    case "WaitForDownloadCompletion":
                        if (UploadService.DownloadComplete == true)
                        {
                            Console.Items.Add("      Download Complete");
                            Job.State = Job.ActionSequence.Dequeue();
                        }
                        break;

                    case "Verify":
                        DoVerify(Job);
                        Job.State = Job.ActionSequence.Dequeue();
                        break;
                    case "WaitForVerifyCompletion":
                        if (UploadService.VerifyComplete == true)
                        {
                            Console.Items.Add("      Verify Complete");
                            // With VerifyCount 10, VerifyPositives 9 and VerifyNegatives 1 this
                            // logs "      Parameters 10  Good: 9  Fail: 1".
                            Console.Items.Add("      Parameters " + UploadService.VerifyCount + "  Good: " + UploadService.VerifyPositives + "  Fail: " + UploadService.VerifyNegatives);
                            Job.State = Job.ActionSequence.Dequeue();
                        }
                        break;


                    case "FilterAndSort":
                        Job.DoFilterAndSort();
                        Job.State = Job.ActionSequence.Dequeue();
                        break;
                    case "WaitForFilterCompletion":
                        // The tab's FilterRequested flag returning to false marks the filter as
                        // done.
                        if (Job.MyTab.FilterRequested == false)
                        {
                            Console.Items.Add("      List Filtered");
                            Job.State = Job.ActionSequence.Dequeue();
                        }
                        break;
                    case "PromptWaitingForDevice":
                        Console.Items.Add("      Waiting for Device");
                        Job.State = Job.ActionSequence.Dequeue();
                        break;
                    case "FindSpecifiedDevice":
                        // Stays on this step until DiscoveryService holds a device with the
                        // model number the job names.
                        Job.MyDevice = DiscoveryService.FindDeviceByModelNumber(Job.DownloadToUnitName);
                        if (Job.MyDevice != null)
                        {
                            Console.Items.Add("      Found Device");
                            Job.State = Job.ActionSequence.Dequeue();
                        }
                        break;
                    case "End":
                        // Removal ends the job; it is not visited again.
                        Jobs.Remove(Job);
                        break;
                    case "ExitProgram":
                        // Sets the process exit code before asking Windows Forms to close; only
                        // CommandLineJob queues this step.
                        Environment.ExitCode = 22;
                        Application.Exit();
                        break;
                    case "":
                        // An empty state is treated as Idle rather than as faulty.
                        Job.State = "Idle";
                        break;
                    default:
                        // Any state name not matched above, such as a misspelt step, is logged and
                        // the job discarded.
                        Console.Items.Add("      Faulty Job State");
                        Jobs.Remove(Job);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a job that makes a template-based parameter set, shows it on a new tab and fills
        /// it by uploading from Device.
        /// </summary>
        public void UploadDeviceToTab(string DeviceName, DeviceClass Device)
        {
            Console.Items.Add("Task: UpLoad Device to Tab");
            Console.Items.Add("      Device: " + DeviceName);

            JobClass Job = new JobClass();
            Job.ActionSequence.Enqueue("CreateParameterSet");
            Job.ActionSequence.Enqueue("LoadParameterSetFromTemplate");
            Job.ActionSequence.Enqueue("CreateTab");
            Job.ActionSequence.Enqueue("PutParameterSetOnTab");
            Job.ActionSequence.Enqueue("RefreshTab");
            Job.ActionSequence.Enqueue("UpLoadFromDevice");
            Job.ActionSequence.Enqueue("WaitForUploadCompletion");
            Job.ActionSequence.Enqueue("End");

            // The upload name picks the template and, in DoRefreshTab, the tab's title.
            Job.UploadFromUnitName = DeviceName;
            Job.MyDevice = Device;

            Job.State = "Start";
            Jobs.Add(Job);

        }

        /// <summary>
        /// Builds a job that loads a parameter file onto a new tab; only FullFileName is read by
        /// the steps.
        /// </summary>
        public void LoadFileToTab(string FileName, string FullFileName)
        {
            Console.Items.Add("Task: Load File to Tab");

            JobClass Job = new JobClass();
            Job.ActionSequence.Enqueue("CreateParameterSet");
            Job.ActionSequence.Enqueue("LoadParameterSetFromFile");
            Job.ActionSequence.Enqueue("CreateTab");
            Job.ActionSequence.Enqueue("PutParameterSetOnTab");
            Job.ActionSequence.Enqueue("RefreshTab");
            Job.ActionSequence.Enqueue("End");

            Job.LoadFromFileName = FileName;
            Job.FullLoadFileName = FullFileName;
            Job.MyDevice = null;

            Job.State = "Start";
            Jobs.Add(Job);

        }

        /// <summary>
        /// Both arguments go unused; the job only runs the job's filter and waits for the tab to
        /// report completion.
        /// </summary>
        public void FilterTab(string FileName, string FullFileName)
        {
            Console.Items.Add("Task: Load File to Tab");

            JobClass Job = new JobClass();
            Job.ActionSequence.Enqueue("FilterAndSort");
            Job.ActionSequence.Enqueue("WaitForFilterCompletion");
            Job.ActionSequence.Enqueue("End");

            Job.LoadFromFileName = "";
            Job.FullLoadFileName = "";
            Job.MyDevice = null;

            Job.State = "Start";
            Jobs.Add(Job);

        }
        

        /// <summary>
        /// Device is dereferenced for logging at once, so it must not be null.
        /// </summary>
        public void LoadFileAndDownloadToDevice(string FileName, string FullFileName, DeviceClass Device)
        {
            Console.Items.Add("Task: Load File to Tab and Download to Device");
            Console.Items.Add("      Device: " + Device.DeviceInfo.ModelNumber);
            Console.Items.Add("      Zone: " + Device.DeviceInfo.Zone);

            JobClass Job = new JobClass();
            Job.ActionSequence.Enqueue("CreateParameterSet");
            Job.ActionSequence.Enqueue("LoadParameterSetFromFile");
            Job.ActionSequence.Enqueue("CreateTab");
            Job.ActionSequence.Enqueue("PutParameterSetOnTab");
            Job.ActionSequence.Enqueue("RefreshTab");
            Job.ActionSequence.Enqueue("DownloadToDevice");
            Job.ActionSequence.Enqueue("WaitForDownloadCompletion");
            Job.ActionSequence.Enqueue("Verify");
            Job.ActionSequence.Enqueue("WaitForVerifyCompletion");
            Job.ActionSequence.Enqueue("End");

            Job.LoadFromFileName = FileName;
            Job.FullLoadFileName = FullFileName;
            Job.DownloadToUnitName = Device.DeviceInfo.ModelNumber;
            Job.MyDevice = Device;

            Job.State = "Start";
            Jobs.Add(Job);

        }

        /// <summary>
        /// No device is given: after loading, the job polls DiscoveryService by model number, then
        /// downloads, verifies and exits the program instead of ending.
        /// </summary>
        public void CommandLineJob(string RelativeFileName, string DeviceName)
        {
            Console.Items.Add("Task: Load File to Tab and Download to Device");
            Console.Items.Add("      Device: " + DeviceName);

            JobClass Job = new JobClass();
            Job.ActionSequence.Enqueue("CreateParameterSet");
            Job.ActionSequence.Enqueue("LoadParameterSetFromFile");
            Job.ActionSequence.Enqueue("CreateTab");
            Job.ActionSequence.Enqueue("PutParameterSetOnTab");
            Job.ActionSequence.Enqueue("RefreshTab");
            Job.ActionSequence.Enqueue("PromptWaitingForDevice");


            Job.ActionSequence.Enqueue("FindSpecifiedDevice");
            Job.ActionSequence.Enqueue("DownloadToDevice");
            Job.ActionSequence.Enqueue("WaitForDownloadCompletion");
            Job.ActionSequence.Enqueue("Verify");
            Job.ActionSequence.Enqueue("WaitForVerifyCompletion");
            Job.ActionSequence.Enqueue("ExitProgram");


            Job.LoadFromFileName = RelativeFileName;
            // The relative name is passed as the full load path unchanged.
            Job.FullLoadFileName = RelativeFileName;
            Job.DownloadToUnitName = DeviceName;

            Job.State = "Start";
            Jobs.Add(Job);

        }

        /// <summary>
        /// Downloads an existing parameter set with no file load and no tab.
        /// </summary>
        public void DownloadToDevice(DeviceClass Device, ParameterSetClass DownloadParameterSet)
        {
            Console.Items.Add("Task: Download from Tab to Device ");
            Console.Items.Add("      Device: " + Device.DeviceInfo.ModelNumber);
            Console.Items.Add("      Zone: " + Device.DeviceInfo.Zone);

            JobClass Job = new JobClass();
            Job.ActionSequence.Enqueue("DownloadToDevice");
            Job.ActionSequence.Enqueue("WaitForDownloadCompletion");
            Job.ActionSequence.Enqueue("Verify");
            Job.ActionSequence.Enqueue("WaitForVerifyCompletion");
            Job.ActionSequence.Enqueue("End");

            Job.DownloadToUnitName = Device.DeviceInfo.ModelNumber;
            Job.MyDevice = Device;
            Job.ParameterSet = DownloadParameterSet;

            Job.State = "Start";
            Jobs.Add(Job);

        }

        /// <summary>
        /// FileName is not used; the save path comes from the SelectSaveFile step.
        /// </summary>
        public void UploadAndSave(string DeviceName, string FileName, DeviceClass Device)
        {
            Console.Items.Add("Task: Upload from Device and Save to File");
            Console.Items.Add("      Device: " + DeviceName);

            JobClass Job = new JobClass();
            Job.ActionSequence.Enqueue("SelectSaveFile");
            Job.ActionSequence.Enqueue("WaitingForFileSelect");
            Job.ActionSequence.Enqueue("CreateParameterSet");
            Job.ActionSequence.Enqueue("LoadParameterSetFromTemplate");
            Job.ActionSequence.Enqueue("CreateTab");
            Job.ActionSequence.Enqueue("PutParameterSetOnTab");
            Job.ActionSequence.Enqueue("RefreshTab");
            Job.ActionSequence.Enqueue("UpLoadFromDevice");
            Job.ActionSequence.Enqueue("WaitForUploadCompletion");
            Job.ActionSequence.Enqueue("SaveToFile");
            Job.ActionSequence.Enqueue("End");

            Job.UploadFromUnitName = DeviceName;
            Job.MyDevice = Device;

            Job.State = "Start";
            Jobs.Add(Job);

        }

        /// <summary>
        /// Saves an existing set after choosing a file; the passed set is modified, since its
        /// ModelNumber is overwritten with DeviceName.
        /// </summary>
        public void Save(string DeviceName, string FileName, ParameterSetClass ParamSet)
        {
            Console.Items.Add("Task: Save Tab to File");

            JobClass Job = new JobClass();
            Job.ActionSequence.Enqueue("SelectSaveFile");
            Job.ActionSequence.Enqueue("WaitingForFileSelect");
            Job.ActionSequence.Enqueue("SaveToFile");
            Job.ActionSequence.Enqueue("End");

            Job.UploadFromUnitName = DeviceName;
            Job.SaveToFileName = FileName;
            Job.ParameterSet = ParamSet;
            Job.ParameterSet.ModelNumber = DeviceName;

            Job.State = "Start";
            Jobs.Add(Job);

        }

        /// <summary>
        /// Creates the tab under the set's ModelNumber and attaches the set to it.
        /// </summary>
        private void DoCreateTab(JobClass Job) 
        { 
            Job.MyTab = ParameterTabs.AddTab(Job.ParameterSet.ModelNumber); 
            Job.MyTab.MyParameterSet = Job.ParameterSet; 
            Job.MyTab.Text = Job.ParameterSet.ModelNumber; 
        }

        /// <summary>
        /// Selects the tab and retitles it, preferring the upload name over the model number;
        /// BuildPage and RefreshTab are then looked up by that same title, so it must be set first.
        /// </summary>
        private void DoRefreshTab(JobClass Job) 
        { 
            Job.MyTab.Select();
            ParameterTabs.MyTabs.SelectedTab = Job.MyTab;

            if (Job.UploadFromUnitName != null && Job.UploadFromUnitName != "")
            {
                ParameterTabs.MyTabs.SelectedTab.Text = Job.UploadFromUnitName;
            }
            else
            {
                ParameterTabs.MyTabs.SelectedTab.Text = Job.MyTab.MyParameterSet.ModelNumber;
            }
            ParameterTabs.BuildPage(Job.MyTab.Text);
            ParameterTabs.RefreshTab(Job.MyTab.Text);
        }

        /// <summary>
        /// Before the upload starts, the device, the job and the tab all point at the same
        /// parameter set object, and the tab is linked to the device.
        /// </summary>
        private void DoUploadFromDevice(JobClass Job)
        {
            Job.MyDevice.ParameterSet = Job.ParameterSet; 
            ParameterTabs.MyTabs.SelectedTab = Job.MyTab;
            Job.MyTab.MyDevice = Job.MyDevice;

            UploadService.StartUpload(Job.MyDevice);

            Console.Items.Add("      Upload Started");
        }

        /// <summary>
        /// Sends the job's own ParameterSet, which came from the file, the caller, or
        /// CreateParameterSet.
        /// </summary>
        private void ProcessDownloadToDevice(JobClass Job)
        {
            Console.Items.Add("      Download started to " + Job.MyDevice.DeviceInfo.ModelNumber);
            UploadService.StartDownload(Job.MyDevice, Job.ParameterSet);
        }

        private void DoVerify(JobClass Job)
        {
            Console.Items.Add("      Verify for " + Job.MyDevice.DeviceInfo.ModelNumber);
            // StartVerify takes no arguments, so it relies on the state UploadService kept from
            // the preceding download.
            UploadService.StartVerify();
        }
    }
}
