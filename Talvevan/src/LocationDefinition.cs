/*
 * Holds location configuration as plain data: a class number, a slot scan range, paired member and
 * value bytes for bus, zone, instance, member and class, an object name, and a list of extra
 * column descriptors. Neither class has behaviour beyond creating its lists.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// ColumnType, Param, HeaderText and ColumnIndex are only stored here; the constructor creates
    /// the empty lists and clears ReadOnly.
    /// </summary>
    internal class OptionColumnClass
    {
        public string ColumnType;
        public byte NumberOfColumns;
        public bool ReadOnly;
        public ParameterClass Param;
        public List<string> HeaderText;
        public List<int> ColumnIndex;

        public OptionColumnClass()
        {
            HeaderText = new List<string>();
            ColumnIndex = new List<int>();
            ReadOnly = false;
        }
    }
    internal class LocationDefinitionClass
    {
        /// <summary>
        /// SlotScanRange starts at 48 and Class at 194, while the other byte fields start at zero
        /// and ObjectName at null.
        /// </summary>
        public byte SlotScanRange = 48;
        public byte Class = 194;
        public List<OptionColumnClass> OptionColumns;
        public byte BusMember;
        public byte ZoneMember;
        public byte InstanceMember;
        public byte MemberMember;
        public byte ClassMember;
        public byte BusValue;
        public byte ZoneValue;
        public byte InstanceValue;
        public byte MemberValue;
        public byte ClassValue;
        public string ObjectName;
        

        public LocationDefinitionClass()
        {

            OptionColumns = new List<OptionColumnClass>();


        }
    }
}
