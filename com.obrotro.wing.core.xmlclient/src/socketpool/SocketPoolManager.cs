/*
 * Runs a background daemon thread that resizes a SocketPool per key from the counts reported
 * through recordOut and recordPooled. On each pass, every five seconds, the thread tops each key
 * up to minimumPool and adds the in-use ratio and in-use count to running sums. Every tenth pass
 * it averages those sums, grows the pool when the ratio is above 0.75, shrinks it toward, but not
 * below, minimumPool when the ratio is under 0.65, and then resets the sums. dispose stops the
 * loop and waits for the thread, whose exit shrinks every key by its pooled count; record calls
 * made after that throw.
 */
using System;
using System.Collections;
using System.Threading;
using com.ms.vjsharp.lang;

using Trace = com.obrotro.wi.util.Trace;

namespace com.obrotro.wing.core.xmlclient.socketpool
{
    public class SocketPoolManager : java.lang.Runnable
    {
        /// <summary>
        /// Tolerance around requiredRatio: growth needs a ratio above 0.75 and shrinking a ratio
        /// below 0.65, which leaves a band where the size is left alone.
        /// </summary>
        private const double acceptableRange = 0.05;
        private const double requiredRatio = 0.7;
        /// <summary>
        /// Number of passes averaged before a resize decision; with the 5000 ms waitTime that is
        /// about fifty seconds.
        /// </summary>
        private const int actionCount = 10;
        private const long waitTime = 5000;

        /**
         * SOCKET_POOL_TRACING_ENABLED controls whether the SocketPool should
         * emit lots of tracing messages.
         */
        private static readonly bool SOCKET_POOL_TRACING_ENABLED = false;

        private java.lang.Thread scythe;
        /// <summary>
        /// Checked by the loop once per pass, so a stop request takes effect after the current
        /// sleep ends.
        /// </summary>
        private bool shutdown = false;
        /// <summary>
        /// Cleared only after dispose has joined the thread, so calls to recordOut and recordPooled
        /// made after that throw IllegalStateException.
        /// </summary>
        private bool active = true;
        /// <summary>
        /// Per-key SocketPoolRecord counts, written by recordOut and recordPooled and read by the
        /// manager thread.
        /// </summary>
        private java.util.Hashtable records = new java.util.Hashtable();
        private SocketPool socketPool;

        public SocketPoolManager(SocketPool socketPool)
        {
            trace("ctor: " + this.ToString());

            this.socketPool = socketPool;
            // A daemon thread does not keep the process alive on its own; it starts at once, so
            // records can be read as soon as the constructor returns.
            scythe = new java.lang.Thread(this, "SocketPool Manager");
            scythe.setDaemon(true);
            scythe.start();
        }

