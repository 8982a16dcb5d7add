/*
 * Groups consumer entries under one function block and instance.
 */
using System.Collections.Generic;

namespace Talvevan.MelreNor.Watbus
{
    public class FunctionBlockConsumerData
    {
        public int FunctionBlock;
        public int InstanceId;
        public List<ConsumerData> Consumers;

        /// <summary>
        /// Consumers is left null here, so a list must be assigned before adding to it.
        /// </summary>
        public FunctionBlockConsumerData(int myFunctionBlock, int myInstance)
        {
            FunctionBlock = myFunctionBlock;
            InstanceId = myInstance;
        }
    }
}
