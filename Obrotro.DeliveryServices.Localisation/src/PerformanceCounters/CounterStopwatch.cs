using System;
using System.Diagnostics;

namespace Obrotro.DeliveryServices.PerformanceCounters
{
    /// <summary>
    /// Times the block of a using statement and records it in the counter T when disposed.
    /// </summary>
    public sealed class CounterStopwatch<T> : IDisposable where T : AveragingRateTotalCounter, new()
    {
        private static readonly T counter = new T();
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        public void Dispose()
        {
            stopwatch.Stop();
            counter.Record(stopwatch.ElapsedTicks);
        }
    }
}
