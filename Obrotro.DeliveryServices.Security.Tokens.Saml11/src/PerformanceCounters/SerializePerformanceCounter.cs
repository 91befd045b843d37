/*
 * Names the counter that CreateAssertion times through CounterStopwatch within the shared
 * category. The static method returns the creation data that CountersInstaller registers.
 */
using Obrotro.DeliveryServices.PerformanceCounters;
using System.Diagnostics;

namespace Obrotro.DeliveryServices.Security.Tokens.Saml11.PerformanceCounters
{
    public class SerializePerformanceCounter : AveragingRateTotalCounter
    {
        public const string ENCRYPTION_COUNTER_NAME = "Token Encryption";
        
        public SerializePerformanceCounter()
            : base(Constants.CATEGORY, ENCRYPTION_COUNTER_NAME)
        {
        }

        public static CounterCreationData[] CreateCounterCreationData()
        {
            return CreateCounterCreationData(ENCRYPTION_COUNTER_NAME);
        }
    }
}
