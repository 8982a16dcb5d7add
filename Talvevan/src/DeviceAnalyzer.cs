namespace Talvevan
{
    /// <summary>
    /// Reads facts about a device from its model number.
    /// </summary>
    public static class DeviceAnalyzer
    {
        /// <summary>
        /// The number of control loops the model number names, decoded by ModelNumberDecoderClass;
        /// 0 when it can't be decoded.
        /// </summary>
        public static byte ModelNumberToLoops(string ModelNumber)
        {
            ModelNumberDecoderClass decoder = new ModelNumberDecoderClass();
            decoder.ModelNumber = ModelNumber;
            return (byte)decoder.NumberOfLoops;
        }
    }
}
