using System;
using System.Diagnostics;

namespace Obrotro.DeliveryServices.PerformanceCounters
{
    /// <summary>
    /// One timed operation seen through three counters of a category: its average time, its rate
    /// per second and its running total. Nothing is recorded while the category is not installed.
    /// </summary>
    public class AveragingRateTotalCounter
    {
        private const string AVERAGE_SUFFIX = " Average Time";
        private const string AVERAGE_BASE_SUFFIX = " Average Time Base";
        private const string RATE_SUFFIX = " Per Second";
        private const string TOTAL_SUFFIX = " Total";

        private readonly PerformanceCounter average;
        private readonly PerformanceCounter averageBase;
        private readonly PerformanceCounter rate;
        private readonly PerformanceCounter total;

        public AveragingRateTotalCounter(string category, string name)
        {
            if (PerformanceCounterCategory.Exists(category))
            {
                average = new PerformanceCounter(category, name + AVERAGE_SUFFIX, false);
                averageBase = new PerformanceCounter(category, name + AVERAGE_BASE_SUFFIX, false);
                rate = new PerformanceCounter(category, name + RATE_SUFFIX, false);
                total = new PerformanceCounter(category, name + TOTAL_SUFFIX, false);
            }
        }

        /// <summary>
        /// Records one operation that took the given number of Stopwatch ticks.
        /// </summary>
        public void Record(long elapsedTicks)
        {
            if (average != null)
            {
                average.IncrementBy(elapsedTicks);
                averageBase.Increment();
                rate.Increment();
                total.Increment();
            }
        }

        public static CounterCreationData[] CreateCounterCreationData(string name)
        {
            return new CounterCreationData[]
            {
                new CounterCreationData(name + AVERAGE_SUFFIX, name + AVERAGE_SUFFIX, PerformanceCounterType.AverageTimer32),
                new CounterCreationData(name + AVERAGE_BASE_SUFFIX, name + AVERAGE_BASE_SUFFIX, PerformanceCounterType.AverageBase),
                new CounterCreationData(name + RATE_SUFFIX, name + RATE_SUFFIX, PerformanceCounterType.RateOfCountsPerSecond32),
                new CounterCreationData(name + TOTAL_SUFFIX, name + TOTAL_SUFFIX, PerformanceCounterType.NumberOfItems64)
            };
        }
    }
}
