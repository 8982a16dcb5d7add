using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// The Settings page: PortSettings is read from PortSettings.txt in the working directory when
    /// the manager is created (name=value lines, one per property of PortSettingsClass; unknown
    /// names and values that do not parse are skipped, so their defaults stay). RefreshSetupTab
    /// shows one row per setting in MyGrid, and SaveSettings takes the grid's values back and
    /// writes the file. The EtherCAT port row offers the network adapters DiscoveryRef found.
    /// </summary>
    public class SetupPageMgr
    {
        public DataGridView MyGrid;
        public DiscoveryServiceClass DiscoveryRef;
        public PortSettingsClass PortSettings;

        private readonly string SettingsFile = "PortSettings.txt";

        public SetupPageMgr()
        {
            PortSettings = new PortSettingsClass();
            if (!File.Exists(SettingsFile))
                return;
            foreach (string Line in File.ReadAllLines(SettingsFile))
            {
                int Split = Line.IndexOf('=');
                if (Split <= 0)
                    continue;
                SetSetting(Line.Substring(0, Split).Trim(), Line.Substring(Split + 1).Trim());
            }
        }

        public void RefreshSetupTab()
        {
            if (MyGrid == null)
                return;
            if (MyGrid.Columns.Count < 2)
            {
                MyGrid.Columns.Clear();
                MyGrid.Columns.Add("Item", "Item");
                MyGrid.Columns.Add("Value", "Value");
            }
            MyGrid.AllowUserToAddRows = false;
            MyGrid.Rows.Clear();
            foreach (PropertyInfo Setting in typeof(PortSettingsClass).GetProperties())
            {
                DataGridViewRow Row = new DataGridViewRow();
                DataGridViewCell ItemCell = new DataGridViewTextBoxCell();
                ItemCell.Value = Setting.Name;
                Row.Cells.Add(ItemCell);
                Row.Cells.Add(ValueCell(Setting));
                MyGrid.Rows.Add(Row);
                Row.Cells[0].ReadOnly = true;
            }
        }

        /// <summary>
        /// Rows whose value does not parse keep the setting as it was; the grid is then shown
        /// again, so it tells what was stored.
        /// </summary>
        public void SaveSettings()
        {
            if (MyGrid != null)
            {
                MyGrid.EndEdit();
                foreach (DataGridViewRow Row in MyGrid.Rows)
                {
                    if (Row.Cells[0].Value == null)
                        continue;
                    string Value = Row.Cells[1].Value == null ? "" : Row.Cells[1].Value.ToString();
                    SetSetting(Row.Cells[0].Value.ToString(), Value);
                }
            }

            List<string> Lines = new List<string>();
            foreach (PropertyInfo Setting in typeof(PortSettingsClass).GetProperties())
                Lines.Add(Setting.Name + "=" + Setting.GetValue(PortSettings, null));
            File.WriteAllLines(SettingsFile, Lines);

            RefreshSetupTab();
        }

        private void SetSetting(string Name, string Value)
        {
            PropertyInfo Setting = typeof(PortSettingsClass).GetProperty(Name);
            if (Setting == null)
                return;
            try
            {
                Setting.SetValue(PortSettings, Convert.ChangeType(Value, Setting.PropertyType), null);
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
        }

        private DataGridViewCell ValueCell(PropertyInfo Setting)
        {
            object Value = Setting.GetValue(PortSettings, null);
            DataGridViewCell Cell;
            if (Setting.PropertyType == typeof(bool))
            {
                Cell = new DataGridViewCheckBoxCell();
            }
            else if (Setting.Name == "EtherCATPort" && DiscoveryRef != null &&
                     DiscoveryRef.NetworkAdapterList != null && DiscoveryRef.NetworkAdapterList.Count > 0)
            {
                DataGridViewComboBoxCell Adapters = new DataGridViewComboBoxCell();
                Adapters.Items.Add(Value.ToString());
                foreach (System.Net.NetworkInformation.NetworkInterface Adapter in DiscoveryRef.NetworkAdapterList)
                {
                    if (!Adapters.Items.Contains(Adapter.Description))
                        Adapters.Items.Add(Adapter.Description);
                }
                Cell = Adapters;
            }
            else
            {
                Cell = new DataGridViewTextBoxCell();
            }
            Cell.Value = Value;
            return Cell;
        }
    }
}
