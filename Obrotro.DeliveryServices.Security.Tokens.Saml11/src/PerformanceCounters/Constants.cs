/*
 * Holds the performance counter category name shared by both token counters.
 */
namespace Obrotro.DeliveryServices.Security.Tokens.Saml11.PerformanceCounters
{
    public class Constants
    {
        public const string CATEGORY = "Obrotro Saml11 Tokens";
    }
}
