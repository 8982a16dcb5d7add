namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Column indexes of the sources grid. The grid must have these 13 columns. Static fields
    /// rather than constants, like MetrologyCol.
    /// </summary>
    public static class SourceCol
    {
        public static int Item         = 0;
        public static int Location     = 1;
        public static int Value        = 2;
        public static int Error        = 3;
        public static int Selected     = 4;
        public static int Source       = 5;
        public static int Zone         = 6;
        public static int Instance     = 7;
        public static int NewSelection = 8;
        public static int NewSource    = 9;
        public static int NewZone      = 10;
        public static int NewInstance  = 11;
        public static int RemoteDevice = 12;
    }
}