        public virtual void run()
        {
            trace("starting thread: " + this.ToString());

            try
            {
                while (!shutdown)
                {
                    java.util.Enumeration e = records.keys();
                    while (e.hasMoreElements())
                    {
                        SocketKey key = (SocketKey)e.nextElement();
                        SocketPoolRecord record = (SocketPoolRecord)records.get(key);
                        // Keys whose lookup returns null are skipped.
                        if (record == null)
                            continue;

                        record.passCount++;
                        trace("Checking record for " + key);
                        trace("Sockets in pool: " + record.pooled);
                        trace("Sockets in use: " + record.@out);

                        //first check that we are not below the minimum
                        if (record.pooled < socketPool.minimumPool)
                        {
                            trace("Pool dropped below minimum, growing by "
                                + (socketPool.minimumPool - record.pooled));
                            // Grows by the shortfall, e.g. pooled 2 with minimumPool 5 grows by 3.
                            socketPool.grow(key,
                                  socketPool.minimumPool - record.pooled);
                        }

                        // total is a double so that out / total is a fractional ratio, not an
                        // integer division.
                        double total = record.pooled + record.@out;
                        // Skipping an empty key avoids dividing by zero; that pass still counts
                        // toward passCount and so lowers the averages.
                        if (total > 0)
                        {
                            trace("Storing averages " + (record.@out / total) + "="
                                    + record.@out + ":" + total);
                            record.accum_ratio += record.@out / total;
                            record.accum_out += record.@out;
                        }

                        if ((record.passCount % actionCount) == 0)
                        {
                            trace("Action count reached");
                            trace("Average out: " + (((double)record.accum_out) / ((double)record.passCount)));
                            double pastRatio = record.accum_ratio / record.passCount;
                            double pastOut = ((double)record.accum_out) / ((double)record.passCount);
                            // The total size at which the average in-use count would give exactly
                            // the required ratio, e.g. an average of 7 out gives 7 / 0.7 = 10.
                            double idealOut = pastOut / requiredRatio;
                            int change = 0;
                            // change is the distance between total and idealOut, truncated to an
                            // int, e.g. idealOut 10 with total 8 gives 2.
                            if (idealOut > total)
                                change = (((java.lang.Double)new java.lang.Double(
                                            (idealOut - total))).intValue());
                            else
                                change = (((java.lang.Double)new java.lang.Double(
                                            (total - idealOut))).intValue());
                            trace("Ratio is " + pastRatio + " required is "
                                    + requiredRatio + " change is " + change);

                            // For example, a ratio of 0.8 grows by change; a ratio of 0.5 with
                            // pooled 7, minimumPool 4 and change 5 shrinks by only 3, so the pool
                            // ends at the minimum.
                            if (pastRatio - acceptableRange > requiredRatio)
                                socketPool.grow(key, change);
                            else if (pastRatio + acceptableRange < requiredRatio
                                    && record.pooled > socketPool.minimumPool)
                            {
                                // do not decrease below the minimum pool size
                                if (change > record.pooled - socketPool.minimumPool)
                                    change = record.pooled - socketPool.minimumPool;
                                socketPool.shrink(key, change);
                            }
                            // Resetting the sums starts a new window of passes for the next
                            // decision.
                            record.accum_out = 0;
                            record.accum_ratio = 0;
                            record.passCount = 0;
                        }
                    }

                    try
                    {
                        java.lang.Thread.sleep(waitTime);
                    }
                    catch (java.lang.InterruptedException InterruptedException)
                    {
                        // An interrupt only ends the sleep early; the loop goes on until shutdown
                        // is set.
                        trace("run: Swallowing InterruptedException=",
                                InterruptedException);
                    }
                }
            }
            finally
            {
                // On the way out, including after an exception, each key is shrunk by its whole
                // pooled count.
                shutdown = true;

                // dispose of all
                java.util.Enumeration e = records.keys();
                while (e.hasMoreElements())
                {
                    SocketKey key = (SocketKey)e.nextElement();
                    SocketPoolRecord record = (SocketPoolRecord)records.get(key);
                    if (record == null)
                        continue;

                    socketPool.shrink(key, record.pooled);
                }

                trace("ended thread: " + this.ToString());
            }
        }

        /// <summary>
        /// Adds number as given, with no range check, and creates the key's record on first report.
        /// </summary>
        public virtual void recordOut(SocketKey key, int number)
        {
            alive();
            if (key == null)
                throw new java.lang.IllegalArgumentException(
                        "key cannot be null");
            SocketPoolRecord record = (SocketPoolRecord)records.get(key);
            if (record == null)
            {
                record = new SocketPoolRecord();
                records.put(key, record);
            }

            record.@out += number;
            trace("recordOut: " + number
                    + " sockets added to in use list for " + key);
        }

        public virtual void recordPooled(SocketKey key, int number)
        {
            alive();
            if (key == null)
                throw new java.lang.IllegalArgumentException(
                        "key cannot be null");

            SocketPoolRecord record = (SocketPoolRecord)records.get(key);
            if (record == null)
            {
                record = new SocketPoolRecord();
                records.put(key, record);
            }
            record.pooled += number;
            trace("recordPooled: " + number
                    + " sockets added to pooled list for " + key);
        }

        private void trace(String message)
        {
            Trace.traceIf(SOCKET_POOL_TRACING_ENABLED,
                    java.lang.Class.FromType(typeof(SocketPoolManager)), message);
        }

        private void trace(String message, Object extra)
        {
            Trace.traceIf(SOCKET_POOL_TRACING_ENABLED,
                java.lang.Class.FromType(typeof(SocketPoolManager)), message, extra);
        }

        /// <summary>
        /// Does nothing if called again after a completed dispose.
        /// </summary>
        public virtual void dispose()
        {
            trace("dispose: " + this.ToString());
            if (isAlive())
            {
                shutdown = true;
                try
                {
                    // Can wait up to a full sleep plus one pass before the thread notices
                    // shutdown.
                    scythe.join();
                }
                catch (java.lang.InterruptedException InterruptedException)
                {
                }
                active = false;
            }
        }

        private bool isAlive()
        {
            return active;
        }

        private void alive()
        {
            if (!isAlive())
                throw new java.lang.IllegalStateException(
                        "SocketPoolManager used after disposal");
        }

        public override String ToString()
        {
            return "SocketPoolManager(" + ObjectImpl.hashCode(this) + ")";
        }
    }
}
