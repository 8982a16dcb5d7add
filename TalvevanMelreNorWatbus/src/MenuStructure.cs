/*
 * Holds one menu's id, name id, security value and instance list.
 */
using System.Collections.Generic;

namespace Talvevan.MelreNor.Watbus
{
    public struct MenuStructure
    {
        public int MenuId;
        public int NameId;
        public int Security;
        public List<int> Instances;

        /// <summary>
        /// Stores the caller's list reference itself, so later changes to that list show through
        /// this struct.
        /// </summary>
        public MenuStructure(int myMenuId, int myNameId, int mySecurity, List<int> myInstances)
        {
            MenuId = myMenuId;
            NameId = myNameId;
            Security = mySecurity;
            Instances = myInstances;
        }
    }
}
