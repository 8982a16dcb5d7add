/*
 * Holds a page's id, name id and security value, all set together by the constructor.
 */
namespace Talvevan.MelreNor.Watbus
{
    public struct PageStructure
    {
        public int PageId;
        public int NameId;
        public int Security;

        public PageStructure(int myPageId, int myNameId, int mySecurity)
        {
            PageId = myPageId;
            NameId = myNameId;
            Security = mySecurity;
        }
    }
}
