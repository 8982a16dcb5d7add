using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Talvevan
{
    /// <summary>
    /// One named value of an enumerated member.
    /// </summary>
    public class EnumEntry
    {
        public UInt16 Value;
        public string Text;

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// The names of the enumerated members' values, read from Enums.csv beside the program: a
    /// header line, then one line per value, Class,Member,Value,Text (decimal numbers).
    /// </summary>
    public class EnumsClass
    {
        private readonly Dictionary<int, List<EnumEntry>> entries = new Dictionary<int, List<EnumEntry>>();

        public EnumsClass()
        {
            if (!File.Exists("Enums.csv"))
                return;
            foreach (string line in File.ReadAllLines("Enums.csv").Skip(1))
            {
                string[] cells = line.Split(',');
                if (cells.Length < 4 || cells[0].Trim() == "")
                    continue;
                int key = Key(Convert.ToByte(cells[0]), Convert.ToByte(cells[1]));
                if (!entries.ContainsKey(key))
                    entries[key] = new List<EnumEntry>();
                entries[key].Add(new EnumEntry { Value = Convert.ToUInt16(cells[2]), Text = cells[3].Trim() });
            }
        }

        private static int Key(byte Class, byte Member)
        {
            return Class << 8 | Member;
        }

        /// <summary>
        /// The values of a member; empty when it has none.
        /// </summary>
        public List<EnumEntry> GetList(byte Class, byte Member)
        {
            List<EnumEntry> list;
            return entries.TryGetValue(Key(Class, Member), out list) ? list : new List<EnumEntry>();
        }

        public Dictionary<UInt16, string> GetDictionary(byte Class, byte Member)
        {
            Dictionary<UInt16, string> dictionary = new Dictionary<UInt16, string>();
            foreach (EnumEntry entry in GetList(Class, Member))
                dictionary[entry.Value] = entry.Text;
            return dictionary;
        }

        /// <summary>
        /// The name of a value, or the number when it has no name.
        /// </summary>
        public string Lookup(byte Class, byte Member, UInt16 Value)
        {
            EnumEntry entry = GetList(Class, Member).Find(e => e.Value == Value);
            return entry != null ? entry.Text : Value.ToString();
        }

        /// <summary>
        /// Every value of a member as "value = name" lines.
        /// </summary>
        public string AllAsString(byte Class, byte Member)
        {
            return string.Join(Environment.NewLine, GetList(Class, Member).Select(e => e.Value + " = " + e.Text));
        }
    }
}
