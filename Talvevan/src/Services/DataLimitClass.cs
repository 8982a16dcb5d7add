namespace Talvevan.Services
{
    internal class DataLimitClass
    {
        public float RMax;

        public float RMin;

        public float RDriftMax;

        public float RDriftMin;

        public float IMax;

        public float IMin;

        public float VMax;

        public float VMin;

        public DataLimitClass()
        {
            // Each minimum starts at 10000 and each maximum at -10000, so every pair begins
            // inverted, with its minimum above its maximum.
            RMin = 10000f;
            RMax = -10000f;
            RDriftMin = 10000f;
            RDriftMax = -10000f;
            IMin = 10000f;
            IMax = -10000f;
            VMin = 10000f;
            VMax = -10000f;
        }
    }

}
