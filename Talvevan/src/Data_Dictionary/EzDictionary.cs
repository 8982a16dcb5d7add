namespace Talvevan.Data_Dictionary
{
    /// <summary>
    /// Names class and member numbers for display. The names come from Protocol's tables.
    /// </summary>
    public static class EzDictionary
    {
        /// <summary>
        /// Protocol's tables are built in code, so there is nothing to load.
        /// </summary>
        public static void Init()
        {
        }

        public static string GetClassName(byte Class)
        {
            return Protocol.ClassToString(Class);
        }

        public static string GetMemberName(byte Class, byte Member)
        {
            return Protocol.MemberToString(Class, Member);
        }
    }
}
