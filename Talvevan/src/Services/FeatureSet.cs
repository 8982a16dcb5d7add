using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms;
using System.IO;

namespace Talvevan.Services
{
    /// <summary>
    /// Feature flags, read once from a list file the first time any member is used.
    /// </summary>
    static class FeatureSet
    {
        public static bool FullDashboard;
        public static bool Debug;
        public static bool ProbeCal;
        public static bool LineHeating;
        public static bool ControlLoops;
        public static bool EtherCAT;
        public static bool Setup;
        public static bool LiveWatch;
        public static bool ParameterSets;
        public static bool DataLogging;
        public static bool ChangeModelNumber;
        public static bool FingerPrinting;
        public static bool IxvaTix;
        public static bool LineBrick;
        public static bool RMT;

        public static string StartTab;
        public static List<string> Items;

        static FeatureSet()
        {
            StreamReader r;

            // Without the file, every flag stays false, and Items and StartTab stay null.
            if (File.Exists("Features.eff"))
            {
                Items = new List<string>();
                r = new StreamReader("Features.eff");
                while (!r.EndOfStream)
                {
                    Items.Add(r.ReadLine());
                }
                r.Close();
                // A flag is set only when a whole line equals the name exactly. The match is
                // case-sensitive and not trimmed, so a trailing space turns the feature off.
                FullDashboard = Items.Contains("FullDashboard");
                Debug = Items.Contains("Debug");
                ProbeCal = Items.Contains("ProbeCal");
                ControlLoops = Items.Contains("ControlLoops");
                LineHeating = Items.Contains("LineHeating");
                LiveWatch = Items.Contains("LiveWatch");
                ParameterSets = Items.Contains("ParameterSets");
                DataLogging = Items.Contains("DataLogging");
                Setup = Items.Contains("Setup");
                ChangeModelNumber = Items.Contains("ChangeModelNumber");
                IxvaTix = Items.Contains("IxvaTix");
                RMT = Items.Contains("RMT");
                FingerPrinting = Items.Contains("FingerPrinting");
                LineBrick = Items.Contains("LineBrick");
                foreach (string item in Items)
                {
                    // The marker may sit anywhere in the line and every occurrence is removed, so
                    // "StartTab=Setup" gives "Setup". The last matching line wins.
                    if (item.Contains("StartTab="))
                    {
                        StartTab = item.Replace("StartTab=", "");
                    }
                }
            }
            if (File.Exists("ExtraFeatures.eff"))
            {
                r = new StreamReader("ExtraFeatures.eff");
            }
        }
    }
}
