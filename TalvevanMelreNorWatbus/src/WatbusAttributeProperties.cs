namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This object describes the type of value the attribute is. It will tell us if it a 
    /// dynamically changeable value that we need to query for a new value to be displayed.
    /// </summary>
    public struct WatbusAttributeProperties
    {
        public bool IsDynamic;
        public string DynamicRule;

        /// <summary>
        /// Nothing requires a rule when IsDynamic is true. A default instance holds false and null.
        /// </summary>
        public WatbusAttributeProperties(bool myIsDynamic, string myDynamicRule)
        {
            IsDynamic = myIsDynamic;
            DynamicRule = myDynamicRule;
        }
    }
}
