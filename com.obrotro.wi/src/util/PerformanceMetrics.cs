/*
 * Marked obsolete; it only passes both constructors through to the metrics PerformanceMetrics base
 * class.
 */
namespace com.obrotro.wi.util
{
	[System.Obsolete("Please use com.obrotro.wi.metrics.PerformanceMetrics in place of com.obrotro.wi.util.PerformanceMetrics")]
	public class PerformanceMetrics : com.obrotro.wi.metrics.PerformanceMetrics
	{
		
		public PerformanceMetrics():base()
		{
		}
		
		public PerformanceMetrics(System.String initialTimingName):base(initialTimingName)
		{
		}
	}
}
