/*
 * Holds one member definition read from a member CSV, plus a ComplexValue for its current value.
 */
namespace Talvevan
{
    public class MembersClass
    {
        public byte MemberId;
        public string Name;
        public string Access;
        public string DataType;
        public int DisplayLevel;
        public ComplexValue Value;

        public MembersClass()
        {

        }
    }
}
