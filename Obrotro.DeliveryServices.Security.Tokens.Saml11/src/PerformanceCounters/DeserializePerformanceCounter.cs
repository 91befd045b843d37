/*
 * Names the counter that ParseSerializedToken times through CounterStopwatch within the shared
 * category. The static method returns the creation data that CountersInstaller registers.
 */
using Obrotro.DeliveryServices.PerformanceCounters;
using System.Diagnostics;

namespace Obrotro.DeliveryServices.Security.Tokens.Saml11.PerformanceCounters
{
    public class DeserializePerformanceCounter : AveragingRateTotalCounter
    {
        public const string DECRYPTION_COUNTER_NAME = "Token Decryption";

        public DeserializePerformanceCounter()
            : base(Constants.CATEGORY, DECRYPTION_COUNTER_NAME)
        {
        }

        public static CounterCreationData[] CreateCounterCreationData()
        {
            return CreateCounterCreationData(DECRYPTION_COUNTER_NAME);
        }
    }
}
