using System.Collections.Generic;

namespace Talvevan
{
    /// <summary>
    /// Maps a zone count to grid column indexes; column 0 holds the item.
    /// </summary>
    class ColumnsClass
    {
        public List<int> Value;
        public int Item = 0;
        public int Units;
        public List<int> NewValue;
        public int Show;

        /// <summary>
        /// With 3 zones: Value 1,2,3, Units 4, NewValue 5,6,7, Show 8.
        /// </summary>
        public ColumnsClass(int Zones)
        {
            // The first column index is left blank as they are one based AND the item descriptions start at 1 to keep it simple
            Item = 0;

            // Value columns start at 1 and then increment for each zone
            int n = 1;
            Value = new List<int>();
            for (int i = 0; i < Zones; i++)
                Value.Add( n++);

            // Only a single units column is needed
            Units = n++;

            // The new value columns start at 1 after the Value columns then increment for each zone
            NewValue = new List<int>();
            for (int i = 0; i < Zones; i++)
                NewValue.Add(n++);

            // Only the single checkbox column
            Show = n++;
        }
    }
}
